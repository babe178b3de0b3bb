/*
 * The promo icon used by the popup view; it initialises exactly as the base icon does.
 */
using Norvelix.Chrono;
using Norvelix.Tween;
using UnityEngine;
using UnityEngine.UI;

namespace CrossPromo
{
    public class PopupIcon : CrossPromoIcon
    {
        public override void InitCrossPromoIcon(ICrossPromoView controller)
        {
            base.InitCrossPromoIcon(controller);                
        }     
    }
}
