/// <summary>
/// Shop panel for heart styles. It places a selector on the chosen button, stores the index in the
/// Controller's tipoCuori, and also shows the player's total points.
/// </summary>
[System.Serializable]
public class GestoreViteShop : UnityEngine.MonoBehaviour
{
    public Controller controller;
    public UnityEngine.RectTransform selettore;
    public UnityEngine.UI.Button[] bottoni;
    public UnityEngine.GameObject[] overlay;
    public UnityEngine.UI.Text scritta;
    int i;

    public virtual void Start()
    {
        if (UnityEngine.GameObject.FindGameObjectWithTag("Controller"))
        {
            this.controller = (Controller)UnityEngine.GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
            selettore.anchoredPosition = ((UnityEngine.RectTransform)bottoni[controller.tipoCuori].GetComponent(typeof(UnityEngine.RectTransform))).anchoredPosition;
            // puntiTotali is the sum of all round scores, added in ControllerLivello.Perso.
            scritta.text = ("" + this.controller.puntiTotali);
        }
    }

    public virtual void Update()
    {
    }

    public virtual void CambiaBottone(UnityEngine.RectTransform bott)
    {
        selettore.anchoredPosition = bott.anchoredPosition;
    }

    /// <summary>
    /// Stores the choice only when a controller was found; the selector moves through CambiaBottone
    /// either way.
    /// </summary>
    public virtual void CambiaBottoneNum(int num)
    {
        if (controller)
        {
            this.controller.tipoCuori = num;
        }
    }
}
