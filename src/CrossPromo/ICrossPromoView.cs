namespace CrossPromo
{
    /// <summary>
    /// A view that holds promo icons: whether it is on screen, and what a tap on an icon does.
    /// </summary>
    public interface ICrossPromoView
    {
        bool IsVisible();
        void OnIconPress();
    }
}
