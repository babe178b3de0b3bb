using UnityEngine;

namespace Norvelix.Tween
{
    /// <summary>
    /// A tween authored on an object, found by name through CTweenChainer. For a RectTransform the
    /// values are x, y pairs, one move each; for a CanvasGroup the first value is the alpha to reach.
    /// </summary>
    public class CTweenData : MonoBehaviour
    {
        public string m_name;
        public TargetType m_target;
        public TweenType m_type;
        public Easing m_easing;
        public float m_duration;
        public float m_delay;
        public float[] m_values;

        public ITween CreateTween()
        {
            if (m_target == TargetType.CanvasGroup)
            {
                return new CTweenFade(gameObject, m_values[0], m_duration, m_delay, m_easing, m_target);
            }

            var moves = new MoveData[m_values.Length / 2];
            for (int i = 0; i < moves.Length; i++)
            {
                var pos = new[] { m_values[i * 2], m_values[i * 2 + 1] }.ToVector2();
                moves[i] = new MoveData(pos, m_duration, m_type, m_easing);
            }
            return new CTweenMove(gameObject, moves, m_target);
        }
    }
}
