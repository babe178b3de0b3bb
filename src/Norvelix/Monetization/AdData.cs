using System;

namespace Norvelix.Monetization
{
    /// <summary>
    /// Inspector settings shared by every ad: whether it loads, and its place in the show order.
    /// </summary>
    [Serializable]
    public class AdData
    {
        public bool m_shouldLoad;
        public int m_showOrder;
    }

    [Serializable]
    public class KidozData : AdData
    {
        public string m_publisherId;
        public string m_securityToken;
    }

    [Serializable]
    public class UnityAdData : AdData
    {
        public string GameId;
        public string PlacementId;
    }

    [Serializable]
    public class RewardFBData : AdData
    {
        public string PlacementId;
    }

    [Serializable]
    public class RewardAdmobData : AdData
    {
        public string UnitId;
    }

    [Serializable]
    public class RewardKidozData : AdData
    {
    }

    [Serializable]
    public class InterstitialKidozData : AdData
    {
    }

    [Serializable]
    public class InterstitialAdmobData : AdData
    {
        public string UnitId;
    }

    [Serializable]
    public class InterstitialFBData : AdData
    {
        public string PlacementId;
    }

    [Serializable]
    public class InterstitialAppLovinData : AdData
    {
    }

    [Serializable]
    public class BannerAdmobData
    {
        public string AppId;
        public string UnitId;
    }
}
