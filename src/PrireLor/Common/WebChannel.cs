/*
 * Sends POST requests with UnityWebRequest and delivers the results through polling. Send starts a
 * request and records it in ssPool. OnUpdate must be called regularly: it removes each finished
 * request, calls its callback with either the error text or the response bytes, and disposes it.
 * Callbacks therefore run inside OnUpdate, not at the moment the network finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace PrireLor.Common
{
    public class WebChannel
    {
        /// <summary>
        /// Pairs a request with its optional callback; Dispose releases the request and drops the
        /// callback.
        /// </summary>
        public class SendStruct:IDisposable
        {
            public UnityWebRequest request;
            public Action<string, byte[]> callback;

            public void Dispose()
            {
                request.Dispose();
                callback = null;
            }
        }

        private List<SendStruct> ssPool;

        public WebChannel()
        {
            ssPool = new List<SendStruct>();
        }

        public void Send(string url, byte[] data, Action<string, byte[]> callback)
        {
            //发送post请求
            if (callback==null)
            {
                // PUT builds the upload body, then the method is switched to POST. Requests sent
                // without a callback get a 30-second timeout and are only disposed once done.
                UnityWebRequest request = UnityWebRequest.Put(url, data);                
                request.method = "POST";
                request.timeout = 30;
                request.SendWebRequest();
                ssPool.Add(new SendStruct { request = request });
                return;
            }
           

            // The request is built like the fire-and-forget path, but with a 15-second timeout and
            // the callback attached.
            SendStruct pack = new SendStruct();
            ssPool.Add(pack);
            pack.request = UnityWebRequest.Put(url, data);
            pack.request.method = "POST";
            pack.request.timeout = 15;
            pack.callback = callback;
            pack.request.SendWebRequest();
        }

        public void OnUpdate()
        {
            for (int i = 0; i < ssPool.Count; i++)
            {
                SendStruct pack = ssPool[i];
                if (pack.request.isDone)
                {
                    // Decrementing i after RemoveAt keeps the next element from being skipped.
                    ssPool.RemoveAt(i);
                    i--;
                    // HTTP status errors and network errors both pass the error string and null
                    // data.
                    if (pack.request.isHttpError || pack.request.isNetworkError)
                    {
                        pack.callback?.Invoke(pack.request.error, null);
                    }
                    else
                    {
                        // On success the error argument is null and the full response body is
                        // passed.
                        pack.callback?.Invoke(null, pack.request.downloadHandler.data);
                    }

                    pack.Dispose();
                }
            }
        }

        /// <summary>
        /// Disposes requests that are still in flight without calling their callbacks.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < ssPool.Count; i++)
            {
                ssPool[i].Dispose();
            }

            ssPool.Clear();
        }
    }
}
