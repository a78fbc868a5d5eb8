/*
 * Exercises the online side through Photon PUN: the room list, joining or creating a room, chat,
 * combat between avatars, and the state each networked component serializes. Avatars collects
 * every object tagged Player, so Assert.Single proves that only this client's avatar was spawned.
 * Sync copies one component's state into another without a network round trip, so one test can
 * compare the writer and the reader directly.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class NetworkTests : GameTest
{
    static GameObject[] Avatars => GameObject.FindGameObjectsWithTag("Player");

    /// <summary>
    /// The source writes into a writing stream, and those bytes become a reading stream for the
    /// target. Both sides must handle the same fields in the same order, and both arguments must
    /// implement IPunObservable or the cast throws.
    /// </summary>
    static void Sync(Component from, Component to)
    {
        var written = new PhotonStream(true, null);
        ((IPunObservable)from).OnPhotonSerializeView(written, new PhotonMessageInfo());
        ((IPunObservable)to).OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), new PhotonMessageInfo());
    }

    [Fact]
    public void TheLobbyListsEachRoomAndRefreshListsThemAgain()
    {
        Run("room Friends 2", "click Multiplayer", "wait 0.1");
        Assert.Equal("JoinRoom", SceneManager.GetActiveScene().name);
        // An entry shows the player count over 5, three spaces, then the room name.
        Assert.Equal("2/5   Friends", Get<Text>("Text").text);
        Run("room Others 1", "click Refresh", "wait 0.1");
        Assert.Equal(new[] { "2/5   Friends", "1/5   Others" }, Object.FindObjectsOfType<RoomListUI>().Select(r => r.GetComponentInChildren<Text>().text));
    }

    [Fact]
    public void JoiningAListedRoomSpawnsThisPlayerOnTheOnlineIsland()
    {
        Run("room Friends 2", "click Multiplayer", "wait 0.1", "click Friends", "wait 0.1");
        Assert.Equal("Island_Online", SceneManager.GetActiveScene().name);
        // This client joins the two players already in Friends, so the count is 3.
        Assert.Equal(("Friends", 3), (PhotonNetwork.CurrentRoom.Name, PhotonNetwork.CurrentRoom.PlayerCount));
        var avatar = Assert.Single(Avatars);
        Assert.True(avatar.GetPhotonView().IsMine);
        // A joining client's avatar is named "Player", while the avatar of a client that creates
        // the room is named "PlayerHost".
        Assert.Equal("Player", avatar.name);
    }

    [Fact]
    public void GoingOnlineCreatesARoomAndSpawnsThisPlayer()
    {
        NewWorld();
        GoOnline();
        Assert.Equal("Island_Online", SceneManager.GetActiveScene().name);
        Assert.True(PhotonNetwork.InRoom && PhotonNetwork.IsMasterClient);
        var avatar = Assert.Single(Avatars);
        Assert.True(avatar.GetPhotonView().IsMine);
        Assert.Equal("PlayerHost", avatar.name);
    }

    [Fact]
    public void ChatMessagesOfTheRoomAreListedAndAnEmptyFieldSendsNothing()
    {
        NewWorld();
        GoOnline();
        Run("key T");
        Assert.True(Host.Find("ChatPanel").activeSelf);
        Run("type ChatField hello", "key Return", "wait 0.06", "key Return", "wait 0.06");
        // The second Return comes after the field was cleared and adds nothing, so the chat holds
        // exactly one line.
        Assert.Equal("[PRIVATE " + PhotonNetwork.CurrentRoom.Name + "]Player: hello\n", Get<Text>("Chat").text);
        Assert.Equal("", Get<InputField>("ChatField").text);
        Run("key T");
        Assert.False(Host.Find("ChatPanel").activeSelf);
    }

    [Fact]
    public void AHitTakesTheOtherPlayersHealthWhoseOwnPartsAreSwitchedOff()
    {
        NewWorld();
        GoOnline();
        Run("other Bob", "mouse 10 0");
        // A mouse move of 10 along x turns the hands pivot to 90 degrees, checked to three places.
        Assert.Equal(90, Host.Find("HandsTurningPoint").transform.eulerAngles.z, 3);
        // On the other player's avatar, movement and its canvas (the second object named Canvas)
        // are switched off.
        Assert.False(Get<MovementScript>("Bob").enabled || Host.Find("Canvas", 1).activeSelf);
        Assert.True(Get<MovementScript>("PlayerHost").enabled);

        Run("touch HandsCollider Bob", "key Mouse0");
        // One hit takes a single point, from 50 to 49; once the collider has left, a click no
        // longer hits.
        Assert.Equal(49, Get<Health>("Bob").health);
        Run("leave HandsCollider Bob", "key Mouse0");
        Assert.Equal(49, Get<Health>("Bob").health);
        var carol = PhotonCloud.Join("Carol");
        Run("touch HandsCollider 1 Carol", "key Mouse0");
        // A touch through the HandsCollider at index 1 leaves Carol at 50.
        Assert.Equal(50, carol.GetComponent<Health>().health);
    }

    [Fact]
    public void AtZeroHealthAPlayerRespawnsAndEnergyIsUsed()
    {
        NewWorld();
        var health = Get<Health>("Player");
        Run("axis 1 0", "wait 0.2", "axis 0 0");
        health.health = 0;
        Run("wait 0.02");
        // Zero health sends the player back to 50 and to the Respawn position within one short
        // wait.
        Assert.Equal(50, health.health);
        Assert.Equal(Host.Find("Respawn").transform.position, health.transform.position);
        health.PV.RPC("UseEnergy", RpcTarget.All, 3, health.PV.ViewID);
        // Energy can go below zero: using 3 leaves -3.
        Assert.Equal(-3, health.energy);
    }

    [Fact]
    public void TheHeartsShowFullPartAndEmptyHealth()
    {
        NewWorld();
        Get<Health>("Player").health = 12;
        Run("wait 0.02");
        var hearts = Get<LokaleUI>("Hearts").HealthBarImages.Select(i => i.sprite.name).ToArray();
        // Health 12 splits across the first four hearts as 5, 5, 2 and 0.
        Assert.Equal(new[] { "heart5", "heart5", "heart2", "heart0" }, hearts[..4]);
    }

    [Fact]
    public void AnArrowFliesDownAndHitsAPlayerOtherThanItsShooter()
    {
        NewWorld();
        GoOnline();
        var bob = PhotonCloud.Join("Bob");
        var arrow = PhotonNetwork.Instantiate("Arrow", new Vector3(0, 5, 0), Quaternion.identity).GetComponent<Arrow>();
        arrow.viewID = Get<PhotonView>("PlayerHost").ViewID;
        Run("wait 0.5");
        // Starting at y 5, the arrow falls to about y 3 after half a second, compared to one
        // decimal place.
        Assert.Equal(3, arrow.transform.position.y, 1);
        Run("touch \"Arrow(Clone)\" PlayerHost");
        Assert.Equal(50, Get<Health>("PlayerHost").health);
        Run("touch \"Arrow(Clone)\" Bob");
        Assert.Equal(48, bob.GetComponent<Health>().health);
        // The shooter takes no damage, while the hit on Bob costs 2 points and destroys the arrow,
        // which then compares false.
        Assert.False(arrow);

        var bobsArrow = PhotonNetwork.Instantiate("Arrow", Vector3.zero, Quaternion.identity).GetComponent<Arrow>();
        (bobsArrow.viewID, bobsArrow.photonView.Owner) = (bob.GetPhotonView().ViewID, bob.GetPhotonView().Owner);
        Run("touch \"Arrow(Clone)\" PlayerHost");
        Assert.Equal(50, Get<Health>("PlayerHost").health);
        // While another client owns it, touching the host neither hurts the host nor destroys the
        // arrow.
        Assert.True(bobsArrow);
        bobsArrow.photonView.Owner = PhotonNetwork.LocalPlayer;
        // After the local player becomes its owner, touching Rock destroys it.
        Run("touch \"Arrow(Clone)\" Rock");
        Assert.False(bobsArrow);
    }

    [Fact]
    public void EachObservableWritesItsStateAndAnotherCopyReadsItBack()
    {
        NewWorld();
        GoOnline();
        var bob = PhotonCloud.Join("Bob");
        var me = Host.Find("PlayerHost");
        me.GetComponent<Health>().health = 7;
        Sync(me.GetComponent<Health>(), bob.GetComponent<Health>());
        Sync(me.GetComponent<PhotonPlayer>(), bob.GetComponent<PhotonPlayer>());
        Assert.Equal((7, "PlayerHost"), (bob.GetComponent<Health>().health, bob.name));

        var horse = Get<Horse>("Horse");
        horse.isUsed = true;
        horse.PlayerSyncID = 9;
        var copy = Object.Instantiate(horse);
        Sync(horse, copy);
        Assert.Equal((true, 9), (copy.isUsed, copy.PlayerSyncID));

        var tree = Get<TreeScript>("Tree");
        tree.stage = 3;
        var treeCopy = Object.Instantiate(tree);
        Sync(tree, treeCopy);
        Assert.Equal(3, treeCopy.stage);

        var chests = new[] { 0, 1 }.Select(i => PhotonNetwork.Instantiate("Chest", Vector3.zero, Quaternion.identity).GetComponent<ChestScript>()).ToArray();
        chests[0].opened = true;
        Sync(chests[0], chests[1]);
        Assert.True(chests[1].opened);

        // The receiving item takes the writer's name, sprite, count and max stack, so it becomes
        // the second object named woodlog.
        Sync(Get<Item>("woodlog"), Get<Item>("sappling"));
        var item = Host.Find("woodlog", 1).GetComponent<Item>();
        Assert.Equal(("woodlog", 3, 20), (item.GetComponent<SpriteRenderer>().sprite.name, item.count, item.maxStack));
    }

    [Fact]
    public void TheDestroyRpcRemovesAViewByIdOnTheMasterClient()
    {
        NewWorld();
        GoOnline();
        var view = Get<PhotonView>("sappling");
        // The RPC goes out through the host avatar's view, but it names the sappling's view ID as
        // the one to remove.
        Get<PhotonView>("PlayerHost").RPC("Destroy", RpcTarget.All, view.ViewID);
        Run("wait 0.02");
        Assert.False(view);
    }
}
