/*
 * Fetches avatar sprites by URL and reports each result through OnFinsh, so the callback must be
 * set before Load. Load answers at once with a generated default sprite or the in-memory cache, or
 * else starts OnLoad as a coroutine on the given MonoBehaviour. OnLoad reads a stored copy under
 * persistentDataPath/HeadImage/ if present; otherwise it downloads, rescales and saves one, then
 * caches the sprite. loadDic marks URLs in flight so each URL is fetched once at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace PrireLor.UI
{
    public class HeadTool
    {
        private Sprite defaultHead;                 //默认头像
        private Dictionary<string, Sprite> headDic = new Dictionary<string, Sprite>();      //头像缓存的字典集合
        private Dictionary<string, bool> loadDic = new Dictionary<string, bool>();          //头像正在下载的字典集合
        public Action<string, Sprite> OnFinsh = null;           //头像获取结束后的委托
        private MonoBehaviour mono;         //协程挂载的mono类
        private string filePath;            //头像缓存位置
        /// <summary>
        /// Downloaded textures of any other size are rescaled to _w by _h before saving.
        /// </summary>
        private int _w = 256;               //头像的宽
        private int _h = 256;               //头像的高

        public HeadTool(MonoBehaviour mono)
        {
            this.mono = mono;
        }

        ~HeadTool()
        {
            mono = null;
            OnFinsh = null;
            headDic = null;
            loadDic = null;
        }

        //提供URL链接，获取头像
        public void Load(string url)
        {
            // Set lazily on the first Load, before OnLoad can run, because IsInCacheFolder and
            // Save build paths from it.
            if (filePath == null)
            {
                filePath = Application.persistentDataPath + "/HeadImage/";          // 头像的路径统一设置为persistentDataPath
            }
            if (defaultHead == null)
            {
                var texture = new Texture2D(_w, _h);
                // 设置绿色的区域为默认头像
                for (int i = 0; i < texture.width; i++)
                {
                    for (int j = 0; j < texture.height; j++)
                    {
                        // i / 8 is 0 only for 0 to 7, so columns 0–7 and rows 0–7 are green: an
                        // 8-pixel band along the left and bottom edges of the 256×256 square, with
                        // white elsewhere.
                        if (i / 8 == 0 || j / 8 == 0)
                        {
                            texture.SetPixel(i, j, Color.green);
                        }
                        else
                        {
                            texture.SetPixel(i, j, Color.white);
                        }
                    }
                }
                defaultHead = Sprite.Create(texture, new Rect(0, 0, _w, _h), new Vector2(0.5f, 0.5f));       //用素材创建一个sprite对象做默认头像
            }
            if (url == null || !url.Contains("http://"))           // 不是http链接的视为无效的URL，采用默认头像
            {
                if (OnFinsh != null)
                {
                    OnFinsh(url, defaultHead);
                }
                return;
            }

            // 有下载过就使用缓存的头像
            if (headDic.ContainsKey(url))
            {
                // A cache hit calls OnFinsh synchronously, before Load returns.
                if (OnFinsh != null)
                {
                    OnFinsh(url, headDic[url]);
                }
                return;
            }
            // 当头像还正在下载时，头像不再进行下载，直接返回
            if (loadDic.ContainsKey(url))
            {
                // A second request for an in-flight URL gets no call of its own; the running
                // coroutine's single OnFinsh call answers it.
                return;
            }
            // 判断当前的头像是否已经缓存，没有缓存就开始进行下载
            mono.StartCoroutine(OnLoad(url));
        }

        public void ClearAll()
        {
            // Clearing loadDic during a download lets a new Load of that URL start a second
            // coroutine; the first one still stores its sprite when it finishes.
            headDic.Clear();
            loadDic.Clear();
            GC.Collect();
        }

        //开启协程进行数据的读取
        private IEnumerator OnLoad(string url)
        {
            string _url = url.Trim(Path.GetInvalidFileNameChars());
            _url = _url.Trim(Path.GetInvalidPathChars());
            string name = _url.Replace("http://", string.Empty).Replace(":", ".");
            string path = filePath + name;
            // A path that resolves outside the cache folder is neither read nor written; the
            // download still runs.
            bool cacheable = IsInCacheFolder(path);
            bool haveFile = cacheable && File.Exists(path);
            // Set before the first yield, so repeat Loads in the same frame are already dropped.
            loadDic[url] = true;
            Texture2D t = null;
            if (haveFile)
            {
                using (FileStream stream = File.Open(path, FileMode.Open))
                {
                    byte[] bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    t = new Texture2D(_w, _h);
                    // LoadImage resizes the texture to the stored image, so its size comes from
                    // the file rather than from _w and _h.
                    t.LoadImage(bytes);
                    stream.Dispose();
                }
                yield return null;
            }
            else
            {
                WWW www = new WWW(_url);
                // The download uses the trimmed _url, while every dictionary key uses the original
                // url.
                yield return www;
                if (www.error != null)           // 下载失败，使用默认的头像
                {
                    XDebug.LogError(string.Format("{0} download erro:{1}", www.url, www.error));
                    // Clearing the in-flight mark lets a later Load retry this URL.
                    loadDic.Remove(url);
                    www.Dispose();
                    if (OnFinsh != null)
                    {
                        OnFinsh(url, defaultHead);
                    }
                    yield break;
                }
                t = www.texture;                // 下载的数据居然不是texture类型的，则采用默认头像
                if (t == null)
                {
                    XDebug.LogError(string.Format("{0} is not texture", www.url));
                    loadDic.Remove(url);
                    www.Dispose();
                    if (OnFinsh != null)
                    {
                        OnFinsh(url, defaultHead);
                    }
                    yield break;
                }
                if (t.width != _w || t.height != _h)        // 进行头像的压缩，统一头像的大小减少过度的消耗
                {
                    // For example, a 512×512 download is passed to CommonTool.ScaleTexure with 256
                    // and 256.
                    t = CommonTool.ScaleTexure(t, _w, _h);
                }
                yield return null;
                if (cacheable)
                {
                    string ext = Path.GetExtension(path);       //  保存头像的时候先扫描后缀名判断以什么格式进行保存
                    // An exact, case-sensitive match: files ending ".JPG" or ".jpeg" get PNG bytes
                    // under that name.
                    if (ext == ".jpg")
                    {
                        Save(t.EncodeToJPG(), path);
                    }
                    else
                    {
                        Save(t.EncodeToPNG(), path);
                    }
                }
                www.Dispose();
                yield return null;
            }
            Sprite spr = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
            // Keyed by the original url, so later Loads of it take the cache branch in Load.
            headDic[url] = spr;         // 保存下载的头像到缓存中
            loadDic.Remove(url);        // 下载成功后，就表示头像不再进行下载了
            if (OnFinsh != null)
            {
                OnFinsh(url, spr);      // 头像获取结束后的委托
            }
        }

        // 判断头像文件是否位于头像缓存文件夹之内
        private bool IsInCacheFolder(string path)
        {
            try
            {
                string root = Path.GetFullPath(filePath);
                // The trailing separator stops a sibling such as "HeadImageX/..." from passing the
                // prefix test.
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(path);
                // The length check rejects the cache folder itself; any exception from GetFullPath
                // counts as outside.
                return full.StartsWith(root, StringComparison.Ordinal) && full.Length > root.Length;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Save(byte[] data, string path)
        {
            string dir = Path.GetDirectoryName(path);       //头像路径的文件夹
            if (!Directory.Exists(dir))                     // 保证头像所在路径是存在的，没有就先创建
            {
                Directory.CreateDirectory(dir);
            }
            // FileMode.Create overwrites any existing file at this path.
            FileStream stream = new FileStream(path, FileMode.Create);  // 创建文件
            stream.Write(data, 0, data.Length);
            stream.Flush();
            stream.Close();
        }
    }
}
