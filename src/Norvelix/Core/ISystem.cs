namespace Norvelix.Core
{
    /// <summary>
    /// A part of the game that lives under the engine for the whole run.
    /// </summary>
    public interface ISystem
    {
        void InitSystem();
        void StartSystem(CavEngine engine);
        void UpdateSystem(float dt);
        void OnChangeScene(int index);
    }
}
