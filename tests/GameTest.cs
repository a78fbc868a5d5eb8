/*
 * Base class for the game tests. xUnit makes a new instance for every test, so this constructor
 * clears all objects, including inactive ones, before the host starts a fresh game. Engine state
 * is static and shared between tests, so tests never run in parallel. Tests drive the game only
 * through Host.Run command lines.
 */
using System.IO;
using Photon.Pun;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the host does, with an empty save folder and no Photon rooms.
public abstract class GameTest
{
    protected GameTest()
    {
        foreach (var t in Object.FindObjectsOfType<Transform>(true)) Object.Destroy(t.gameObject);
        // Destroy only queues objects, so one engine step runs before the new game is built.
        Engine.Step();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("island").FullName;
        PhotonCloud.Reset();
        GameManager.online = false;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Host.Start();
    }

    protected static string SavePath => Path.Combine(Application.persistentDataPath, "Main.save");

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    protected static T Get<T>(string name, int index = 0) => Host.Find(name, index).GetComponent<T>();

    protected static void NewWorld(string name = "Isle") =>
        Run("click Singleplayer", "click \"World 1\"", "type WorldName " + name, "click Create", "wait 0.1");

    protected static void GoOnline() => Run("key Escape", "click GoOnline", "wait 0.2");
}
