namespace Elsazo.CF.MessageQueueManager
{
    /// <summary>
    /// Sends one queued message on. Throwing keeps the message queued for a later attempt.
    /// </summary>
    public interface IDispatch
    {
        void HandleMessage(byte[] data);
    }
}
