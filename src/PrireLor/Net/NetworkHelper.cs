/*
 * Turns an address string, or a host and port, into an IPEndPoint.
 */
using System.Net;

namespace PrireLor.Net
{
    public static class NetworkHelper
    {
        public static IPEndPoint ToIPEndPoint(string host, int port)
        {
            return new IPEndPoint(IPAddress.Parse(host), port);
        }
        
        //"127.0.0.1:10002"
        public static IPEndPoint ToIPEndPoint(string address)
        {
            int index = address.LastIndexOf(':');
            string host = address.Substring(0, index);
            int port = int.Parse(address.Substring(index + 1));
            return ToIPEndPoint(host, port);
        }
    }
}
