/// <summary>
/// Shop panel for arrow styles. It moves a selector over the chosen button and stores the chosen
/// index in the shared Controller's tipoFrecce.
/// </summary>
[System.Serializable]
public class GestoreFecceShop : UnityEngine.MonoBehaviour
{
    public Controller controller;
    public UnityEngine.RectTransform selettore;
    public UnityEngine.UI.Button[] bottoni;
    public UnityEngine.GameObject[] overlay;
    int i;

    public virtual void Start()
    {
        if (UnityEngine.GameObject.FindGameObjectWithTag("Controller"))
        {
            this.controller = (Controller)UnityEngine.GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
            // Starts the selector on the button matching the saved style, so tipoFrecce must be a
            // valid index into bottoni.
            selettore.anchoredPosition = ((UnityEngine.RectTransform)bottoni[controller.tipoFrecce].GetComponent(typeof(UnityEngine.RectTransform))).anchoredPosition;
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
    /// Without a controller the choice is not stored. The selector moves separately, through
    /// CambiaBottone.
    /// </summary>
    public virtual void CambiaBottoneNum(int num)
    {
        if (controller)
        {
            this.controller.tipoFrecce = num;
        }
    }
}
