/*
 * Tests a round in the Gioco scene through forced spawns and swipes. They cover scoring, losing
 * lives by a wrong swipe or by timeout, and reuse of pooled arrows. They also cover Android touch
 * thresholds, fake arrows from 90 points, pause, the end-of-game results and menu, and a
 * background colour change that ignores a new colour while one is running.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Gioco;

public class PartitaTest
{
    [Fact]
    public void UnaPartitaSegnaPuntiEPerdeVite()
    {
        Vai("Gioca");
        ControllerLivello livello = Livello();
        GameObject freccia = Spawna(livello);
        // A swipe matching the arrow scores 1 point and plays the level's AudioSource.
        Fai(Swipe(freccia, true));
        Assert.Equal(1, livello.punti);
        Assert.True(livello.GetComponent<AudioSource>().isPlaying);
        Fai("wait 0.5");
        Assert.False(freccia.activeSelf);
        Assert.Equal("1", Di<Text>("Punti").text);
        GameObject altra = null;
        // Arrows come from pools: spawning and clearing up to 20 arrows ends once the first arrow
        // object comes back, and correct swipes leave vite at 2.
        for (int i = 0; i < 20 && altra != freccia; i++)
        {
            altra = Spawna(livello);
            Fai(Swipe(altra, true), "wait 0.5");
        }
        Assert.Same(freccia, altra);
        Assert.Equal(2, livello.vite);

        // A wrong swipe plays the buzzer, drops vite from 2 to 1 and moves cuori[2] to y = -200.
        Fai(Swipe(Spawna(livello), false), "wait 0.5");
        Assert.True(livello.buzzer.isPlaying);
        Assert.Equal(1, livello.vite);
        Assert.Equal(-200, livello.cuori[2].transform.position.y);
        freccia = Spawna(livello);
        // An arrow left unswiped deactivates within 2.6 s and costs the last life.
        Fai("wait 2.6");
        Assert.False(freccia.activeSelf);
        Assert.Equal(0, livello.vite);
    }

    [Fact]
    public void SuAndroidSiSwipaColTocco()
    {
        Vai();
        Application.platform = RuntimePlatform.Android;
        Fai("click Gioca", "wait 1.1");
        ControllerLivello livello = Livello();
        // On Android a touch swipe shorter than sogliaSwipe is ignored; the same swipe succeeds
        // once the threshold drops from 300 to 50.
        livello.sogliaSwipe = 300;
        GameObject freccia = Spawna(livello);
        Fai(Swipe(freccia, true));
        Assert.False(freccia.GetComponent<Freccia>().presa);
        livello.sogliaSwipe = 50;
        Fai(Swipe(freccia, true));
        Assert.Equal(1, livello.punti);
        // direzionePresa is +1 for an arrow tagged "Su" and -1 otherwise, so the product is 1 for
        // a correct swipe.
        Assert.Equal(1, freccia.GetComponent<Freccia>().direzionePresa * (freccia.CompareTag("Su") ? 1 : -1));
    }

    [Fact]
    public void LeFrecceFalseArrivanoDa90Punti()
    {
        Vai("Gioca");
        ControllerLivello livello = Livello();
        // A fixed seed makes the 40 random spawns the same on every run.
        Random.InitState(1);
        foreach (int punti in new[] { 89, 90 })
        {
            livello.punti = punti;
            int false_ = 0;
            for (int i = 0; i < 40; i++)
            {
                livello.Spawna();
                false_ += livello.poolSuBianchi_FAKE.Concat(livello.poolSuNeri_FAKE).Count(f => f.activeSelf);
                // Every arrow is cleared after each spawn, so the next count sees only the new
                // spawn.
                foreach (GameObject f in Frecce(livello))
                    f.SetActive(false);
            }
            // At 89 points no fake arrow appears in 40 spawns; at 90 at least one does.
            Assert.Equal(punti < 90, false_ == 0);
        }
    }

    [Fact]
    public void PausaERipresa()
    {
        Vai("Gioca");
        ControllerLivello livello = Livello();
        GameObject freccia = Spawna(livello);
        // While paused the swipe is ignored and the arrow stops moving, so x stays the same and no
        // point is scored.
        Fai("click Pausa", "wait 0.5", Swipe(freccia, true));
        float x = freccia.transform.position.x;
        Fai("wait 0.5");
        Assert.Equal(x, freccia.transform.position.x);
        Assert.Equal(0, livello.punti);
        Assert.True(livello.musica.mute);
        Assert.True(Program.Trova("MenuPausa").activeSelf);
        Fai("click Riprendi", "wait 0.1");
        Assert.True(freccia.transform.position.x > x);
        Assert.False(livello.musica.mute);
        Assert.False(Program.Trova("MenuPausa").activeSelf);
    }

    [Fact]
    public void FineDellaPartita()
    {
        Controller controller = Vai();
        controller.bestScores = new[] { 50, 40, 30, 20 };
        controller.puntiTotali = 5;
        Fai("click Gioca", "wait 1.1");
        Perdi(Livello(), 40);
        // A score of 40 enters the sorted top four as {50, 40, 40, 30}, dropping 20. puntiTotali
        // grows from 5 to 45, and the lost menu appears only after a delay.
        Assert.Equal(new[] { 50, 40, 40, 30 }, controller.bestScores);
        Assert.Equal(40, controller.lastScoreUltimo);
        Assert.Equal(45, controller.puntiTotali);
        Assert.False(Program.Trova("MenuPerso").activeSelf);
        Fai("wait 0.5");
        Assert.True(Program.Trova("MenuPerso").activeSelf);
        Fai("wait 0.1");
        Assert.True(Program.Trova("Invia").activeInHierarchy);

        controller.autoSubmit = true;
        Fai("click Riprova", "wait 1.1");
        Perdi(Livello(), 10);
        Fai("wait 0.6");
        Assert.Equal(new[] { 50, 40, 40, 30 }, controller.bestScores);
        // A score of 10 misses the top four, so bestScores is unchanged. With autoSubmit on, Invia
        // stays hidden.
        Assert.False(Program.Trova("Invia").activeSelf);

        controller.autoSubmit = false;
        Fai("click Riprova", "wait 1.1");
        // A score of 0 hides Invia even with autoSubmit off.
        Perdi(Livello(), 0);
        Fai("wait 0.6");
        Assert.False(Program.Trova("Invia").activeSelf);
    }

    [Fact]
    public void CambiaSfondoIgnoraUnColoreDuranteIlCambio()
    {
        Vai("Gioca");
        ControllerLivello livello = Di<ControllerLivello>("Livello");
        livello.CambiaSfondo(new Color(1, 0, 0));
        Fai("wait 0.5");
        // This second call comes during the change to red and is ignored: green is still partway,
        // and the colour ends at pure red.
        livello.CambiaSfondo(new Color(0, 0, 1));
        Assert.InRange(livello.sfondo.color.g, 0.01f, 0.99f);
        Fai("wait 0.6");
        Assert.Equal(new Color(1, 0, 0), livello.sfondo.color);
    }
}
