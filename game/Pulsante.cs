/*
 * Drives a UI widget whose flags pick its behaviour: at Start it may cache the Controller found by
 * tag, copy its name, auto-submit setting or a best score into the attached InputField, Toggle or
 * Text, or hide itself. Each frame it can gate the Button on a non-empty name and return to
 * scenaPrecedente on Escape. It shows and hides itself with LeanTween scale animations. The two
 * adapters turn GameObject delegates into Action<object>.
 */
namespace CompilerGenerated
{
    [System.Serializable]
    internal sealed class GameObjectHandlerAdapter
    {
        protected GameObjectHandler Handler;

        public GameObjectHandlerAdapter(GameObjectHandler from)
        {
            Handler = from;
        }

        public void Invoke(object obj)
        {
            object value = obj;
            // Arguments that are not already a GameObject go through Boo's runtime coercion before
            // the cast, so the Action accepts any object.
            if (!(obj is UnityEngine.GameObject))
                value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(UnityEngine.GameObject));
            Handler((UnityEngine.GameObject)value);
        }

        public static System.Action<object> Adapt(GameObjectHandler from)
        {
            return new System.Action<object>(new GameObjectHandlerAdapter(from).Invoke);
        }
    }

    [System.Serializable]
    internal sealed class GameObjectListenerAdapter
    {
        protected GameObjectListener Listener;

        public GameObjectListenerAdapter(GameObjectListener from)
        {
            Listener = from;
        }

        public void Invoke(object obj)
        {
            object value = obj;
            if (!(obj is UnityEngine.GameObject))
                value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(UnityEngine.GameObject));
            Listener((UnityEngine.GameObject)value);
        }

        public static System.Action<object> Adapt(GameObjectListener from)
        {
            return new System.Action<object>(new GameObjectListenerAdapter(from).Invoke);
        }
    }
}

[System.Serializable]
public class Pulsante : UnityEngine.MonoBehaviour
{
    public bool comparsa;
    public string scenaPrecedente;
    public bool autoSubmit;
    public bool pulsanteSubmit = false;
    public float delay = 0.0f;
    public UnityEngine.GameObject scrittaDaSparire = null;
    public bool nomePredefinito;
    public bool richiedeNome;
    public bool prendiScore;
    public int scoreDaPrendere;
    public UnityEngine.UI.Slider slider;
    private Controller controller;

    // Use this for initialization
    public virtual void Start()
    {
        // controller is cached only when a flag or the slider needs it and an object tagged
        // Controller exists; AutoSubmit, AggiornaVolume and Update's name check rely on this
        // field.
        if (pulsanteSubmit || prendiScore || autoSubmit || slider || richiedeNome || nomePredefinito)
            if (UnityEngine.GameObject.FindGameObjectWithTag("Controller"))
            {
                controller = (Controller)UnityEngine.GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
                if (nomePredefinito)
                {
                    ((UnityEngine.UI.InputField)this.gameObject.GetComponent(typeof(UnityEngine.UI.InputField))).text = controller.nome;
                }
                if (autoSubmit)
                {
                    ((UnityEngine.UI.Toggle)this.gameObject.GetComponent(typeof(UnityEngine.UI.Toggle))).isOn = controller.autoSubmit;
                }
                if (prendiScore)
                {
                    ((UnityEngine.UI.Text)this.gameObject.GetComponent(typeof(UnityEngine.UI.Text))).text = "" + controller.bestScores[scoreDaPrendere];
                }
                if (pulsanteSubmit)
                    if (controller.autoSubmit || controller.lastScoreUltimo == 0)
                        this.gameObject.SetActive(false);
            }
    }

    public virtual void AutoSubmit()
    {
        controller.CambiaAutoSubmit();
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (richiedeNome)
        {
            // Both checks read the current state first, so interactable is assigned only when it
            // has to change.
            if (string.IsNullOrEmpty(controller.nome) && ((UnityEngine.UI.Button)this.gameObject.GetComponent(typeof(UnityEngine.UI.Button))).interactable)
                ((UnityEngine.UI.Button)this.gameObject.GetComponent(typeof(UnityEngine.UI.Button))).interactable = false;
            if (!string.IsNullOrEmpty(controller.nome) && !((UnityEngine.UI.Button)this.gameObject.GetComponent(typeof(UnityEngine.UI.Button))).interactable)
                ((UnityEngine.UI.Button)this.gameObject.GetComponent(typeof(UnityEngine.UI.Button))).interactable = true;
        }

        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            if (!string.IsNullOrEmpty(scenaPrecedente))
                UnityEngine.Application.LoadLevel(scenaPrecedente);
    }

    public virtual void OnEnable()
    {
        if (comparsa)
            Comparsa();
    }

    public virtual void Comparsa()
    {
        this.transform.localScale = new UnityEngine.Vector3(0, 0, 0);
        // Starts from zero scale and grows to 1 over 0.5 s after delay seconds, with easeOutBack
        // overshooting before it settles.
        LeanTween.scale(((UnityEngine.RectTransform)this.gameObject.GetComponent(typeof(UnityEngine.RectTransform))), new UnityEngine.Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeOutBack).setDelay(delay).setUseEstimatedTime(true);
    }

    public virtual void Scomparsa()
    {
        // The linked object is hidden at once, while the widget itself shrinks over 0.5 s with no
        // delay.
        if (scrittaDaSparire)
            scrittaDaSparire.SetActive(false);
        LeanTween.scale(((UnityEngine.RectTransform)this.gameObject.GetComponent(typeof(UnityEngine.RectTransform))), new UnityEngine.Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeInBack).setUseEstimatedTime(true);
    }

    public virtual void CambiaLivello(string level)
    {
        // Starts the shrink first; CaricaLivello then waits 0.5 s, the length of that tween,
        // before switching scene.
        Scomparsa();
        StartCoroutine_Auto(CaricaLivello(level));
    }

    public virtual System.Collections.IEnumerator CaricaLivello(string level)
    {
        // WaitForSeconds counts scaled time, so timeScale is reset to 1 first; at 0 the wait would
        // never end.
        UnityEngine.Time.timeScale = 1;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // "Esci" is a reserved name that quits the application instead of loading a scene.
        if (level == "Esci")
            UnityEngine.Application.Quit();
        else
            UnityEngine.Application.LoadLevel(level);
    }

    public virtual void CambiaNome(string nomeModificato)
    {
        // Finds the Controller again rather than using the cached field, so this works even when
        // Start cached nothing; RequireReceiver makes Unity report an error if no component there
        // has CambiaNome.
        UnityEngine.GameObject.FindGameObjectWithTag("Controller").SendMessage("CambiaNome", nomeModificato, UnityEngine.SendMessageOptions.RequireReceiver);
    }

    public virtual void AggiornaVolume()
    {
        controller.volume = slider.value;
    }

    public virtual void TestaSuono()
    {
        this.GetComponent<UnityEngine.AudioSource>().Play();
    }

    public virtual void Main()
    {
    }
}
