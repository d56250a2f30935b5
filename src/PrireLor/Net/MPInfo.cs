/*
 * Holds one network packet: its message ids, send time, index, body bytes with their length, and
 * receive time. The full constructor keeps dataSize consistent with data by logging and zeroing it
 * when there is no buffer or when it claims more bytes than data holds.
 */
namespace PrireLor.Net
{
    public class MPInfo
    {
        public int mainId;
        public int subId;
        public uint nTime; //时间戳32位(秒)
        public uint nIndex;
        public byte[] data;
        public long dataSize; //包体大小

        public ulong nTimeReceive; //收到包的时间戳(单位纳秒)

        public MPInfo()
        {
        }

        public MPInfo(byte[] _data, long _dataSize, int _mId, int _sId, uint _nTime = 0, uint _nIndex = 0, ulong _nTimeReceive = 0)
        {
            data = _data;
            dataSize = _dataSize;
            mainId = _mId;
            subId = _sId;
            nTime = _nTime;
            nIndex = _nIndex;
            if (data == null)
            {
                if (dataSize != 0)
                {
                    XDebug.LogError("dataSize!=0:"+dataSize, LogType.NetworkManager);
                    dataSize = 0;
                }
            }
            else if (dataSize > data.Length)
            {
                // For example, a 10-byte data with dataSize 12 is logged, and dataSize becomes 0
                // while data keeps its bytes.
                XDebug.LogError("dataSize!=0:" + dataSize, LogType.NetworkManager);
                dataSize = 0;
            }

            nTimeReceive = _nTimeReceive;
        }
    }
}
