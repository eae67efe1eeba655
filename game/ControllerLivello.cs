/// <summary>
/// Runs one round of an arrow-swiping game. A countdown activates arrows from object pools. The
/// player presses to grab the arrow furthest to the right and releases with a vertical swipe to
/// send it up or down, and the arrow's tag decides whether the swipe scores a point or costs a
/// life. Arrows (Freccia) also call back into Sbagliato when they escape, so wrong swipes and
/// missed arrows drain the same vite counter. Once vite falls below zero, the Perso coroutine
/// records the score on the shared Controller, fades in the loss screen and may show an
/// interstitial.
/// </summary>
[System.Serializable]
public class ControllerLivello : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Points this round. They are redrawn every frame, and from 90 on they let fake arrows into
    /// the spawn mix.
    /// </summary>
    public int punti;
    public float velocita;
    /// <summary>
    /// Index of the highest heart still standing. Each mistake drops cuori[vite] and decrements it,
    /// and the round ends when it goes below 0, so a value of 2 allows three mistakes.
    /// </summary>
    public int vite;
    public int tipoFrecce;
    public int tipoCuori;
    /// <summary>
    /// Minimum vertical distance, in screen pixels, between press and release for a swipe to count.
    /// </summary>
    public float sogliaSwipe;
    /// <summary>
    /// Arrow grabbed on press and judged on release; it is cleared after every release.
    /// </summary>
    public UnityEngine.GameObject frecciaPresa;
    /// <summary>
    /// Spawn interval. timerFrecceTimer counts down from it, and Spawna resets the countdown.
    /// </summary>
    public float timerFrecce;
    public float timerFrecceTimer;
    /// <summary>
    /// Set while paused and after losing; Update then stops before it reads any input.
    /// </summary>
    public bool noInput;
    public UnityEngine.GameObject[] cuori;
    public UnityEngine.AudioClip[] suoni;
    public UnityEngine.AudioSource musica;
    public UnityEngine.AudioSource buzzer;
    public UnityEngine.UI.Text scrittaPunti;
    /// <summary>
    /// Preallocated arrows that the Istanzia methods activate instead of instantiating new ones.
    /// The _FAKE pools only come into play from 90 points.
    /// </summary>
    public UnityEngine.GameObject[] poolSuBianchi;
    public UnityEngine.GameObject[] poolSuNeri;
    public UnityEngine.GameObject[] poolSuBianchi_FAKE;
    public UnityEngine.GameObject[] poolSuNeri_FAKE;
    public UnityEngine.UI.Image overlayPerso;
    public UnityEngine.GameObject menuPerso;
    public UnityEngine.GameObject menuPausa;
    public bool pausa;
    public bool perso;
    public UnityEngine.UI.Image sfondo;
    /// <summary>
    /// Persistent controller found by tag. It stays null when no such object exists, and Perso then
    /// skips all score bookkeeping.
    /// </summary>
    public Controller controller;
    public UnityEngine.GameObject submitScore;
    private bool android;

    /// <summary>
    /// Loop index shared by the four Istanzia methods.
    /// </summary>
    private int i;

    private UnityEngine.Touch tocco;

    private UnityEngine.Vector2 inizioSwipe;

    public virtual void Start()
    {
        UnityEngine.Application.targetFrameRate = 60;
        // Copies the chosen heart and arrow styles from the controller and counts this round in
        // partite, which Perso checks before showing an interstitial.
        if (UnityEngine.GameObject.FindGameObjectWithTag("Controller"))
        {
            this.controller = (Controller)UnityEngine.GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
            this.tipoCuori = this.controller.tipoCuori;
            this.tipoFrecce = this.controller.tipoFrecce;
            this.controller.partite += 1;
        }
        // On Android, Update reads the first touch instead of the mouse.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            this.android = true;
        }
    }

    /// <summary>
    /// Shows the score, spawns an arrow each time the countdown runs out, and reads a swipe: the
    /// press takes the arrow furthest along, the release sends it up or down.
    /// </summary>
    public virtual void Update()
    {
        this.scrittaPunti.text = ("" + this.punti);
        // Spawning stops once the round is lost. While paused, timeScale 0 makes deltaTime 0, so
        // the countdown freezes.
        if (!this.perso)
        {
            this.timerFrecceTimer -= UnityEngine.Time.deltaTime;
            if (this.timerFrecceTimer <= 0)
            {
                this.Spawna();
            }
        }
        if (this.noInput)
        {
            return;
        }
        bool inizio = UnityEngine.Input.GetMouseButtonDown(0);
        bool fine = UnityEngine.Input.GetMouseButtonUp(0);
        UnityEngine.Vector2 posizione = UnityEngine.Input.mousePosition;
        if (this.android)
        {
            // With no touch the frame ends here. Only touch 0 is read, and its phase replaces the
            // mouse button states.
            if (UnityEngine.Input.touchCount == 0)
            {
                return;
            }
            this.tocco = UnityEngine.Input.GetTouch(0);
            inizio = this.tocco.phase == UnityEngine.TouchPhase.Began;
            fine = this.tocco.phase == UnityEngine.TouchPhase.Ended;
            posizione = this.tocco.position;
        }
        if (inizio)
        {
            this.inizioSwipe = posizione;
            this.frecciaPresa = null;
            // Arrows move right, so the highest x among active, not yet swiped arrows in all four
            // pools belongs to the arrow closest to escaping. Fake arrows can be grabbed too.
            foreach (UnityEngine.GameObject[] pool in new UnityEngine.GameObject[][] { this.poolSuBianchi, this.poolSuNeri, this.poolSuBianchi_FAKE, this.poolSuNeri_FAKE })
            {
                foreach (UnityEngine.GameObject freccia in pool)
                {
                    if (freccia.activeSelf && !((Freccia)freccia.GetComponent(typeof(Freccia))).presa && (!this.frecciaPresa || (freccia.transform.position.x > this.frecciaPresa.transform.position.x)))
                    {
                        this.frecciaPresa = freccia;
                    }
                }
            }
        }
        // Example with sogliaSwipe 50: a press at y 300 and release at y 380 gives +80, an up
        // swipe. A release at y 330 gives +30, neither up nor down, so the arrow is let go and
        // keeps moving.
        if (fine && this.frecciaPresa)
        {
            // A vertical travel within sogliaSwipe is no swipe.
            if ((posizione.y - this.inizioSwipe.y) > this.sogliaSwipe)
            {
                this.SwipeSU(this.frecciaPresa);
            }
            else if ((this.inizioSwipe.y - posizione.y) > this.sogliaSwipe)
            {
                this.SwipeGIU(this.frecciaPresa);
            }
            this.frecciaPresa = null;
        }
    }

    /// <summary>
    /// Toggles between paused and running. Each state sets noInput, timeScale, the pause menu and
    /// the music mute together.
    /// </summary>
    public virtual void Pausa()
    {
        this.pausa = !this.pausa;
        if (this.pausa)
        {
            this.noInput = true;
            UnityEngine.Time.timeScale = 0f;
            this.menuPausa.SetActive(true);
            this.musica.mute = true;
        }
        else
        {
            this.noInput = false;
            UnityEngine.Time.timeScale = 1f;
            this.menuPausa.SetActive(false);
            this.musica.mute = false;
        }
    }

    /// <summary>
    /// Scores by tag: only an arrow tagged Su counts as correct. Either way Cadi(1) flings it
    /// upward, so a wrong arrow also leaves the screen instead of escaping to the right.
    /// </summary>
    public virtual void SwipeSU(UnityEngine.GameObject freccia)
    {
        if (freccia.CompareTag("Su"))
        {
            this.Giusto();
        }
        else
        {
            this.Sbagliato();
        }
        freccia.SendMessage("Cadi", 1);
    }

    /// <summary>
    /// Mirror of SwipeSU for the Giu tag; it flings the arrow down with Cadi(-1).
    /// </summary>
    public virtual void SwipeGIU(UnityEngine.GameObject freccia)
    {
        if (freccia.CompareTag("Giu"))
        {
            this.Giusto();
        }
        else
        {
            this.Sbagliato();
        }
        freccia.SendMessage("Cadi", -1);
    }

    public virtual void Sbagliato()
    {
        // Drops the heart at index vite to y -200 over half a second on LeanTween's estimated
        // time, then uses up that life.
        if (this.vite >= 0)
        {
            this.buzzer.Play();
            LeanTween.move(((UnityEngine.RectTransform)this.cuori[this.vite].GetComponent(typeof(UnityEngine.RectTransform)))
                , new UnityEngine.Vector2(((UnityEngine.RectTransform)this.cuori[this.vite].GetComponent(typeof(UnityEngine.RectTransform))).anchoredPosition.x, -200)
                , 0.5f).setUseEstimatedTime(true);
            this.vite -= 1;
        }
        // Perso sets perso before its first yield, so later mistakes from escaping arrows cannot
        // start the coroutine again.
        if ((this.vite < 0) && (!this.perso))
        {
            this.StartCoroutine_Auto(this.Perso());
        }
    }

    /// <summary>
    /// Adds a point and plays suoni[0] through this object's own AudioSource, not through musica or
    /// buzzer.
    /// </summary>
    public virtual void Giusto()
    {
        this.punti += 1;
        this.GetComponent<UnityEngine.AudioSource>().clip = this.suoni[0];
        this.GetComponent<UnityEngine.AudioSource>().Play();
    }

    public virtual void Spawna()
    {
        // Below 90 points, each spawn is an up or a down arrow at 50% each. From 90 on, each of
        // up, fake up, down and fake down has a 25% chance.
        if (this.punti < 90)
        {
            if (!(UnityEngine.Random.value >= 0.5f))
            {
                this.IstanziaSU();
            }
            else
            {
                this.IstanziaGIU();
            }
        }
        else
        {
            if (!(UnityEngine.Random.value >= 0.5f))
            {
                if (!(UnityEngine.Random.value >= 0.5f))
                {
                    this.IstanziaSU();
                }
                else
                {
                    this.IstanziaSU_Fake();
                }
            }
            else
            {
                if (!(UnityEngine.Random.value >= 0.5f))
                {
                    this.IstanziaGIU();
                }
                else
                {
                    this.IstanziaGIU_Fake();
                }
            }
        }
        // The countdown restarts here even when the chosen pool had no free arrow, so a full pool
        // costs a whole interval.
        this.timerFrecceTimer = this.timerFrecce;
    }

    /// <summary>
    /// Activates the first inactive arrow of the pool at x -10, the left start line. If every arrow
    /// is already active, nothing spawns.
    /// </summary>
    public virtual void IstanziaSU()
    {
        this.i = 0;
        for (; this.i < this.poolSuBianchi.Length; this.i++)
        {
            if (!this.poolSuBianchi[this.i].activeSelf)
            {
                this.poolSuBianchi[this.i].transform.position = new UnityEngine.Vector3(-10, 0, 0);
                this.poolSuBianchi[this.i].SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Same as IstanziaSU, for the fake up pool.
    /// </summary>
    public virtual void IstanziaSU_Fake()
    {
        this.i = 0;
        for (; this.i < this.poolSuBianchi_FAKE.Length; this.i++)
        {
            if (!this.poolSuBianchi_FAKE[this.i].activeSelf)
            {
                this.poolSuBianchi_FAKE[this.i].transform.position = new UnityEngine.Vector3(-10, 0, 0);
                this.poolSuBianchi_FAKE[this.i].SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Same as IstanziaSU, for the poolSuNeri pool that Spawna uses for down arrows.
    /// </summary>
    public virtual void IstanziaGIU()
    {
        this.i = 0;
        for (; this.i < this.poolSuNeri.Length; this.i++)
        {
            if (!this.poolSuNeri[this.i].activeSelf)
            {
                this.poolSuNeri[this.i].transform.position = new UnityEngine.Vector3(-10, 0, 0);
                this.poolSuNeri[this.i].SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Same as IstanziaSU, for the fake down pool.
    /// </summary>
    public virtual void IstanziaGIU_Fake()
    {
        this.i = 0;
        for (; this.i < this.poolSuNeri_FAKE.Length; this.i++)
        {
            if (!this.poolSuNeri_FAKE[this.i].activeSelf)
            {
                this.poolSuNeri_FAKE[this.i].transform.position = new UnityEngine.Vector3(-10, 0, 0);
                this.poolSuNeri_FAKE[this.i].SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Coroutine that ends the round. Its bookkeeping runs once, because Sbagliato checks perso
    /// before starting it.
    /// </summary>
    public virtual System.Collections.IEnumerator Perso()
    {
        if (this.controller)
        {
            this.controller.contaPartite += 1;
            this.controller.lastScoreUltimo = this.punti;
            // Inserts the score into the descending top-four list, shifting lower entries down and
            // dropping the last one. A tie ranks above the existing score. Example: [50,40,30,20]
            // with 35 becomes [50,40,35,30].
            if (this.controller.lastScoreUltimo >= this.controller.bestScores[0])
            {
                this.controller.bestScores[3] = this.controller.bestScores[2];
                this.controller.bestScores[2] = this.controller.bestScores[1];
                this.controller.bestScores[1] = this.controller.bestScores[0];
                this.controller.bestScores[0] = this.controller.lastScoreUltimo;
            }
            else
            {
                if (this.controller.lastScoreUltimo >= this.controller.bestScores[1])
                {
                    this.controller.bestScores[3] = this.controller.bestScores[2];
                    this.controller.bestScores[2] = this.controller.bestScores[1];
                    this.controller.bestScores[1] = this.controller.lastScoreUltimo;
                }
                else
                {
                    if (this.controller.lastScoreUltimo >= this.controller.bestScores[2])
                    {
                        this.controller.bestScores[3] = this.controller.bestScores[2];
                        this.controller.bestScores[2] = this.controller.lastScoreUltimo;
                    }
                    else
                    {
                        if (this.controller.lastScoreUltimo >= this.controller.bestScores[3])
                        {
                            this.controller.bestScores[3] = this.controller.lastScoreUltimo;
                        }
                    }
                }
            }
            // Adds this round's points to the running total that the shops display and Overlay
            // compares against.
            this.controller.puntiTotali += punti;
            // With autoSubmit set, the score is sent by message to the Submit method on the
            // submitScore object.
            if (this.controller.autoSubmit)
            {
                this.submitScore.SendMessage("Submit");
            }
        }
        // Blocks further input and stops spawning.
        this.perso = true;
        this.noInput = true;
        // Fades the loss overlay in over 0.5 s, and the loss menu appears once that same 0.5 s has
        // passed.
        LeanTween.alpha(((UnityEngine.RectTransform)this.overlayPerso.GetComponent(typeof(UnityEngine.RectTransform)))
            , 1f
            , 0.5f).setUseEstimatedTime(true);
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.menuPerso.SetActive(true);
        yield return new UnityEngine.WaitForSeconds(0.75f);
        // An interstitial is shown only from the tenth round on and once contaPartite reaches
        // sogliaPartite, 1.5 s after the menu appears. Resetting contaPartite then starts the next
        // count.
        if (this.controller && (this.controller.partite >= 10) && (this.controller.contaPartite >= this.controller.sogliaPartite))
        {
            yield return new UnityEngine.WaitForSeconds(0.75f);
            this.controller.ShowInterstitial();
            this.controller.contaPartite = 0;
        }
    }

    /// <summary>
    /// Tweens the background to colore over 1 second. A call made while a tween is still running on
    /// sfondo is ignored, not queued.
    /// </summary>
    public virtual void CambiaSfondo(UnityEngine.Color colore)
    {
        if (!LeanTween.isTweening(this.sfondo.gameObject))
        {
            LeanTween.color(((UnityEngine.RectTransform)this.sfondo.GetComponent(typeof(UnityEngine.RectTransform)))
                , colore
                , 1).setUseEstimatedTime(true);
        }
    }
}
