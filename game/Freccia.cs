/// <summary>
/// Moves a pooled arrow right across the screen until it is swiped, then sends it vertically off
/// screen. Escaping past x 10 deactivates it and charges a mistake to ControllerLivello. Leaving
/// vertically just returns it to the pool.
/// </summary>
[System.Serializable]
public class Freccia : UnityEngine.MonoBehaviour
{
    public ControllerLivello controllerLivello;
    public float velocita;
    public bool presa;
    public int direzionePresa;
    public UnityEngine.Sprite[] sprite;

    /// <summary>
    /// Start runs once per object, so a pooled arrow keeps the sprite chosen from tipoFrecce across
    /// every reuse.
    /// </summary>
    public virtual void Start()
    {
        ((UnityEngine.SpriteRenderer)this.gameObject.GetComponent(typeof(UnityEngine.SpriteRenderer))).sprite = sprite[controllerLivello.tipoFrecce];
    }

    /// <summary>
    /// A pooled arrow comes back unswiped.
    /// </summary>
    public virtual void OnEnable()
    {
        this.presa = false;
    }

    /// <summary>
    /// Swiped: the arrow leaves up (1) or down (-1).
    /// </summary>
    public virtual void Cadi(int direzione)
    {
        this.presa = true;
        this.direzionePresa = direzione;
    }

    public virtual void Update()
    {
        if (!this.presa)
        {
            UnityEngine.Vector3 posizione = this.transform.position;
            posizione.x += velocita * UnityEngine.Time.deltaTime;
            this.transform.position = posizione;
        }
        else
        {
            UnityEngine.Vector3 posizione = this.transform.position;
            // Moves at 13 units per second: up for 1, down for -1.
            posizione.y += UnityEngine.Time.deltaTime * direzionePresa * 13;
            this.transform.position = posizione;
        }
        // Only an unswiped arrow moves in x, so only unswiped arrows reach 10 and cost a life.
        if (this.transform.position.x > 10)
        {
            this.gameObject.SetActive(false);
            controllerLivello.Sbagliato();
        }
        if (UnityEngine.Mathf.Abs(this.transform.position.y) > 6)
        {
            this.gameObject.SetActive(false);
        }
    }
}
