/*
 * Tests that a lost game reaches LeaderboardServer as "name score", either by clicking Invia or,
 * with autoSubmit on, with no click. They also test that the leaderboard lists badges from the
 * best score down, and that interstitials are counted only from a given number of games.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Gioco;

public class ClassificaTest
{
    [Fact]
    public void InviaEAutoSubmitMandanoNomeEPunti()
    {
        // LeaderboardServer.entries is static and outlives each test, so it is emptied first; the
        // expected lists below count from zero.
        LeaderboardServer.entries.Clear();
        Controller controller = Vai("Gioca");
        Perdi(Livello(), 40);
        Fai("wait 0.6", "click Invia", "wait 0.5");
        // A zero x scale shows Invia has been shrunk away once the score was sent.
        Assert.Equal(0, Program.Trova("Invia").transform.localScale.x);
        controller.autoSubmit = true;
        Fai("click Riprova", "wait 1.1");
        // With autoSubmit set, this second loss is sent with no click, so it appears after the
        // first entry.
        Perdi(Livello(), 12);
        Assert.Equal(new[] { "Mario 40", "Mario 12" }, LeaderboardServer.entries.Select(e => e.name + " " + e.score));
    }

    [Fact]
    public void OgniModalitaMostraIBadgeDalMigliore()
    {
        LeaderboardServer.entries.Clear();
        LeaderboardServer.Submit("Anna", 5);
        LeaderboardServer.Submit("Bruno", 9);
        Vai("Classifica");
        Fai("click All", "wait 0.1", "click Week", "wait 0.1");
        Assert.Equal(new[] { "1. Bruno 9", "2. Anna 5" }, GameObject.FindGameObjectsWithTag("Badge").Select(b => b.GetComponent<Text>().text));
        // Week, the last mode clicked, is the only button left non-interactable.
        Assert.Equal(new[] { true, true, false }, new[] { "All", "Month", "Week" }.Select(m => Di<Button>(m).interactable));
    }

    [Fact]
    public void InterstitialDalDecimaPartitaOgniSogliaPartite()
    {
        Controller controller = Vai();
        // Starting from 8 games played with contaPartite at 5, the three losses below expect 0,
        // then 1, then still 1 new interstitials, and contaPartite ends at 1.
        controller.partite = 8;
        controller.contaPartite = 5;
        int prima = Appodeal.interstitials;
        Fai("click Gioca");
        foreach (int attesi in new[] { 0, 1, 1 })
        {
            Fai("wait 1.1");
            Perdi(Livello(), 1);
            Fai("wait 2.1", "click Riprova");
            Assert.Equal(prima + attesi, Appodeal.interstitials);
        }
        Assert.Equal(1, controller.contaPartite);
    }
}
