using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new gameplay scene of the example host, with PlayerPrefs cleared.
/// </summary>
public abstract class SceneTest
{
    protected Gameplay game;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Advertisements.Instance = new Advertisements();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        game = new Gameplay();
    }

    protected SaveState State => SaveManager.Instance.state;
    protected RCC_CarControllerV3 Car => game.car;

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
            game.Run(command);
    }

    // The next start of the game, with what the state holds now saved first.
    protected void SaveAndRestart(string sceneName = "Gameplay")
    {
        SaveManager.Instance.Save();
        game = new Gameplay(sceneName);
    }

    protected bool Active(string name) => game.Find(name).activeSelf;
    protected bool Shown(string name) => game.Find<Canvas>(name).enabled;
    protected string Text(string name) => game.Find<Text>(name).text;
    protected Color ColorOf(string name) => game.Find<Graphic>(name).color;

    protected void StartRace()
    {
        Run("enter RacerStart1", "click StartMissionButton", "click StartCountdownButton", "wait 4");
    }
}
