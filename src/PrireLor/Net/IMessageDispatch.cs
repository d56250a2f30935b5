using System;

namespace PrireLor.Net
{
    /// <summary>
    /// Routes each received message to the callbacks registered for its (main, sub) id on its socket.
    /// </summary>
    public interface IMessageDispatch
    {
        void RegisterRequest(int mainId, int subId, enSocketType socketType, Action<byte[]> callBack);
        void UnRegisterRequest(int mainId, int subId, enSocketType socketType, Action<byte[]> callBack);
        void MessageDispatch(MPInfo info, enSocketType socketType);
        void Clear();
    }
}
