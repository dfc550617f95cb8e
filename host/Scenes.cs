/*
 * Registers each scene and prefab with Engine by name, paired with a method that builds its
 * objects. It also holds the small builders the arena part reuses: Obj, Label, Img, Btn, Art, Data
 * and Screen. The five gameplay scene names all share the Arena builder. Loading wires the prefs
 * loader, loading screen, privacy dialog and ad configuration. MainMenu builds the menu screens
 * that UIManager switches between by screen name, plus the promo and back dialogs. The prefab
 * builders return root objects that Engine registers under path-like names.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and prefabs, built in code: only the objects and fields the scripts use.
/// Art is a blank placeholder sprite.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Fighters and Regions are parallel: index i gives a fighter's name and region. Manager and
    /// PlayerSelection both index them over 0 to 11, so each needs at least twelve entries.
    /// </summary>
    public static readonly string[] Fighters = { "Bruno", "Kenji", "Viktor", "Rosa", "Tariq", "Mei", "Diego", "Olga", "Samir", "Lena", "Jax", "Amara" };
    static readonly string[] Regions = { "Brazil", "Japan", "Russia", "Mexico", "Egypt", "China", "Spain", "Ukraine", "India", "Germany", "USA", "Nigeria" };

    public static void Register()
    {
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("MainMenu", MainMenu);
        // Every gameplay level name maps to the same Arena builder.
        foreach (var name in new[] { "gym", "dustystreet", "backStage", "outside", "GamePlay" }) Engine.AddScene(name, Arena);
        Engine.AddScene("AdTest", AdTest);
        Engine.AddScene("LoadingProgress", LoadingProgress);
        Engine.AddScene("LoadingSample", () => Obj("LoadingSample"));
        Engine.AddPrefab("AdController", AdController);
        Engine.AddPrefab("Menus/NoVideoAlert", NoVideoAlert);
        Engine.AddPrefab("CrossPromoPrefab/FeatureGameBannerCanvas", FeatureGameBanner);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // Every object gets a RectTransform and, by default, the "Untagged" tag. It is parented
        // before being deactivated.
        var go = new GameObject(name, typeof(RectTransform)) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        if (!active) go.SetActive(false);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, bool active = true)
    {
        // The placeholder sprite takes the object's name, which is what Show prints as the image.
        var i = Add<Image>(Obj(name, parent, active));
        i.sprite = Art(name);
        return i;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick = null, string label = null)
    {
        // A button is an Img that also carries a Button whose image is that Img. A listener is
        // added only when one is given, and a label is added as a child named "Label" only when
        // text is given.
        var image = Img(name, parent);
        var b = Add<Button>(image.gameObject);
        b.image = image;
        if (onClick != null) b.onClick.AddListener(onClick);
        if (label != null) Label("Label", image.gameObject, label);
        return b;
    }

    static Sprite Art(string name)
    {
        // A new 1×1 texture per call, with the pivot at the centre.
        var s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    /// <summary>
    /// Reads the file from Engine.ResourcesPath at scene build time. A missing file throws from
    /// File.ReadAllText.
    /// </summary>
    static TextAsset Data(string file) => new TextAsset(File.ReadAllText(Path.Combine(Engine.ResourcesPath, file)));

    /// <summary>
    /// Pairs a screen name, which UIManager.ShowMenu is called with, and its root object.
    /// </summary>
    static UI_Screen Screen(string name, GameObject go) => new UI_Screen { UI_Name = name, UI_Gameobject = go };

    /// <summary>The UIManager every scene has: scene names, avatars and the twelve fighters.</summary>
    static UIManager Manager()
    {
        var ui = Add<UIManager>(Obj("UIManager"));
        ui.gym = "gym";
        ui.dustystreet = "dustystreet";
        ui.backStage = "backStage";
        ui.outside = "outside";
        // Avatars follow Fighters' order and are named "avatar-" plus the fighter's name.
        ui.playersAvatars = Fighters.Select(f => Art("avatar-" + f)).ToArray();
        ui.playerInfoList = Enumerable.Range(0, 12).Select(i => new PlayerInfo
        { name = Fighters[i], region = Regions[i], stars = 1 + i % 5, price = 50 * i, locked = i > 0 }).ToList();
        // The Canvas must be UIManager's first child, because Arena and MainMenu fetch it with
        // GetChild(0).
        var canvas = Obj("Canvas", ui.gameObject);
        Add<CanvasScaler>(canvas);
        Add<BannerCanvasScreenAdjustment>(canvas);
        return ui;
    }

    static void Loading()
    {
        Add<PrefsLoader>(Obj("PrefsLoader"));
        var loadingScreen = Obj("LoadingScreen");
        // LoadingScreen's panel is its own object, and the loading bar image drives
        // LoadingScreenInCode.
        Add<LoadingScreen>(loadingScreen).uipanel = loadingScreen;
        var bar = Img("Bar", loadingScreen);
        Add<LoadingScreenInCode>(bar.gameObject).img = bar;

        // The privacy dialog starts as an inactive root. It knows the loading screen and is handed
        // to AdloadPlistData below.
        var dialog = Obj("PrivacyPolicy", null, false);
        var privacy = Add<PrivacyPolicyManager>(dialog);
        privacy.loadingScreen = loadingScreen;
        privacy.FightingArenaPP = true;
        Label("Message", dialog, "We care about your privacy. Do you agree to personalised ads?");
        Btn("OK", dialog, privacy.okButtonClicked, "OK");
        Btn("No", dialog, privacy.noButtonClicked, "No");
        Btn("Policy", dialog, privacy.privacyButtonClicked, "Privacy policy");

        var url = Player.Setting("ADS_XML_URL");
        var ads = Add<AdloadPlistData>(Obj("AdloadPlistData"));
        ads.androidXmlDataFile = ads.iosXmlDataFile = Data("AdsConfig.xml");
        // Without ADS_XML_URL the local-XML flag is set and both links are null; with it, both
        // links take the URL. The local AdsConfig.xml is assigned either way.
        ads.isLocalXML = url == null;
        ads.androidLinkXML = ads.iosLinkXML = url;
        ads.privacypolicyDialog = dialog;
    }

    static void MainMenu()
    {
        // The loader comes first so that its Start fills the promo list before UIManager.Start
        // opens the main menu and its promo banner.
        var loader = Add<CrossPromoAdsLoader>(Obj("CrossPromoAdsLoader"));
        loader.CrossPromoXmlDataFile = Data("CrossPromo.xml");
        // Without PROMO_XML_URL the promo link is an empty string, not null.
        loader.xmlLink = Player.Setting("PROMO_XML_URL") ?? "";
        GameLevels();
        var menus = Obj("Menus");
        Add<MenusManager>(menus);
        Add<GamePlayPlayerSelection>(menus);

        var ui = Manager();
        var canvas = ui.transform.GetChild(0).gameObject;
        var fader = Img("Fader", canvas);
        // The fader image starts disabled, and UIFader is given that image.
        fader.enabled = false;
        ui.UI_fader = Add<UIFader>(fader.gameObject);
        ui.UI_fader.img = fader;
        ui.loadingscreeen = Label("LoadingScreen", canvas, "LOADING...").gameObject;
        ui.loadingscreeen.SetActive(false);

        // All five screens start inactive, and UIMenus lists each of them once.
        var main = Obj("MainMenu", canvas, false);
        var players = PlayerSelection(canvas, ui);
        var modes = Modes(canvas, ui);
        var levels = LevelSelection(canvas, ui);
        var versus = Versus(canvas, ui);
        ui.MainMenu = Screen("MainMenu", main);
        ui.PlayerSelectionMenu = Screen("PlayerSelection", players);
        ui.ModesSelectionMenu = Screen("Modes", modes);
        ui.LevelSelectionMenu = Screen("LevelSelection", levels);
        ui.VersusSelectionMenu = Screen("Versus", versus);
        ui.UIMenus = new[] { ui.MainMenu, ui.PlayerSelectionMenu, ui.ModesSelectionMenu, ui.LevelSelectionMenu, ui.VersusSelectionMenu };

        // These buttons pass the same names given to Screen below, so renaming one side breaks
        // navigation.
        Btn("Play", main, () => ui.ShowMenu("Modes"), "PLAY");
        Btn("Fighters", main, () => ui.ShowMenu("PlayerSelection"), "FIGHTERS");
        // Quit reaches the back dialog through its Instance when clicked. BackDialog is built at
        // the end of this method, before any click can happen.
        Btn("Quit", main, () => CrossPromoBackFromAppication.Instance.promoGames.SetActive(true), "QUIT");
        var social = Add<FBAndYT>(Obj("Social", main));
        social.YT_Sprite = Art("youtube");
        social.FB_Sprite = Art("facebook");
        // Both social buttons call the same switch handler.
        Btn("YouTube", social.gameObject, social.onClick_FB_YT_Switch_Button);
        Btn("Facebook", social.gameObject, social.onClick_FB_YT_Switch_Button);
        PromoBanner(main);
        MoreGames(canvas, main);
        BackDialog();
    }

    static GameObject PlayerSelection(GameObject canvas, UIManager ui)
    {
        var screen = Obj("PlayerSelection", canvas, false);
        var m = Add<PlayerSelectionMenuManager>(screen);
        var locks = Add<PlayerLockStatus>(screen);
        var stand = Obj("Stand", screen);
        // The stand sits 2 units below the screen's origin, and each fighter's PlayerBasePosition
        // points at it.
        stand.transform.localPosition = new Vector3(0, -2, 0);
        m.players = Fighters.Select(f =>
        {
            var fighter = Obj(f, screen, false);
            var basePosition = Add<PlayerBasePosition>(fighter);
            basePosition.trans = fighter.transform;
            basePosition.pos = stand.transform;
            return fighter;
        }).ToArray();
        m.playersAvatars = ui.playersAvatars;
        m.playerAvatarPlacement = Img("Avatar", screen).gameObject;
        m.regionPlacement = Label("Region", screen).gameObject;
        m.starsplacement = Label("Stars", screen).gameObject;
        m.mainValue = Label("Price", screen);
        m.buyBTN = Btn("Buy", screen, m.onClickBuyBTN, "BUY").gameObject;
        m.selectBTN = Btn("Select", screen, m.onClickSelectBTN, "SELECT").gameObject;
        m.ConfirmationDialog = Obj("Confirm", screen, false);
        m.dialogValue = Label("Price", m.ConfirmationDialog);
        m.messageTOUser = Label("Message", m.ConfirmationDialog);
        m.unlockBTN = Btn("Unlock", m.ConfirmationDialog, m.onClickUnLockPlayer, "UNLOCK").gameObject;
        Btn("Close", m.ConfirmationDialog, () => m.ConfirmationDialog.SetActive(false), "X");
        var buttons = Obj("FighterButtons", screen);
        // Twelve fighter buttons, each with a Lock image child; locks.img[i] is button i's lock.
        // Each click passes its own 1-based index i+1, since i is the Select parameter.
        locks.img = Enumerable.Range(0, 12).Select(i =>
            Img("Lock", Btn("Fighter" + (i + 1), buttons, () => m.onClickPlayerBTNs(i + 1), Fighters[i]).gameObject)).ToArray();
        Btn("RewardCoins", screen, m.onClickRewardCoins, "FREE COINS");
        Btn("Back", screen, () => ui.ShowMenu("MainMenu"), "BACK");
        return screen;
    }

    static GameObject Modes(GameObject canvas, UIManager ui)
    {
        var screen = Obj("Modes", canvas, false);
        var m = Add<ModeMenuManager>(screen);
        // Mode indices run 0 to 3. Easy has no locker; the other three each get a Locker image on
        // their button.
        Btn("Easy", screen, () => m.OnClickModeClick(0), "EASY");
        m.mediumLocker = Img("Locker", Btn("Medium", screen, () => m.OnClickModeClick(1), "MEDIUM").gameObject).gameObject;
        m.hardLocker = Img("Locker", Btn("Hard", screen, () => m.OnClickModeClick(2), "HARD").gameObject).gameObject;
        m.hellLocker = Img("Locker", Btn("Hell", screen, () => m.OnClickModeClick(3), "HELL").gameObject).gameObject;
        // The three glow images each get an Animator.
        m.img = new[] { "EasyGlow", "MediumGlow", "HardGlow" }.Select(n =>
        {
            var glow = Img(n, screen);
            Add<Animator>(glow.gameObject);
            return glow;
        }).ToArray();
        m.avatar = Img("Avatar", screen);
        m.Region = Label("Region", screen);
        m.stars = Label("Stars", screen);
        Btn("Levels", screen, () => ui.ShowMenu("LevelSelection"), "LEVELS");
        Btn("Play", screen, m.onClickMode, "PLAY");
        Btn("RewardCoins", screen, m.onClickRewardCoins, "FREE COINS");
        Btn("MoreGames", screen, m.onClickMoreGames, "MORE GAMES");
        Btn("Back", screen, () => ui.ShowMenu("MainMenu"), "BACK");
        return screen;
    }

    static GameObject LevelSelection(GameObject canvas, UIManager ui)
    {
        var screen = Obj("LevelSelection", canvas, false);
        var m = Add<LevelSelectionMenuManager>(screen);
        m.avatar = Img("Avatar", screen);
        m.Region = Label("Region", screen);
        m.stars = Label("Stars", screen);
        m.locked = Art("level-locked");
        m.unlocked = Art("level-unlocked");
        m.selected = Art("level-selected");
        m.arrow = Img("Arrow", screen).gameObject;
        // Fifteen level buttons in rows of five, 120 units apart. i=7 lands in column 2 of row 1,
        // at (240, −120). Each button passes level i+1 and carries a LevelStatusOnMenus with its
        // base and lock images.
        m.level = Enumerable.Range(0, 15).Select(i =>
        {
            var button = Btn("Level" + (i + 1), screen, () => m.OnClickLevelBTN(i + 1));
            ((RectTransform)button.transform).anchoredPosition = new Vector2(i % 5 * 120, -(i / 5) * 120);
            var status = Add<LevelStatusOnMenus>(button.gameObject);
            status.baseImg = button.image;
            status.lockIMG = Img("Lock", button.gameObject);
            Label("Label", button.gameObject);
            return button.gameObject;
        }).ToArray();
        // Back from level selection returns to Modes, and Versus below returns to LevelSelection.
        Btn("Back", screen, () => ui.ShowMenu("Modes"), "BACK");
        return screen;
    }

    static GameObject Versus(GameObject canvas, UIManager ui)
    {
        var screen = Obj("Versus", canvas, false);
        var m = Add<VsMenuManager>(screen);
        var players = Obj("Players", screen);
        var enemies = Obj("Enemies", screen);
        // Twelve inactive player objects and twelve inactive enemy objects, in Fighters' order.
        m.players = Fighters.Select(f => Obj(f, players, false)).ToArray();
        m.enemies = Fighters.Select(f => Obj(f, enemies, false)).ToArray();
        m.avatar = Img("Avatar", screen);
        m.hudAvatar = Img("HudAvatar", screen);
        m.hudEnemyAvatar = Img("HudEnemyAvatar", screen);
        m.Region = Label("Region", screen);
        m.stars = Label("Stars", screen);
        m.playername = Label("PlayerName", screen);
        m.enemyname = Label("EnemyName", screen);
        m.playerpower = Label("PlayerPower", screen);
        m.enemypower = Label("EnemyPower", screen);
        m.playerhealth = Label("PlayerHealth", screen);
        m.enemyhealth = Label("EnemyHealth", screen);
        Btn("Play", screen, m.onClickMPlayGame, "FIGHT");
        Btn("Back", screen, () => ui.ShowMenu("LevelSelection"), "BACK");
        return screen;
    }

    static void PromoBanner(GameObject parent)
    {
        var banner = Add<CrossPromoBanner>(Obj("PromoBanner", parent));
        GameObject Side(string name)
        {
            // Each banner side is an inactive image with an Icon and a Name child.
            var side = Img(name, banner.gameObject, false).gameObject;
            Img("Icon", side);
            Label("Name", side);
            return side;
        }
        banner.leftLocalbannerOject = Side("Left");
        banner.rightLocalbannerOject = Side("Right");
        banner.midLocalbannerOject = Side("Mid");
        // The Button sits on the banner root, which has no Image, so no graphic is assigned to it.
        var button = Add<Button>(banner.gameObject);
        button.onClick.AddListener(banner.onClick);
    }

    /// <summary>The more-games button on the main menu and the list it opens.</summary>
    static void MoreGames(GameObject canvas, GameObject main)
    {
        // The list panel starts hidden. Its six slots are buttons without handlers, each with an
        // Icon and a Name.
        var panel = Obj("MoreGamesList", canvas, false);
        var bg = Img("BG", panel).gameObject;
        var list = Obj("List", panel);
        Add<CrossPromoManager>(list);
        for (int i = 1; i <= 6; i++)
        {
            var slot = Btn("Slot" + i, list).gameObject;
            Img("Icon", slot);
            Label("Name", slot);
        }
        Btn("Close", panel, () => panel.SetActive(false), "X");

        var button = Btn("MoreGames", main, () => panel.SetActive(true), "MORE GAMES");
        Add<CheckIfInternet>(button.gameObject);
        var late = Add<ActiveLate>(button.gameObject);
        // ActiveLate is given the MoreGames button as both go and goHide, plus the list's
        // background and list objects.
        late.go = late.goHide = button.gameObject;
        late.moreGames = button;
        late.BG = bg;
        late.ListGO = list;
        late.featureGameName = Label("FeatureName", button.gameObject);
    }

    /// <summary>The back/quit dialog; its promo panel is the feature pop-up.</summary>
    static void BackDialog()
    {
        var dialog = Add<CrossPromoBackFromAppication>(Obj("BackDialog"));
        // The dialog root is active, but its promo panel starts hidden until the main menu's Quit
        // opens it.
        var promo = dialog.promoGames = Obj("PromoGames", dialog.gameObject, false);
        var feature = Add<FeatureImage>(promo);
        feature.itsparent = promo;
        feature.gameName = Label("Name", promo);
        feature.logoImage = Img("Logo", promo).gameObject;
        feature.mainImage = Img("Main", promo).gameObject;
        feature.featureButton = Btn("Feature", promo, null, "DOWNLOAD");
        // No runs the dialog's handler first and then hides the promo panel.
        Btn("No", promo, () => { dialog.NoButtonClicked(); promo.SetActive(false); }, "NO");
        Btn("More", promo, dialog.MoreButtonClicked, "MORE");
        Btn("Quit", promo, dialog.onClickQuit, "QUIT");
    }

    static GameObject AdController()
    {
        // Tagged "UI". It bundles the ad controller, four ad listeners, MainMenuManager and
        // DontDestroyOnLoad on one object.
        var go = Obj("AdController", null, true, "UI");
        Add<AdController>(go);
        Add<AdmobAdListener>(go);
        Add<FacebookAdListener>(go);
        Add<ChartboostAdListener>(go);
        Add<UnityAdListener>(go);
        Add<MainMenuManager>(go);
        Add<DontDestroyOnLoad>(go);
        return go;
    }

    static GameObject NoVideoAlert()
    {
        var go = Obj("NoVideoAlert", null, true, "NoAdsAlert");
        // One description label is shared by PopupManager and NoVideoAlertDialogManager. Close
        // calls onClickDestroy.
        var description = Label("Description", go);
        var popup = Add<PopupManager>(go);
        popup.go = go;
        popup.txt = description;
        Add<NoVideoAlertDialogManager>(go).description = description;
        Btn("Close", go, popup.onClickDestroy, "OK");
        return go;
    }

    static GameObject FeatureGameBanner()
    {
        var go = Obj("FeatureGameBannerCanvas");
        var panel = Obj("Panel", go);
        // The manager sits on the Panel child, but its itsparent is the canvas root.
        var m = Add<MainFeatureGameAdManager>(panel);
        m.itsparent = go;
        m.gameName = Label("Name", panel);
        m.logoImage = Img("Logo", panel).gameObject;
        m.mainImage = Img("Main", panel).gameObject;
        m.featureButton = Btn("Feature", panel, null, "DOWNLOAD");
        Btn("Close", panel, m.onClick_Close, "X");
        return go;
    }
}
