/*
 * Checks the two-way mapping between marker names and MarkerType, and checks that
 * AutoDestroyWrongNetLib removes an object that is not meant for the PUN 2 build.
 */
using elnotec.Utilities;
using elnotec.Utilities.Networking;
using UnityEngine;
using Xunit;

public class UtilityTests : GameTest
{
    [Fact]
    public void MarkerNamesAndTypesMatchAndAnUnknownNameFallsBack()
    {
        Assert.Equal("Chest", new MarkerNameType(MarkerType.Chest).name);
        Assert.Equal(MarkerType.Tree, new MarkerNameType("Tree").type);
        // An unknown name such as "Boat" falls back to type value 1 but keeps its own string hash.
        Assert.Equal((MarkerType)1, new MarkerNameType("Boat").type);
        Assert.Equal("Boat".GetHashCode(), new MarkerNameType("Boat").hash);
    }

    [Fact]
    public void OnlyWhatIsMeantForPun2Survives()
    {
        NewWorld();
        Assert.True(Host.Find("NetLib").GetComponent<AutoDestroyWrongNetLib>());
        var unet = new GameObject("UnetOnly");
        unet.AddComponent<AutoDestroyWrongNetLib>();
        Run("wait 0.02");
        Assert.False(unet);
    }
}
