/// <summary>
/// Static fields shared across scenes: an online flag, a world number and three scene names.
/// </summary>
public static class GameManager
{
    public static bool online;
    public static int worldNum;
    public static string OfflineScene_SceneName = "Island_Offline";
    public static string OnlineScene_SceneName = "Island_Online";
    public static string JoinRoom_SceneName = "JoinRoom";
}
