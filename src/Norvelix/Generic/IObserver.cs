namespace Norvelix.Generic
{
    public interface IObserver<T>
    {
        void ReceiveMessage(T message);
    }
}
