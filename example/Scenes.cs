/*
 * Builds each scene's objects in code and wires the fields the scripts read. Register binds the
 * names Boot, MainMenu and GamePlay to builders. Boot creates the controller object that outlives
 * scene loads, then loads MainMenu, whose builder reads the store inventory from that controller;
 * the car screen's loading screen names GamePlay as its next scene. Small helpers make named
 * objects, labels, pictures, buttons and numbered placeholder arrays that the builders share.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Name = Buttons_Handler.Buttons_Name;

/// <summary>
/// What Unity's scene files would hold: each builder creates the objects of one scene and sets the
/// fields the scripts read. Sprites, materials and clips are blank named placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the strings passed to SceneManager.LoadScene here, in Commands
        // and in loadingScene's lists.
        Host.RegisterScene("Boot", Boot);
        Host.RegisterScene("MainMenu", MainMenu);
        Host.RegisterScene("GamePlay", GamePlay);
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. The active
    /// flag is applied last; objects are active unless told otherwise.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
            o.transform.parent = parent.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    static Text Label(GameObject parent, string text)
    {
        // The label is always a separate child named "Text", so callers get the Text and not the
        // object.
        Text label = Make("Text", parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(GameObject o, string sprite)
    {
        Image image = o.AddComponent<Image>();
        image.sprite = new Sprite(sprite);
        return image;
    }

    static GameObject Button(string name, GameObject parent, Name label, bool active = true)
    {
        // Each button carries a Button, a Buttons_Handler holding its Buttons_Name, and an empty
        // Text child. Passing active false builds it hidden.
        GameObject button = Make(name, parent, active: active);
        button.AddComponent<Button>();
        button.AddComponent<Buttons_Handler>().btn_Name = label;
        Label(button, "");
        return button;
    }

    /// <summary>
    /// Names are numbered from 0: Sprites("loading_bg", 2) gives loading_bg_0 and loading_bg_1.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + "_" + i)).ToArray();

    static Material[] Materials(string name, int count) => Enumerable.Range(0, count).Select(i => new Material(name + "_" + i)).ToArray();

    /// <summary>
    /// Names are numbered from 1: Items("Medikit", 100, 250, 500) gives Medikit_1 at 100, Medikit_2
    /// at 250 and Medikit_3 at 500. Store_ScreenUI uses these names as PlayerPrefs keys for medikit
    /// counts.
    /// </summary>
    static Store_Inventroy.Inventory_Type Items(string name, params int[] prices) => new Store_Inventroy.Inventory_Type
    {
        ref_Inventory_Sub_Types = prices.Select((p, i) => new Store_Inventroy.Inventory_Sub_Type { inventory_Sub_name = name + "_" + (i + 1), price = p }).ToArray()
    };

    // What lasts the whole game, as a first scene would hold it.
    static void Boot()
    {
        // All shared services sit on this one object, and DontDestroyOnLoad below keeps it through
        // later loads. MainMenu reads ref_Store_Inventory from it, so Boot has to run first.
        GameObject o = Make("Game_Controller");
        Game_Controller controller = o.AddComponent<Game_Controller>();
        controller.ref_soundController = o.AddComponent<Sound_Controller>();
        controller.ref_soundController.ref_Audio_Source = o.AddComponent<AudioSource>();
        controller.ref_soundController.ref_Btn_Clip = new AudioClip("click");
        controller.ref_soundController.ref_BG_Music = new AudioClip("music");
        controller.ref_Store_Inventory = o.AddComponent<Store_Inventroy>();
        // The order is relied on: index 0 is read as medikits and index 1 as weapons by
        // Store_ScreenUI and by MainMenu below.
        controller.ref_Store_Inventory.ref_Inventory_Types = new[] { Items("Medikit", 100, 250, 500), Items("Weapon", 300, 0, 600, 900, 1200) };
        controller.ref_UI_Theme_Meta = o.AddComponent<UI_Theme>();
        controller.ref_UI_Theme_Meta.ref_Text_Font = new[] { new Font("font_0") };
        controller.ref_UI_Theme_Meta.ref_bg_Sprite = Sprites("button_bg", 2);
        controller.ref_Constants = o.AddComponent<Constants>();
        controller.ref_UIHelpingHand = o.AddComponent<UI_helpingHand>();
        // Three matches the three mission entries MainMenu builds.
        controller.totalMissions = 3;
        Object.DontDestroyOnLoad(o);
        // A separate object named "Admob"; the ad script keeps it across loads itself.
        Make("Admob").AddComponent<GoogleMobileAdsDemoScript>();
        // Boot hands over to the menu at once, so Start's load of Boot ends in MainMenu.
        SceneManager.LoadScene("MainMenu");
    }

    static void MainMenu()
    {
        Store_Inventroy inventory = Singleton<Game_Controller>.Instance.ref_Store_Inventory;
        GameObject canvas = Make("Canvas");
        GameObject bg = Make("BG", canvas);
        Picture(bg, "menu_bg");
        bg.AddComponent<BG>().ref_BG_Images = Sprites("menu_bg", 8);
        // The array order is the screen numbering UIScreens.setScreen uses: setScreen(n) shows
        // index n-1, so setScreen(4) shows Store_Screen. Only the main menu starts active.
        GameObject[] screens = new[] { "MainMenu_Screen", "Levels_Screen", "Cars_Screen", "Store_Screen", "Missions_Screen", "Languages_Screen" }
            .Select((name, i) => Make(name, canvas, active: i == 0)).ToArray();
        canvas.AddComponent<UIScreens>().ref_Screens = screens;

        GameObject topBar = Make("TopBar", canvas);
        // Settings starts shown and Back hidden. TopBarUI.ChangeButton flips each one's
        // activeSelf, so the two always alternate.
        topBar.AddComponent<TopBarUI>().ref_Buttons = new[] { Button("Settings_Button", topBar, Name.setting), Button("Back_Button", topBar, Name.back, false) };

        // 1: main menu and its dialogs
        GameObject menu = screens[0];
        MainMenuUI mainMenu = menu.AddComponent<MainMenuUI>();
        Button("Play_Button", menu, Name.play);
        Button("Endless_Button", menu, Name.auto);
        Button("FreeCoins_Button", menu, Name.free);
        Button("Setting_Button", menu, Name.setting);
        Button("Languages_Button", menu, Name.languages);
        Button("Exit_Button", menu, Name.exith);
        // The field names keep the scripts' spelling; each dialog is created active except the
        // daily panel below.
        mainMenu.SettingDialouge = Make("Setting_Dialog", menu);
        Button("Back_Button", mainMenu.SettingDialouge, Name.back);
        mainMenu.ExitDialouge = Make("Exit_Dialog", menu);
        Exit_Screen exit = mainMenu.ExitDialouge.AddComponent<Exit_Screen>();
        // iD counts from 0 while the names count from 1: entry i = 1 is "Hot game 1" with iD 0.
        // Each image is a child of the exit dialog.
        exit.ref_Hot_Games = Enumerable.Range(1, 2).Select(i => new Exit_Screen.Ref_HotGames_Meta
        {
            item_Name = "Hot game " + i,
            iD = i - 1,
            game_Sprite = new Sprite("hot_game_" + i),
            game_Image = Make("HotGame_" + i, mainMenu.ExitDialouge).AddComponent<Image>(),
            game_Link = "https://example.com/hot-game-" + i
        }).ToArray();
        Button("Yes_Button", mainMenu.ExitDialouge, Name.yes);
        Button("No_Button", mainMenu.ExitDialouge, Name.no);
        mainMenu.Daily_Panel = Make("Daily_Dialog", menu, active: false);
        mainMenu.Video_Dialouge = Make("Video_Dialog", menu);
        Button("Video_Button", mainMenu.Video_Dialouge, Name.video);
        mainMenu.Language_Pannel = Make("Language_Panel", menu);
        mainMenu.removeAdsButton = Make("RemoveAds_Button", menu);

        // 2: levels
        Level_SelectionUI levels = screens[1].AddComponent<Level_SelectionUI>();
        levels.NormalSprite = new Sprite("level_normal");
        levels.ClickedSprite = new Sprite("level_clicked");
        levels.LoadingScreen = Make("Level_Loading", screens[1], active: false);
        // Twelve tiles named Level_1 to Level_12, each with its number as a label and a Lock child
        // carrying the lock picture.
        levels.ref_total_levels = Enumerable.Range(1, 12).Select(i =>
        {
            GameObject level = Make("Level_" + i, screens[1]);
            level.AddComponent<Button>();
            Label(level, "" + i);
            GameObject lockImage = Make("Lock", level);
            Picture(lockImage, "lock");
            return new Level_SelectionUI.Levels_Meta { ref_level = level, ref_lockImg = lockImage };
        }).ToArray();
        // An empty array, not null, so code that loops over the reward texts finds none.
        levels.Rewarded_Texts = new Level_SelectionUI.Level_Reward_Texts[0];
        Button("Back_Button", screens[1], Name.back);

        // 3: cars, with the loading screen that starts the gameplay
        GameObject carScreen = screens[2];
        car_selection_Handler cars = carScreen.AddComponent<car_selection_Handler>();
        cars.car_Name = Label(Make("Car_Name", carScreen), "");
        cars.Car_Image = Picture(Make("Car_Image", carScreen), "car_0");
        cars.car_price = Label(Make("Car_Price", carScreen), "");
        // Three cars at prices 0, 500 and 1000. Ids and sprites count from 0 (car_0), while names
        // count from 1 (Car_1).
        cars.ref_car_Details = new[] { 0, 500, 1000 }.Select((price, i) => new car_selection_Handler.car_Details
        {
            ref_car_name = "Car_" + (i + 1),
            ref_car_id = i,
            ref_car_price = price,
            ref_car_sprite = new Sprite("car_" + i),
            ref_car_image = Picture(Make("Car_" + (i + 1) + "_Tile", carScreen), "car_tile_" + i)
        }).ToArray();
        cars.play_Btn = Button("Play_Button", carScreen, Name.play);
        cars.Buy_Car = Button("Buy_Button", carScreen, Name.buy);
        Button("Store_Button", carScreen, Name.store);
        Button("Back_Button", carScreen, Name.back);
        cars.newlight = Make("New_Light", carScreen);
        cars.Buy_Popup = Make("Buy_Popup", carScreen);
        cars.buy_success = Make("Buy_Success", cars.Buy_Popup);
        Label(cars.buy_success, "Car bought");
        cars.buy_fail = Make("Buy_Fail", cars.Buy_Popup);
        Label(cars.buy_fail, "Not enough gold");
        cars.Video_Btn = Button("Video_Button", cars.Buy_Popup, Name.video);
        Button("Cancel_Button", cars.Buy_Popup, Name.back);
        cars.Video_Dialouge = Make("Video_Dialog", carScreen, active: false);
        // A hidden loading screen with isGamePlay false and no next_Scene. Its scene list is set
        // here, after Loading has added the loadingScene component.
        cars.loadingScreen = Loading(carScreen, false, null);
        cars.loadingScreen.GetComponent<loadingScene>().ref_sceneList = new[] { "GamePlay" };

        // 4: store
        GameObject storeScreen = screens[3];
        // Both scripts go on the same object because Store_ScreenUI finds Store_Selection_Handler
        // with GetComponent and shows its popups.
        Store_Selection_Handler store = storeScreen.AddComponent<Store_Selection_Handler>();
        storeScreen.AddComponent<Store_ScreenUI>();
        store.ref_store_Setting = inventory;
        Button("Weapons_Tab", storeScreen, Name.weapons);
        Button("Medikit_Tab", storeScreen, Name.medikit);
        store.Object_name = Label(Make("Item_Name", storeScreen), "");
        store.Object_Image = Picture(Make("Item_Image", storeScreen), "item");
        store.object_price = Label(Make("Item_Price", storeScreen), "");
        store.Buy_Objects = Button("Buy_Button", storeScreen, Name.buy);
        store.Continue_Btn = Button("Continue_Button", storeScreen, Name.continuee);
        // Built from inventory list 1 so names and prices agree with the store data: Weapon_1 to
        // Weapon_5 at 300, 0, 600, 900 and 1200, with ids 0 to 4.
        store.ref_weapons_Details = inventory.ref_Inventory_Types[1].ref_Inventory_Sub_Types.Select((w, i) => new Store_Selection_Handler.weapons_Details
        {
            ref_weapon_name = w.inventory_Sub_name,
            ref_weapon_id = i,
            ref_price = w.price,
            ref_weapon_sprite = new Sprite("weapon_" + i),
            ref_weapon_image = Picture(Make(w.inventory_Sub_name + "_Tile", storeScreen), "weapon_tile_" + i)
        }).ToArray();
        // Likewise from list 0: Medikit_1 to Medikit_3 with ids 0 to 2, so a medikit id here is
        // the index Store_ScreenUI.SubItemClicked expects.
        store.ref_Medikit_Details = inventory.ref_Inventory_Types[0].ref_Inventory_Sub_Types.Select((m, i) => new Store_Selection_Handler.Medikit_Details
        {
            ref_medikit_name = m.inventory_Sub_name,
            ref_medikit_id = i,
            ref_medikit_price = m.price,
            ref_medikit_sprite = new Sprite("medikit_" + i),
            ref_medikit_image = Picture(Make(m.inventory_Sub_name + "_Tile", storeScreen), "medikit_tile_" + i)
        }).ToArray();
        // The popup holds one success child and one failure child; a purchase shows the popup and
        // exactly one of the two.
        store.ref_buy_Popup = Make("Store_Popup", storeScreen);
        store.ref_comp_buy_Popup = Make("Bought", store.ref_buy_Popup);
        Label(store.ref_comp_buy_Popup, "Bought");
        store.ref_fail_buy_Popup = Make("Buy_Failed", store.ref_buy_Popup);
        Label(store.ref_fail_buy_Popup, "Not enough gold");
        GameObject cantBuy = Make("Cant_Buy", storeScreen);
        // Here the Text is added to the object itself rather than a "Text" child. Its Animator
        // starts disabled.
        store.ref_cant_buy = cantBuy.AddComponent<Text>();
        store.ref_cant_buy.text = "Not enough gold for these arrows";
        cantBuy.AddComponent<Animator>().enabled = false;
        store.ref_Video_Button = Button("Video_Button", storeScreen, Name.video);
        store.ref_arrows_text = Label(Make("Arrows", storeScreen), "");
        Button("Back_Button", storeScreen, Name.back);

        // 5: missions; the script sits on the canvas, which is always shown
        canvas.AddComponent<Mission_SelectionUI>().ref_total_missions = Enumerable.Range(1, 3).Select(i =>
        {
            GameObject mission = Make("Mission_" + i, screens[4]);
            Label(mission, "Mission " + i);
            return mission;
        }).ToArray();
        Button("Back_Button", screens[4], Name.back);

        // 6: languages; Language_Handler sits on the canvas, so it picks the system language at start
        string[] languageNames = { "English", "Chinese", "Dutch", "Japanese", "Portuguese", "French", "Arabic" };
        Language_Handler languages = canvas.AddComponent<Language_Handler>();
        GameObject defaultEntry = Make("Default_Language", screens[5]);
        languages.ref_Default_Language_img = Picture(defaultEntry, "flag");
        languages.ref_Default_language_Text = Label(defaultEntry, "");
        // Flags and entries are both built from languageNames, so index i of each refers to the
        // same language.
        languages.flag_sprites = languageNames.Select(n => new Sprite("flag_" + n)).ToArray();
        languages.normal_Sprite = new Sprite("language_normal");
        languages.selected_Sprite = new Sprite("language_selected");
        languages.ref_languages = languageNames.Select(n =>
        {
            GameObject entry = Make("Language_" + n, screens[5]);
            Picture(entry, "language_normal");
            Label(entry, n);
            return entry;
        }).ToArray();
        Button("Back_Button", screens[5], Name.back);

        GameObject privacy = Make("Privacy_Policy", canvas);
        Privacy_Policy policy = privacy.AddComponent<Privacy_Policy>();
        policy.ref_Policy_Dialoug = Make("Privacy_Dialog", privacy);
        Label(policy.ref_Policy_Dialoug, "Please read and accept our privacy policy");
        // These choices are plain labels without Button or Buttons_Handler components.
        foreach (string choice in new[] { "Accept", "Decline", "Privacy" })
            Label(Make(choice + "_Button", policy.ref_Policy_Dialoug), choice);
    }

    static GameObject Loading(GameObject parent, bool isGamePlay, string nextScene)
    {
        // Every loading screen starts hidden. isGamePlay and nextScene are stored for
        // loadingScene, and the background sprites are loading_bg_0 and loading_bg_1.
        GameObject screen = Make("Loading_Screen", parent, active: false);
        loadingScene loading = screen.AddComponent<loadingScene>();
        loading.isGamePlay = isGamePlay;
        loading.next_Scene = nextScene;
        loading.ref_Loadig_Bar = Make("Loading_Bar", screen);
        loading.ref_Image = Make("Spinner", screen);
        Picture(loading.ref_Image, "spinner");
        loading.BG_Image = Picture(screen, "loading_bg");
        loading.Bg_Sprites = Sprites("loading_bg", 2);
        return screen;
    }

    static void GamePlay()
    {
        // The handler object carries Game_play_Handler, its AudioSource, and later Scene_Manager
        // and level_Meta_Handler.
        GameObject handler = Make("Game_play_Handler");
        Game_play_Handler game = handler.AddComponent<Game_play_Handler>();
        game.ref_Audio_Source = handler.AddComponent<AudioSource>();
        GameObject canvas = Make("GamePlay_Canvas");
        GameObject bg = Make("BG", canvas);
        Picture(bg, "menu_bg");
        bg.AddComponent<BG>().ref_BG_Images = Sprites("menu_bg", 8);
        GameObject pumpkin = Make("Pumpkin", canvas);
        Picture(pumpkin, "pumpkin_0");
        pumpkin.AddComponent<Change_Pumpkin>().ref_pumpking_sprite = Sprites("pumpkin", 4);
        game.ref_Arrow_Counter = Label(Make("Arrow_Counter", canvas), "");
        // The pause entry is a label only. The stop entry below also gets a Button component.
        Label(Make("Pause_Button", canvas), "Pause");
        game.ref_stop_button = Make("Stop_Button", canvas);
        game.ref_stop_button.AddComponent<Button>();
        Label(game.ref_stop_button, "Stop");
        game.ref_stop_amount = Make("Stop_Bar", canvas);
        Picture(game.ref_stop_amount, "stop_bar");

        GameObject pause = Make("Pause_Panel", canvas);
        Button("Resume_Button", pause, Name.resume);
        Button("Restart_Button", pause, Name.restart);
        Button("Home_Button", pause, Name.home);
        GameObject complete = Make("Complete_Panel", canvas);
        game.ref_Level_Score = Label(Make("Level_Score", complete), "");
        Button("Next_Button", complete, Name.next);
        Button("Home_Button", complete, Name.home);
        GameObject fail = Make("Fail_Panel", canvas);
        game.ref_best_Score = Label(Make("Best_Score", fail), "");
        Button("Restart_Button", fail, Name.restart);
        Button("Skip_Button", fail, Name.skip);
        Button("Home_Button", fail, Name.home);
        // The panel order is fixed here: index 0 pause, 1 complete, 2 fail.
        game.ref_gameStatusPanel = new[] { pause, complete, fail };
        game.ref_Starting_Dialoug = Make("Starting_Dialog", canvas, active: false);
        Label(game.ref_Starting_Dialoug, "Shoot balloons so that he lands on the road with enough of them left. OK");
        game.ref_Empty_Arrow_Dialouge = Make("Empty_Arrow_Dialog", canvas, active: false);
        Label(game.ref_Empty_Arrow_Dialouge, "No arrows left");
        Button("Store_Button", game.ref_Empty_Arrow_Dialouge, Name.store);
        // The gameplay loading screen has isGamePlay true and leads back to MainMenu.
        game.ref_LoadingScreen = Loading(canvas, true, "MainMenu");

        GameObject world = Make("BG_Quad");
        world.AddComponent<MeshRenderer>().material = new Material("gameplay_bg");
        world.AddComponent<Change_BG_GP>().ref_BG_Materials = Materials("gameplay_bg", 8);
        // The road, tagged "road", lies 8 units below the origin; the top trigger with
        // Game_Over_Script lies 8 above. Both are 40 units wide.
        GameObject road = Make("Road", y: -8);
        road.tag = "road";
        road.AddComponent<Collider>().size = new Vector3(40, 1, 4);
        GameObject top = Make("Top_Trigger", y: 8);
        top.AddComponent<Collider>().size = new Vector3(40, 1, 4);
        top.AddComponent<Game_Over_Script>();

        // One Boom_Effect prefab is shared by every balloon of every walker.
        GameObject boom = Host.Prefab("Boom_Effect");
        Material[] colours = Materials("balloon", 5);
        game.ref_level_walkers = Enumerable.Range(0, 12).Select(i =>
        {
            GameObject walker = Make("Walker_" + (i + 1));
            Flying_Handling flying = walker.AddComponent<Flying_Handling>();
            // The flying type cycles 1, 2, 3, 4 across walkers: Walker_1 gets 1, Walker_4 gets 4,
            // Walker_5 gets 1 again.
            flying.ref_Flying_Type = (Flying_Handling.Flying_Type)(i % 4 + 1);
            flying.F_speed = 0.6f;
            flying.M_speed = -1.2f;
            flying.S_speed = -1.6f;
            flying.D_speed = -2f;
            walker.AddComponent<Rigidbody>();
            walker.AddComponent<Animator>();
            walker.AddComponent<Collider>().size = new Vector3(1, 2, 1);
            // Balloon counts cycle 3, 5, 7, 9. For example, i = 6 gives 2 * 2 + 3 = 7.
            int count = 2 * (i % 4) + 3;
            for (int k = 0; k < count; k++)
            {
                // Only the third and fourth walkers of each cycle (7 or 9 balloons) get a danger
                // balloon, always the last one.
                bool danger = i % 4 >= 2 && k == count - 1;
                // Offsets centre the row on the walker: 3 balloons sit at x = -1, 0, 1, all 2.5
                // units above it.
                GameObject balloon = Make(danger ? "Danger_Balloon" : "Balloon_" + (k + 1), walker, k - (count - 1) / 2f, 2.5f);
                balloon.tag = danger ? "danger_baloon" : "simple_baloon";
                balloon.AddComponent<MeshRenderer>().material = new Material("danger_balloon");
                balloon.AddComponent<Collider>().size = new Vector3(0.8f, 0.8f, 0.8f);
                Baloon_Behavior behaviour = balloon.AddComponent<Baloon_Behavior>();
                behaviour.Boom_Effect = boom;
                behaviour.ref_Balloon_Material = colours;
            }
            return walker;
        }).ToArray();
        // Scene_Manager receives the same walker array as Game_play_Handler, so both index the
        // same 12 levels.
        handler.AddComponent<Scene_Manager>().ref_Total_Levels = game.ref_level_walkers;
        handler.AddComponent<level_Meta_Handler>();
    }
}
