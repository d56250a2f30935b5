/*
 * Converts between MPInfo and a byte layout made of a fixed header followed by the body. The
 * header holds mainId and subId as 16-bit values, then nTime and nIndex as 32-bit values, in the
 * machine's byte order from BitConverter. DeserializeFrom reads from the start of the given
 * stream's buffer, and SerializeTo writes into one MemoryStream that is reused on every call.
 */
using System;
using System.IO;

namespace PrireLor.Net
{
    public class MessagePacker : IMessagePacker<MPInfo>
    {
        private MemoryStream stream = new MemoryStream();

        public MPInfo DeserializeFrom(MemoryStream stream)
        {
            // A stream shorter than the header gives null.
            if (stream == null || stream.Length < Define.PACKET_TCP_COMMAND)
            {
                return null;
            }

            MPInfo ret = new MPInfo();

            // GetBuffer exposes the backing array, which can be longer than Length; reading starts
            // at index 0 whatever the stream's Position.
            byte[] s = stream.GetBuffer();

            ret.mainId = BitConverter.ToUInt16(s, 0);
            ret.subId = BitConverter.ToUInt16(s, 2);
            ret.nTime = BitConverter.ToUInt32(s, 4);
            ret.nIndex = BitConverter.ToUInt32(s, 8);

            // The body is everything after the header, up to Length.
            ret.dataSize = stream.Length - Define.PACKET_TCP_COMMAND;

            ret.data = new byte[ret.dataSize];

            Array.Copy(s, Define.PACKET_TCP_COMMAND, ret.data, 0, ret.data.Length);

            // The receive time is stamped when the packet is decoded.
            ret.nTimeReceive = (ulong)TimeHelper.Now(TimeHelper.S2T);

            return ret;
        }

        public MemoryStream SerializeTo(MPInfo obj)
        {
            // The same stream object is returned on every call, so callers must use it before the
            // next SerializeTo; Position ends after the written data.
            stream.Seek(0, SeekOrigin.Begin);
            stream.SetLength(0);

            // The ids are truncated to 16 bits, so mainId 70000 is written as 4464.
            var mainId = BitConverter.GetBytes((UInt16)obj.mainId);
            var subId = BitConverter.GetBytes((UInt16)obj.subId);
            var nTime = BitConverter.GetBytes(obj.nTime);
            var nIndex = BitConverter.GetBytes(obj.nIndex);


            stream.Write(mainId, 0, mainId.Length);
            stream.Write(subId, 0, subId.Length);
            stream.Write(nTime, 0, nTime.Length);
            stream.Write(nIndex, 0, nIndex.Length);

            // Only the first dataSize bytes of data are written.
            if (obj.dataSize > 0)
            {
                stream.Write(obj.data, 0, (int)obj.dataSize);
            }

            return stream;
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
