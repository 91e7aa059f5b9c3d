// The engine's part of the scenes: builds the objects, names and fields that the game's scripts look
// up or are handed, as the editor's scenes and prefabs would hold them; no layout, blank art.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("start", BuildStart);
        Engine.RegisterScene("playing", BuildPlaying);
    }

    static void BuildStart()
    {
        Make("TurnONPlaying").AddComponent<TurnONPlaying>();
        Make("AdsControl").AddComponent<AdsControl>();
        Make("Sequences").AddComponent<Sequences>().target = Make("Cube").transform;
    }

    static void BuildPlaying()
    {
        Font font = new Font { name = "NanumFont" };
        GameObject prefabs = Make("Prefabs", null, false);

        Make("GameInformation").AddComponent<GameInformation>();
        Make("Global").AddComponent<Global>();
        GameObject sound = Make("EffectSound");
        EffectSound effect = sound.AddComponent<EffectSound>();
        effect.BGM = Make("BGM", sound).AddComponent<AudioSource>();
        effect.BGM.clip = new AudioClip { name = "bgm" };
        effect.Effect = Make("Effect", sound).AddComponent<AudioSource>();
        effect.SystemClips = Clips("system", 5);
        effect.GameClips = Clips("game", 24);

        GameObject canvas = Make("Canvas");
        canvas.AddComponent<CanvasScaler>();
        GameObject room = Make("GameRoom", canvas);
        GameObject menu = Make("Main", room);
        menu.AddComponent<CanvasGroup>();
        Main main = menu.AddComponent<Main>();
        main.CanvasObj = canvas;
        main.KeyTotal = Label("KeyTotal", menu);
        main.Logo = new List<GameObject> { Make("Logo", menu), Make("Logo_Korean", menu) };
        main.NanumFont = font;
        main.Maps = Enumerable.Range(0, 8).Select(i => Map("Map" + i, menu)).ToList();

        GameObject playing = PlayingPrefab(prefabs, font);
        GameObject list = Make("GameList", prefabs, false);
        list.AddComponent<CanvasGroup>().alpha = 0;
        GameList gameList = list.AddComponent<GameList>();
        gameList.PuzzleBox = Button("PuzzleBox", prefabs);
        foreach (string star in new[] { "Star1", "Star2", "Star3" }) Make(star, gameList.PuzzleBox, false);
        gameList.PuzzleBox_Parent = Make("ListBox", list).transform;
        main.Hall_Obj = Enumerable.Range(0, 8).Select(i =>
        {
            GameObject hall = Make("ArtMuseum" + i, prefabs);
            hall.AddComponent<CanvasGroup>().alpha = 0;
            ArtMuseum museum = hall.AddComponent<ArtMuseum>();
            museum.GameList_PreFabs = list;
            museum.Playing_PreFabs = playing;
            museum.HallBox = Button("HallBox", hall, false);
            Label("Name", museum.HallBox);
            Make("Lock", museum.HallBox);
            museum.HallBox_Parent = Make("HallBoxes", hall).transform;
            museum.KeyTotal = Label("KeyTotal", hall);
            return hall;
        }).ToList();

        GameObject setting = Pop("PopSetting", canvas);
        PopSetting popSetting = setting.AddComponent<PopSetting>();
        popSetting.BGMSound_Obj = Make("BGMSound", setting.transform.Find("Inbox").gameObject).AddComponent<Slider>();
        popSetting.EffectSound_Obj = Make("EffectSound", setting.transform.Find("Inbox").gameObject).AddComponent<Slider>();

        GameObject getKey = Pop("PopGetKey", canvas);
        GameObject getKeyBox = getKey.transform.Find("Inbox").gameObject;
        PopGetKey popGetKey = getKey.AddComponent<PopGetKey>();
        popGetKey.Main_Obj = menu;
        popGetKey.UI_Text_Star_Total = Label("StarTotal", getKeyBox);
        popGetKey.UI_Text_Key_Total = Label("KeyTotal", getKeyBox);
        popGetKey.GridBox = Make("GridBox", prefabs);
        Button("BtnGetKey_On", popGetKey.GridBox, false);
        Make("BtnGetKey_Off", popGetKey.GridBox, false);
        popGetKey.GridBox_Parent = Make("GridBoxes", getKeyBox).transform;
        popGetKey.Btn_AD = Make("BtnAD", getKeyBox);
        popGetKey.Btn_AD10 = Make("BtnAD10", getKeyBox);
        popGetKey.Btn_AD15 = Make("BtnAD15", getKeyBox);
        popGetKey.Btn_AD20 = Make("BtnAD20", getKeyBox);
        popGetKey.LanguageText = new List<Text>();
        popGetKey.NanumFont = font;

        Pop("PopAppEnd", canvas);

        GameObject hallClear = Make("PopHallClear", canvas, false);
        hallClear.AddComponent<CanvasGroup>().alpha = 0;
        PopHallClear popHallClear = hallClear.AddComponent<PopHallClear>();
        popHallClear.PopKey = KeyPop(hallClear);
        popHallClear.HallName_Obj = Label("HallName", hallClear);
        popHallClear.LanguageImgClear = ClearImages(hallClear);
        popHallClear.NanumFont = font;

        GameObject themeClear = Make("PopThemeClear", canvas, false);
        themeClear.AddComponent<CanvasGroup>().alpha = 0;
        PopThemeClear popThemeClear = themeClear.AddComponent<PopThemeClear>();
        popThemeClear.PopKey = KeyPop(themeClear);
        popThemeClear.ThemeName_Obj = Label("ThemeName", themeClear);
        popThemeClear.build_sprite = Enumerable.Range(0, 8).Select(i => Resources.Load<Sprite>("Building" + i)).ToList();
        popThemeClear.building = Make("Building", themeClear).AddComponent<Image>();
        popThemeClear.LanguageText = Label("Text", themeClear);
        popThemeClear.LanguageImgClear = ClearImages(themeClear);
        popThemeClear.NanumFont = font;

        Make("Information", canvas, false);
        Make("Buy1", Make("Commodity1", Make("MainMenuShop(Clone)", Make("Shop", Make("MainMenuBackground", canvas)))));
        GameObject background = Make("Background", canvas);
        background.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280);
        background.AddComponent<RepeatingBackground>().BgSpeed = 30;

        GameObject camera = Make("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Service>().Menu = menu;
    }

    /// <summary>The Playing prefab with its pop-ups, and the slide, slideNum and particle prefabs.</summary>
    static GameObject PlayingPrefab(GameObject prefabs, Font font)
    {
        GameObject root = Make("GamePlay", prefabs, false);
        root.AddComponent<CanvasGroup>().alpha = 0;
        Playing playing = root.AddComponent<Playing>();
        playing.slide = Make("slide", prefabs, false);
        playing.slide.AddComponent<Image>();
        playing.slideNum = Make("slideNum", prefabs);
        playing.slideNum.AddComponent<Text>();
        playing.ParticleBlock = Make("particle", prefabs, false);
        playing.UI_BG = Make("BG", root).AddComponent<Image>();
        GameObject box = Make("PuzzleBox", root);
        box.AddComponent<Animator>();
        playing.slide_box = Make("SlideBox", box).transform;
        playing.UI_hall_information = Label("HallInformation", root);
        playing.UI_painting_title = Label("PaintingTitle", root);
        playing.UI_MoveCounter = Label("MoveCounter", root);
        playing.UI_key_total = Label("KeyTotal", root);
        playing.UI_CompleteLight = Make("CompleteLight", root, false);
        playing.UI_CompleteStar = Enumerable.Range(0, 4).Select(i => Make("CompleteStar" + i, root)).ToList();
        playing.UI_CompleteStar.ForEach(star => star.AddComponent<Image>());
        playing.UI_CompleteStar_Position = Enumerable.Range(0, 4).Select(i => new Vector3(i * 60 - 90, 200, 0)).ToList();
        playing.ParticleBox = Make("ParticleBox", root).transform;

        GameObject end = Make("PopEnd", root, false);
        Make("BG", end).AddComponent<Image>().color = Color.clear;
        GameObject endBox = Make("Inbox", end);
        endBox.transform.localScale = Vector3.zero;
        playing.UI_POP_End = end;
        playing.UI_POP_Star = Enumerable.Range(0, 3).Select(i => Make("Star" + i, endBox, false)).ToList();
        playing.UI_POP_MoveCounter = Label("MoveCounter", endBox);
        GameObject burst = Make("StarEffect", endBox);
        PopStarEffect effect = burst.AddComponent<PopStarEffect>();
        effect.BigStar = Make("BigStar", burst).transform;
        effect.BigStar.localScale = Vector3.zero;
        effect.EffStar1 = Stars("EffStarA", burst);
        effect.EffStar2 = Stars("EffStarB", burst);
        effect.EffStar1Position = Enumerable.Range(0, 4).Select(i => new Vector3(-100, i * 50 - 75, 0)).ToList();
        effect.EffStar2Position = Enumerable.Range(0, 4).Select(i => new Vector3(100, i * 50 - 75, 0)).ToList();

        playing.PopGameEnd = Asking("PopGameEnd", root);
        GameObject pause = Pop("PopPause", root);
        PopPause popPause = pause.AddComponent<PopPause>();
        popPause.BGMSound_Obj = Make("BGMSound", pause.transform.Find("Inbox").gameObject).AddComponent<Slider>();
        popPause.EffectSound_Obj = Make("EffectSound", pause.transform.Find("Inbox").gameObject).AddComponent<Slider>();
        playing.PopPause = pause;
        playing.PopHintPicture = Pop("PopHintPicture", root);
        Make("Image", playing.PopHintPicture.transform.Find("Inbox").gameObject).AddComponent<Image>();
        playing.PopHintPictureAsking = Asking("PopHintPictureAsking", root);
        playing.PopHintNumberAsking = Asking("PopHintNumberAsking", root);
        playing.Balloon1 = Make("Balloon1", root);
        playing.Balloon2 = Make("Balloon2", root);
        playing.v1 = Make("v1", root, false);
        playing.v2 = Make("v2", root, false);
        playing.PopTutorial = Make("PopTutorial", root, false);
        playing.PopTutorial.AddComponent<CanvasGroup>();
        Make("ImgExplain", playing.PopTutorial);
        Make("ImgExplain_Korean", playing.PopTutorial, false);
        playing.LanguageText = new List<Text> { playing.UI_hall_information, playing.UI_painting_title,
            TextOf(playing.PopGameEnd), TextOf(playing.PopHintPictureAsking), TextOf(playing.PopHintNumberAsking) };
        playing.LanguageKeyTitle = new List<GameObject> { Make("KeyTitle", root), Make("KeyTitle_Korean", root, false) };
        playing.NanumFont = font;
        return root;
    }

    static Text TextOf(GameObject pop) { return pop.transform.Find("Text").GetComponent<Text>(); }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject Button(string name, GameObject parent, bool active = true)
    {
        GameObject button = Make(name, parent, active);
        button.AddComponent<EventTrigger>();
        return button;
    }

    static List<AudioClip> Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToList();
    }

    /// <summary>A theme map on the main screen, with the parts Main looks up.</summary>
    static GameObject Map(string name, GameObject parent)
    {
        GameObject map = Make(name, parent);
        Button("BtnStart", Make("BtnStartBox", map));
        Label("KeyCounter", Button("BtnUnlock", Make("BtnUnlockBox", map)));
        Label("Name", map);
        Make("Lock", map).AddComponent<CanvasGroup>();
        Label("StartTotal", Make("StarBox", map));
        GameObject buildings = Make("BuildingBox", map);
        foreach (string building in new[] { "Building1", "Building2", "Building3" }) Make(building, buildings, false);
        return map;
    }

    /// <summary>A pop-up that opens as Playing's pause does: a "BG" Image that darkens and an "Inbox" that grows.</summary>
    static GameObject Pop(string name, GameObject parent)
    {
        GameObject pop = Make(name, parent, false);
        Make("BG", pop).AddComponent<Image>().color = Color.clear;
        Make("Inbox", pop).transform.localScale = Vector3.zero;
        return pop;
    }

    /// <summary>A question pop-up that fades in, with its "Text".</summary>
    static GameObject Asking(string name, GameObject parent)
    {
        GameObject pop = Make(name, parent, false);
        pop.AddComponent<CanvasGroup>().alpha = 0;
        Label("Text", pop);
        return pop;
    }

    static Transform KeyPop(GameObject parent)
    {
        GameObject pop = Make("PopKey", parent, false);
        pop.AddComponent<CanvasGroup>().alpha = 0;
        pop.transform.localScale = Vector3.zero;
        Label("TextKey", pop);
        return pop.transform;
    }

    static List<GameObject> ClearImages(GameObject parent)
    {
        return new List<GameObject> { Make("ImgClear", parent), Make("ImgClear_Korean", parent, false) };
    }

    static List<Transform> Stars(string name, GameObject parent)
    {
        return Enumerable.Range(0, 4).Select(i =>
        {
            GameObject star = Make(name + i, parent);
            star.AddComponent<Image>();
            return star.transform;
        }).ToList();
    }
}
