// Stand-in for the ad SDKs (GoogleMobileAds.Api, KidozSDK, UnityEngine.Advertisements, Facebook's
// AudienceNetwork, AppLovin), plainly, with only what is called. There is no ad network: a load
// succeeds at once with a blank ad, and a show prints.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Console.WriteLine("[ad] admob initialized for " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        private readonly string m_unitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_unitId = adUnitId;
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ad] admob banner " + m_unitId + " shown");
        }
    }

    public class InterstitialAd
    {
        private readonly string m_unitId;
        private bool m_loaded;

        public InterstitialAd(string adUnitId)
        {
            m_unitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
            Console.WriteLine("[ad] admob interstitial " + m_unitId + " loaded");
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        public void Show()
        {
            m_loaded = false;
            Console.WriteLine("[ad] admob interstitial " + m_unitId + " shown");
        }
    }

    public class RewardedAd
    {
        private readonly string m_unitId;

        public RewardedAd(string adUnitId)
        {
            m_unitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ad] admob rewarded " + m_unitId + " loaded");
        }
    }
}

namespace KidozSDK
{
    /// <summary>
    /// The SDK's object: as the real SDK does on a later frame, its Start reports a called init.
    /// </summary>
    public class Kidoz : MonoBehaviour
    {
        private static bool s_init;
        private static bool s_interstitialLoaded;

        public static event Action<string> initSuccess;

        /// <summary>
        /// A new SDK object starts afresh: an earlier player's init and handlers are dropped.
        /// </summary>
        public static Kidoz Create()
        {
            s_init = false;
            initSuccess = null;
            var go = new GameObject("KidozObject");
            DontDestroyOnLoad(go);
            return go.AddComponent<Kidoz>();
        }

        public static void init(string publisherId, string securityToken)
        {
            s_init = true;
            Console.WriteLine("[ad] kidoz init for publisher " + publisherId);
        }

        public static void loadInterstitialAd(bool autoShow)
        {
            s_interstitialLoaded = true;
            Console.WriteLine("[ad] kidoz interstitial loaded");
        }

        public static bool isInterstitialLoaded()
        {
            return s_interstitialLoaded;
        }

        public static void showInterstitial()
        {
            s_interstitialLoaded = false;
            Console.WriteLine("[ad] kidoz interstitial shown");
        }

        public static void loadRewardedAd(bool autoShow)
        {
            Console.WriteLine("[ad] kidoz rewarded loaded");
        }

        private void Start()
        {
            if (s_init)
            {
                initSuccess?.Invoke("success");
            }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        private static readonly HashSet<string> s_loaded = new HashSet<string>();

        public static void Initialize(string gameId)
        {
            Console.WriteLine("[ad] unity ads initialized for game " + gameId);
        }

        public static void Load(string placementId)
        {
            s_loaded.Add(placementId);
            Console.WriteLine("[ad] unity ads " + placementId + " loaded");
        }

        public static bool IsReady(string placementId)
        {
            return s_loaded.Contains(placementId);
        }

        public static void Show(string placementId)
        {
            s_loaded.Remove(placementId);
            Console.WriteLine("[ad] unity ads " + placementId + " shown");
        }
    }
}

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();

    public class InterstitialAd
    {
        private readonly string m_placementId;

        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;

        public InterstitialAd(string placementId)
        {
            m_placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            Console.WriteLine("[ad] facebook interstitial " + m_placementId + " loaded");
            InterstitialAdDidLoad?.Invoke();
        }

        public bool Show()
        {
            Console.WriteLine("[ad] facebook interstitial " + m_placementId + " shown");
            return true;
        }
    }

    public class RewardedVideoAd
    {
        private readonly string m_placementId;

        public RewardedVideoAd(string placementId)
        {
            m_placementId = placementId;
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            Console.WriteLine("[ad] facebook rewarded " + m_placementId + " loaded");
        }
    }
}

/// <summary>
/// The AppLovin SDK's static entry points.
/// </summary>
public static class AppLovin
{
    private static bool s_loaded;

    public static void InitializeSdk()
    {
        Console.WriteLine("[ad] applovin initialized");
    }

    public static void PreloadInterstitial()
    {
        s_loaded = true;
        Console.WriteLine("[ad] applovin interstitial loaded");
    }

    public static bool HasPreloadedInterstitial()
    {
        return s_loaded;
    }

    public static void ShowInterstitial()
    {
        s_loaded = false;
        Console.WriteLine("[ad] applovin interstitial shown");
    }
}
