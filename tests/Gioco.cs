/*
 * Helpers that play the game the way a user does, by sending Program command lines such as "click
 * X", "wait seconds" or "swipe up" and finding objects by name or tag. Vai goes from a fresh
 * launch through the name screen, using the name Mario. Livello stops arrows from spawning on
 * their own; Spawna forces one spawn and returns that arrow. Perdi uses these to end a game with a
 * chosen score.
 */
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes with its commands, as a user does.
static class Gioco
{
    public static Controller Avvia(string file = null)
    {
        Program.Avvia(file);
        return IlController;
    }

    /// <summary>
    /// Looked up by tag on every call, so it finds the Controller present after any scene load.
    /// </summary>
    public static Controller IlController { get { return GameObject.FindGameObjectWithTag("Controller").GetComponent<Controller>(); } }

    public static void Fai(params string[] righe)
    {
        foreach (string riga in righe)
            Program.Esegui(riga);
    }

    public static T Di<T>(string nome) { return Program.Trova(nome).GetComponent<T>(); }

    // A first launch, through the name screen to MenuHome, then to the scene.
    public static Controller Vai(string pulsante = null)
    {
        Avvia();
        Fai("click Nome Mario", "wait 0.1", "click Ok", "wait 1.1");
        if (pulsante != null)
            Fai("click " + pulsante, "wait 1.1");
        return IlController;
    }

    // Spawns on timer only when the test runs it out.
    public static ControllerLivello Livello()
    {
        ControllerLivello livello = Di<ControllerLivello>("Livello");
        // With a large timerFrecce, no arrow spawns during the short waits the tests use.
        livello.timerFrecce = 100;
        return livello;
    }

    public static GameObject[] Frecce(ControllerLivello livello)
    {
        return livello.poolSuBianchi.Concat(livello.poolSuNeri).Concat(livello.poolSuBianchi_FAKE).Concat(livello.poolSuNeri_FAKE).ToArray();
    }

    public static GameObject Spawna(ControllerLivello livello)
    {
        // Zeroing the countdown, then advancing about one 60 fps frame, triggers exactly one
        // spawn.
        livello.timerFrecceTimer = 0;
        Fai("wait 0.017");
        // First throws if no free active arrow is found, which fails the test.
        return Frecce(livello).First(f => f.activeSelf && !f.GetComponent<Freccia>().presa);
    }

    public static string Swipe(GameObject freccia, bool giusto)
    {
        // giusto true sends the swipe that matches the arrow: "swipe up" for an arrow tagged "Su".
        return freccia.CompareTag("Su") == giusto ? "swipe up" : "swipe down";
    }

    public static void Perdi(ControllerLivello livello, int punti)
    {
        livello.punti = punti;
        // With no lives left, the wrong swipe below ends the game with punti as the final score.
        livello.vite = 0;
        Fai(Swipe(Spawna(livello), false));
    }
}
