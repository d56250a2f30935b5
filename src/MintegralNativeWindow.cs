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
    /// Both downloads run as coroutines on this component, so the texts show at once and each image
    /// appears when its own download ends.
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
        // A null url skips the download and keeps the current sprite.
        if (url != null)
        {
            // The 4x4 size is only a placeholder. LoadImageIntoTexture resizes the texture to the
            // downloaded image, so the sprite rect below uses the final size.
            var texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture(texture);
            if (texture)
            {
                img_icon.sprite = Sprite.Create(texture, new Rect(0, 0,texture.width,texture.height), new Vector2(0.5f,0.5f));
            }
        }
    }

    public IEnumerator LoadCoverImage(string url)
    {
        if (url != null)
        {
            // The cover uses RGB24, with no alpha channel, unlike the icon's RGBA32.
            var texture = new Texture2D(4, 4, TextureFormat.RGB24, false);
            WWW www = new WWW(url);
            yield return www;
            www.LoadImageIntoTexture(texture);
            if (texture)
            {
                img_cover.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
        }
    }
}
