/*
 * Runs the language picker. Change_Lang highlights the chosen entry in ref_languages, switches
 * LanguageManager to a culture code, saves the language name under "setlanguage" and calls
 * UI_Theme.ref_updateAllText so displayed text refreshes. Awake registers this handler with
 * Game_Controller and runs set_System_Language, which maps Application.systemLanguage to an index,
 * shows the matching Default(...) label and flag, and calls Change_Lang. Start then calls
 * check_Selected_Language, which turns the saved name back into an index and calls Change_Lang
 * again. Indexes 0 to 6 mean the same language in both switches, in ref_languages and in
 * flag_sprites.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class Language_Handler : MonoBehaviour
{
    public Dropdown dropdown;
    public Text ref_Default_language_Text;
    public Image ref_Default_Language_img;
    public GameObject[] ref_languages;
    public Sprite[] flag_sprites;
    public Sprite normal_Sprite;
    public Sprite selected_Sprite;

    public GameObject MM;
    public GameObject Camera_Anim;
    /// <summary>
    /// prev_lang and current_lang start at 0, so the first Change_Lang call resets entry 0 to
    /// normal before highlighting the new one.
    /// </summary>
    int prev_lang;
    int current_lang;

    int change_count = 0;

    void Awake()
    {
        Game_Controller.Instance.ref_Language_Handler = this;
        Debug.Log("The system language is " +Application.systemLanguage);
        // Change_Lang saves "setlanguage", so a saved choice is put back for Start to restore.
        string saved_language = PlayerPrefs.GetString("setlanguage");
        set_System_Language();
        if (saved_language != "") PlayerPrefs.SetString("setlanguage", saved_language);
    }

    public void onValueChanged()
    {
    }

    private void OnEnable()
    {
        onValueChanged();
    }


    // Start is called before the first frame update
    void Start()
    {
        check_Selected_Language();
    }


    public void Change_Lang(int Lang_index)
    {
     
        Game_Controller.Instance.ref_soundController._BtnSound();

        // ref_languages is indexed before the switch, so Lang_index must be a valid index into it;
        // the default case only matters if that array has more than seven entries.
        prev_lang = current_lang;
        current_lang = Lang_index;

        // Only the previous and new entries are restyled, so this relies on every other entry
        // already showing normal_Sprite and white text.
        ref_languages[prev_lang].gameObject.GetComponent<Image>().sprite = normal_Sprite;
        ref_languages[current_lang].gameObject.GetComponent<Image>().sprite = selected_Sprite;

        ref_languages[prev_lang].gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        ref_languages[current_lang].gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.green;


      

        Debug.Log("Kerro Index is " +Lang_index);

        switch (Lang_index)
        {
            case 0:
                LanguageManager.Instance.ChangeLanguage("en");
                PlayerPrefs.SetString("setlanguage", "English");
                break;
            case 1:
                LanguageManager.Instance.ChangeLanguage("zh-CN");
                PlayerPrefs.SetString("setlanguage", "Chinese");
                break;
            case 2:
                LanguageManager.Instance.ChangeLanguage("nl");
                PlayerPrefs.SetString("setlanguage", "Dutch");
                break;
            case 3:
                LanguageManager.Instance.ChangeLanguage("ja");
                PlayerPrefs.SetString("setlanguage", "Japanese");
                break;
            case 4:
                LanguageManager.Instance.ChangeLanguage("pt-BR");
                PlayerPrefs.SetString("setlanguage", "Portuguese");
                break;
            case 5:
                LanguageManager.Instance.ChangeLanguage("fr-FR");
                PlayerPrefs.SetString("setlanguage", "French");
                break;
            case 6:
                LanguageManager.Instance.ChangeLanguage("ar");
                PlayerPrefs.SetString("setlanguage", "Arabic");
                break;
            default:
                LanguageManager.Instance.ChangeLanguage("en");
                PlayerPrefs.SetString("setlanguage", "English");
                break;
        }

        // Called after the language switch and the save, so anything it refreshes reads the new
        // language.
        UI_Theme.ref_updateAllText();
        // change_count only counts calls for this log.
        Debug.Log("language updated " + change_count++ + " set language index is " + Lang_index);
    }

    public void set_Language(int language_Index)
    {
        // Kept under its own "Language" int key, separate from the "setlanguage" string written by
        // Change_Lang; get_Language returns 0 when the key is absent.
        PlayerPrefs.SetInt("Language", language_Index);
    }

    public int get_Language()
    {
        return PlayerPrefs.GetInt("Language", 0);
    }

   public void back()
    {
    }



    private void check_Selected_Language()
    {
        int lang_mode = 0;
        // Maps the saved name back to its index; an empty or unknown name leaves lang_mode at 0,
        // so Change_Lang falls back to English.
        switch (PlayerPrefs.GetString("setlanguage"))
        {
            case "English":
                LanguageManager.Instance.ChangeLanguage("en");
                lang_mode = 0;
                break;
            case "Chinese":
                LanguageManager.Instance.ChangeLanguage("zh-CN");
                lang_mode = 1;
                break;
            case "Dutch":
                LanguageManager.Instance.ChangeLanguage("nl");
                lang_mode = 2;
                break;
            case "Japanese":
                LanguageManager.Instance.ChangeLanguage("ja");
                lang_mode = 3;
                break;
            case "Portuguese":
                LanguageManager.Instance.ChangeLanguage("pt-BR");
                lang_mode = 4;
                break;
            case "French":
                LanguageManager.Instance.ChangeLanguage("fr-FR");
                lang_mode = 5;
                break;
            case "Arabic":
                LanguageManager.Instance.ChangeLanguage("ar");
                lang_mode = 6;
                break;
        }

        Change_Lang(lang_mode);
    }

    public void set_System_Language()
    {
        int lang_mode = 0;
        // For example, systemLanguage ChineseTraditional also maps to index 1 with zh-CN, and any
        // language not listed falls to the default case, English at index 0.
        switch (Application.systemLanguage.ToString())
        {
            case "English":
                LanguageManager.Instance.ChangeLanguage("en");
                ref_Default_language_Text.text = "Default(English)";
                lang_mode = 0;
                break;
            case "Chinese":
            case "ChineseSimplified":
            case "ChineseTraditional":
                LanguageManager.Instance.ChangeLanguage("zh-CN");
                ref_Default_language_Text.text = "Default(Chinese)";
                lang_mode = 1;
                break;
            case "Dutch":
                LanguageManager.Instance.ChangeLanguage("nl");
                ref_Default_language_Text.text = "Default(Dutch)";
                lang_mode = 2;
                break;
            case "Japanese":
                LanguageManager.Instance.ChangeLanguage("ja");
                ref_Default_language_Text.text = "Default(Japanese)";
                lang_mode = 3;
                break;
            case "Portuguese":
                LanguageManager.Instance.ChangeLanguage("pt-BR");
                ref_Default_language_Text.text = "Default(Portuguese)";
                lang_mode = 4;
                break;
            case "French":
                LanguageManager.Instance.ChangeLanguage("fr-FR");
                ref_Default_language_Text.text = "Default(French)";
                lang_mode = 5;
                break;
            case "Arabic":
                LanguageManager.Instance.ChangeLanguage("ar");
                ref_Default_language_Text.text = "Default(Arabic)";
                lang_mode = 6;
                break;
            default:
                LanguageManager.Instance.ChangeLanguage("en");
                ref_Default_language_Text.text = "Default(English)";
                lang_mode = 0;
                break;
        }

        // flag_sprites must follow the same 0 to 6 order as ref_languages.
        ref_Default_Language_img.sprite = flag_sprites[lang_mode];

        // This call saves the system language under "setlanguage", which is why Awake restores any
        // earlier choice afterwards. For example, a French system with "Dutch" saved ends with
        // "Dutch" stored, and Start then selects index 2.
        Change_Lang(lang_mode);
    }
}
