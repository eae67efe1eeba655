using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AvvioTest
{
    static Controller Avvia(string file)
    {
        Engine.Reset();
        PlayerPrefs.file = file;
        Engine.Scene("Avvio", () => { GameObject c = new GameObject("Controller"); c.tag = "Controller"; c.AddComponent<Controller>(); });
        Engine.Scene("SchermataNome", () => { });
        Engine.Scene("MenuHome", () => { });
        Engine.Start("Avvio");
        Aspetta(1.2f);
        return GameObject.FindGameObjectWithTag("Controller").GetComponent<Controller>();
    }

    static void Aspetta(float secondi)
    {
        for (int i = 0; i < secondi * 60; i++)
            Engine.Frame(1 / 60f);
    }

    [Fact]
    public void PrimoAvvioChiedeIlNomePoiSalvaEVaAlMenu()
    {
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".txt");
        Controller controller = Avvia(file);
        Assert.Equal("Avvio", Application.loadedLevelName);
        Aspetta(0.1f);
        Assert.Equal("SchermataNome", Application.loadedLevelName);
        Assert.True(PlayerPrefsX.GetBool("PrimaVolta"));

        controller.nome = "Mario";
        controller.volume = 0.5f;
        Application.LoadLevel("MenuHome");
        Engine.Frame(1 / 60f);
        Assert.False(controller.primaVolta);

        controller = Avvia(file);
        Aspetta(0.1f);
        Assert.Equal("MenuHome", Application.loadedLevelName);
        Assert.Equal("Mario", controller.nome);
        Assert.Equal(new int[4], controller.bestScores);
        Assert.Equal(0.5f, AudioListener.volume);
        System.IO.File.Delete(file);
    }
}
