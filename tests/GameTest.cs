/*
 * Base for the xUnit game tests. Its constructor resets the host engine, gives each test new
 * temporary save and data folders, clears the menu's static page and level choice, and registers
 * the scenes. Its helpers load scenes, advance simulated time, find objects and read the saved map
 * data. Tests run one at a time because these statics and the host are shared by the whole
 * assembly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh with a save folder of its own and the example's scenes.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        // Static fields outlive a test, so without this the last test's choice would leak into the
        // next one.
        MapControl.mapSelected = 0;
        MapControl.currPage = 0;
        Scenes.Register();
    }

    protected static void Load(int scene, float seconds = 4)
    {
        SceneManager.LoadScene(scene);
        Host.Run(seconds);
    }

    /// <summary>The menu makes the save, then the level loads as clicking it would.</summary>
    protected static void Play(int page = 0, int level = 1, float seconds = 4)
    {
        Load(0, 1);
        MapControl.currPage = page;
        MapControl.mapSelected = level;
        Load(1, seconds);
    }

    protected static GameObject Player => Object.FindObjectOfType<PlayerControl>().gameObject;
    protected static UIGamePlay UI => GameManager.Ins.uiGamePlay;
    protected static T One<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Tagged(string tag) => Object.FindObjectsOfType<Collider2D>().First(c => c.CompareTag(tag)).gameObject;
    protected static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().First(t => t.name == name).gameObject;

    protected static DataListMap Save()
    {
        DataListMap data = null;
        // Returns null when no DataMap.json exists yet, because the loader leaves its target
        // untouched for a missing file.
        Ultis.LoadGameData("DataMap.json", ref data);
        return data;
    }

    protected static void Click(UnityEngine.UI.Button button, float seconds = 0.5f)
    {
        Host.Click(button);
        Host.Run(seconds);
    }
}
