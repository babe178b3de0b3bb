using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Norvelix.UI
{
    /// <summary>
    /// Tells its listeners of the drags on an object; Delta is the last drag's movement.
    /// </summary>
    public class CGestureHandler
    {
        private readonly GameObject m_target;

        public event Action<CGestureHandler> OnStartSwipeListeners;
        public event Action<CGestureHandler> OnSwipingListeners;
        public event Action<CGestureHandler> OnEndSwipeListeners;

        public Vector2 Delta { get; private set; }

        public CGestureHandler(GameObject target)
        {
            m_target = target;
        }

        /// <summary>
        /// Puts a receiver of the event system's drags on the object.
        /// </summary>
        public void SetDraggable()
        {
            m_target.AddComponent<DragReceiver>().m_handler = this;
        }

        private class DragReceiver : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
        {
            public CGestureHandler m_handler;

            public void OnBeginDrag(PointerEventData eventData)
            {
                m_handler.Delta = eventData.delta;
                m_handler.OnStartSwipeListeners?.Invoke(m_handler);
            }

            public void OnDrag(PointerEventData eventData)
            {
                m_handler.Delta = eventData.delta;
                m_handler.OnSwipingListeners?.Invoke(m_handler);
            }

            public void OnEndDrag(PointerEventData eventData)
            {
                m_handler.Delta = eventData.delta;
                m_handler.OnEndSwipeListeners?.Invoke(m_handler);
            }
        }
    }
}
