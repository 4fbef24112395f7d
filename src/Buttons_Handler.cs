/*
 * Keeps a button's label in the current language. OnEnable subscribes Update_language_Theme_Meta
 * to UI_Theme.ref_Language_UI_Theme and runs it once, and OnDisable removes it. The button
 * therefore updates when it appears and whenever that event fires while it is enabled. The label
 * comes from the localization key "key_" plus the btn_Name enum name and is written to the Text on
 * the first child.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using ArabicSupport;

public class Buttons_Handler : MonoBehaviour
{
    /// <summary>
    /// Each member's name is the suffix of a localization key, so renaming one changes the key it
    /// reads; for example, play reads "key_play".
    /// </summary>
    public enum Buttons_Name
    {
        none=0,
        play,
        more,
        rate,
        free,
        setting,
        medikit,
        weapons,
        back,
        yes,
        no,
        video,
        home,
        resume,
        restart,
        store,
        exith,
        next,
        missions,
        continuee,
        auto,
        languages,
        skip,
        buy
    }

    public Buttons_Name btn_Name;


    public int ref_font_ID;
    public int ref_bg_ID;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Resets ref_font_ID or ref_bg_ID to 0 when it lies outside 0 to Length-1 of its theme array;
    /// with three fonts, IDs 3 and -1 both become 0.
    /// </summary>
    private void check_Exception()
    {
        int ref_font_ID_Count = Game_Controller.Instance.ref_UI_Theme_Meta.ref_Text_Font.Length - 1;
        int ref_bg_ID_Count = Game_Controller.Instance.ref_UI_Theme_Meta.ref_bg_Sprite.Length - 1;

        if (ref_font_ID > ref_font_ID_Count || ref_font_ID < 0)
        {
            ref_font_ID = 0;
        }


        if (ref_bg_ID > ref_bg_ID_Count || ref_bg_ID < 0)
        {
            ref_bg_ID = 0;
        }
    }

    public void Update_language_Theme_Meta()
    {


        // An empty or unlisted saved name matches no case, which leaves LanguageManager on its
        // current language.
        switch (PlayerPrefs.GetString("setlanguage"))
        {
            case "English":
                LanguageManager.Instance.ChangeLanguage("en");
                break;
            case "Chinese":
                LanguageManager.Instance.ChangeLanguage("zh-CN");
                break;
            case "Dutch":
                LanguageManager.Instance.ChangeLanguage("nl");
                break;
            case "Japanese":
                LanguageManager.Instance.ChangeLanguage("ja");
                break;
            case "Portuguese":
                LanguageManager.Instance.ChangeLanguage("pt-BR");
                break;
            case "French":
                LanguageManager.Instance.ChangeLanguage("fr-FR");
                break;
            case "Arabic":
                LanguageManager.Instance.ChangeLanguage("ar");
                break;

        }

        if(PlayerPrefs.GetString("setlanguage") == "Arabic")
        {
            gameObject.transform.GetChild(0).GetComponent<Text>().text = ArabicFixer.Fix(LanguageManager.Instance.GetTextValue("key_" + btn_Name.ToString()), true, true);
        }
        else
        {
            gameObject.transform.GetChild(0).GetComponent<Text>().text = LanguageManager.Instance.GetTextValue("key_" + btn_Name.ToString());
        }
    }

    private void OnEnable()
    {
        UI_Theme.ref_Language_UI_Theme += Update_language_Theme_Meta;
        Update_language_Theme_Meta();
    }

    private void OnDisable()
    {
        UI_Theme.ref_Language_UI_Theme -= Update_language_Theme_Meta;
    }
}
