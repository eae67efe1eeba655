/// <summary>
/// Spins the object each frame by x, y and z degrees, scaled by deltaTime into per-second rates
/// with zIniziale added to z, or applied whole per frame when timeIndipendent.
/// </summary>
[System.Serializable]
public class Rotazione : UnityEngine.MonoBehaviour
{
    public float x;
    public float y;
    public float z;
    public float zIniziale;
    public bool timeIndipendent;

    // Update is called once per frame
    public virtual void Update()
    {
        if (!timeIndipendent)
            this.transform.Rotate(x * UnityEngine.Time.deltaTime, y * UnityEngine.Time.deltaTime, (zIniziale + z) * UnityEngine.Time.deltaTime);
        else
            this.transform.Rotate(x, y, z);
    }

    public virtual void Main()
    {
    }
}
