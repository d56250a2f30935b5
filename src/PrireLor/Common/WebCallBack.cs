/*
 * Turns raw web replies into typed callbacks. Send passes the bytes through ConvertData and hands
 * the result, with the url, to the data delegate. Error passes the message through ConvertError to
 * the error delegate. Subclasses fix the payload type: the bytes unchanged, decoded text, or
 * parsed JSON. A null delegate means that outcome is ignored.
 */
using System;
using LitJson;

namespace PrireLor.Common {
    public class WebCallBackNS<T>:IWebCallBack {
        protected Action<string, T> onDataBack;
        protected Action<string, string> onError;
        public WebCallBackNS(Action<string, T> databack , Action<string , string> errorback) {
            this.onDataBack = databack;
            this.onError = errorback;
        }

        public virtual void Error(string url, string e) {
            CallError(url, ConvertError(e));
        }

        public virtual void Send(string url, byte[] d) {
            CallData(url, ConvertData(d));
        }

        public void CallError(string url, string e) {
            if (onError != null) onError(url, e);
        }

        public void CallData(string url, T d) {
            if (onDataBack != null) onDataBack(url, d);
        }

        public virtual T ConvertData(byte[] d) {
            // Without an override, callers receive default(T), for example null for reference
            // types.
            return default(T);
        }

        public virtual string ConvertError(string e) {
            return e;
        }
        protected static string ByteArr2Str(byte[] d)
        {
            // Encoding.Default is the platform's default encoding, so non-ASCII replies may decode
            // differently across runtimes.
            return System.Text.Encoding.Default.GetString(d);
        }

        protected static JsonData ByteArr2Json(byte[] d) {
            string str = ByteArr2Str(d);
            // Malformed JSON makes JsonMapper throw, and the exception leaves Send instead of
            // reaching the error delegate.
            return JsonMapper.ToObject(str);
        }
    }

    //数据被回调成不同的数据类型
    public class WebCallBackBYS : WebCallBackNS<byte[]>
    {
        public WebCallBackBYS(Action<string, byte[]> databack, Action<string, string> errorback) : base(databack, errorback)
        {}
        public override byte[] ConvertData(byte[] d)
        {
            // The same array is handed on, not a copy.
            return d;
        }
    }

    public class WebCallBackSS : WebCallBackNS<string>
    {
        public WebCallBackSS(Action<string, string> databack, Action<string, string> errorback) : base(databack, errorback)
        {}
        public override string ConvertData(byte[] d)
        {
            return ByteArr2Str(d);
        }
    }

    public class WebCallBackJS : WebCallBackNS<JsonData>
    {
        public WebCallBackJS(Action<string, JsonData> databack, Action<string, string> errorback) : base(databack, errorback)
        {}
        public override JsonData ConvertData(byte[] d)
        {
            return ByteArr2Json(d);
        }
    }
}
