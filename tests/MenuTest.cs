/*
 * Tests the menu scenes through Gioco's helpers. They cover the first-launch name screen and its
 * saved state, scene buttons with their shrink animation, Escape and Esci, and the volume, sound
 * and AutoSubmit settings. They also cover the local best scores, the shop's arrow and heart
 * choices, English or Italian text, and the two update modes of the decorations.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using Xunit;
using static Gioco;

public class MenuTest
{
    [Fact]
    public void PrimoAvvioChiedeIlNomePoiSalvaEVaAlMenu()
    {
        // A new temporary save file makes this launch a first one, and the second Avvia below
        // reads back what the first one saved.
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".txt");
        Avvia(file);
        Assert.Equal("SchermataNome", Application.loadedLevelName);
        // Avvia has already let about 1.25 to 1.3 seconds of game time pass.
        Assert.InRange(Time.time, 1.25f, 1.3f);
        Assert.True(PlayerPrefsX.GetBool("PrimaVolta"));
        Fai("click Nome Mario", "wait 0.1", "click Ok", "wait 0.6", "click Volume 0.5");
        Assert.False(IlController.primaVolta);
        Assert.False(PlayerPrefsX.GetBool("PrimaVolta"));
        Application.Quit();

        // Relaunching from the same file skips the name screen. It restores the name, four zero
        // best scores and the 0.5 volume set before Quit.
        Controller controller = Avvia(file);
        Assert.Equal("MenuHome", Application.loadedLevelName);
        Assert.Equal("Mario", controller.nome);
        Assert.Equal(new int[4], controller.bestScores);
        Assert.Equal(0.5f, AudioListener.volume);
        System.IO.File.Delete(file);
    }

    [Fact]
    public void SenzaNomeOkRestaDisabilitato()
    {
        Avvia();
        // "click Nome" with no text leaves the name empty, so Ok stays disabled and clicking it
        // does not leave the scene.
        Fai("click Nome", "wait 0.1", "click Ok", "wait 0.6");
        Assert.Equal("SchermataNome", Application.loadedLevelName);
        Assert.False(Di<Button>("Ok").interactable);
        Assert.Equal("", IlController.nome);
        Fai("click Nome Mario", "wait 0.1");
        Assert.True(Di<Button>("Ok").interactable);
        Fai("click Ok", "wait 0.6");
        Assert.Equal("MenuHome", Application.loadedLevelName);
        Assert.Equal("Mario", Di<InputField>("Nome").text);
    }

    [Fact]
    public void IPulsantiCambianoScenaTornanoIndietroEdEscono()
    {
        Controller controller = Vai();
        Assert.Equal(1, Program.Trova("Gioca").transform.localScale.x);
        Fai("click Gioca", "wait 0.4");
        // 0.4 s into the click the button is partly shrunk; the scene changes only after the
        // animation, by 0.5 s.
        Assert.InRange(Program.Trova("Gioca").transform.localScale.x, 0.01f, 0.99f);
        Fai("wait 0.1");
        Assert.Equal("Gioco", Application.loadedLevelName);
        Fai("key escape");
        Assert.Equal("MenuHome", Application.loadedLevelName);
        controller.puntiTotali = 7;
        Fai("click Esci", "wait 0.5");
        // Esci stores puntiTotali in PlayerPrefs under "PuntiTotali" before quitting.
        Assert.True(Engine.quit);
        Assert.Equal(7, PlayerPrefs.GetInt("PuntiTotali"));
    }

    [Fact]
    public void ImpostazioniVolumeSuonoEAutoSubmit()
    {
        Controller controller = Vai();
        Fai("click Volume 0.3", "wait 0.1", "click Prova", "click AutoSubmit");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.True(Di<AudioSource>("Prova").isPlaying);
        Assert.True(controller.autoSubmit);
        Assert.True(Di<Toggle>("AutoSubmit").isOn);
    }

    [Fact]
    public void IMiglioriPunteggiLocali()
    {
        Vai().bestScores = new[] { 50, 40, 30, 20 };
        Fai("click Classifica", "wait 1.1");
        // Week is disabled by hand so that the assertion below shows that opening the local panel
        // enables it again.
        Di<Button>("Week").interactable = false;
        Fai("click ApriLocale", "wait 0.1");
        Assert.Equal(new[] { "50", "40", "30", "20" }, new[] { 0, 1, 2, 3 }.Select(i => Di<Text>("Score" + i).text));
        Assert.True(Di<Button>("Week").interactable);
        Fai("click ChiudiLocale");
        Assert.False(Program.Trova("Locale").activeSelf);
    }

    [Fact]
    public void NegozioFrecceEISuoiLucchetti()
    {
        Vai().puntiTotali = 200;
        // With 200 points, Frecce2 keeps its lock and clicking it leaves tipoFrecce at 0, while
        // Frecce1 is unlocked.
        Fai("click Negozio", "wait 1.1", "click Frecce2");
        Assert.False(Program.Trova("LucchettoFrecce1").activeSelf);
        Assert.True(Program.Trova("LucchettoFrecce2").activeSelf);
        Assert.Equal(0, IlController.tipoFrecce);
        Fai("click Frecce1");
        Assert.Equal(1, IlController.tipoFrecce);
        // Choosing option 1 moves the selector to x = 100.
        Assert.Equal(100, ((RectTransform)Program.Trova("SelettoreFrecce").transform).anchoredPosition.x);
    }

    [Fact]
    public void NegozioCuori()
    {
        Vai().puntiTotali = 60;
        Fai("click Negozio", "wait 1.1", "click Cuori1");
        // After choosing Cuori1 the total shown is still 60.
        Assert.Equal("60", Di<Text>("PuntiTotali").text);
        Assert.Equal(1, IlController.tipoCuori);
        Assert.Equal(100, ((RectTransform)Program.Trova("SelettoreCuori").transform).anchoredPosition.x);
    }

    [Fact]
    public void TestoInItalianoOInglese()
    {
        Avvia();
        Assert.Equal("What's your name?", Di<Text>("Titolo").text);
        // The default system language gives English text at font size 14; Italian uses size 30.
        Assert.Equal(14, Di<Text>("Titolo").fontSize);
        Application.systemLanguage = SystemLanguage.Italian;
        // The scene is reloaded because the text is chosen when the scene loads.
        Application.LoadLevel("SchermataNome");
        Fai("wait 0.1");
        Assert.Equal("Come ti chiami?", Di<Text>("Titolo").text);
        Assert.Equal(30, Di<Text>("Titolo").fontSize);
    }

    [Fact]
    public void DecorazioniNeiDueModi()
    {
        Vai();
        Pendolo pendolo = Di<Pendolo>("Pendolo");
        Rotazione rotazione = Di<Rotazione>("Rotazione");
        Ingrandisci ingrandisci = Di<Ingrandisci>("Ingrandisci");
        // Starting from the identity rotation gives a known angle after the wait.
        rotazione.transform.localRotation = new Quaternion(0, 0, 0, 1);
        Fai("wait 1");
        // In time mode the pendulum's y follows sin(2t) × 0.2. Rotazione has turned 90° in one
        // second (z = sin 45° ≈ 0.7071), and the scale is 1 + |sin(gradi)| × 0.2.
        Assert.Equal(Mathf.Sin(Time.time * 2) * 0.2f, pendolo.transform.localRotation.y, 4);
        Assert.Equal(0.7071f, rotazione.transform.localRotation.z, 3);
        Assert.Equal(1 + Mathf.Abs(Mathf.Sin(ingrandisci.gradi * Mathf.Deg2Rad)) * 0.2f, ingrandisci.transform.localScale.x, 4);

        // In timeIndipendent mode each object advances one fixed step per frame instead of by
        // time.
        pendolo.timeIndipendent = rotazione.timeIndipendent = ingrandisci.timeIndipendent = true;
        rotazione.transform.localRotation = new Quaternion(0, 0, 0, 1);
        ingrandisci.gradi = 0;
        ingrandisci.velocita = 30;
        Fai("wait 0.017");
        Assert.Equal(Mathf.Sin(2) * 0.2f, pendolo.transform.localRotation.y, 4);
        Assert.Equal(0.7071f, rotazione.transform.localRotation.z, 4);
        // 1.1 means |sin(gradi)| = 0.5, as when gradi has moved from 0 by the velocita of 30
        // degrees in a single frame.
        Assert.Equal(1.1f, ingrandisci.transform.localScale.x, 4);
    }
}
