/*
 * This persister keeps two copies of the promo data. The stored copy is loaded from crosspromo.txt
 * in persistent data and is what the views display. The downloaded copy is parsed from the latest
 * JSON and waits for approval. OnLoadSuccess writes the downloaded copy to disk and reloads the
 * stored copy from that file, and CleanDownloadedData empties the downloaded copy. The persister
 * also records the time of the last fetch attempt to rate-limit fetching. Init must run first,
 * because it supplies the serializer and ensures the stored data is non-null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Norvelix.Serialization;

namespace CrossPromo
{
    public class CrossPromoPersister : MonoBehaviour, IPersister<CrossPromoPersisterData>
    {
        private CrossPromoPersisterData m_storedData;
        private CrossPromoPersisterData m_downloadedData;
        private IDataSerializer m_dataSerializer;
        /// <summary>
        /// Unix seconds of the last allowed fetch; a value of 0 lets the next interval check pass.
        /// </summary>
        private int m_lastTimeLoad;

        private const string filename = "crosspromo.txt";

        public static string GetPath()
        {
            return Path.Combine(Application.persistentDataPath, filename);
        }

        public bool SetDownloadedData(string jsonString)
        {
            try
            {
                // JsonUtility throws ArgumentException on malformed JSON, which is reported as a
                // false result.
                m_downloadedData = JsonUtility.FromJson<CrossPromoPersisterData>(jsonString);
            }
            catch (ArgumentException e)
            {
                Debug.LogWarning(e, this);
                return false;
            }

            return true;
        }

        public CrossPromoPersisterData DownloadedData()
        {
            return m_downloadedData;
        }

        public CrossPromoPersisterData StoredData()
        {
            return m_storedData;
        }

        public void OnLoadSuccess()
        {
            m_dataSerializer.Save(m_downloadedData, GetPath());
            // The stored copy is reloaded from the written file rather than assigned, so it
            // matches what the serializer saved.
            RefreshStoredData();
        }

        public void OnLoadFailed()
        {
            m_lastTimeLoad = 0;
        }

        public bool IsInStoredData(List<CrossPromoPersisterData.IconData> storedIcon, CrossPromoPersisterData.IconData downloadedIcon, int iconIndex)
        {
            // In index mode, only the stored item in the same slot is compared. An index past the
            // end of the stored list, such as 3 in a list of 2, falls through to a search of the
            // whole list.
            if (iconIndex > -1 && storedIcon.Count > iconIndex)
            {
                if (IsIconsEqual(storedIcon[iconIndex], downloadedIcon))
                {
                    return true;
                }
                return false;
            }
            
            for (var i = 0; i < storedIcon.Count; i++)
            {
                if (IsIconsEqual(storedIcon[i], downloadedIcon))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsTotalDataSimilar(List<CrossPromoPersisterData.IconData> storedIcon, List<CrossPromoPersisterData.IconData> downloadedIcon)
        {
            // Only the counts are compared, not the contents.
            return storedIcon.Count == downloadedIcon.Count;
        }

        public bool IsIntervalValid(int interval)
        {
            // With an interval of 3600, a last load at 1000 and a current time of 4700, the
            // difference 3700 passes, and 4700 becomes the new last load.
            if (CrossPromoUtils.GetCurrentSecond() - m_lastTimeLoad >= interval)
            { 
                m_lastTimeLoad = CrossPromoUtils.GetCurrentSecond();
                return true;
            }

            return false;
        }

        public void CleanDownloadedData()
        {
            // Reset to empty lists rather than null, so later counts stay valid.
            m_downloadedData = new CrossPromoPersisterData();
        }

        public void Init(IDataSerializer serializer)
        {
            // A missing or unreadable file is handled by CheckStoredDataExist, which replaces a
            // null result.
            m_storedData = serializer.Load<CrossPromoPersisterData>(GetPath());

            m_downloadedData = new CrossPromoPersisterData();
            m_dataSerializer = serializer;

            CheckStoredDataExist();
        }

        public void Reset(IDataSerializer serializer)
        {
            
        }

        public void Save(IDataSerializer serializer)
        {
            
        }

        public void StartPersister(GamePersisters persisters)
        {
            
        }

        private void RefreshStoredData()
        {
            m_storedData = m_dataSerializer.Load<CrossPromoPersisterData>(GetPath());
        }

        private void CheckStoredDataExist()
        {
            if (m_storedData == null)
            {
                Debug.Log("cross promo : cross promo doesnt exist, create new");

                m_storedData = new CrossPromoPersisterData();
                m_dataSerializer.Save(m_storedData, GetPath());
            }
        }

        private bool IsIconsEqual(CrossPromoPersisterData.IconData icon1, CrossPromoPersisterData.IconData icon2)
        {
            // Two icons are equal only when both the image string and the link match exactly.
            if (icon1.img.Equals(icon2.img) && icon1.url.Equals(icon2.url))
            {
                return true;
            }
            return false;
        }
    }

    [Serializable]
    public class CrossPromoPersisterData
    {
        [Serializable]
        public class IconData
        {
            public string img;
            public string url;

            /// <summary>
            /// Defaults to empty strings so that fresh entries hold no nulls.
            /// </summary>
            public IconData()
            {
                img = String.Empty;
                url = String.Empty;
            }
        }

        public List<IconData> banners;
        public List<IconData> popups;

        /// <summary>
        /// The lists are created at construction, so a new instance always has empty, non-null
        /// lists.
        /// </summary>
        public CrossPromoPersisterData()
        {
            ResetData();
        }

        public void ResetData()
        {
            banners = new List<IconData>();
            popups = new List<IconData>();
        }
    }
}
