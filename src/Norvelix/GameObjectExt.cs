/*
 * Walks the child tree of a GameObject depth-first. The callback runs on each child visited, and
 * the walk descends into a child only when the callback returns true. The root itself is never
 * passed to the callback.
 */
using UnityEngine;

namespace Norvelix
{
    public static class GameObjectExt
    {
        public delegate bool ShouldRecursive(GameObject go);

        public static void IterateChildren(GameObject gameObject, ShouldRecursive shouldRecursive)
        {
            DoIterate(gameObject, shouldRecursive);
        }

        private static void DoIterate(GameObject gameObject, ShouldRecursive shouldRecursive)
        {       
            foreach (Transform child in gameObject.transform)
            {           
                // A false result skips that child's entire subtree.
                if (shouldRecursive(child.gameObject))
                {
                    DoIterate(child.gameObject, shouldRecursive);
                }
            }        
        }
    }
}
