/*
 * Fills the attached Text once, in Awake, with the hall language table's entry at index, localized
 * by the saved language choice; a missing entry leaves the text unchanged.
 */
using UnityEngine;
using Pelvevan.Hall;
using UnityEngine.UI;


[RequireComponent(typeof(Text))]
public class LanguageResUpdate : MonoBehaviour
{
    private GameMainHall mainHall;
    private Text tex_Language;
    public int index;
    void Awake()
    {
        tex_Language = GetComponent<Text>();

        mainHall = Pelvevan.Main.FenraTra.Instance.DataCenter.Get<GameMainHall>("Hall");
        var language = mainHall.languageScriptObject.GetLanguage(index);

        if (language != null)
        {
            tex_Language.text = language.GetCurrentLanguage();
        }
    }

}
