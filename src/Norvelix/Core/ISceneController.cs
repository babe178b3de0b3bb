namespace Norvelix.Core
{
    /// <summary>
    /// Runs one scene, driven by the scene's starter.
    /// </summary>
    public interface ISceneController
    {
        void InitSceneController(ISceneStarter sceneStarter);
        void StartSceneController(ISceneStarter sceneStarter);
        void UpdateSceneController(float dt);
    }

    public interface ISceneStarter
    {
        CavEngine Engine { get; }
    }
}
