/// <summary>
/// Pulses an object's scale by adding a sine-driven offset to its starting scale on each axis.
/// </summary>
[System.Serializable]
public class Ingrandisci : UnityEngine.MonoBehaviour
{
    public float x;
    public float y;
    public float z;
    public float velocita;
    public float gradi;
    public UnityEngine.Vector3 iniz;
    public bool timeIndipendent;

    public virtual void Start()
    {
        iniz = this.transform.localScale;
    }

    public virtual void Update()
    {
        // gradi wraps back to 0 once it reaches 360.
        if (gradi >= 360)
        {
            gradi = 0;
        }
        if (!timeIndipendent)
        {
            gradi += UnityEngine.Time.deltaTime * velocita;
        }
        else
        {
            // In time-independent mode velocita is added once per frame, so the pulse speed then
            // follows the frame rate.
            gradi += velocita;
        }
        UnityEngine.Vector3 scalaX = this.transform.localScale;
        // The absolute sine peaks twice per turn. With iniz.x 1 and x 0.2, the scale is 1 at 0 and
        // 180 degrees and 1.2 at 90 and 270.
        scalaX.x = iniz.x + UnityEngine.Mathf.Abs(UnityEngine.Mathf.Sin(gradi * UnityEngine.Mathf.Deg2Rad)) * x;
        this.transform.localScale = scalaX;
        UnityEngine.Vector3 scalaY = this.transform.localScale;
        scalaY.y = iniz.y + UnityEngine.Mathf.Abs(UnityEngine.Mathf.Sin(gradi * UnityEngine.Mathf.Deg2Rad)) * y;
        this.transform.localScale = scalaY;
        UnityEngine.Vector3 scalaZ = this.transform.localScale;
        scalaZ.z = iniz.z + UnityEngine.Mathf.Abs(UnityEngine.Mathf.Sin(gradi * UnityEngine.Mathf.Deg2Rad)) * z;
        this.transform.localScale = scalaZ;
    }
}
