using Norvelix.Core;
using UnityEngine;

namespace Norvelix.Audio
{
    /// <summary>
    /// Holds the audio managers as components under it.
    /// </summary>
    public class AudioSystem : CavSystem
    {
        public T GetManager<T>() where T : Component
        {
            return GetComponentInChildren<T>(true);
        }
    }
}
