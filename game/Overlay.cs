/// <summary>
/// Shows the points needed to unlock an item and hides itself once the player's total exceeds them.
/// </summary>
[System.Serializable]
public class Overlay : UnityEngine.MonoBehaviour
{
    public int puntiRichiesti;
    public UnityEngine.UI.Text scritta;
    Controller controller;

    public virtual void Start()
    {
        scritta.text = ("" + this.puntiRichiesti);
        if (UnityEngine.GameObject.FindGameObjectWithTag("Controller"))
        {
            this.controller = (Controller)UnityEngine.GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
            // The total must be strictly greater: with puntiRichiesti 500, a total of 500 keeps
            // the overlay shown and 501 hides it.
            if (this.controller.puntiTotali > this.puntiRichiesti)
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public virtual void Update()
    {
    }
}
