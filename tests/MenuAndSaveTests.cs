/*
 * Checks the start menu and the save file together: menu input is given to Run as command strings,
 * and the results are read from the scene and from SaveSystem.LoadData or the Save component.
 * Tests that need a saved world call NewWorld first. Host.Start restarts the game, so the next
 * load reads what the earlier run wrote.
 */
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuAndSaveTests : GameTest
{
    [Fact]
    public void FirstStartShowsAndSavesTheDefaultWorlds()
    {
        Run("wait 0.1");
        // The expected label has two spaces between each pair of words.
        Assert.Equal("Create  new  World", Get<Text>("World 3").text);
        Assert.All(SaveSystem.LoadData().worlds, world => Assert.Equal("Create  new  World", world.worldName));
    }

    [Fact]
    public void CreatingAWorldNamesSavesAndLoadsIt()
    {
        Run("click Singleplayer", "click \"World 2\"");
        Assert.True(Host.Find("CreateWorldMenu").activeSelf);
        Run("click Create");
        // With the name field still empty, Create does not leave the StartMenu scene.
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);

        Run("type WorldName Isle", "click Create");
        Assert.Equal("Island_Offline", SceneManager.GetActiveScene().name);
        // The "World 2" slot maps to index 1, which is also its index in the saved worlds list.
        Assert.Equal(1, GameManager.worldNum);
        var world = SaveSystem.LoadData().worlds[1];
        Assert.Equal("Isle", world.worldName);
        Assert.False(world.empty);
    }

    [Fact]
    public void ASavedWorldOpensTheIsland()
    {
        NewWorld();
        Host.Start();
        Run("wait 0.1", "click Singleplayer", "click \"World 1\"");
        Assert.Equal("Island_Offline", SceneManager.GetActiveScene().name);
        Assert.Equal(0, GameManager.worldNum);
    }

    [Fact]
    public void TheSaveIsWrittenAndReadBackOnTheNextStart()
    {
        NewWorld();
        Run("touch Use woodlog", "button Use", "wait 0.1");
        Assert.Contains("\"woodlog\"", File.ReadAllText(SavePath));

        Host.Start();
        Run("wait 0.1");
        Assert.Equal("Isle", Get<Text>("World 1").text);
        var save = Get<Save>("GameManager");
        Assert.Equal("Player", save.nickName);
        Assert.Equal("woodlog", save.worlds[0].invSave[0].ItemName[0]);
        // Use on the touched woodlog left a stack of 3 in the first inventory slot.
        Assert.Equal(3, save.worlds[0].invSave[0].ItemCount[0]);
        Assert.Equal(4, save.worlds[0].chests[0].slots);
    }
}
