namespace PrireLor.Common
{
    /// <summary>
    /// Receives the result of a web request: the body or the error text.
    /// </summary>
    public interface IWebCallBack
    {
        void Send(string url, byte[] d);
        void Error(string url, string e);
    }
}
