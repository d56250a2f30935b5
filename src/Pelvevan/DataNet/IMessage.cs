/*
 * Contract for messages that serialize to and from raw bytes.
 */
namespace Pelvevan.DataNet
{
    public interface IMessage
    {
        void ToData(out byte[] d);
        void FromData(byte[] d);
    }
}
