/*
 * Builds 64-bit ids from the app id in the top 16 bits, the seconds since 1970 shifted left by 16,
 * and a 16-bit counter in the low bits that wraps after 65535.
 */
namespace PrireLor.Net
{
    public static class IdGenerater
    {
        public static long AppId { private get; set; }

        private static ushort value;

        public static long GenerateId()
        {
            long time = TimeHelper.Now(TimeHelper.S2T);
            return (AppId << 48) + (time << 16) + ++value;
        }

        public static int GetAppIdFromId(long id)
        {
            return (int)(id >> 48);
        }
    }
}
