/*
 * Registers for post-simulation callbacks and, on each net tick only, turns the object backward by
 * a fixed angle. It shows the frame id in a TextMesh when one is found on a child or a parent.
 */
using UnityEngine;
using Photon.Pun.Simple;

public class TickMover : MonoBehaviour, IOnPostSimulate
{
    private Vector3 rotationPerTick;
    private TextMesh tickText;

    void Awake()
    {
        NetMasterCallbacks.RegisterCallbackInterfaces(this, true, false);

        // The angle is one full turn per second scaled to the send interval; fixedDeltaTime 0.02
        // with sendEveryXTick 3 gives 360 × 0.06 = 21.6 degrees.
        rotationPerTick = new Vector3(0, 0, 360 * (Time.fixedDeltaTime * TickEngineSettings.sendEveryXTick));
        tickText = GetComponentInChildren<TextMesh>();
        if (!tickText) tickText = GetComponentInParent<TextMesh>();
        if (tickText) tickText.text = "";
    }

    void OnDestroy()
    {
        // This undoes the Awake registration so that callbacks stop once the object is destroyed.
        NetMasterCallbacks.RegisterCallbackInterfaces(this, false, true);
    }


    public void OnPostSimulate(int frameId, int subFrameId, bool isNetTick)
    {
        if (!isNetTick) return;
        transform.eulerAngles -= rotationPerTick;
        if (tickText) tickText.text = frameId.ToString();
    }
}
