// The host: does the engine's part for the game's scripts. It builds each scene in code, wired as
// the editor would, runs frames of 1/60 s and reads one command a line from standard input.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // What each control does when clicked, as its scene wires it.
    static readonly Dictionary<GameObject, System.Action<string>> eventi = new Dictionary<GameObject, System.Action<string>>();

    public static void Main(string[] args)
    {
        // With no argument the preferences are read from and saved to PlayerPrefs.txt in the
        // working directory.
        Avvia(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
        string riga;
        // Reading stops at the end of input or as soon as Engine.quit is set, since
        // Application.Quit sets it.
        while (!Engine.quit && (riga = System.Console.ReadLine()) != null)
            Esegui(riga);
        // At the end of input the game is quit here, so OnApplicationQuit still reaches the
        // scripts. If Engine.quit is already set, this second broadcast is skipped.
        if (!Engine.quit)
            Application.Quit();
    }

    // Builds the first scene and runs until the Controller leaves it.
    public static void Avvia(string file)
    {
        // Engine.Reset clears objects, scenes, routines and PlayerPrefs, so a second Avvia starts
        // from nothing.
        Engine.Reset();
        eventi.Clear();
        // This must come after Engine.Reset, which sets PlayerPrefs.file back to null; the file
        // itself is read on first PlayerPrefs use.
        PlayerPrefs.file = file;
        // Scenes are registered in this order, and that order is the level index OnLevelWasLoaded
        // receives: Avvio 0, SchermataNome 1, MenuHome 2, Negozio 3, Classifica 4, Gioco 5. A
        // builder runs only when its scene loads.
        Engine.Scene("Avvio", () =>
        {
            GameObject controller = Obj("Controller");
            // SubmitScore finds the Controller through this tag with FindGameObjectWithTag.
            controller.tag = "Controller";
            controller.AddComponent<Controller>().sogliaPartite = 3;
        });
        Engine.Scene("SchermataNome", () =>
        {
            Nome();
            Pulsante ok = Bottone("Ok", p => p.CambiaLivello("MenuHome"));
            ok.richiedeNome = ok.comparsa = true;
            LocalizedText titolo = Add<Text>("Titolo").gameObject.AddComponent<LocalizedText>();
            titolo.inglese = "What's your name?";
            titolo.italiano = "Come ti chiami?";
            titolo.resize = 30;
        });
        Engine.Scene("MenuHome", () =>
        {
            foreach ((string nome, string scena) in new[] { ("Gioca", "Gioco"), ("Negozio", "Negozio"), ("Classifica", "Classifica"), ("Esci", "Esci") })
                Bottone(nome, p => p.CambiaLivello(scena)).comparsa = true;
            Slider volume = Add<Slider>("Volume");
            volume.value = 1;
            Pulsante cursore = volume.gameObject.AddComponent<Pulsante>();
            cursore.slider = volume;
            // A click with no value parses "" and throws FormatException, which Esegui reports as
            // "Not a number". For example, "click Volume 0.5" sets the slider to 0.5 before
            // AggiornaVolume runs.
            eventi[volume.gameObject] = v => { volume.value = float.Parse(v ?? "", CultureInfo.InvariantCulture); cursore.AggiornaVolume(); };
            Bottone("Prova", p => p.TestaSuono()).gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Prova" };
            Toggle auto = Add<Toggle>("AutoSubmit");
            Pulsante interruttore = auto.gameObject.AddComponent<Pulsante>();
            interruttore.autoSubmit = true;
            // The value is ignored, and each click flips the toggle.
            eventi[auto.gameObject] = v => { auto.isOn = !auto.isOn; interruttore.AutoSubmit(); };
            Nome();
            Add<Pendolo>("Pendolo").speed = new Vector3(1, 2, 0);
            Add<Rotazione>("Rotazione").z = 90;
            Ingrandisci ingrandisci = Add<Ingrandisci>("Ingrandisci");
            ingrandisci.x = ingrandisci.y = 0.2f;
            ingrandisci.velocita = 180;
        });
        Engine.Scene("Negozio", () =>
        {
            GestoreFecceShop frecce = Add<GestoreFecceShop>("NegozioFrecce");
            // Articoli returns the three item buttons and fills overlay with their two locks
            // through the out parameter.
            frecce.bottoni = Articoli("Frecce", out frecce.overlay, frecce.CambiaBottone, frecce.CambiaBottoneNum);
            // The cast holds because every GameObject built in the stub engine gets a
            // RectTransform as its transform.
            frecce.selettore = (RectTransform)Obj("SelettoreFrecce").transform;
            GestoreViteShop cuori = Add<GestoreViteShop>("NegozioCuori");
            cuori.bottoni = Articoli("Cuori", out cuori.overlay, cuori.CambiaBottone, cuori.CambiaBottoneNum);
            cuori.selettore = (RectTransform)Obj("SelettoreCuori").transform;
            cuori.scritta = Add<Text>("PuntiTotali");
            Add<Pulsante>("Indietro").scenaPrecedente = "MenuHome";
        });
        Engine.Scene("Classifica", () =>
        {
            GameObject gestore = Obj("Classifiche");
            GestoreLeaderBoard2 locale = gestore.AddComponent<GestoreLeaderBoard2>();
            GestoreLeaderboard online = gestore.AddComponent<GestoreLeaderboard>();
            // Locale starts inactive, so its Score texts are neither listed by "screen" nor
            // clickable until it is activated.
            locale.menuLeaderBoard = Obj("Locale", null, false);
            for (int i = 0; i < 4; i++)
            {
                Pulsante score = Add<Text>("Score" + i, locale.menuLeaderBoard).gameObject.AddComponent<Pulsante>();
                score.prendiScore = true;
                score.scoreDaPrendere = i;
            }
            // Both managers share the same three buttons, and each button's lambda keeps its own
            // period name m.
            locale.bottoni = online.pulsanti = new[] { "All", "Month", "Week" }.Select(m => Tasto(m, () => online.CambiaModalita(m))).ToArray();
            Tasto("ApriLocale", locale.ApriLocal);
            Tasto("ChiudiLocale", locale.ChiudiLocal);
            online.mostraScore = Add<MostraScore>("Punteggi").gameObject;
            Add<Pulsante>("Indietro").scenaPrecedente = "MenuHome";
        });
        Engine.Scene("Gioco", () =>
        {
            ControllerLivello livello = Add<ControllerLivello>("Livello");
            livello.gameObject.AddComponent<AudioSource>();
            livello.suoni = new[] { new AudioClip { name = "Giusto" } };
            livello.poolSuBianchi = Pool("Bianca", "Su", livello);
            livello.poolSuNeri = Pool("Nera", "Giu", livello);
            // Each fake pool carries the opposite tag to the real pool of the same colour.
            livello.poolSuBianchi_FAKE = Pool("BiancaFake", "Giu", livello);
            livello.poolSuNeri_FAKE = Pool("NeraFake", "Su", livello);
            livello.cuori = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                SpriteChanger cuore = Add<Image>("Cuore" + i).gameObject.AddComponent<SpriteChanger>();
                cuore.controllerLivello = livello;
                cuore.sprite = Sprites("Cuore");
                ((RectTransform)cuore.transform).anchoredPosition = new Vector2(50 * i, 200);
                livello.cuori[i] = cuore.gameObject;
            }
            livello.vite = 2;
            livello.sogliaSwipe = 50;
            livello.timerFrecce = livello.timerFrecceTimer = 1;
            livello.musica = Add<AudioSource>("Musica");
            livello.buzzer = Add<AudioSource>("Buzzer");
            livello.buzzer.clip = new AudioClip { name = "Buzzer" };
            livello.scrittaPunti = Add<Text>("Punti");
            livello.overlayPerso = Add<Image>("OverlayPerso");
            livello.overlayPerso.color = new Color(0, 0, 0, 0);
            // MenuPerso starts inactive, so Click ignores Riprova, Menu and Invia until the menu
            // becomes active.
            livello.menuPerso = Obj("MenuPerso", null, false);
            Bottone("Riprova", p => p.CambiaLivello("Gioco"), livello.menuPerso);
            Bottone("Menu", p => p.CambiaLivello("MenuHome"), livello.menuPerso);
            // livello.submitScore is only assigned further down, but the lambda reads it at click
            // time, when it is already set.
            Bottone("Invia", p => { livello.submitScore.SendMessage("Submit"); p.Scomparsa(); }, livello.menuPerso).pulsanteSubmit = true;
            livello.menuPausa = Obj("MenuPausa", null, false);
            Tasto("Riprendi", livello.Pausa, livello.menuPausa);
            livello.sfondo = Add<Image>("Sfondo");
            livello.submitScore = Add<SubmitScore>("SubmitScore").gameObject;
            Tasto("Pausa", livello.Pausa).gameObject.AddComponent<Pulsante>().scenaPrecedente = "MenuHome";
        });
        // Engine.Start builds Avvio without OnLevelWasLoaded.
        Engine.Start("Avvio");
        // At most 300 frames (5 s at 1/60 s) run while Avvio stays loaded. The loop stops as soon
        // as a script loads another scene, and otherwise Avvia returns after 5 s anyway.
        for (int i = 0; i < 300 && Application.loadedLevelName == "Avvio"; i++)
            Frame();
    }

    public static void Esegui(string riga)
    {
        // The line splits into at most three words, and the third keeps any further spaces: "click
        // Nome Ann Lee" gives "click", "Nome" and "Ann Lee".
        string[] parole = riga.Trim().Split(new[] { ' ' }, 3, System.StringSplitOptions.RemoveEmptyEntries);
        // This joins the first two words, so "swipe up" matches however many spaces separate them.
        string comando = string.Join(" ", parole.Take(2));
        float secondi;
        // The second word is looked up for every command. An unknown name gives null, so a click
        // on it falls through to "Can't read".
        GameObject oggetto = parole.Length > 1 ? Trova(parole[1]) : null;
        if (parole.Length > 1 && parole[0] == "click" && oggetto != null)
        {
            try
            {
                Click(oggetto, parole.Length > 2 ? parole[2] : null);
            }
            catch (System.FormatException)
            {
                System.Console.WriteLine("Not a number: " + riga);
            }
        }
        else if (comando == "swipe up" || comando == "swipe down")
        {
            // A swipe is a press at (400, 300) and a release 200 px above or below it, at (400,
            // 500) or (400, 100), each in its own frame.
            Vector2 da = new Vector2(400, 300);
            Premi(da, TouchPhase.Began);
            Premi(new Vector2(da.x, da.y + (comando == "swipe up" ? 200 : -200)), TouchPhase.Ended);
        }
        else if (riga.Trim() == "key escape")
        {
            // The key counts as down for this one frame only; Input.Clear removes it at the
            // frame's end.
            Input.keysDown.Add(KeyCode.Escape);
            Frame();
        }
        else if (parole.Length == 2 && parole[0] == "wait" && float.TryParse(parole[1], NumberStyles.Float, CultureInfo.InvariantCulture, out secondi))
        {
            // The time is rounded to whole frames, with halves going to the even count: "wait 0.5"
            // runs 30 frames and "wait 0.01" runs 1. The loop stops early if the game quits.
            for (int i = 0; i < System.Math.Round(secondi * 60) && !Engine.quit; i++)
                Frame();
        }
        else if (riga.Trim() == "screen")
            Schermo();
        else
            System.Console.WriteLine("Can't read: " + riga);
    }

    public static GameObject Trova(string nome)
    {
        // With duplicate names the earliest-created object wins, and inactive objects can be found
        // too.
        return Engine.objects.FirstOrDefault(o => o.name == nome);
    }

    // Nothing happens for an inactive object, a disabled control or a shop item under its lock.
    static void Click(GameObject oggetto, string valore)
    {
        Selectable controllo = oggetto.GetComponent<Selectable>();
        // Any active direct child carrying an Overlay counts as a lock; the shop's Lucchetto
        // children are such objects.
        bool bloccato = Engine.objects.Any(o => o.transform.parent == oggetto.transform && o.activeInHierarchy && o.GetComponent<Overlay>() != null);
        if (oggetto.activeInHierarchy && (controllo == null || controllo.interactable) && !bloccato && eventi.ContainsKey(oggetto))
            eventi[oggetto](valore);
    }

    // One frame of a press or a release: a touch on Android, the mouse elsewhere.
    static void Premi(Vector2 posizione, TouchPhase fase)
    {
        // Engine.Reset sets the platform to LinuxPlayer, so the mouse path runs unless the
        // platform is changed.
        if (Application.platform == RuntimePlatform.Android)
            Input.touches.Add(new Touch { position = posizione, phase = fase });
        else
        {
            Input.mousePosition = posizione;
            Input.mouseDown = fase == TouchPhase.Began;
            Input.mouseUp = fase == TouchPhase.Ended;
        }
        Frame();
    }

    // A scene load is followed by the new scene's first frame, as when it first shows.
    static void Frame()
    {
        string scena = Application.loadedLevelName;
        Engine.Frame(1 / 60f);
        if (scena != Application.loadedLevelName)
            Engine.Frame(1 / 60f);
    }

    static void Schermo()
    {
        System.Console.WriteLine(Application.loadedLevelName);
        // Objects are listed in creation order.
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string riga = "  " + o.name;
            Text testo = o.GetComponent<Text>();
            InputField campo = o.GetComponent<InputField>();
            Toggle interruttore = o.GetComponent<Toggle>();
            Slider cursore = o.GetComponent<Slider>();
            Selectable controllo = o.GetComponent<Selectable>();
            // This tests the engine's bool conversion, which is false for a missing or destroyed
            // component.
            if (testo)
                riga += " \"" + testo.text + "\"";
            if (campo)
                riga += " [" + campo.text + "]";
            if (interruttore)
                riga += interruttore.isOn ? " on" : " off";
            if (cursore)
                riga += " " + cursore.value;
            if (controllo && !controllo.interactable)
                riga += " disabled";
            if (o.GetComponent<Freccia>() != null || o.GetComponent<SpriteChanger>() != null)
                riga += " at " + o.transform.position;
            System.Console.WriteLine(riga);
        }
    }

    static GameObject Obj(string nome, GameObject padre = null, bool attivo = true)
    {
        GameObject o = new GameObject(nome);
        if (padre != null)
            o.transform.parent = padre.transform;
        // While a scene is being built, Engine.building stops SetActive from sending OnEnable;
        // Engine.Build sends it afterwards to each new active object.
        o.SetActive(attivo);
        return o;
    }

    static T Add<T>(string nome, GameObject padre = null) where T : Component, new()
    {
        // Each component gets an object of its own, created with the given name.
        return Obj(nome, padre).AddComponent<T>();
    }

    static Button Tasto(string nome, System.Action azione, GameObject padre = null)
    {
        Button tasto = Add<Button>(nome, padre);
        // The click value is dropped for plain buttons.
        eventi[tasto.gameObject] = v => azione();
        return tasto;
    }

    static Pulsante Bottone(string nome, System.Action<Pulsante> azione, GameObject padre = null)
    {
        Pulsante pulsante = null;
        // The lambda captures the variable pulsante, which is assigned right after; it is set by
        // the time any click can reach it.
        pulsante = Tasto(nome, () => azione(pulsante), padre).gameObject.AddComponent<Pulsante>();
        return pulsante;
    }

    static void Nome()
    {
        InputField campo = Add<InputField>("Nome");
        Pulsante pulsante = campo.gameObject.AddComponent<Pulsante>();
        pulsante.nomePredefinito = true;
        // A click with no value empties the name, and "click Nome Ann" sets it to "Ann" before
        // CambiaNome runs.
        eventi[campo.gameObject] = v => { campo.text = v ?? ""; pulsante.CambiaNome(campo.text); };
    }

    // Three shop items side by side, the second and the third under a lock.
    static Button[] Articoli(string nome, out GameObject[] lucchetti, System.Action<RectTransform> cambiaBottone, System.Action<int> cambiaBottoneNum)
    {
        Button[] articoli = new Button[3];
        lucchetti = new GameObject[2];
        for (int i = 0; i < 3; i++)
        {
            // The copy gives each item's lambda its own index, not the loop variable's final value
            // of 3.
            int n = i;
            RectTransform rect = (RectTransform)(articoli[i] = Add<Button>(nome + i)).transform;
            // The items sit at x 0, 100 and 200.
            rect.anchoredPosition = new Vector2(100 * i, 0);
            eventi[rect.gameObject] = v => { cambiaBottone(rect); cambiaBottoneNum(n); };
            if (i > 0)
            {
                Overlay lucchetto = Add<Overlay>("Lucchetto" + nome + i, rect.gameObject);
                // Item 1 gets 50 and item 2 gets 200. Their locks fill lucchetti[0] and
                // lucchetti[1].
                lucchetto.puntiRichiesti = i == 1 ? 50 : 200;
                lucchetto.scritta = lucchetto.gameObject.AddComponent<Text>();
                lucchetti[i - 1] = lucchetto.gameObject;
            }
        }
        return articoli;
    }

    static GameObject[] Pool(string nome, string tag, ControllerLivello livello)
    {
        GameObject[] pool = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The arrows start inactive, so they get no Start or Update until something activates
            // them.
            Freccia freccia = Obj(nome + i, null, false).AddComponent<Freccia>();
            freccia.gameObject.tag = tag;
            freccia.gameObject.AddComponent<SpriteRenderer>();
            freccia.controllerLivello = livello;
            freccia.velocita = 8;
            freccia.sprite = Sprites(nome);
            pool[i] = freccia.gameObject;
        }
        return pool;
    }

    static Sprite[] Sprites(string nome)
    {
        // For example, Sprites("Cuore") gives Cuore0, Cuore1 and Cuore2.
        return Enumerable.Range(0, 3).Select(i => new Sprite { name = nome + i }).ToArray();
    }
}
