namespace Norvelix.Tween
{
    /// <summary>
    /// To reaches the given value; By moves that far from where the step starts.
    /// </summary>
    public enum TweenType
    {
        To,
        By
    }

    public enum TargetType
    {
        RectTransform,
        CanvasGroup
    }

    public enum Easing
    {
        Linear,
        OutQuad
    }

    public static class EasingExt
    {
        public static float Evaluate(this Easing easing, float t)
        {
            return easing == Easing.OutQuad ? t * (2 - t) : t;
        }
    }

    public interface ITween
    {
        bool IsPlaying { get; }
        void Start();
        void UpdateTween(float dt);

        /// <summary>
        /// Jumps to the end values and stops.
        /// </summary>
        void FastForward();
    }
}
