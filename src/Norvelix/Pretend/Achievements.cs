/*
 * Declares the achievement system's contract, the observer told of each obtained gift, and
 * serialisable records for an achievement id and an id-named sprite.
 */
using System;
using Norvelix.Core;
using UnityEngine;

namespace Norvelix.Pretend
{
    public interface IAchievementSystem : ISystem
    {
        void ToggleShow();
        void ShowReward(bool flag);
        void AddAchievement(string id);
        bool HasObtainedGift(string id);
        void AddGiftObserver(IAchievementGiftObserver observer);
    }

    public interface IAchievementGiftObserver
    {
        void OnObtainedGift(string id);
    }

    [Serializable]
    public class AchievementData
    {
        public string Id;
    }

    [Serializable]
    public class SpriteData
    {
        public string m_id;
        public Sprite m_sprite;
    }
}
