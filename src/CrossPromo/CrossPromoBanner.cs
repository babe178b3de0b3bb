/*
 * A strip docked to one screen edge that slides into view and shows as many stored banner images
 * as it has icon slots. InitView takes the rect's current position as the shown position and
 * re-anchors the rect to the chosen edge. It places the hide position one strip thickness beyond
 * that edge and builds a 0.3 second move back to the shown position. Show(delay) shows the strip
 * at once, or arms a timer that UpdateView counts down. UpdateView also advances the move tween
 * and every icon. RefreshIcons loads the banner textures from disk and spaces the visible icons
 * evenly along the strip.
 */
using System;
using System.Collections.Generic;
using Norvelix;
using Norvelix.UI;
using Norvelix.Chrono;
using Norvelix.Tween;
using UnityEngine;

namespace CrossPromo
{
    public class CrossPromoBanner : MonoBehaviour, ICrossPromoView
    {
        public enum Position
        {
            top,
            bottom,
            left,
            right
        }

        public Position m_position;
        /// <summary>
        /// The slot count caps how many banners can appear. RepositionIcons reads the size of the
        /// first slot, so this list is expected to hold at least one icon.
        /// </summary>
        public List<BannerIcon> m_icons;
        
        private RectTransform m_rectTransform;
        private CrossPromoPersister m_persister;
        /// <summary>
        /// Non-null while a delayed show is pending; Show(int) ignores new requests until it is
        /// cleared.
        /// </summary>
        private Timer m_timer;
        private Vector2 m_showPos;
        private Vector2 m_hidePos;
        
        private CTweenMove m_tweenShow;
        private List<ITween> m_tweens = new List<ITween>();  
        
        /// <summary>
        /// The strip's height or width, and also the distance it is pushed off-screen to hide.
        /// </summary>
        private const float m_viewThick = 100f;

        public bool IsVisible()
        {
            return gameObject.activeSelf;
        }       

        public void InitView(CrossPromoPersister persister)
        {            
            m_rectTransform = GetComponent<RectTransform>();
            m_persister = persister;
            
            InitPosition();
            InitIcons();
            
            // Any pending delayed show is dropped on re-initialisation.
            m_timer = null;
            
            Hide();

            // The move tween is built after InitPosition because it captures m_showPos as its
            // target.
            m_tweenShow = new CTweenMove(gameObject,
                new[] {new MoveData(m_showPos, 0.3f, TweenType.To, Easing.OutQuad)},
                TargetType.RectTransform);
            m_tweens.Add(m_tweenShow);
            
            RefreshIcons();
        }
        
        public void Show(int delay)
        {
            if(m_timer != null)
            {
                return;
            }
            
            // A delay of 0 shows the strip in this call without creating a timer.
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
            // Clearing the timer here cancels a delayed show that has not fired yet.
            m_timer = null;
            gameObject.SetActive(false);            
            m_rectTransform.SetPos(m_hidePos);
        }
        
        public void UpdateView(float dt)
        {
            if (m_timer != null)
            {
                if (!m_timer.UpdateTimer(dt))
                {
                    // A false result from UpdateTimer is taken as expiry, so the strip shows and
                    // the timer is dropped.
                    Show();   
                    m_timer = null;
                }
            }
            
            for (int i = 0; i < m_tweens.Count; i++)
            {
                m_tweens[i].UpdateTween(dt);
            }
           
            for (int i = 0; i < m_icons.Count; i++)
            {
                m_icons[i].UpdateIcon(dt);
            }
        }

        public void OnIconPress()
        {
            
        }

