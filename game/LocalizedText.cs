/// <summary>
/// Sets the attached Text to the Italian string on Italian systems and to the English one on all
/// others.
/// </summary>
[System.Serializable]
public class LocalizedText : UnityEngine.MonoBehaviour
{
    [UnityEngine.TextAreaAttribute(3, 10)]
    public string inglese;
    [UnityEngine.TextAreaAttribute(3, 10)]
    public string italiano;
    public int resize;

    public virtual void Start()
    {
        // systemLanguage converted to a string gives the enum name, such as Italian.
        System.String lingua = System.Convert.ToString(UnityEngine.Application.systemLanguage);
        if (lingua == "Italian")
        {
            ((UnityEngine.UI.Text)this.gameObject.GetComponent(typeof(UnityEngine.UI.Text))).text = italiano;
            // A resize of 0 keeps the current font size, and a resize only applies to the Italian
            // text.
            if (resize != 0)
            {
                ((UnityEngine.UI.Text)this.gameObject.GetComponent(typeof(UnityEngine.UI.Text))).fontSize = resize;
            }
        }
        else
        {
            ((UnityEngine.UI.Text)this.gameObject.GetComponent(typeof(UnityEngine.UI.Text))).text = inglese;
        }
    }
}
