/*
 * Contract for objects that register and unregister their event receivers.
 */
namespace Pelvevan.Hall.EventDispatchSync
{
    public interface IReceiverHandler
    {
        void RegisterReceiver();
        void UnRegisterReceiver();
    }
}