        public void InitPosition()
        {
            // Read before re-anchoring, so the position the strip slides back to is the one the
            // rect had on entry.
            m_showPos = m_rectTransform.Pos();
            
            switch (m_position)
            {
                case Position.top:                                        
                    m_rectTransform.anchorMin = new Vector2(0, 1);
                    m_rectTransform.anchorMax = new Vector2(1, 1);

                    m_rectTransform.pivot = new Vector2(0.5f, 1);
                    m_rectTransform.SetHeight(m_viewThick);

                    // For example, a shown position of (0, 0) on the top edge gives a hide
                    // position of (0, 100), one thickness above.
                    m_hidePos = new Vector2(m_showPos.x, m_showPos.y + m_viewThick);
                    break;
                case Position.right:
                    m_rectTransform.anchorMin = new Vector2(1, 0);
                    m_rectTransform.anchorMax = new Vector2(1, 1);
                    
                    m_rectTransform.offsetMin = new Vector2(m_rectTransform.offsetMin.x, 0);
                    m_rectTransform.offsetMax = new Vector2(m_rectTransform.offsetMin.x, 0);
                    
                    m_rectTransform.pivot = new Vector2(1, 0.5f);
                    m_rectTransform.SetWidth(m_viewThick);
                    
                    m_hidePos = new Vector2(m_showPos.x + m_viewThick, m_showPos.y);
                    break;
                case Position.bottom:
                    m_rectTransform.anchorMin = new Vector2(0, 0);
                    m_rectTransform.anchorMax = new Vector2(1, 0);

                    m_rectTransform.pivot = new Vector2(0.5f, 0);                    
                    m_rectTransform.SetHeight(m_viewThick);
                    
                    m_hidePos = new Vector2(m_showPos.x, m_showPos.y - m_viewThick);
                    break;
                case Position.left:
                    m_rectTransform.anchorMin = new Vector2(0, 0);
                    m_rectTransform.anchorMax = new Vector2(0, 1);

                    m_rectTransform.offsetMin = new Vector2(m_rectTransform.offsetMin.x, 0);
                    m_rectTransform.offsetMax = new Vector2(m_rectTransform.offsetMin.x, 0);
                    
                    m_rectTransform.pivot = new Vector2(0, 0.5f);                    
                    m_rectTransform.SetWidth(m_viewThick);
                    
                    m_hidePos = new Vector2(m_showPos.x - m_viewThick, m_showPos.y);
                    break;
            }

            // The strip starts parked at its hidden position.
            m_rectTransform.SetPos(m_hidePos);
        }

        public float GetWidth()
        {
            return m_rectTransform.Width();
        }

        public float GetHeight()
        {
            return m_rectTransform.Height();
        }

        public void RefreshIcons()
        {
            var storedData = m_persister.StoredData();
                        
            for (int i = 0; i < m_icons.Count; i++)
            {
                // Every slot is hidden first, so slots without a matching banner or image stay
                // hidden.
                m_icons[i].Hide();
            }
            
            for (var i = 0; i < storedData.banners.Count; i++)
            {
                // Banners beyond the slot count are skipped.
                if (i == m_icons.Count)
                {
                    break;
                }
                
                var texture = CrossPromoUtils.LoadTexture(CrossPromoUtils.GetFileName(storedData.banners[i].img));
                
                // A banner whose image file is missing leaves its slot hidden, but still uses that
                // slot index.
                if(texture != null)
                {
                    var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                    m_icons[i].SetSpriteAndUrl(sprite, storedData.banners[i].url);
                    m_icons[i].Show();
                }
            }
            
            // Top and bottom strips lay icons out along the width; left and right strips lay them
            // out along the height.
            RepositionIcons(m_position == Position.top || m_position == Position.bottom);            
        }
        
        private void Show()
        {
            gameObject.SetActive(true);
            m_tweenShow.Start();

            // Each icon starts its own random shake countdown when the strip appears.
            for(int i = 0; i < m_icons.Count; i++)
            {
                m_icons[i].StartDelayAnimation();
            }                        
        }

        private void InitIcons()
        {
            for (int i = 0; i < m_icons.Count; i++)
            {
                m_icons[i].InitCrossPromoIcon(this);
            }
        }

        private void RepositionIcons(bool isHorizontal)
        {
            float totalIconWidth;
            // The smaller of the banner count and the slot count, the same limit RefreshIcons
            // applies.
            int totalIcon = m_persister.StoredData().banners.Count <= m_icons.Count ? m_persister.StoredData().banners.Count : m_icons.Count;
            float viewSize = isHorizontal ? GetWidth() : GetHeight();
            float iconSize = isHorizontal ? m_icons[0].GetWidth() : m_icons[0].GetHeight();
            
            totalIconWidth = totalIcon*iconSize;

            float startX = viewSize*0.5f;
            // Splits the free space into totalIcon + 1 equal gaps. For a strip 600 long with three
            // 100-wide icons, the gap is (600 - 300) / 4 = 75.
            float offsetX = (viewSize - totalIconWidth)/(totalIcon + 1);

            // Positions are offsets from the strip's midpoint. Continuing the example, the first
            // centre is 75 + 50 - 300 = -175, and the later centres are 0 and 175.
            float nextPosition = offsetX + iconSize*0.5f - startX;

            for (int i = 0; i < totalIcon; i++)
            {
                if (isHorizontal)
                {
                    m_icons[i].SetPosition(new Vector2(nextPosition, 0));
                }
                else
                {
                    m_icons[i].SetPosition(new Vector2(0, nextPosition));
                }
                
                nextPosition += iconSize + offsetX;
            }

            // With no banners the loop places nothing and the label step is skipped.
            if (totalIcon > 0)
            {
                SetLabelAdPosition(totalIcon);
            }
        }

        private void SetLabelAdPosition(int totalIcon)
        {
            var labelAdIndex = 0;
            switch (m_position)
            {
                    case Position.top:
                    labelAdIndex = 0;
                    break;
                case Position.left:
                    labelAdIndex = totalIcon - 1;
                    break;
            }            
        }
    }
}
