/*
 * Runs the car selection screen. Each car is marked owned by a PlayerPrefs int stored under the
 * car's name: owned thumbnails are white, unowned ones black, and the current pick is gray.
 * Clicking a car shows its name, sprite and price, records it as the game's active car, and shows
 * Play or Buy. Buying compares the PlayerPrefs "Gold" value with the price and opens a success or
 * failure popup. Start marks the first car as owned so there is always a playable car. Other
 * buttons close the popup, open the store, show the video dialog or start loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class car_selection_Handler : MonoBehaviour
{

    /// <summary>
    /// Inspector entry for one car. ref_car_id is used as an index back into ref_car_Details by
    /// buy_Car_Btn and Cancel, so it has to equal the entry's position.
    /// </summary>
    [System.Serializable]
    public class car_Details
    {
        public string ref_car_name;

        public int ref_car_id;

        public int ref_car_price;

        public Sprite ref_car_sprite;

        public Image ref_car_image;

        public GameObject model;
    }

    public Text car_Name;

    public Image Car_Image;

    /// <summary>
    /// current_Car is the index that click_Car_Effect grays. Both start at 0.
    /// </summary>
    int previous_Car, current_Car;

    public GameObject Buy_Car;

    public Text car_price;

    /// <summary>
    /// Id of the car picked last. It is also written to Game_Controller.active_Car_no.
    /// </summary>
    int temp_car_no;

    public GameObject play_Btn;

    public GameObject newlight;

    [SerializeField]
    public car_Details[] ref_car_Details;

    public GameObject Buy_Popup, buy_success, buy_fail, Video_Btn;

    public GameObject Video_Dialouge;

    public GameObject loadingScreen;

    /// <summary>
    /// Starts at 1, so the first car's tint is never changed here.
    /// </summary>
    void Car_lock_Settings()
    {
        for (int i = 1; i < ref_car_Details.Length; i++)
        {
            if (PlayerPrefs.GetInt(ref_car_Details[i].ref_car_name, 0) == 1)
            {
                ref_car_Details[i].ref_car_image.color = Color.white;
            }
            else
            {
                ref_car_Details[i].ref_car_image.color = Color.black;
            }
        }
    }

    /// <summary>
    /// Tints every car by ownership first, then grays current_Car, so the gray wins on the selected
    /// car whether or not it is owned.
    /// </summary>
    void click_Car_Effect()
    {
        for (int i = 0; i < ref_car_Details.Length; i++)
        {
            if (PlayerPrefs.GetInt(ref_car_Details[i].ref_car_name, 0) == 1)
            {
                ref_car_Details[i].ref_car_image.color = Color.white;
            }
            else
            {
                ref_car_Details[i].ref_car_image.color = Color.black;
            }
        }

        ref_car_Details[current_Car].ref_car_image.color = Color.gray;
    }
    public void click_Car(int carno)
    {
        Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
        car_Name.text = ref_car_Details[carno].ref_car_name;
        Car_Image.sprite = ref_car_Details[carno].ref_car_sprite;
        previous_Car = current_Car;
        current_Car = carno;
        car_price.text = ref_car_Details[carno].ref_car_price.ToString();
        temp_car_no = ref_car_Details[carno].ref_car_id;

        // The active car is set even when the car is not owned. Play and Buy visibility is what
        // stops it from being used.
        Singleton<Game_Controller>.Instance.active_Car_no = temp_car_no;

        if (PlayerPrefs.GetInt(ref_car_Details[carno].ref_car_name, 0) == 1)
        {
            play_Btn.SetActive(true);
            Buy_Car.SetActive(false);
        }
        else
        {
            play_Btn.SetActive(false);
            Buy_Car.SetActive(true);
        }

        click_Car_Effect();
    }

    /// <summary>
    /// Needs strictly more gold than the price. With 500 gold, a car priced 500 goes to the failure
    /// branch.
    /// </summary>
    public void buy_Car_Btn()
    {
        Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
        int temp_total_gold = PlayerPrefs.GetInt("Gold", 0);
        int temp_car_price_gold = ref_car_Details[temp_car_no].ref_car_price;

        if (temp_total_gold > temp_car_price_gold)
        {
            Singleton<Game_Controller>.Instance.ref_Store_Inventory.Consume_Total_Gold(temp_car_price_gold);
            // Marks the car as owned. Buttons and tints refresh only when Cancel is pressed.
            PlayerPrefs.SetInt(ref_car_Details[temp_car_no].ref_car_name, 1);
            Buy_Popup.SetActive(true);
            buy_success.SetActive(true);
            buy_fail.SetActive(false);
        }
        else
        {
            // Shows the video button only if the rewardedVideo placement is ready to play.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                Video_Btn.SetActive(true);
            }
            else
            {
                Video_Btn.SetActive(false);
            }
            Buy_Popup.SetActive(true);
            buy_success.SetActive(false);
            buy_fail.SetActive(true);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // current_Car defaults to 0, so the tints set at the end of Start gray the first car.
        newlight.SetActive(true);

        // Grants the first car on a fresh install so the player always has one car owned.
        if (PlayerPrefs.GetInt(ref_car_Details[0].ref_car_name, 0) == 0)
        {
            PlayerPrefs.SetInt(ref_car_Details[0].ref_car_name, 1);
        }

        Car_Image.sprite = ref_car_Details[0].ref_car_sprite;

        Buy_Popup.SetActive(false);

        loadingScreen.SetActive(false);

        Buy_Car.SetActive(false);

        Car_lock_Settings();
        click_Car_Effect();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every button plays the click sound first. Unknown names do nothing else.
    /// </summary>
    public void other_buttons_Clicks(string btn_name)
    {
        Singleton<Game_Controller>.Instance.ref_soundController._BtnSound();
        switch (btn_name)
        {
            case "Cancel":
                Car_Image.sprite = ref_car_Details[current_Car].ref_car_sprite;

                Buy_Popup.SetActive(false);
                buy_success.SetActive(false);
                buy_fail.SetActive(false);
                // Re-runs click_Car on the same car so a car bought a moment ago now shows Play
                // instead of Buy. Car_lock_Settings then re-tints cars from index 1, replacing
                // that car's gray unless it is car 0.
                click_Car(temp_car_no);
                Car_lock_Settings();
                break;
            case "Store":
                Singleton<Game_Controller>.Instance.ref_UIScreens.setScreen(4);
                break;

            case "Video":
                Video_Dialouge.SetActive(true);
                break;

            case "Play":
                // Hides newlight and shows loadingScreen.
                newlight.SetActive(false);
                loadingScreen.SetActive(true);
                break;

            default:
                break;
        }
    }

}
