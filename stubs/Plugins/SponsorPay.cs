// Stand-in for the SponsorPay offer-wall plugin and its scene object: calls are logged; no offer is ever available.
using UnityEngine;

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
    public static void Init() { Host.Log.Add("SponsorPay: plugin init"); }
}

/// <summary>The scene's SponsorPay object (instance while it exists).</summary>
public class SponsorPaySDKDemo : MonoBehaviour
{
    public static SponsorPaySDKDemo instance;

    void Awake() { instance = this; }

    public void StartToInit() { Host.Log.Add("SponsorPay: SDK init"); }

    /// <summary>Logged; no offer is available, so nothing is earned.</summary>
    public void launchOfferWallNow() { Host.Log.Add("SponsorPay: offer wall (no offers)"); }
}
