/*
 * An engine system for a rate-the-game prompt. It shows and hides a view through named tweens,
 * plays press tweens on its buttons, and stores the player's answer in a persister. StartSystem
 * must run before the other methods, because it fetches the sound manager and the persister and
 * builds the two tween chains that UpdateSystem advances each frame. A button press waits for its
 * tween to finish and then hides the view. AddCount increments a persisted counter that
 * IsExceedCounter compares against m_showCounter.
 */
using UnityEngine;
using Norvelix.Audio;
using Norvelix.Core;
using Norvelix.Pretend;
using Norvelix.Serialization;
using Norvelix.Tween;

namespace RateGameSystem
{
    public class RateGameManager : MonoBehaviour, ISystem
    {
        public GameObject m_viewObj;
        public GameObject m_buttonClose;
        public GameObject m_buttonYes;
        public GameObject m_buttonNo;
        /// <summary>
        /// A threshold on the persisted counter; with a value of 3, counts 0 to 2 do not pass and 3
        /// does.
        /// </summary>
        public int m_showCounter;
        public bool m_checkCounterOnChangeScene;

        [Header("Rate Game URL")]
        public string m_rateGameUrlIOS;
        public string m_rateGameUrlAndroid;

        private CTweenChainer m_buttonPressTweener;
        private CTweenChainer m_visibilityTweener;
        private SfxManager m_sfxManager;
        private RatePersister m_persister;

        public void InitSystem()
        {            
            
        }

        public void StartSystem(CavEngine engine)
        {
            m_sfxManager = engine.GetSystem<AudioSystem>().GetManager<SfxManager>();
            m_persister = engine.GetSystem<GamePersisters>().GetPersister<RatePersister>();

            m_buttonPressTweener = new CTweenChainer();
            m_buttonPressTweener.Add(m_buttonClose, true);
            m_buttonPressTweener.Add(m_buttonYes, true);
            m_buttonPressTweener.Add(m_buttonNo, true);


            m_visibilityTweener = new CTweenChainer();
            m_visibilityTweener.Add(m_viewObj, true);
        }

        public void UpdateSystem(float dt)
        {            
            m_buttonPressTweener.Update(dt);
            m_visibilityTweener.Update(dt);
        }

        public void OnChangeScene(int index)
        {
        }

        public bool IsExceedCounter()
        {
            return m_persister.RateGameCount >= m_showCounter;
        }

        public bool IsStopShowRate()
        {
            return m_persister.StopRateGame;
        }

        /// <summary>
        /// Never shows once the player answered "ok" or "no"; with checkCounter, only once the
        /// counter is reached.
        /// </summary>
        public void Show(bool checkCounter)
        {
            if (IsStopShowRate() || (checkCounter && !IsExceedCounter()))
            {
                return;
            }

            m_viewObj.SetActive(true);
            m_visibilityTweener.PlayExistingTween(new string[] {"tw_show"}, () => { });
        }

        public void Hide()
        {
            // The view is deactivated only after the hide tween completes.
            m_visibilityTweener.PlayExistingTween(new string[] {"tw_hide"}, () => { m_viewObj.SetActive(false); });
        }

        public void OnButtonPress(string buttonName)
        {
            m_sfxManager.PlaySound("pop");
            // The tween name is "onpress" plus the button name, so each button name must match a
            // tween in the chain.
            m_buttonPressTweener.PlayExistingTween(new string[] {"onpress" + buttonName}, () =>
            {
                Hide();
                // Any other button name only hides the prompt, so it can be shown again later.
                if (buttonName == "ok" || buttonName == "no")
                {
                    m_persister.StopRateGame = true;

                    if(buttonName == "ok")
                    {
                        // Every platform other than iPhone opens the Android URL.
                        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? m_rateGameUrlIOS : m_rateGameUrlAndroid);
                    }
                }
            });
        }

        public void AddCount()
        {
            // The counter lives in the persister.
            m_persister.RateGameCount += 1;
        }
    }
}
