// Stand-ins for the outside assets that src/ uses: the Invector character controllers, the
// vehicle/traffic asset, the pedestrian AI, the waypoint mover, the minimap marker and the ad
// service. Each is plain: only the members that src/ and the example host call.
using System;
using UnityEngine;

namespace Invector.vCharacterController
{
    public class vThirdPersonController : MonoBehaviour { public float currentHealth; }
    public class vCharacterStandalone : MonoBehaviour { public float currentHealth; }
}

namespace Invector.vCharacterController.AI
{
    public class vControlAIShooter : MonoBehaviour { public float currentHealth; }
}

public enum VehicleStatus { AI, Player }

public static class GameControl
{
    public static bool driving;
}

public class AIVehicle : MonoBehaviour
{
    public VehicleStatus vehicleStatus;
    public void DestroyObj() => Destroy(gameObject);
}

public class npcIndividual : MonoBehaviour { }

// Waypoint mover: once started, walks its object forward.
public class hoMove : MonoBehaviour
{
    public float speed = 1;
    bool moving;
    public void StartMove() => moving = true;

    void Update()
    {
        if (moving) transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}

public class MapMarker : MonoBehaviour { public bool isActive = true; }

// Ad service: shows nothing, prints one line for each ad. A rewarded video pays out while one is loaded.
public class AdsManagerCustom : MonoBehaviour
{
    public static AdsManagerCustom instance;
    public bool rewardedVideoLoaded = true;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowBanner() => print("Ads: banner shown");
    public void ShowUnityInterstitialAd() => print("Ads: interstitial shown");

    public bool ShowUnityAds_RewardedVideo(Action onRewarded)
    {
        if (!rewardedVideoLoaded) return false;
        print("Ads: rewarded video shown");
        onRewarded();
        return true;
    }
}
