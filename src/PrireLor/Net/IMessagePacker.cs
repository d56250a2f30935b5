using System;
using System.IO;

namespace PrireLor.Net
{
    /// <summary>
    /// Turns a message into the bytes of one frame and back.
    /// </summary>
    public interface IMessagePacker<T> : IDisposable
    {
        T DeserializeFrom(MemoryStream stream);
        MemoryStream SerializeTo(T obj);
    }
}
