/*
 * An engine system that runs cross-promotion. It fetches a JSON list of banners and popups from a
 * platform-specific URL and downloads any images not yet cached in a folder under persistent data.
 * When every image arrives and the list has changed, it saves the new list and refreshes both
 * views. InitSystem picks the URL. StartSystem then creates the folder, sets up both views, queues
 * the banner and starts the first fetch. A fetch runs GetJson, then DownloadImages, then
 * LoadIconImages for the banners and then for the popups. The persister's interval check and
 * m_isDownloading allow only one such chain at a time. On scene changes, index 0 counts as the
 * main menu and any other index hides the banner.
 */
using UnityEngine;
using Norvelix.Audio;
using UnityEngine.UI;
using Norvelix.Core;
using System.Collections;
using Norvelix.Serialization;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using Norvelix.UI;
using Norvelix.Tween;
using Random = System.Random;

namespace CrossPromo
{
    public class CrossPromoManager : MonoBehaviour, ISystem
    {
        /// <summary>
        /// Shared with CrossPromoUtils.LoadTexture, so images are written and read under the same
        /// folder.
        /// </summary>
        public const string m_folderName = "crosspromo";
                
        [Header("Customization Area")]
        public string m_jsonUrlIOS;
        public string m_jsonUrlAndroid;
        /// <summary>
        /// The minimum number of seconds between JSON fetch attempts, checked against Unix time by
        /// the persister.
        /// </summary>
        public int m_loadJsonInterval;

        [Header("System Area")]
        public CrossPromoBanner m_banner;
        public CrossPromoPopup m_popup;

        private GamePersisters m_gamePersisters;
        private CrossPromoPersister m_persister;
        private SfxManager m_sfxManager;

        private int m_currentSceneIndex;
        private string m_jsonURL;
        private bool m_isImagesDownloadFailed;
        private bool m_isDifferentVersion;
        /// <summary>
        /// Starts true so the first OnChangeScene after start-up is ignored.
        /// </summary>
        private bool m_isGameStart;
        private bool m_isDownloading;
        private bool m_isSystemAdsOn;

        public void InitSystem()
        {
            // Every platform other than iPhone uses the Android URL.
            m_jsonURL = Application.platform == RuntimePlatform.IPhonePlayer ? m_jsonUrlIOS : m_jsonUrlAndroid;
            m_isGameStart = true;
            m_isSystemAdsOn = true;
        }

        public void StartSystem(CavEngine engine)
        {
            m_sfxManager = engine.GetSystem<AudioSystem>().GetManager<SfxManager>();
            m_gamePersisters = engine.GetSystem<GamePersisters>();
            m_persister = m_gamePersisters.GetPersister<CrossPromoPersister>();
            
            // The folder must exist before LoadIconImages writes image files into it.
            var directory = new DirectoryInfo(Application.persistentDataPath + "/" + m_folderName);
            if (!directory.Exists)
            {
                directory.Create();
            }

            m_banner.InitView(m_persister);
            // This shows the banner only if the stored data already has banners, since
            // m_currentSceneIndex starts at 0.
            ShowBanner(2);

            m_popup.InitView(m_persister);

            DownloadJson();
        }

        public void UpdateSystem(float dt)
        {
            m_banner.UpdateView(dt);
            m_popup.UpdateView(dt);
        }

        public void OnChangeScene(int index)
        {
            if (m_isGameStart)
            {
                m_isGameStart = false;
                return;
            }

            m_currentSceneIndex = index;

            if (m_currentSceneIndex > 0)
            {
                m_banner.Hide();
            }
            else
            {
                OnMainMenu();
            }
        }

        public void DownloadJson()
        {            
            if (m_isDownloading)
            {
                Debug.Log("cross promo : try to load json, but still downloading last request");
                return;
            }

            // An empty URL skips the fetch.
            if (m_jsonURL == String.Empty)
            {
                Debug.Log("cross promo : empty json url");
                return;
            }
            
            // IsIntervalValid records the current time when it passes. Each allowed attempt
            // therefore restarts the interval, while a failed load resets the record so the next
            // call may retry at once.
            if (m_persister.IsIntervalValid(m_loadJsonInterval))
            {                
                StartCoroutine(GetJson());
            }
            else
            {
                Debug.Log("cross promo : try to load json, but interval too short");
            }
        }

        public void ShowBanner(int delay)
        {
            if (m_currentSceneIndex == 0 && m_persister.StoredData().banners.Count > 0)
            {
                m_banner.Show(delay);
            }
        }

        public void ShowPopup(int delay)
        {
            // Popups also require ads to be on; banners do not.
            if (m_currentSceneIndex == 0 && m_persister.StoredData().popups.Count > 0 && m_isSystemAdsOn)
            {
                m_popup.Show(delay);
            }            
        }

        public void SetAdsStatus(bool adStatus)
        {
            m_isSystemAdsOn = adStatus;
        }
        
