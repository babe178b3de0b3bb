using Norvelix.Core;

namespace Norvelix.Pretend
{
    /// <summary>
    /// The pretend-play game's own system, which decides which scenes may be opened.
    /// </summary>
    public abstract class PtdSystem : CavSystem
    {
        public abstract bool CanOpenScene(string sceneId);
    }
}
