/*
 * Picks the Image's sprite from sprite by controllerLivello.tipoCuori once the first frame ends;
 * VectorListenerAdapter wraps a VectorListener as an Action<Vector3>.
 */
namespace CompilerGenerated
{
    [System.Serializable]
    internal sealed class VectorListenerAdapter
    {
        protected VectorListener ForceListener;

        public VectorListenerAdapter(VectorListener from)
        {
            ForceListener = from;
        }

        public void Invoke(UnityEngine.Vector3 force)
        {
            ForceListener(force);
        }

        public static System.Action<UnityEngine.Vector3> Adapt(VectorListener from)
        {
            return new System.Action<UnityEngine.Vector3>(new VectorListenerAdapter(from).Invoke);
        }
    }
}

[System.Serializable]
public enum MyEvents
{
    CHANGE_COLOR,
    JUMP,
    LENGTH
}

[System.Serializable]
public class SpriteChanger : UnityEngine.MonoBehaviour
{
    public string oggetto;
    public ControllerLivello controllerLivello;
    public UnityEngine.Sprite[] sprite;

    // Use this for initialization
    public virtual System.Collections.IEnumerator Start()
    {
        // Waiting for the end of the first frame lets every Start of that frame run before
        // tipoCuori is read; tipoCuori must be a valid index into sprite.
        yield return new UnityEngine.WaitForEndOfFrame();
        ((UnityEngine.UI.Image)this.gameObject.GetComponent(typeof(UnityEngine.UI.Image))).sprite = sprite[controllerLivello.tipoCuori];
    }

    public virtual void Main()
    {
    }
}
