// The main map and its pop-ups (design.md jobs 2, 3, 7, 9, 10, 11), driven as a user does in the player.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests : World
{
    const string Map = "Canvas/GameRoom/Main/Map";
    const string GetKey = "Canvas/PopGetKey/Inbox/";

    static GameInformation Info { get { return GameInformation.instance; } }
    static string TextAt(string path) { return At(path).GetComponent<Text>().text; }
    static bool On(string path) { return At(path).activeSelf; }

    /// <summary>Saves best stars: the first `puzzles` puzzles of a theme get `stars` each.</summary>
    static void SaveStars(int theme, int puzzles, int stars)
    {
        int[] all = new int[theme == 0 ? 12 : 32];
        for (int i = 0; i < puzzles; i++) all[i] = stars;
        PlayerPrefsExtend.SetIntArray("Game_Puzzle_Get_Star" + theme, all);
    }

    [Fact]
    public void FreshMapShowsNamesPricesOnlyThemeZeroOpenNoStarsAndNoKeys()
    {
        StartPlaying();
        Assert.Equal(8, Info.Game_Theme_Name.Distinct().Count());
        for (int i = 0; i < 8; i++)
        {
            string map = Map + i + "/";
            Assert.Equal(Info.Game_Theme_Name[i], TextAt(map + "Name"));
            Assert.Equal("x" + Info.Game_Theme_Price[i], TextAt(map + "BtnUnlockBox/BtnUnlock/KeyCounter"));
            Assert.Equal(i == 0, On(map + "BtnStartBox/BtnStart"));
            Assert.Equal(i != 0, On(map + "BtnUnlockBox/BtnUnlock"));
            Assert.Equal(i != 0, On(map + "Lock"));
            Assert.Equal(i == 0 ? "0/36" : "0/96", TextAt(map + "StarBox/StartTotal"));
            Assert.Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(b => On(map + "BuildingBox/Building" + b)));
        }
        Assert.Equal("0", TextAt("Canvas/GameRoom/Main/KeyTotal"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SavedProgressShowsStarsBuildingsByPuzzlesWithStarsOpenThemesAndKeys()
    {
        PlayerPrefs.SetInt("Game_Key_Total", 23);
        PlayerPrefsExtend.SetStringArray("Game_Theme_Locked", "false", "false", "true", "false", "false", "false", "false", "false");
        // theme, puzzles with a star, stars each, star label, building shown
        var rows = new[] { (0, 11, 1, "11/36", 1), (1, 12, 3, "36/96", 3), (2, 13, 1, "13/96", 2), (3, 27, 1, "27/96", 2), (4, 28, 2, "56/96", 1) };
        foreach (var (theme, puzzles, stars, _, _) in rows) SaveStars(theme, puzzles, stars);
        StartPlaying();
        foreach (var (theme, _, _, label, building) in rows)
        {
            Assert.Equal(label, TextAt(Map + theme + "/StarBox/StartTotal"));
            Assert.Equal(new[] { 1, 2, 3 }.Select(b => b == building), new[] { 1, 2, 3 }.Select(b => On(Map + theme + "/BuildingBox/Building" + b)));
        }
        Assert.Equal(new[] { true, false, true, false }, Enumerable.Range(0, 4).Select(i => On(Map + i + "/BtnStartBox/BtnStart")));
        Assert.Equal("23", TextAt("Canvas/GameRoom/Main/KeyTotal"));
    }

    [Fact]
    public void CanvasMatchesWidthOnlyBelowNineBySixteenAndKoreanGetsItsLogoAndFont()
    {
        SystemLanguage language = Application.systemLanguage;
        try
        {
            Screen.width = 720; Screen.height = 1280;
            Application.systemLanguage = SystemLanguage.Korean;
            StartPlaying();
            Assert.Equal(1f, At("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
            Assert.False(On("Canvas/GameRoom/Main/Logo"));
            Assert.True(On("Canvas/GameRoom/Main/Logo_Korean"));
            Assert.Equal("NanumFont", At(Map + "5/Name").GetComponent<Text>().font.name);

            Screen.width = 1080; Screen.height = 2400;
            Application.systemLanguage = SystemLanguage.English;
            StartPlaying(); // a restart on the same saved progress
            Assert.Equal(0f, At("Canvas").GetComponent<CanvasScaler>().matchWidthOrHeight);
            Assert.True(On("Canvas/GameRoom/Main/Logo"));
            Assert.False(On("Canvas/GameRoom/Main/Logo_Korean"));
            Assert.Null(At(Map + "5/Name").GetComponent<Text>().font);
        }
        finally
        {
            Screen.width = 1080; Screen.height = 1920;
            Application.systemLanguage = language;
        }
    }

    [Fact]
    public void UnlockSpendsKeysOnceThenTooFewKeysToastsOrOpensGetKeyWithVideos()
    {
        PlayerPrefs.SetInt("Game_Key_Total", 22);
        StartPlaying();
        Do("tap " + Map + "2/BtnUnlockBox/BtnUnlock", "wait 1", "tap " + Map + "2/BtnUnlockBox/BtnUnlock");
        Assert.Equal(12, Info.Game_Key_Total);
        Assert.Equal(12, PlayerPrefs.GetInt("Game_Key_Total"));
        Assert.Equal("12", TextAt("Canvas/GameRoom/Main/KeyTotal"));
        Assert.True(On(Map + "2/BtnStartBox/BtnStart"));

        string output = Output(() => Do("tap " + Map + "3/BtnUnlockBox/BtnUnlock"));
        Assert.Contains("toast: 钥匙不足", output);
        Assert.False(On("Canvas/PopGetKey"));

        PlayerPrefs.SetInt("videoAppear", 1);
        Assert.DoesNotContain("toast", Output(() => Do("tap " + Map + "3/BtnUnlockBox/BtnUnlock", "wait 1")));
        Assert.True(On("Canvas/PopGetKey") && Entity.IsMoreGetKeyPop);
        Assert.Equal("false", Info.Game_Theme_Locked[3]);

        StartPlaying(); // a restart on the same saved progress
        Assert.True(On(Map + "2/BtnStartBox/BtnStart"));
        Assert.False(On(Map + "3/BtnStartBox/BtnStart"));
        Assert.Equal(12, Info.Game_Key_Total);
    }

    [Fact]
    public void SettingsOpensAndClosesAndItsVolumesAreSavedAppliedAndShown()
    {
        StartPlaying();
        Do("call Global OnClick_OpenPopSetting", "wait 1");
        Assert.True(On("Canvas/PopSetting") && Entity.IsSettingPop);
        Do("call Canvas/PopSetting BGMSoundChanger 0.3", "call Canvas/PopSetting EffectSoundChanger 0.6");
        Assert.Equal((0.3f, 0.6f), (Entity.IsBGMSave, Entity.IsSoundSave));
        Assert.Equal((0.3f, 0.6f), (PlayerPrefs.GetFloat("IsBGMSave"), PlayerPrefs.GetFloat("IsSoundSave")));
        Assert.Equal(0.3f, EffectSound.instance.BGM.volume);
        Do("call Global OnClick_ClosePopSetting", "wait 1");
        Assert.False(On("Canvas/PopSetting") || Entity.IsSettingPop);
        Do("call Global OnClick_OpenPopSetting", "wait 1");
        Assert.Equal(0.3f, At("Canvas/PopSetting/Inbox/BGMSound").GetComponent<Slider>().value);
        Assert.Equal(0.6f, At("Canvas/PopSetting/Inbox/EffectSound").GetComponent<Slider>().value);

        StartPlaying(); // a restart on the same saved progress
        Assert.Equal(0.3f, EffectSound.instance.BGM.volume);
    }

    [Fact]
    public void PauseVolumesAreSavedAppliedAndShownOnReopen()
    {
        StartPlaying();
        Do("tap " + Map + "0/BtnStartBox/BtnStart", "wait 1", "tap Canvas/GameRoom/ArtMuseum0(Clone)/HallBoxes/Hall0", "wait 1",
            "tap Canvas/GameRoom/GameList(Clone)/ListBox/Puzzle1", "wait 6", "key escape", "wait 1");
        const string pause = "Canvas/GameRoom/GamePlay(Clone)/PopPause";
        Assert.True(On(pause));
        Do("call " + pause + " EffectSoundChanger 0.4", "call " + pause + " BGMSoundChanger 0.2", "key escape", "wait 1");
        Assert.False(On(pause));
        Assert.Equal((0.2f, 0.4f), (PlayerPrefs.GetFloat("IsBGMSave"), PlayerPrefs.GetFloat("IsSoundSave")));
        Assert.Equal(0.2f, EffectSound.instance.BGM.volume);
        Do("key escape", "wait 1");
        Assert.Equal(0.2f, At(pause + "/Inbox/BGMSound").GetComponent<Slider>().value);
        Assert.Equal(0.4f, At(pause + "/Inbox/EffectSound").GetComponent<Slider>().value);
    }

    [Fact]
    public void StarsTradeForKeysOnlyWhenEnoughOncePerPrizeAndTheSpendSurvivesReopenAndRestart()
    {
        SaveStars(1, 20, 3);
        PlayerPrefs.SetInt("Game_Key_Total", 10);
        StartPlaying();
        Do("call Global OnClick_OpenPopGetKey", "wait 1");
        Assert.Equal("60", TextAt(GetKey + "StarTotal"));
        string row = "tap " + GetKey + "GridBoxes/GridBox(Clone)#2/BtnGetKey_On";
        Do(row, row); // a prize is claimed once, though the stars would pay for it again
        Assert.Equal((30, 12), (Info.Game_Star_Total, Info.Game_Key_Total));
        Assert.Equal(("30", "12", "12"), (TextAt(GetKey + "StarTotal"), TextAt(GetKey + "KeyTotal"), TextAt("Canvas/GameRoom/Main/KeyTotal")));

        Do("call Global OnClick_ClosePopGetKey", "wait 1", "call Global OnClick_OpenPopGetKey", "wait 1");
        Assert.Equal("30", TextAt(GetKey + "StarTotal"));
        StartPlaying(); // a restart on the same saved progress
        Do("call Global OnClick_OpenPopGetKey", "wait 1", row);
        Assert.Equal((30, 12), (Info.Game_Star_Total, Info.Game_Key_Total));
        Assert.Equal("30", TextAt(GetKey + "StarTotal"));
        // rows 15, 30 (claimed), 50: On, neither, Off
        Assert.Equal(new[] { true, false, false, false, false, true },
            new[] { "", "#2", "#3" }.SelectMany(n => new[] { "On", "Off" }.Select(b => On(GetKey + "GridBoxes/GridBox(Clone)" + n + "/BtnGetKey_" + b))));
    }

    [Fact]
    public void VideoRewardsGiveFiveTenFifteenTwentyKeysOnlyWhileVideosAreOn()
    {
        string host = Environment.GetEnvironmentVariable("VIDEO_BUTTON");
        try
        {
            Environment.SetEnvironmentVariable("VIDEO_BUTTON", "1");
            SceneManager.LoadScene("start");
            Engine.Step();
            Engine.Run(1.7f);
            Do("call Global OnClick_OpenPopGetKey", "wait 1");
            Assert.True(On(GetKey + "BtnAD20"));
            int[] totals = new[] { "", "10", "15", "20" }.Select(n =>
            {
                Do("call Canvas/PopGetKey Onclick_ADReward" + n);
                return Info.Game_Key_Total;
            }).ToArray();
            Assert.Equal(new[] { 5, 15, 30, 50 }, totals);
            Assert.Equal(50, PlayerPrefs.GetInt("Game_Key_Total_No_Change"));
            Assert.Equal(("50", "50"), (TextAt(GetKey + "KeyTotal"), TextAt("Canvas/GameRoom/Main/KeyTotal")));

            PlayerPrefs.SetInt("videoAppear", 0);
            Do("call Canvas/PopGetKey Onclick_ADReward20", "wait 0.1");
            Assert.Equal(50, PlayerPrefs.GetInt("Game_Key_Total"));
            Assert.False(On(GetKey + "BtnAD20"));
        }
        finally { Environment.SetEnvironmentVariable("VIDEO_BUTTON", host); }
    }

    [Fact]
    public void BackKeyClosesSettingThenGetKeyThenQuitThenOpensQuitWhoseConfirmExits()
    {
        StartPlaying();
        Do("call Global OnClick_OpenPopAppEnd", "call Global OnClick_OpenPopGetKey", "call Global OnClick_OpenPopSetting", "wait 1");
        string[] pops = { "Canvas/PopSetting", "Canvas/PopGetKey", "Canvas/PopAppEnd" };
        for (int closed = 1; closed <= 3; closed++)
        {
            Do("key escape", "wait 1");
            Assert.Equal(pops.Select((p, i) => i >= closed), pops.Select(On));
        }
        Assert.False(Entity.IsSettingPop || Entity.IsMoreGetKeyPop || Entity.IsQuitPop);
        Do("key escape", "wait 1");
        Assert.True(On("Canvas/PopAppEnd") && Entity.IsQuitPop);
        Assert.Contains("activity: gameExit", Output(() => Do("call Camera GameExit")));
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void AchievementsAreReportedOnceEachWhenReachedSavedAndShown()
    {
        Entity.achievement_30_stars = 1;
        StartPlaying();
        Do("call Global Achievement_Stars 35", "call Global Achievement_Stars 49", "call Global Achievement_Move 600",
            "call Global Achievement_Keys 10", "call Global Achievement_Maze", "call Global Achievement_Maze",
            "call Global Achievement_Theme_Clear 0", "call Global Achievement_Theme_Clear 7");
        string[] ids = { "10_stars", "20_stars", "move_baby", "move_kid", "keys", "maze", "graduation", "rabbit_friends" };
        Assert.Equal(ids.Select(id => "achievement_" + id), Social.reported);
        Assert.All(ids, id => Assert.Equal(1, PlayerPrefs.GetInt("achievement_" + id)));
        Assert.Equal((1, 0, 0), (Entity.achievement_move_kid, Entity.achievement_50_stars, Entity.achievement_move_junior));
        Assert.Contains("achievements: " + string.Join(", ", Social.reported), Output(() => Do("call Canvas/GameRoom/Main BtnAchivement")));
    }
}
