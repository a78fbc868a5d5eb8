// Stand-in for the tick engine of Photon's Simple network sync: each fixed update the registered
// objects get OnPostSimulate, a network tick every sendEveryXTick fixed updates.
using System.Collections.Generic;
using UnityEngine;

namespace Photon.Pun.Simple
{
    public interface IOnPostSimulate
    {
        void OnPostSimulate(int frameId, int subFrameId, bool isNetTick);
    }

    public static class TickEngineSettings
    {
        public static int sendEveryXTick = 3;
    }

    public static class NetMasterCallbacks
    {
        static List<IOnPostSimulate> onPostSimulates = new List<IOnPostSimulate>();
        static int frameId, subFrameId;

        static NetMasterCallbacks() => Engine.fixedUpdated += () =>
        {
            bool isNetTick = ++subFrameId >= TickEngineSettings.sendEveryXTick;
            if (isNetTick) { subFrameId = 0; frameId++; }
            foreach (var c in onPostSimulates.ToArray()) Engine.Safe(() => c.OnPostSimulate(frameId, subFrameId, isNetTick));
        };

        public static void RegisterCallbackInterfaces(object obj, bool register, bool delay)
        {
            if (!(obj is IOnPostSimulate c)) return;
            onPostSimulates.Remove(c);
            if (register) onPostSimulates.Add(c);
        }
    }
}
