/*
 * Settings panel that toggles two values stored in PlayerPrefs and shows the matching sprite on
 * each button's first child; the close button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIFRSet : MonoBehaviour
{

    public Button close;

    public Button music;
    public Button voloum;
    public Sprite[] musics;
    public Sprite[] voloums;

    readonly string saveVolumeKey = "FRVOLOUM";
    readonly string saveMusicKey = "FRMUSIC";

    private void Start()
    {
        close.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);

        });
        // A key that was never saved reads as 0 and shows sprite 0; any non-zero value shows
        // sprite 1.
        voloum.transform.GetChild(0).GetComponent<Image>().sprite = voloums[PlayerPrefs.GetInt(saveVolumeKey) == 0 ? 0 : 1];
        music.transform.GetChild(0).GetComponent<Image>().sprite = musics[PlayerPrefs.GetInt(saveMusicKey) == 0 ? 0 : 1];
        music.onClick.AddListener(() =>
        {
            // Flips the stored value between 0 and 1, then picks the sprite from the value just
            // saved.
            PlayerPrefs.SetInt(saveMusicKey, PlayerPrefs.GetInt(saveMusicKey) != 0 ? 0 : 1);
            music.transform.GetChild(0).GetComponent<Image>().sprite = musics[PlayerPrefs.GetInt(saveMusicKey) == 0 ? 0 : 1];

        });
        voloum.onClick.AddListener(() =>
        {

            PlayerPrefs.SetInt(saveVolumeKey, PlayerPrefs.GetInt(saveVolumeKey) != 0 ? 0 : 1);

            voloum.transform.GetChild(0).GetComponent<Image>().sprite = voloums[PlayerPrefs.GetInt(saveVolumeKey) == 0 ? 0 : 1];


        });
    }
}