        private IEnumerator GetJson()
        {            
            m_isDownloading = true;
            var www = new WWW(m_jsonURL);
            Debug.Log("cross promo : try to load json ");

            // Resumes once the request has finished, whether it succeeded or failed.
            yield return www;

            if (String.IsNullOrEmpty(www.error))
            {
                Debug.Log("cross promo : load json  success");

                var jsonString = Encoding.UTF8.GetString(www.bytes);

                // A parse failure ends the chain without resetting the interval, so the next
                // attempt waits the full interval.
                if (m_persister.SetDownloadedData(jsonString))
                {
                    DownloadImages(m_persister.DownloadedData());
                }
                else
                {
                    m_isDownloading = false;
                }
            }
            else
            {
                Debug.Log("cross promo : Json Load Failed" + www.error);
                // Flagged as failed, and the persister's time is reset so that a later main-menu
                // visit can retry immediately.
                m_isImagesDownloadFailed = true;
                m_isDownloading = false;
                m_persister.OnLoadFailed();
            }
        }

        /// <summary>
        /// This routine compares the downloaded list with the stored one and downloads the missing
        /// image files. Once m_isDifferentVersion becomes true, it stays true through both the
        /// banner pass and the popup pass, until DownloadImages clears it.
        /// </summary>
        private IEnumerator LoadIconImages(List<CrossPromoPersisterData.IconData> iconData, List<CrossPromoPersisterData.IconData> storedIconData, bool isUsingOrder, Action onComplete)
        {
            if (!m_isDifferentVersion)
            {
                // A change in item count alone marks the data as different.
                m_isDifferentVersion = !m_persister.IsTotalDataSimilar(iconData, storedIconData);
            }
            
            for (var i = 0; i < iconData.Count; i++)
            {
                var fileName = CrossPromoUtils.GetFileName(iconData[i].img);
                var folderFileName = m_folderName + "/" + fileName;

                if (!m_isDifferentVersion)
                {                    
                    // With isUsingOrder, each item is compared only with the stored item at the
                    // same index, so a reordering counts as a change.
                    if (!m_persister.IsInStoredData(storedIconData, iconData[i], isUsingOrder ? i : -1))
                    {                        
                        m_isDifferentVersion = true;
                    }
                }

                // A file that already exists under the same name is kept and not downloaded again.
                if(!File.Exists(Path.Combine(Application.persistentDataPath, folderFileName)))
                {
                    var texture = new Texture2D(1, 1);
                    var www = new WWW(iconData[i].img);
                    Debug.Log("cross promo : Load Icon " + storedIconData + " " + i + " - fileName : " + fileName);

                    yield return www;

                    if (String.IsNullOrEmpty(www.error))
                    {
                        www.LoadImageIntoTexture(texture);
                        // The image is re-encoded as PNG whatever its source format, and the
                        // temporary texture is destroyed afterwards.
                        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, folderFileName), texture.EncodeToPNG());
                        Destroy(texture);
                    }
                    else
                    {
                        Debug.Log("cross promo : Load Failed" + www.error);
                        m_isImagesDownloadFailed = true;
                        m_persister.OnLoadFailed();
                        // The remaining downloads are abandoned, but onComplete still runs and
                        // sees the failure flag.
                        break;
                    }
                }
            }
            
            onComplete();
        }

        private void DownloadImages(CrossPromoPersisterData downloadedData)
        {                       
            // These flags are reset per chain, because both LoadIconImages passes accumulate into
            // them.
            m_isImagesDownloadFailed = false;
            m_isDifferentVersion = false;
            
            Debug.Log("cross promo : Start downloading, Image banner total : " + downloadedData.banners.Count);            
            StartCoroutine(LoadIconImages(downloadedData.banners, m_persister.StoredData().banners, true, ()=>
            {
                if (!m_isImagesDownloadFailed)
                {                    
                    Debug.Log("cross promo : Start downloading, Image popup total : " + downloadedData.popups.Count);                                                          
                    // Popups are fetched only after every banner image succeeded.
                    StartCoroutine(LoadIconImages(downloadedData.popups, m_persister.StoredData().popups, true, ()=>
                    {
                        // The new list is saved and shown only if all images are on disk and
                        // something differs; otherwise the stored list stays as it was.
                        if (!m_isImagesDownloadFailed && m_isDifferentVersion)
                        {
                            Debug.Log("cross promo : refresh stored json");
                            m_persister.OnLoadSuccess();
                            m_banner.RefreshIcons();                            
                            m_popup.RefreshIcon();
                            // A delay of 0 shows the refreshed banner at once, when the current
                            // scene index is 0.
                            ShowBanner(0);
                        }

                        // The busy flag is released here, which lets the next DownloadJson run.
                        m_isDownloading = false;
                        m_persister.CleanDownloadedData();
                    })); 
                }
                else
                {
                    m_isDownloading = false;
                }
            }));             
        }
        
        /// <summary>
        /// Each return to the main menu tries a fetch and queues the banner and the popup.
        /// </summary>
        private void OnMainMenu()
        {
            DownloadJson();
            ShowBanner(2);
            ShowPopup(2);
        }
    }
}
