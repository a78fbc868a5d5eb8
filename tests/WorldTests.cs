/*
 * Drives the island with scripted input and timed waits, then checks movement, the horse, trees,
 * sheep, the pause menu and sprite effects. Each test starts from NewWorld. GoOnline turns that
 * world into a hosted room, so an online check can follow an offline one. Timed outcomes are
 * compared within ranges, not exact values.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void EscapeShowsAndHidesThePauseMenuAndStopsTimeOnlyOffline()
    {
        NewWorld();
        Run("key Escape");
        Assert.True(Host.Find("PausePanel").activeSelf);
        // Offline, the pause sets the time scale to 0, and a second Escape sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        Run("key Escape");
        Assert.False(Host.Find("PausePanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        GoOnline();
        Run("key Escape");
        Assert.True(Host.Find("PausePanel").activeSelf);
        // Online, the panel still opens, but the time scale stays at 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheAxesWalkThePlayerAndFeedTheAnimator()
    {
        NewWorld();
        Run("axis 1 0", "wait 1");
        var player = Host.Find("Player");
        // One second of full right input moves the player to between x 4.5 and 5, and the
        // Horizontal parameter takes the axis value 1.
        Assert.InRange(player.transform.position.x, 4.5f, 5);
        Assert.Equal(1, player.GetComponent<Animator>().GetFloat("Horizontal"));
    }

    [Fact]
    public void FMountsTheHorseWhichCarriesItsRiderAndFDismounts()
    {
        NewWorld();
        var player = Host.Find("Player");
        Run("touch Horse Player", "key F", "axis 1 0", "wait 1");
        // While mounted, the same second of input moves the horse only to between 0.5 and 1, and
        // the rider is held at the horse's position.
        Assert.InRange(Host.Find("Horse").transform.position.x, 0.5f, 1);
        Assert.Equal(Host.Find("Horse").transform.position, player.transform.position);
        Assert.False(player.GetComponent<MovementScript>().enabled);

        Run("key F", "wait 1");
        Assert.True(player.GetComponent<MovementScript>().enabled);
        // The input is still held after dismounting, so another second of walking carries the
        // player to between 5.5 and 6.5.
        Assert.InRange(player.transform.position.x, 5.5f, 6.5f);
    }

    [Fact]
    public void OnlineTheRiderDismountsAfterAnotherPlayerLeftAndAnotherClientsRiderIsCarried()
    {
        NewWorld();
        GoOnline();
        var bob = PhotonCloud.Join("Bob");
        var horse = Get<Horse>("Horse");
        Run("touch Horse PlayerHost", "touch Horse Bob", "key F", "leave Horse Bob", "key F");
        // Bob's touch ends before the second F, so the host's F toggles the mount off and the
        // horse is free.
        Assert.False(horse.isUsed);

        horse.photonView.RPC("UseHorse", RpcTarget.All, bob.GetPhotonView().ViewID);
        Run("wait 0.1");
        Assert.Equal((true, bob.GetPhotonView().ViewID), (horse.isUsed, horse.PlayerSyncID));
        // UseHorse with Bob's view ID marks the horse as used by him and carries his avatar to the
        // horse.
        Assert.Equal(horse.transform.position, bob.transform.position);
    }

    [Fact]
    public void ATreeGrowsThroughItsStagesAndFadesWhileThePlayerIsBehindIt()
    {
        NewWorld();
        var tree = Get<TreeScript>("Tree");
        Run("wait 62");
        // After 62 seconds the tree is at stage 2 with a max life of 30, and it shows the young
        // tree instead of the sapling.
        Assert.Equal((2, 30), (tree.stage, tree.maxlife));
        Assert.True(Host.Find("YoungTree").activeSelf);
        Assert.False(Host.Find("Sapling").activeSelf);

        Run("touch TreeBehind PlayerCollider", "wait 0.1");
        // While the player is behind it, the sprite fades to partial alpha rather than vanishing.
        Assert.InRange(Get<SpriteRenderer>("TreeSprite").color.a, 0.2f, 0.9f);
    }

    [Fact]
    public void ClicksWithTheAxeCutAGrownTreeDownToWoodLogs()
    {
        NewWorld();
        var tree = Get<TreeScript>("Tree");
        tree.lifetime = 61;
        Run("wait 0.02");
        for (int i = 0; i < 6; i++) Run("click TreeHit");
        Run("wait 0.02");
        Assert.False(tree);
        var logs = Get<Item>("woodlog", 1);
        // Six axe clicks destroy the tree and leave one stack of 10 logs at (5, 3, 0).
        Assert.Equal((10, new Vector3(5, 3, 0)), (logs.count, logs.transform.position));
    }

    [Fact]
    public void SheepSpawnAwayFromThePlayersAndWander()
    {
        NewWorld();
        GoOnline();
        Run("other Bob", "wait 3.1");
        var sheep = Get<AnimalScript>("sheep(Clone)");
        var start = sheep.transform.position;
        Assert.True(Vector3.Distance(start, Host.Find("PlayerHost").transform.position) > 5);
        Assert.True(Vector3.Distance(start, Host.Find("Bob").transform.position) > 5);
        // Polls every 0.1 s, up to 100 times, until the sheep has a target other than the zero
        // vector.
        for (int i = 0; i < 100 && sheep.moveTo.Equals(default(Vector2)); i++) Run("wait 0.1");
        Assert.InRange(sheep.moveTo.x - start.x, -3, 2);
        Assert.InRange(sheep.moveTo.y - start.y, -3, 2);

        var flock = Object.FindObjectsOfType<AnimalScript>().Length;
        Object.Destroy(Host.Find("PlayerHost"));
        Object.Destroy(Host.Find("Bob"));
        Run("wait 3.1");
        // With both avatars destroyed, a further 3.1 s spawns no new sheep.
        Assert.Equal(flock, Object.FindObjectsOfType<AnimalScript>().Length);
    }

    [Fact]
    public void SpritesFadeAndOrderByHeightAndTheViewFollowsMouseAndTicks()
    {
        NewWorld();
        Assert.Same(Camera.main, Get<CustomCursor>("Main Camera").MainCam);
        Assert.Equal(2, Get<SpriteRenderer>("Rock").sortingOrder);
        Run("touch Rock Player", "wait 0.5");
        Assert.Equal(0.5f, Get<SpriteRenderer>("Rock").color.a, 2);
        Run("leave Rock Player", "wait 0.5");
        Assert.True(Get<SpriteRenderer>("Rock").color.a >= 1);

        Run("mouse 0 10");
        Assert.Equal(0, Host.Find("Rotation").transform.eulerAngles.z, 3);
        var (tick, text) = (Host.Find("TickMover").transform, Get<TextMesh>("TickText"));
        var (frame, angle) = (int.Parse(text.text), tick.eulerAngles.z);
        Run("wait 0.06");
        Assert.Equal(frame + 1, int.Parse(text.text));
        // Each 0.06 s tick raises the frame by one and turns the mover back 21.6 degrees, wrapped
        // into 0 to 360: an angle of 10 becomes 348.4.
        Assert.Equal((angle + 360 - 21.6f) % 360, tick.eulerAngles.z, 2);
    }
}
