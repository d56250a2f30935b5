/*
 * Fills a native ad view from an MTGCampaign: SetData writes the name, description and
 * call-to-action text at once and starts two coroutines that download the icon and the cover
 * independently. Each coroutine waits on a WWW request, decodes the result into a new texture and
 * shows it as a centred sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MintegralNativeWindow  : MonoBehaviour
{
    public Image img_cover;
    public Image img_icon;
    public Text txt_name;
    public Text txt_des;
    public Text txt_btn;
    /// <summary>
    /// These hold the textures behind the current sprites so that the next successful load can
    /// destroy them.
    /// </summary>
    Texture2D iconTexture;
    Texture2D coverTexture;

    /// <summary>
    /// Calling this again starts new coroutines without stopping the earlier ones, so the download
    /// that finishes last sets the image.
    /// </summary>
    public void SetData(MTGCampaign data) {
        StartCoroutine(LoadIconImage(data.iconUrl));
        StartCoroutine(LoadCoverImage(data.imageUrl));

        txt_name.text = data.appName;
        txt_des.text = data.appDesc;
        txt_btn.text = data.adCall;
    }

    public IEnumerator LoadIconImage(string url)
    {
        if (url != null)
        {
            // The 4x4 size is only a starting size, because LoadImageIntoTexture resizes the
            // texture to the image. RGBA32 keeps the icon's alpha.
            var texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            WWW www = new WWW(url);
            yield return www;
            // A failed download keeps the current sprite; the texture shown before is destroyed
            // once a new one replaces it.
            if (string.IsNullOrEmpty(www.error))
            {
                www.LoadImageIntoTexture(texture);
                Destroy(iconTexture);
                iconTexture = texture;
                img_icon.sprite = Sprite.Create(texture, new Rect(0, 0,texture.width,texture.height), new Vector2(0.5f,0.5f));
            }
            www.Dispose();
        }
    }

    public IEnumerator LoadCoverImage(string url)
    {
        if (url != null)
        {
            // RGB24 has no alpha channel, so the cover loads without transparency.
            var texture = new Texture2D(4, 4, TextureFormat.RGB24, false);
            WWW www = new WWW(url);
            yield return www;
            // A failed download keeps the current sprite; the texture shown before is destroyed
            // once a new one replaces it.
            if (string.IsNullOrEmpty(www.error))
            {
                www.LoadImageIntoTexture(texture);
                Destroy(coverTexture);
                coverTexture = texture;
                img_cover.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            www.Dispose();
        }
    }
}
