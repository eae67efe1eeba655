/*
 * Keeps one object alive across scenes to hold player settings, scores and name, persisted in
 * PlayerPrefs. Start sets defaults, overlays saved values via Carica, then opens the name screen
 * on first run or the home menu otherwise. Each scene load saves, and reaching MenuHome clears the
 * first-run flag so later launches skip the name screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[System.Serializable]
public class Controller : MonoBehaviour
{
	public int puntiTotali;
	public int tipoFrecce;
	public int tipoCuori;
	public float volume;
	public int [] bestScores;
	public bool primaVolta;
	public bool autoSubmit;
	public int partite;
	public string nome;
	public int lastScoreUltimo;
	public GameObject appodealGestore;

	public float tempoGioco;
	public bool adCaricato;
	public float sogliaTempoGioco;
	public int contaPartite;
	public int sogliaPartite;
	
	// Use this for initialization
	public IEnumerator Start()
	{
		// Without this, the state loaded below would be lost when Start switches scenes.
		DontDestroyOnLoad (gameObject);
		yield return new WaitForSeconds(0.25f);

		// These defaults remain when no save exists, e.g. volume 1 and four zero best scores.
		primaVolta = true;
		nome = string.Empty;
		bestScores = new int[4];
		volume = 1;
		Carica ();
		yield return new WaitForSeconds(1);
		if (primaVolta) {
			nome = string.Empty;
			autoSubmit = false;
			Application.LoadLevel ("SchermataNome");
		}
		else
			Application.LoadLevel ("MenuHome");
	}

	public void Update()
	{
		if (AudioListener.volume != volume)
			AudioListener.volume = volume;
	}

	public void CambiaAutoSubmit()
	{
		autoSubmit = !autoSubmit;
	}

	public void Salva()
	{
		PlayerPrefs.SetInt ("TipoFrecce", tipoFrecce);
		PlayerPrefs.SetInt ("TipoCuori", tipoCuori);
		PlayerPrefs.SetInt ("PuntiTotali", puntiTotali);
		PlayerPrefs.SetFloat ("Volume", volume);
		PlayerPrefsX.SetIntArray ("BestScores", bestScores);
		PlayerPrefsX.SetBool ("PrimaVolta", primaVolta);
		PlayerPrefsX.SetBool ("AutoSubmit", autoSubmit);
		PlayerPrefs.SetInt ("Partite", partite);
		PlayerPrefs.SetString ("Nome", nome);
		PlayerPrefs.Save ();
		Debug.Log ("SALVATO");
	}

	public void Carica()
	{
		// Salva always writes Partite, so its presence marks an existing save; otherwise all
		// fields keep their defaults.
		if (PlayerPrefs.HasKey ("Partite")) {
			tipoFrecce = PlayerPrefs.GetInt ("TipoFrecce");
			tipoCuori = PlayerPrefs.GetInt ("TipoCuori");
			puntiTotali = PlayerPrefs.GetInt ("PuntiTotali");
			volume = PlayerPrefs.GetFloat ("Volume");
			bestScores = PlayerPrefsX.GetIntArray ("BestScores");
			autoSubmit = PlayerPrefsX.GetBool ("AutoSubmit");
			primaVolta = PlayerPrefsX.GetBool ("PrimaVolta");
			partite = PlayerPrefs.GetInt ("Partite");
			nome = PlayerPrefs.GetString ("Nome");
			Debug.Log ("CARICATO");
		}
	}

	public void OnApplicationQuit()
	{
		Salva ();
	}

	public void CambiaNome(string nomeModificato)
	{
		// Null or empty input keeps the previous name.
		if (!string.IsNullOrEmpty(nomeModificato))
			nome = nomeModificato;
	}

	public void OnLevelWasLoaded(int livello)
	{
		if (Application.loadedLevelName == "MenuHome") 
			primaVolta = false;
		// Saves on every scene load, not only on quit.
		Salva ();
	}

	public void ShowInterstitial() {
		Appodeal.ShowInterstitial ();
	}
}
