/*
 * Exposes the pretend-play save data as properties over one serialisable record, which
 * FilePersister loads and writes. Language, volume and the heart count can be set. Ads-removed is
 * read-only here. The achievement and gift lists are handed out live, so callers change them in
 * place. Products form a set of ids that only SetProduct adds to.
 */
using System;
using System.Collections.Generic;
using Norvelix.Serialization;

namespace Norvelix.Pretend
{
    /// <summary>
    /// The player's settings, achievements, gifts and bought products, kept in pretend.txt.
    /// </summary>
    public class PtdPersister : FilePersister<PtdPersisterData>
    {
        protected override string FileName
        {
            get { return "pretend.txt"; }
        }

        public string Language
        {
            get { return m_data.language; }
            set { m_data.language = value; }
        }

        public float SoundVolume
        {
            get { return m_data.soundVolume; }
            set { m_data.soundVolume = value; }
        }

        public bool AdsRemoved
        {
            get { return m_data.adsRemoved; }
        }

        public List<string> Achievements
        {
            get { return m_data.achievements; }
        }

        public int AchievementHeart
        {
            get { return m_data.achievementHeart; }
            set { m_data.achievementHeart = value; }
        }

        public List<string> Gifts
        {
            get { return m_data.gifts; }
        }

        public bool HasAnyProduct()
        {
            return m_data.products.Count > 0;
        }

        public void SetProduct(string id)
        {
            // Duplicates are skipped, so the list holds distinct ids and HasAnyProduct is true
            // after the first one.
            if (!m_data.products.Contains(id))
            {
                m_data.products.Add(id);
            }
        }
    }

    [Serializable]
    public class PtdPersisterData
    {
        /// <summary>
        /// These initialisers give a newly made record its starting language, full volume and empty
        /// lists.
        /// </summary>
        public string language = "en";
        public float soundVolume = 1;
        public bool adsRemoved;
        public List<string> achievements = new List<string>();
        public int achievementHeart;
        public List<string> gifts = new List<string>();
        public List<string> products = new List<string>();
    }
}
