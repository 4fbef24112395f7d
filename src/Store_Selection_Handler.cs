/*
 * Runs the store screen. It switches between a weapon tab and a medikit tab, shows the chosen
 * item's name, sprite and price, and tints weapon icons by whether they are owned. It also buys
 * weapons, medikits and arrow bundles with gold. Weapon ownership is read from PlayerPrefs keys
 * taken from the Store_Inventroy sub-types at ref_Inventory_Types[1], and purchases go through
 * Game_Controller's ref_Store_Inventory. The click methods store the current selection in
 * temp_weapon_no or temp_medikit_no for Buy_Click to use, and isweaponactive, set by
 * Clicks_Handler, decides which of the two Buy_Click buys. When an arrow bundle can't be afforded,
 * a timed message appears, plus a rewarded-video button if an ad is ready.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Store_Selection_Handler : MonoBehaviour
{
    /// <summary>
    /// Inspector entry for one weapon. Click_weapon stores ref_weapon_id, and Buy_Click and
    /// Basic_Store_Settings use that id as an array index, so it has to equal the entry's own
    /// position for the click and the purchase to mean the same weapon.
    /// </summary>
    [System.Serializable]
    public class weapons_Details
    {
        public string ref_weapon_name;

        public int ref_weapon_id;

        public int ref_price;

        public Sprite ref_weapon_sprite;

        /// <summary>
        /// Grid icon for this weapon, tinted white when owned and black when not.
        /// </summary>
        public Image ref_weapon_image;
    }

    /// <summary>
    /// Inspector entry for one medikit. Buy_Click passes ref_medikit_id on to Store_ScreenUI, and
    /// ref_medikit_image is the thumbnail that turns gray while selected.
    /// </summary>
    [System.Serializable]
    public class Medikit_Details
    {
        public string ref_medikit_name;

        public int ref_medikit_id;

        public int ref_medikit_price;

        public Sprite ref_medikit_sprite;

        public Image ref_medikit_image;
    }

    

    /// <summary>
    /// Shared by both tabs: shows the name and sprite of whatever item was picked last.
    /// </summary>
    public Text Object_name;
    public Image Object_Image;
    /// <summary>
    /// Buy controls, shown for an unowned weapon and always on the medikit tab.
    /// </summary>
    public GameObject Buy_Objects;
    public Text object_price;
    /// <summary>
    /// Id of the selected weapon, used as an index by Buy_Click and Basic_Store_Settings. Reset to
    /// 1 on every enable.
    /// </summary>
    int temp_weapon_no;
    /// <summary>
    /// Id of the selected medikit, handed to Store_ScreenUI when Buy_Click runs on the medikit tab.
    /// </summary>
    int temp_medikit_no;
    [HideInInspector]
    public bool isweaponactive;
    /// <summary>
    /// Supplies the PlayerPrefs ownership key and display price for each weapon through
    /// ref_Inventory_Types[1].
    /// </summary>
    public Store_Inventroy ref_store_Setting;
    public GameObject Continue_Btn;

    [SerializeField]
    public weapons_Details[] ref_weapons_Details;

    [SerializeField]
    public Medikit_Details[] ref_Medikit_Details;

    /// <summary>
    /// Indices into ref_Medikit_Details used to move the gray highlight. Both start at 0.
    /// </summary>
    int previous_medikit, current_medikit;

    /// <summary>
    /// The outer buy popup plus its failure and success panels. Buy_Click shows the outer one with
    /// exactly one of the other two.
    /// </summary>
    public GameObject ref_buy_Popup, ref_fail_buy_Popup, ref_comp_buy_Popup;

    /// <summary>
    /// Message shown for 2.5 seconds when an arrow bundle is too expensive.
    /// </summary>
    public Text ref_cant_buy;

    /// <summary>
    /// Rewarded-video button, shown after a failed arrow purchase only if an ad is ready.
    /// </summary>
    public GameObject ref_Video_Button;

    [Space]
    public Text ref_arrows_text;

    /// <summary>
    /// Runs each time the store is shown, so the selection returns to weapon 1 and leftover failure
    /// UI from a previous visit is hidden.
    /// </summary>
    private void OnEnable()
    {

        temp_weapon_no = 1;
        ref_cant_buy.enabled = false;
        ref_Video_Button.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        ref_buy_Popup.SetActive(false);
        ref_fail_buy_Popup.SetActive(false);
        ref_comp_buy_Popup.SetActive(false);

        // Game weapon numbers are one-based (Click_weapon uses index + 1), so 2 matches the index
        // 1 that OnEnable selects.
        Singleton<Game_Controller>.Instance.active_weapon_no = 2;
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes the arrow count every frame. Concatenating with the empty string turns the
        // count into text.
        ref_arrows_text.text = "" +Singleton<Game_Controller>.Instance.total_Arrow();
    }

    /// <summary>
    /// weapon_no is the array index of the clicked button. For example, index 3 makes
    /// active_weapon_no 4, even when that weapon is not owned.
    /// </summary>
    public void Click_weapon(int weapon_no)
    {
        Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
        Singleton<Game_Controller>.Instance.active_weapon_no = weapon_no + 1;
        Object_name.text = ref_weapons_Details[weapon_no].ref_weapon_name;
        Object_Image.sprite = ref_weapons_Details[weapon_no].ref_weapon_sprite;
        Object_Image.SetNativeSize();
        temp_weapon_no = ref_weapons_Details[weapon_no].ref_weapon_id;

        // A stored value of 1 means owned. A missing key reads as 0, so unowned.
        if (PlayerPrefs.GetInt(ref_store_Setting.gameObject.GetComponent<Store_Inventroy>().ref_Inventory_Types[1].ref_Inventory_Sub_Types[weapon_no].inventory_Sub_name, 0) == 1)
        {
            ref_weapons_Details[weapon_no].ref_weapon_image.color = Color.white;
            Continue_Btn.SetActive(true);
            Buy_Objects.SetActive(false);
        }
        else
        {
            Continue_Btn.SetActive(false);
            ref_weapons_Details[weapon_no].ref_weapon_image.color = Color.black;
            // The price text comes from the inventory sub-type at the same index.
            object_price.text = ref_store_Setting.gameObject.GetComponent<Store_Inventroy>().ref_Inventory_Types[1].ref_Inventory_Sub_Types[weapon_no].price.ToString();
            Buy_Objects.SetActive(true);
        }


    }

    void click_Weapon_Effect()
    {

    }

    /// <summary>
    /// Moves the gray highlight. For example, with current_medikit 0 and a click on 2, entry 0
    /// turns white, entry 2 turns gray, and current_medikit becomes 2.
    /// </summary>
    public void click_Medikit(int medikitno)
    {
        Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
        Object_name.text = ref_Medikit_Details[medikitno].ref_medikit_name;
        Object_Image.sprite = ref_Medikit_Details[medikitno].ref_medikit_sprite;
        Object_Image.SetNativeSize();
        temp_medikit_no = ref_Medikit_Details[medikitno].ref_medikit_id;
        object_price.text = ref_Medikit_Details[medikitno].ref_medikit_price.ToString();

        // previous_medikit has to be captured before current_medikit is overwritten, or the old
        // highlight could not be cleared.
        previous_medikit = current_medikit;
        ref_Medikit_Details[previous_medikit].ref_medikit_image.color = Color.white;
        current_medikit = medikitno;
        ref_Medikit_Details[current_medikit].ref_medikit_image.color = Color.gray;
    }

    /// <summary>
    /// Tints every weapon icon by ownership, then sets the buttons for temp_weapon_no. Buy_Objects
    /// can only be hidden here, never shown.
    /// </summary>
    public void Basic_Store_Settings()
    {
        for (int i = 0; i < ref_weapons_Details.Length; i++)
        {
            // Only the selected weapon's pass shows Continue_Btn here. The check below shows it
            // again when the selected weapon is owned, after a later unowned weapon hid it.
            if (PlayerPrefs.GetInt(ref_store_Setting.gameObject.GetComponent<Store_Inventroy>().ref_Inventory_Types[1].ref_Inventory_Sub_Types[i].inventory_Sub_name, 0) == 1)
            {
                ref_weapons_Details[i].ref_weapon_image.color = Color.white;
                if (i == temp_weapon_no) Continue_Btn.SetActive(true);
            }
            else
            {
                Continue_Btn.SetActive(false);
                ref_weapons_Details[i].ref_weapon_image.color = Color.black;
            }

            if (PlayerPrefs.GetInt(ref_store_Setting.gameObject.GetComponent<Store_Inventroy>().ref_Inventory_Types[1].ref_Inventory_Sub_Types[temp_weapon_no].inventory_Sub_name, 0) == 1)
            {
                Buy_Objects.SetActive(false);
                Continue_Btn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Weapon branch: validates the price, then records the weapon, takes the gold, unlocks it by
    /// its PlayerPrefs key and refreshes gun status, in that order. Either way the outer popup
    /// opens with its success or failure panel. The medikit branch forwards the selection instead.
    /// </summary>
    public void Buy_Click()
    {
        Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
        if (isweaponactive)
        {
            // Validation comes before Consume_Total_Gold, so gold is only taken once the purchase
            // is allowed.
            if (Singleton<Game_Controller>.Instance.ref_Store_Inventory.isValidPurchase(ref_weapons_Details[temp_weapon_no].ref_price))
            {
                Singleton<Game_Controller>.Instance.ref_Store_Inventory.Set_WeaponsList(temp_weapon_no);
                Singleton<Game_Controller>.Instance.ref_Store_Inventory.Consume_Total_Gold(ref_weapons_Details[temp_weapon_no].ref_price);
                Singleton<Game_Controller>.Instance.ref_Store_Inventory.unlockWeapon(ref_store_Setting.gameObject.GetComponent<Store_Inventroy>().ref_Inventory_Types[1].ref_Inventory_Sub_Types[temp_weapon_no].inventory_Sub_name);
                Singleton<Game_Controller>.Instance.ref_Store_Inventory.UpdateGunStatus();
                ref_buy_Popup.SetActive(true);
                ref_fail_buy_Popup.SetActive(false);
                ref_comp_buy_Popup.SetActive(true);
            }
            else
            {
                ref_buy_Popup.SetActive(true);
                ref_fail_buy_Popup.SetActive(true);
                ref_comp_buy_Popup.SetActive(false);
            }
        }
        else
        {
            // Needs a Store_ScreenUI component on this same GameObject.
            this.gameObject.GetComponent<Store_ScreenUI>().SubItemClicked(temp_medikit_no);
        }

        // Logged on every path, including failed purchases and medikits.
        Debug.Log("Weapon clicked and its ready to buy");


    }

    /// <summary>
    /// Any name other than "Weapon" or "Medikit" falls through and changes nothing.
    /// </summary>
    public void Clicks_Handler(string Btn_name)
    {
        switch (Btn_name)
        {
            case "Weapon":
                // Shows weapon 1 with Continue and without buy controls, without checking whether
                // it is owned.
                isweaponactive = true;
                Continue_Btn.SetActive(true);
                Object_name.text = ref_weapons_Details[1].ref_weapon_name;
                Object_Image.sprite = ref_weapons_Details[1].ref_weapon_sprite;
                Object_Image.SetNativeSize();
                ref_weapons_Details[1].ref_weapon_image.color = Color.gray;
                Buy_Objects.SetActive(false);
                break;

            case "Medikit":
                isweaponactive = false;
                Buy_Objects.SetActive(true);
                Continue_Btn.SetActive(false);
                Object_name.text = ref_Medikit_Details[0].ref_medikit_name;
                Object_Image.sprite = ref_Medikit_Details[0].ref_medikit_sprite;
                Object_Image.SetNativeSize();
                object_price.text = ref_Medikit_Details[0].ref_medikit_price.ToString();
                temp_medikit_no = ref_Medikit_Details[0].ref_medikit_id;
                // Both earlier highlights are cleared before selection resets to 0.
                // previous_medikit itself is left as it was.
                ref_Medikit_Details[previous_medikit].ref_medikit_image.color = Color.white;
                ref_Medikit_Details[current_medikit].ref_medikit_image.color = Color.white;
                current_medikit = 0;
                ref_Medikit_Details[0].ref_medikit_image.color = Color.gray;
                break;
        }
    }

    /// <summary>
    /// item_no also sets the cost: item_no × 1000 gold. 1 costs 1000 for 50 arrows, 2 costs 2000
    /// for 100, 5 costs 5000 for 300 and 8 costs 8000 for 500. 10 plays a rewarded video, and every
    /// other value does nothing.
    /// </summary>
    public void Buy_Item(int item_no)
    {
        Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
        switch (item_no)
        {
            case 1:
                if (Singleton<Game_Controller>.Instance.ref_Store_Inventory.isValidPurchase(item_no * 1000))
                {
                    Singleton<Game_Controller>.Instance.ref_Store_Inventory.Consume_Total_Gold(item_no * 1000);
                    Singleton<Game_Controller>.Instance.Add_Arrow(50);
                }
                else
                {
                    // On failure the message animates and the video button appears only if an ad
                    // is ready. Each failure schedules its own Disable_Text, so rapid repeats can
                    // hide the text early for a later click.
                    ref_cant_buy.gameObject.GetComponent<Animator>().enabled = true;
                    ref_cant_buy.enabled = true;
                    if (Advertisement.IsReady())
                    {
                        ref_Video_Button.SetActive(true);
                    }
                    // Invoke looks the method up by its string name, so renaming Disable_Text
                    // stops the message from hiding.
                    Invoke("Disable_Text", 2.5f);
                }
                break;

            case 2:
                if (Singleton<Game_Controller>.Instance.ref_Store_Inventory.isValidPurchase(item_no * 1000))
                {
                    Singleton<Game_Controller>.Instance.ref_Store_Inventory.Consume_Total_Gold(item_no * 1000);
                    Singleton<Game_Controller>.Instance.Add_Arrow(100);
                }
                else
                {
                    ref_cant_buy.gameObject.GetComponent<Animator>().enabled = true;
                    ref_cant_buy.enabled = true;
                    if (Advertisement.IsReady())
                    {
                        ref_Video_Button.SetActive(true);
                    }
                    Invoke("Disable_Text", 2.5f);
                }
                break;

            case 5:
                if (Singleton<Game_Controller>.Instance.ref_Store_Inventory.isValidPurchase(item_no * 1000))
                {
                    Singleton<Game_Controller>.Instance.ref_Store_Inventory.Consume_Total_Gold(item_no * 1000);
                    Singleton<Game_Controller>.Instance.Add_Arrow(300);
                }
                else
                {
                    ref_cant_buy.gameObject.GetComponent<Animator>().enabled = true;
                    ref_cant_buy.enabled = true;
                    if (Advertisement.IsReady())
                    {
                        ref_Video_Button.SetActive(true);
                    }
                    Invoke("Disable_Text", 2.5f);
                }
                break;

            case 8:
                if (Singleton<Game_Controller>.Instance.ref_Store_Inventory.isValidPurchase(item_no * 1000))
                {
                    Singleton<Game_Controller>.Instance.ref_Store_Inventory.Consume_Total_Gold(item_no * 1000);
                    Singleton<Game_Controller>.Instance.Add_Arrow(500);
                }
                else
                {
                    ref_cant_buy.gameObject.GetComponent<Animator>().enabled = true;
                    ref_cant_buy.enabled = true;
                    if (Advertisement.IsReady())
                    {
                        ref_Video_Button.SetActive(true);
                    }
                    Invoke("Disable_Text", 2.5f);
                }
                break;

            case 10:
                ShowRewardedVideo();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Hides only the message and its animator. The video button stays visible.
    /// </summary>
    void Disable_Text()
    {
        ref_cant_buy.gameObject.GetComponent<Animator>().enabled = false;
        ref_cant_buy.enabled = false;
    }

    /// <summary>
    /// Plays the "rewardedVideo" placement and routes the outcome to HandleShowResult. Case 10
    /// calls this without first checking Advertisement.IsReady.
    /// </summary>
    void ShowRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }


    /// <summary>
    /// Only a Finished result calls Set_Total_Gold, with 150. Skipped and Failed only log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            Singleton<Game_Controller>.Instance.ref_Store_Inventory.Set_Total_Gold(150);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
