/*
 * A popup view that shows one stored popup image at a time. It moves to the next image each time
 * it is closed or its icon is pressed. Show(delay) fades the canvas group in either immediately or
 * after a timer that UpdateView counts down. UpdateView also advances the fade. The view owns the
 * sprite it displays and destroys the previous sprite and its texture whenever it loads a new one.
 */
using Norvelix;
using UnityEngine;
using Norvelix.UI;
using Norvelix.Chrono;
using UnityEngine.UI;
using System.Collections.Generic;
using Norvelix.Tween;

namespace CrossPromo
{
    public class CrossPromoPopup : MonoBehaviour, ICrossPromoView
    {
        public PopupIcon m_icon;
        
        private CrossPromoPersister m_persister;
        private Timer m_timer;

        private CanvasGroup m_canvasGroup;
        private CTweenFade m_tweenShow;        
        
        /// <summary>
        /// The index of the popup entry currently shown, which wraps to 0 when it passes the end of
        /// the stored list.
        /// </summary>
        private int m_indexPopup;
        private Sprite m_sprite;
        
        private List<ITween> m_tweens = new List<ITween>();  

        public bool IsVisible()
        {
            return gameObject.activeSelf;
        }

        public void InitView(CrossPromoPersister persister)
        {
            m_canvasGroup = GetComponent<CanvasGroup>();
            m_persister = persister;
            m_timer = null;                     
                        
            m_icon.InitCrossPromoIcon(this);

            Hide();

            // Created after Hide has set the alpha to 0.
            m_tweenShow = new CTweenFade(gameObject, 1, 0.2f, 0, Easing.Linear, TargetType.CanvasGroup);
            m_tweens.Add(m_tweenShow);
                        
            m_indexPopup = 0;
            RefreshIcon();
        }
        
        public void Show(int delay)
        {
            // Unlike the banner, requests are also ignored while the popup is already visible.
            if (m_timer != null || gameObject.activeSelf)
            {
                return;
            }
            
            if (delay == 0)
            {
                Show();
            }
            else
            {
                m_timer = new Timer(delay);
            }
        }

        public void Hide()
        {           
            m_timer = null;
            gameObject.SetActive(false);
            // Alpha is zeroed so that the next fade starts from invisible.
            m_canvasGroup.alpha = 0;
        }

        public void OnClose()
        {
            Hide();
            // The index is advanced after hiding, so the next Show displays the following popup.
            AddIndex();
            RefreshIcon();                        
        }   
        
        public void UpdateView(float dt)
        {
            if (m_timer != null)
            {
                if (!m_timer.UpdateTimer(dt))
                {
                    Show();   
                    m_timer = null;
                }
            }
            
            for (int i = 0; i < m_tweens.Count; i++)
            {
                m_tweens[i].UpdateTween(dt);
            }
        }

        public void OnIconPress()
        {                                    
            OnClose();
        }

        public void RefreshIcon()
        {
            var storedData = m_persister.StoredData();
            
            // With no stored popups, the icon and the index are left untouched.
            if (storedData.popups.Count == 0)
            {
                return;
            }

            // The stored list may have shrunk after a refresh, so an index past its end restarts
            // at 0.
            if (m_indexPopup >= storedData.popups.Count)
            {
                m_indexPopup = 0;
            }
            
            m_icon.Hide();
            
            var texture = CrossPromoUtils.LoadTexture(CrossPromoUtils.GetFileName(storedData.popups[m_indexPopup].img));
            if(texture != null)
            {
                // LoadTexture returns a new texture on each call, so the old sprite's texture is
                // destroyed together with it.
                if (m_sprite != null)
                {
                    Destroy(m_sprite.texture);
                    Destroy(m_sprite);
                }
                m_sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                m_icon.SetSpriteAndUrl(m_sprite, storedData.popups[m_indexPopup].url);
                m_icon.Show();
            }
        }

        public void AddIndex()
        {
            // With 3 popups, the index runs 0, 1, 2 and then back to 0.
            m_indexPopup++;
            if (m_indexPopup >= m_persister.StoredData().popups.Count)
            {
                m_indexPopup = 0;
            }
        }

        private void Show()
        {
            gameObject.SetActive(true);            
            m_tweenShow.Start();
        }        
    }
}
