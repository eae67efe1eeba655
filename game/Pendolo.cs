/*
 * Swings the object's local rotation back and forth on each axis: every frame, Pendolo writes a
 * sine wave into the x, y and z components of transform.localRotation, driven either by game time
 * or by its own frame counter. VectorHandlerAdapter wraps a VectorHandler delegate so it can be
 * passed where a System.Action<Vector3> is expected.
 */
namespace CompilerGenerated
{
    [System.Serializable]
    internal sealed class VectorHandlerAdapter
    {
        protected VectorHandler ForceHandler;

        public VectorHandlerAdapter(VectorHandler from)
        {
            ForceHandler = from;
        }

        public void Invoke(UnityEngine.Vector3 force)
        {
            ForceHandler(force);
        }

        public static System.Action<UnityEngine.Vector3> Adapt(VectorHandler from)
        {
            // Binds a new adapter's Invoke, so each call of the returned Action forwards its
            // Vector3 to the wrapped handler.
            return new System.Action<UnityEngine.Vector3>(new VectorHandlerAdapter(from).Invoke);
        }
    }
}

[System.Serializable]
public class Pendolo : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector3 speed;
    public float angolo = 0.2f;
    public bool timeIndipendent;
    /// <summary>
    /// Frame counter used instead of Time.time when timeIndipendent is set; it runs from 0 to 360
    /// and then restarts.
    /// </summary>
    private int gradi;

    // Update is called once per frame
    public virtual void Update()
    {
        if (!timeIndipendent)
        {
            {
                UnityEngine.Quaternion rotazione = this.transform.localRotation;
                // Writes the raw quaternion component, not an Euler angle, and w keeps the value
                // read back. With angolo 0.2, speed.x 1 and Time.time 1.5708, x becomes 0.2.
                rotazione.x = UnityEngine.Mathf.Sin(UnityEngine.Time.time * speed.x) * angolo;
                this.transform.localRotation = rotazione;
            }

            {
                UnityEngine.Quaternion rotazione = this.transform.localRotation;
                rotazione.y = UnityEngine.Mathf.Sin(UnityEngine.Time.time * speed.y) * angolo;
                this.transform.localRotation = rotazione;
            }

            {
                UnityEngine.Quaternion rotazione = this.transform.localRotation;
                rotazione.z = UnityEngine.Mathf.Sin(UnityEngine.Time.time * speed.z) * angolo;
                this.transform.localRotation = rotazione;
            }
        }
        else
        {
            gradi += 1;
            // At 361 the counter drops back to 0. Sin treats gradi * speed as radians, so with
            // speed 1 each frame moves the phase by one radian.
            if (gradi > 360)
                gradi = 0;
            {
                UnityEngine.Quaternion rotazione = this.transform.localRotation;
                rotazione.x = UnityEngine.Mathf.Sin(gradi * speed.x) * angolo;
                this.transform.localRotation = rotazione;
            }

            {
                UnityEngine.Quaternion rotazione = this.transform.localRotation;
                rotazione.y = UnityEngine.Mathf.Sin(gradi * speed.y) * angolo;
                this.transform.localRotation = rotazione;
            }

            {
                UnityEngine.Quaternion rotazione = this.transform.localRotation;
                rotazione.z = UnityEngine.Mathf.Sin(gradi * speed.z) * angolo;
                this.transform.localRotation = rotazione;
            }
        }
    }

    public virtual void Main()
    {
    }
}
