/*
 * A base promo icon that holds an image and an optional link. Pressing it opens the link when one
 * is set, then notifies the owning view. InitCrossPromoIcon must run before OnPress, because it
 * supplies the view and resets the link to empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CrossPromo
{
    public class CrossPromoIcon : MonoBehaviour
    {        
        public Image m_image;        

        protected ICrossPromoView m_controller;
        private string m_url;
        
        public virtual void InitCrossPromoIcon(ICrossPromoView controller)
        {
            m_url = string.Empty;
            m_controller = controller;
        }

        public void SetSpriteAndUrl(Sprite sprite, string url)
        {
            m_image.sprite = sprite;
            m_url = url;
        }

        public virtual void OnPress()
        {
            // The link stays empty until SetSpriteAndUrl is called, and an icon without a link
            // still notifies its view.
            if (m_url != string.Empty)
            {
                Application.OpenURL(m_url);
            }
            
            m_controller.OnIconPress();
        }       
        
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
    }
}
