// The game's scenes as Unity would load them: each builder makes the objects and components with
// the names, child order and field values that the scripts look up, and wires each button to the
// methods that the scene's buttons call. No game logic lives here.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utage;

/// <summary>
/// The builders are handed to UnityHost.AddScene as delegates, so they read scenarioFolder when a
/// scene is built, not when it is registered.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The chapter numbers in play order. The scene chain, the home menu's chapter buttons and the
    /// result panels all follow this order, so waList needs at least ten slots.
    /// </summary>
    static readonly int[] chapters = { 11, 12, 21, 22, 31, 32, 41, 42, 51, 52 };
    static string scenarioFolder;

    /// <summary>Registers the scenes in build order.</summary>
    public static void Register(string scenario)
    {
        // A second call only replaces the folder and adds no scenes again. Because the builders
        // read the field when they run, later scene loads use the new folder.
        bool registered = scenarioFolder != null;
        scenarioFolder = scenario;
        if (registered) return;
        // Scenes are added in this order: Initial, Story, each chapter followed by its " f"
        // variant, the two ending scenes, then NewEnding1.
        UnityHost.AddScene("Initial", () => Obj("InitialMgr").AddComponent<InitialMgr>());
        UnityHost.AddScene("Story", Story);
        foreach (int wa in chapters)
        {
            // Each chapter chains to the next entry: 11 goes to "BRINEBEX PQ 12", and 52, the
            // last, goes to "BRINEBEX PQ Ending". The " f" variant chains to the next " f" scene.
            // foreach gives each lambda its own wa and nextName.
            int next = Array.IndexOf(chapters, wa) + 1;
            string nextName = next < chapters.Length ? "BRINEBEX PQ " + chapters[next] : "BRINEBEX PQ Ending";
            UnityHost.AddScene("BRINEBEX PQ " + wa, () => Chapter(wa, "chapter.tsv", nextName));
            UnityHost.AddScene("BRINEBEX PQ " + wa + " f", () => Chapter(wa, "chapter.tsv", nextName + " f"));
        }
        // The ending scenes pass waNo 0 and no next scene, so Chapter keeps StoryMgr's own waNo
        // and builds the ending video instead of the result screens.
        UnityHost.AddScene("BRINEBEX PQ Ending", () => Chapter(0, "ending.tsv", null));
        UnityHost.AddScene("BRINEBEX PQ Ending f", () => Chapter(0, "ending.tsv", null));
        // NewEnding1 holds only the video screen, with no parent, so it starts active and has no
        // Home button.
        UnityHost.AddScene("NewEnding1", () => EndingVideo(null, null));
    }

    // ---- helpers: objects, components, serialized fields ----

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        // Without a parent the object becomes a root. When active is false, the object and its
        // whole subtree are skipped by Show.
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Every button gets an Image as its graphic. Listeners are added in argument order, and that
    /// is the order in which a click runs them.
    /// </summary>
    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        foreach (UnityAction a in onClick) button.onClick.AddListener(a);
        return button;
    }

    static Image Img(string name, Transform parent, string sprite = null, bool active = true)
    {
        var image = Add<Image>(name, parent, active);
        if (sprite != null) image.sprite = Spr(sprite);
        return image;
    }

    static Text Txt(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Sprites and clips carry only a name, and Show prints that name to reveal which art an image
    /// holds.
    /// </summary>
    static Sprite Spr(string name) { return new Sprite { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    // Sets a field the inspector would, public or [SerializeField] private.
    static void Set(object target, string field, object value)
    {
        // The name must match a field declared on the target's type exactly, including case.
        // Otherwise GetField returns null and SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // ---- "Story": title, character creation, gate and home screens ----

    static void Story()
    {
        // Only TitleScreen starts active among the canvas screens, so the scene opens on the
        // title. The buttons below move between screens with SetActive.
        var loadScreen = Obj("LoadScreen").AddComponent<LoadScreenMgr>();
        Transform canvas = Obj("Canvas").transform;
        GameObject title = Obj("TitleScreen", canvas);
        GameObject create = Obj("CharaCreateScreen", canvas, false);
        GameObject intro = Obj("introScr", canvas, false);
        GameObject home = Obj("05_Home", canvas, false);
        // UserInfor is a root object outside the canvas, with its own AudioSource.
        var user = Obj("UserInfor").AddComponent<UserInforMgr>();
        user.gameObject.AddComponent<AudioSource>();
        loadScreen.canvas = canvas;
        loadScreen.introScr = intro;
        loadScreen.StoryBRINEBEXScr = title;

        // Start calls TouchStart and then plays the click sound.
        Btn("Start", title.transform, user.TouchStart, user.PlaySoundOnClick);

        // Character creation
        var chara = create.AddComponent<CreateCharacterMgr>();
        var ime = create.AddComponent<InputIMEMgr>();
        var nameField = Add<InputField>("NameInput", create.transform);
        nameField.textComponent = Txt("Text", nameField.transform);
        nameField.placeholder = Txt("Placeholder", nameField.transform, "名前を入力してください");
        // Every change to the name text calls CheckInputName on the user manager.
        nameField.onValueChanged.AddListener(_ => user.CheckInputName());
        // InputIMEMgr takes its parts through private serialized fields, so they are assigned with
        // Set.
        Set(ime, "inputName", nameField);
        Set(ime, "showText", Txt("ImeText", create.transform));
        Set(ime, "textboxImg", Img("ImeBox", create.transform));
        chara.inputName = nameField;
        // Each gender button first sets the gender on the character manager, then calls
        // changingGender, then plays the click sound.
        chara.buttonMale = Btn("Male", create.transform, () => chara.setGender(true), user.changingGender, user.PlaySoundOnClick);
        chara.buttonFemale = Btn("Female", create.transform, () => chara.setGender(false), user.changingGender, user.PlaySoundOnClick);
        chara.CharaImageSelecting = Img("Chara", create.transform, "chara_boy");
        chara.male = Spr("icon_boy_on");
        chara.female = Spr("icon_girl_on");
        chara.maledefault = Spr("icon_boy_off");
        chara.femaledefault = Spr("icon_girl_off");
        chara.maleChara = Spr("chara_boy");
        chara.femaleChara = Spr("chara_girl");
        // Confirm runs five steps in order: it stores the entered character, creates the user,
        // starts the opening BGM, hides character creation and shows the gate screen.
        user.confirmBtn = Btn("Confirm", create.transform, chara.setInputedCharaInfor, user.confirmCreateUser, user.playOpeningBGM,
            () => create.SetActive(false), () => intro.SetActive(true));
        // Confirm starts disabled, so a click on it prints "is not interactable" until its
        // interactable flag is set.
        user.confirmBtn.interactable = false;

        // Gate screen
        chara.genderIcon = Obj("GenderIcon", intro.transform).transform;
        Img("Image_Man", chara.genderIcon, "icon_boy_off");
        Img("Image_Lady", chara.genderIcon, "icon_girl_off");
        chara.inputedName = Txt("Name", intro.transform);
        chara.CharaImageSelected = Img("Chara", intro.transform);
        // Next on the gate screen swaps the intro for the home screen and plays the click sound.
        Btn("Next", intro.transform, () => intro.SetActive(false), () => home.SetActive(true), user.PlaySoundOnClick);

        user.TitleScreen = title;
        user.CharaCreateScreen = create;
        user.HomeScreen = home;
        user.CharaMgr = chara;
        user.opBoyclip = Clip("op_boy");
        user.opGirlclip = Clip("op_girl");
        user.onClickclip = Clip("se_click");
        // The home screen is built inside this same scene, under the inactive 05_Home object.
        Home(home, user, loadScreen);
    }

    static void Home(GameObject home, UserInforMgr user, LoadScreenMgr loadScreen)
    {
        Transform h = home.transform;
        var game = home.AddComponent<GameMgr>();
        game.black = Img("Black", h).gameObject;
        Transform se = Obj("SE", h).transform;
        // On and Off share the SE parent and both call OnClickSE first. On then calls
        // TurnOffSound, and Off calls TurnOnSound.
        game.seOn = Btn("On", se, game.OnClickSE, user.TurnOffSound, user.PlaySoundOnClick).gameObject;
        game.seOff = Btn("Off", se, game.OnClickSE, user.TurnOnSound, user.PlaySoundOnClick).gameObject;
        Transform bgm = Obj("BGM", h).transform;
        // The BGM buttons call only OnClickBGM and the click sound, with no call on the user
        // manager.
        game.bgmOn = Btn("On", bgm, game.OnClickBGM, user.PlaySoundOnClick).gameObject;
        game.bgmOff = Btn("Off", bgm, game.OnClickBGM, user.PlaySoundOnClick).gameObject;
        // ChangeOnFlag runs before the load of the new ending scene. Mark is a child button with
        // no listeners.
        game.btn6 = Btn("NewMark", h, game.ChangeOnFlag, loadScreen.LoadSceenNewEnding).gameObject;
        Btn("Mark", game.btn6.transform);
        game.LoadingGroup = Obj("Loading", h, false);

        // Chapter menu: five tabs of two chapters each, and the ending
        var wa = Obj("Chapters", h).AddComponent<WaController>();
        // The controller's own transform serves as ChaptersObj, so the tab and chapter buttons
        // below are its children.
        wa.ChaptersObj = wa.transform;
        wa.version = "1.2";
        wa.EndingClose = Spr("ending_close");
        wa.EndingOpen = Spr("ending_open");
        for (int tab = 0; tab < 5; tab++)
        {
            // The tab index is copied for each iteration so that each lambda keeps its own value
            // from 0 to 4. Lambdas capturing tab itself would all see 5.
            int chapterNo = tab;
            Btn("Tab" + (tab + 1), wa.transform, () => wa.ShowWa(chapterNo), user.PlaySoundOnClick);
        }
        for (int i = 0; i < chapters.Length; i++)
        {
            string scene = "BRINEBEX PQ " + chapters[i];
            // waList is filled by index in chapters order, and each button starts hidden.
            // waList[0] is Wa11, which loads "BRINEBEX PQ 11". scene is declared inside the loop,
            // so each lambda keeps its own name.
            wa.waList[i] = Btn("Wa" + chapters[i], wa.transform, () => game.LoadLevel(scene), user.PlaySoundOnClick).gameObject;
            wa.waList[i].SetActive(false);
        }
        // The Ending button always loads the plain ending scene, never the " f" variant.
        wa.endWa = Btn("Ending", wa.transform, () => game.LoadLevel("BRINEBEX PQ Ending"), user.PlaySoundOnClick).gameObject;

        // Results: one panel per chapter
        var result = Obj("Result", h, false).AddComponent<ResultMgr>();
        foreach (int no in chapters)
        {
            // Each chapter gets a panel R11 … R52 holding an end image, an answer marker and four
            // spots.
            Transform panel = Obj("R" + no, result.transform).transform;
            Img("end", panel);
            Img("Ans", panel, "marker");
            string[] spots = { "A", "B", "C", "D" };
            // The spots are stacked 40 units apart: A at y 60, B at 20, C at -20 and D at -60.
            for (int k = 0; k < 4; k++) Obj(spots[k], panel).transform.localPosition = new Vector3(0, 60 - 40 * k, 0);
            // The panel is stored in the public field named "result" plus the chapter number, such
            // as result11. GetField without flags finds public fields only.
            result.GetType().GetField("result" + no).SetValue(result, panel.gameObject);
        }
        result.Hending = Spr("end_happy");
        result.HHending = Spr("end_normal");
        result.Bending = Spr("end_bad");
        result.resultIcon = Img("Icon", result.transform);
        result.resultIconMaleHappy = Spr("icon_m_happy");
        result.resultIconMaleHH = Spr("icon_m_normal");
        result.resultIconMaleBad = Spr("icon_m_bad");
        result.resultIconFemaleHappy = Spr("icon_f_happy");
        result.resultIconFemaleHH = Spr("icon_f_normal");
        result.resultIconFemaleBad = Spr("icon_f_bad");
        // Close hides the result panel without a sound, while ResultTab below shows it and plays
        // the click sound.
        Btn("Close", result.transform, () => result.gameObject.SetActive(false));
        Btn("ResultTab", h, () => result.gameObject.SetActive(true), user.PlaySoundOnClick);

        // How-to pages
        GameObject howto = Obj("Howto", h, false);
        // The HowtoMgr sits on Pages, a child of Howto, and the Left and Right buttons call its
        // swipe methods directly.
        var pages = Obj("Pages", howto.transform).AddComponent<HowtoMgr>();
        Btn("Left", howto.transform, pages.SwipeLeft);
        Btn("Right", howto.transform, pages.SwipeRight);
        Btn("Close", howto.transform, () => howto.SetActive(false));
        Btn("HowtoTab", h, () => howto.SetActive(true), user.PlaySoundOnClick);

        // Share
        var sns = Obj("Share", h).AddComponent<SNSmgr>();
        Btn("Site", sns.transform, sns.gotoLink);
        Btn("Twitter", sns.transform, sns.postUpdateTW);
        Btn("Line", sns.transform, sns.shareLine);
        // The Facebook button also carries a facebookIconController on the same object.
        Btn("Facebook", sns.transform, sns.shareFB).gameObject.AddComponent<facebookIconController>();

        // Reset calls DeleteDefaultFolder and then plays the click sound.
        Btn("Reset", h, user.DeleteDefaultFolder, user.PlaySoundOnClick);
    }

    // ---- a chapter scene ("BRINEBEX PQ 11" … and the ending scenes, waNo 0) ----

    static void Chapter(int waNo, string scenario, string nextScene)
    {
        // A fresh StoryMgr is built for every chapter scene, and waNo is assigned only when it is
        // positive.
        var story = Obj("StoryMgr").AddComponent<StoryMgr>();
        story.gameObject.AddComponent<AudioSource>();
        if (waNo > 0) story.waNo = waNo;

        var engine = Obj("AdvEngine").AddComponent<AdvEngine>();
        // The path is combined from the folder Register stored, so every chapter scene reads the
        // same chapter.tsv, and the ending scenes read ending.tsv.
        engine.scenarioPath = Path.Combine(scenarioFolder, scenario);
        engine.sendMessageTarget = story.gameObject;
        engine.GraphicManager.Camera = Obj("Camera").AddComponent<Camera>();
        // These components sit under AdvEngine as children. AdvCommandChat finds PqCustomCommand
        // with GetComponentInChildren on the engine, so it has to stay below it.
        var custom = Add<PqCustomCommand>("PqCustomCommand", engine.transform);
        Add<LwfForUtage>("LwfForUtage", engine.transform);
        story.soundControl = Add<SoundManager>("SoundManager", engine.transform);
        var starter = Add<AdvEngineStarter>("AdvEngineStarter", engine.transform);
        var selection = Add<AdvSelectionManager>("SelectionManager", engine.transform);
        story.advEngine = engine;
        // StoryMgr gets the engine twice: through the public advEngine field and through a private
        // field set by name.
        Set(story, "engine", engine);

        Transform canvas = Obj("Canvas").transform;

        // Utage views: boot, title, main game and the template screens
        var boot = Add<UtageUguiBootPQ>("Boot", canvas);
        var title = Add<UtageUguiTitlePQ>("Title", canvas);
        var main = Add<UtageUguiMainGamePQ>("MainGame", canvas, false);
        title.mainGame = main;
        title.load = Add<UtageUguiSaveLoad>("SaveLoad", canvas, false);
        title.config = Add<UtageUguiConfig>("Config", canvas, false);
        title.gallery = Add<UtageUguiGallery>("Gallery", canvas, false);
        // SaveLoad, Config and Gallery each get a Back button that closes that view and then opens
        // the title.
        foreach (UguiView view in new UguiView[] { title.load, title.config, title.gallery })
            Btn("Back", view.transform, view.Close, title.Open);
        // Boot and MainGame receive the engine through private fields. MainGame's Engine property
        // would otherwise search the scene for an AdvEngine.
        Set(boot, "engine", engine);
        Set(main, "engine", engine);
        boot.title = title;
        Transform download = Obj("Download", boot.transform).transform;
        boot.DonwloadGroup = download.gameObject;
        boot.donwloadBar = Img("Bar", download);
        boot.textDownload = Txt("Text", download);
        // StoryMgr and Boot share one inactive Loading object.
        story.LoadingGroup = boot.LoadingGroup = Obj("Loading", canvas, false);
        Btn("Menu", main.transform, title.Open);

        Btn("Start", title.transform, title.OnTapStart);
        Btn("Load", title.transform, title.OnTapLoad);
        Btn("Config", title.transform, title.OnTapConfig);
        Btn("Gallery", title.transform, title.OnTapGallery);
        // Btn adds no listener here. OpenChapter is attached once the component exists, since the
        // listener needs that instance.
        var chapterButton = Btn("Chapter", title.transform).gameObject.AddComponent<UtageUguiStartChapter>();
        chapterButton.GetComponent<Button>().onClick.AddListener(chapterButton.OpenChapter);
        chapterButton.title = title;
        // The Chapter button reads extra.tsv from the scenario folder and starts at the "Extra"
        // label.
        chapterButton.chapterUrl = Path.Combine(scenarioFolder, "extra.tsv");
        chapterButton.startLabel = "Extra";
        var auto = title.gameObject.AddComponent<AutoStartGame>();
        auto.title = title;
        auto.timeLimit = 30;
        var sample = title.gameObject.AddComponent<SampleChapterTitle>();
        sample.starter = starter;
        sample.defaultButton = Btn("Default", title.transform, title.OnTapStart).gameObject;
        // The Default and Download buttons both call OnTapStart, just like Start.
        sample.downloadButton = Btn("Download", title.transform, title.OnTapStart).gameObject;

        // Continue group, choices, question, timer, timeout and alert
        story.ContinueGroup = Obj("Continue", canvas, false);
        Txt("Text", story.ContinueGroup.transform, "続きから始めますか？");
        // One Selection object is both StoryMgr's ContentSelection and the selection manager's
        // content, so both refer to the same parent.
        story.ContentSelection = selection.content = Obj("Selection", canvas).transform;
        // The Choice prefab is built as an active root object. A click on a choice plays the touch
        // sound and then the confirm sound.
        selection.prefab = Obj("Choice");
        selection.prefab.AddComponent<Image>();
        var choice = selection.prefab.AddComponent<Button>();
        choice.onClick.AddListener(story.PlaySoundTouchAns);
        choice.onClick.AddListener(story.PlaySoundConfirmAns);
        Txt("Text", selection.prefab.transform);
        UnityHost.Prefab(selection.prefab);

        story.QuestionGroup = Obj("Question", canvas, false);
        var tween = story.QuestionGroup.AddComponent<uTools.uTweenPosition>();
        // The question group's position tween starts at y -600 and lasts 0.5 s.
        tween.from = new Vector3(0, -600, 0);
        tween.duration = 0.5f;
        story.TextQuestion = Txt("Text", story.QuestionGroup.transform);
        story.queryChan = Img("Chara", story.QuestionGroup.transform);
        story.imageBoy = Spr("query_boy");
        story.imageGirl = Spr("query_girl");
        story.TimeGroup = Obj("Time", canvas, false);
        story.TextTimer = Txt("Timer", story.TimeGroup.transform);
        story.M0 = Img("M0", story.TimeGroup.transform);
        story.M1 = Img("M1", story.TimeGroup.transform);
        story.S0 = Img("S0", story.TimeGroup.transform);
        story.S1 = Img("S1", story.TimeGroup.transform);
        story.S = new Sprite[10];
        // S[d] holds the sprite "num_" + d, so each digit from 0 to 9 has its own sprite.
        for (int d = 0; d < 10; d++) story.S[d] = Spr("num_" + d);
        story.timeOut = Img("TimeOut", canvas, null, false).gameObject;
        story.AlertBorder = Obj("Alert", canvas, false);
        // The alert border has four images, left, right, top and bottom, under one inactive
        // parent.
        foreach (string side in new[] { "ImageLeft", "ImageRight", "ImageTop", "ImageBottom" }) Img(side, story.AlertBorder.transform);
        story.selectionHappen = Clip("se_question");
        story.selectionTouch = Clip("se_touch");
        story.selectionConfirm = Clip("se_confirm");
        story.mainGame = main;

        // Status bar: progress and pause
        var status = Add<ShowStatusMgr>("Status", canvas);
        story.showSttMgr = status;
        var progress = Add<ProgressMgr>("Progress", canvas);
        status.proGressMgr = progress;
        progress.storyMgr = story;
        progress.progressSlider = Add<Slider>("Slider", progress.transform);
        progress.proGressImage = Img("Image", progress.transform);
        // Tapping the slider shows the question image; tapping the image hides it again.
        progress.progressSlider.gameObject.AddComponent<Button>().onClick.AddListener(() => { status.showStt = ShowStatusMgr.ShowStatus.sliderAndImage; status.ChangeShowStatus(); });
        progress.proGressImage.gameObject.AddComponent<Button>().onClick.AddListener(() => { status.showStt = ShowStatusMgr.ShowStatus.pauseAndSlider; status.ChangeShowStatus(); });
        // The loop runs from 1 to 9 inclusive and fills the private fields ques1 … ques9 with
        // sprites ques_1 … ques_9.
        for (int q = 1; q <= 9; q++) Set(progress, "ques" + q, Spr("ques_" + q));
        var pause = Add<PauseMgr>("Pause", canvas);
        status.pauseMgr = pause;
        pause.storyMgr = story;
        // The pause screen is built as a root object in its own tree and handed to
        // UnityHost.Prefab once it is complete.
        pause.pauseScreenInit = Obj("PauseScreen");
        Btn("PauseButton", pause.pauseScreenInit.transform).GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        // The tree is PauseScreen, then Panel, then Buttons, which holds Continue, Restart and
        // Home, with no listeners attached here.
        Transform buttons = Obj("Buttons", Obj("Panel", pause.pauseScreenInit.transform).transform).transform;
        Btn("Continue", buttons);
        Btn("Restart", buttons);
        Btn("Home", buttons);
        UnityHost.Prefab(pause.pauseScreenInit);

        // Chat
        var chat = Add<ChatManager>("Chat", canvas, false);
        // AdvCommandChat reaches this inactive ChatManager through PqCustomCommand.chatManager.
        custom.chatManager = chat;
        chat.contents = Obj("Contents", chat.transform).transform;
        chat.contents.gameObject.AddComponent<uTools.uTweenPosition>();
        // Two message prefabs are built, one for the player's own messages and one for others.
        chat.prefabMessageMe = Message("MessageMe");
        chat.prefabMessageOther = Message("MessageOther");

        // After the story: result, ending questions and look-back (chapters), or the ending video
        if (nextScene == null)
        {
            // In the ending scenes the video screen goes under the canvas and starts inactive,
            // since it has a parent. The main game activates it once the scenario ends.
            main.result = EndingVideo(canvas, story);
            // Returning here means the ending scenes build none of the result, look-back or
            // ending-question objects below.
            return;
        }
        // The chapter result screen starts inactive and is what the main game activates when the
        // scenario ends.
        var result = Add<UtageUguiResultPQ>("Result", canvas, false);
        main.result = result.gameObject;
        result.storyMgr = story;
        result.HappyEnd = Img("HappyEnd", result.transform, "end_happy");
        result.NormalEnd = Img("NormalEnd", result.transform, "end_normal");
        result.BadEnd = Img("BadEnd", result.transform, "end_bad");
        var lookback = Add<UtageUguiLookBackPQ>("LookBack", canvas, false);
        lookback.storyMgr = story;
        lookback.feedbackText = Txt("Feedback", lookback.transform);
        // Home switches to the home screen, Replay calls story.replay, and Next goes to the
        // chapter's next scene captured from Register.
        Btn("Home", lookback.transform, () => story.changeScreen("05_Home"));
        Btn("Replay", lookback.transform, story.replay);
        Btn("Next", lookback.transform, () => story.nextChapter(nextScene));

        // Ending is an inactive root object outside the canvas, with its own AudioSource.
        var ending = Obj("Ending", null, false).AddComponent<UtageUguiEndingPQ>();
        ending.gameObject.AddComponent<AudioSource>();
        ending.storyMgr = story;
        ending.lookback = lookback;
        // The result and look-back screens share this one ending instance.
        lookback.ending = result.ending = ending;
        ending.loadingGroup = Obj("Loading", ending.transform, false);
        ending.confirmQuestion = Obj("ConfirmQuestion", ending.transform, false);
        ending.quesText = Txt("Text", ending.confirmQuestion.transform);
        // Ans1 answers with true and Ans2 with false.
        Btn("Ans1", ending.confirmQuestion.transform, () => ending.onTapAns(true));
        Btn("Ans2", ending.confirmQuestion.transform, () => ending.onTapAns(false));
        ending.goodAnswer = Clip("se_good");
        ending.badAnswer = Clip("se_bad");
        result.gotoHomeButton = Btn("Home", result.transform, () => story.changeScreen("05_Home")).gameObject;
        // LookBack opens the ending questions first and then closes the result screen.
        result.lookbackButton = Btn("LookBack", result.transform, ending.Open, result.Close).gameObject;
    }

    // A chat message prefab: icon, name, time, text and read count.
    static GameObject Message(string name)
    {
        // The message is built as a root object, its child parts are assigned to ChatWindow, and
        // it is then handed to UnityHost.Prefab.
        GameObject go = Obj(name);
        var window = go.AddComponent<ChatWindow>();
        window.chacterImage = Add<RawImage>("Icon", go.transform);
        window.chacterNameText = Add<UguiNovelText>("Name", go.transform);
        window.timeText = Add<UguiNovelText>("Time", go.transform);
        window.mainText = Add<UguiNovelText>("Text", go.transform);
        window.SeenNumText = Add<UguiNovelText>("Seen", go.transform);
        window.buttonNext = Btn("Next", go.transform, window.nextText);
        UnityHost.Prefab(go);
        return go;
    }

    // ---- the ending-video screen ("NewEnding1", and after the ending scenes' story) ----

    static GameObject EndingVideo(Transform parent, StoryMgr story)
    {
        // The screen starts active only when it has no parent, as in NewEnding1. Under a chapter
        // canvas it starts hidden.
        GameObject screen = Obj("EndingVideo", parent, parent == null);
        var end = screen.AddComponent<UIEndingManager>();
        // UIEndingManager takes its parts through private fields set by name.
        Set(end, "blackBG", Img("Black", screen.transform));
        Set(end, "rawImage", Add<RawImage>("Video", screen.transform).gameObject);
        Btn("Browser", screen.transform, end.StartYoutube);
        Btn("WebView", screen.transform, end.StartWebView);
        var frame = Obj("Frame", screen.transform).AddComponent<SetYoutubePlayScreen>();
        Set(frame, "endMgr", end);
        // Done is a child of Frame and calls the frame's handler, while the manager gets the
        // button through its private doneBtn field.
        Set(end, "doneBtn", Btn("Done", frame.transform, frame.OnClickDoneButton));
        // A Home button is added only when a StoryMgr is given, that is, after an ending scene's
        // story.
        if (story != null) Btn("Home", screen.transform, () => story.changeScreen("05_Home"));
        return screen;
    }
}
