using System;

namespace PrireLor.Net
{
    /// <summary>
    /// Base of wire messages. ToData and FromData return the number of bytes processed, and a
    /// negative result means failure.
    /// </summary>
    public abstract class Packet {
        
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="arrcData"></param>
        /// <param name="nSize">
        /// To数据大小
        /// From读取的数据大小,验证未用
        /// </param>
        /// <returns>
        /// >=0 成功
        /// < 0 失败
        /// </returns>
        public abstract long ToData(byte[] arrcData, out long nSize);

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="arrcData"></param>
        /// <param name="nSize">数据大小</param>
        /// <returns>
        /// >=0 成功
        /// < 0 失败
        /// </returns>
        public abstract long FromData(byte[] arrcData, long nSize);

        /// <summary>
        /// 数据解析后检测回调，为了检查和处理出错情况.客户端和服务器共用类时，客户端只实现该方法
        /// </summary>
        /// <param name="length">数据长度</param>
        protected abstract void OnDeserialize(Int64 length);

        protected Packet() { }

        public byte[] ByteArray() {
            // A packet longer than SOCKET_TCP_PACKET bytes throws while writing.
            byte[] _arrcData = new byte[Define.SOCKET_TCP_PACKET];
            long nSize = 0;

            // A failed write gives null; a packet that writes no bytes gives an empty array.
            if (this.ToData(_arrcData, out nSize) < 0) {
                XDebug.LogError("data erro", 2147483648u);
                return null;
            }

            // The copy is trimmed to the bytes actually written.
            byte[] returns = new byte[nSize];
            Array.Copy(_arrcData, 0, returns, 0, nSize);
            return returns;
        }

        public byte[] ByteArray(out long size) {
            byte[] _arrcData = new byte[Define.SOCKET_TCP_PACKET];

            if (this.ToData(_arrcData, out size) < 0) {
                XDebug.LogError("data erro", 2147483648u);
                return null;
            }

            // Returns the full untrimmed buffer. Only the first size bytes are the message.
            return _arrcData;
        }
        public static T Deserialize<T>(byte[] data, Int64 length = -1) where T : Packet, new(){
            // Null data gives null. A length of -1 means the whole array. FromData's result is not
            // checked, and OnDeserialize gets length so it can compare it with what was read.
            if (data == null) {
                return null;
            }
            T msg = new T();

            length = length == -1 ? data.Length : length;
            msg.FromData(data, length);
            msg.OnDeserialize(length);
            return msg;
        }
    }

}
