// Jobs 1 (the Sequences animation), 12 (Service), 13 (GlobalValue, PlayerPrefsExtend),
// 14 (Entity) and 15 (RepeatingBackground, PopStarEffect).
using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EngineTests : World
{
    [Fact]
    public void SequencesYoyoReachesItsPeakAndEndsWhereItStarted()
    {
        Transform cube = new GameObject("Cube").transform;
        new GameObject("Sequences").AddComponent<Sequences>().target = cube;
        Engine.Run(2);
        Assert.InRange(cube.position.x, 3.9f, 4.1f);
        Assert.InRange(cube.position.y, 1.9f, 2.1f);
        Assert.InRange(cube.localScale.y, 0.15f, 0.25f);
        Engine.Run(6.1f);
        Assert.Equal(Vector3.zero, cube.position);
        Assert.Equal(Vector3.one, cube.localScale);
        Assert.Equal(Vector3.zero, cube.localEulerAngles);
    }

    [Fact]
    public void ServiceCoinsComeOnlyFromPaidOrdersAndCodes()
    {
        StartPlaying();
        string said = Output(() => Do("call Camera CallPay1 0", "call Camera CallComment 1",
            "call Camera GetBudanCallback 0"));
        Assert.Contains("activity: SDKPay(0, 1)", said);
        Assert.Contains("activity: show_Cm_Dialog(1)", said);
        Assert.Equal(0, GlobalValue.Coin);
        Do("call Camera GetBudanCallback 3");
        Assert.Equal(5000, GlobalValue.Coin);
        for (int code = 1; code <= 10; code++)
        {
            int before = GlobalValue.Coin;
            Do("call Camera GetEx_ID " + code);
            Assert.Equal(before + 500 * code, GlobalValue.Coin);
        }

        int coins = GlobalValue.Coin;
        Do("call Camera CallPay1 0", "call Camera GetPayCallback true");
        Assert.Equal(coins + 500, GlobalValue.Coin);
        Assert.Equal(1, GlobalValue.TheRecordNumber[0]);
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber")[0]);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ServiceAnswersToastsExitsOnlyFromTheMainMapAndOpensInfo()
    {
        SceneManager.LoadScene("start");
        Engine.Step();
        GameObject elsewhere = new GameObject("Camera");
        elsewhere.AddComponent<Camera>();
        elsewhere.AddComponent<Service>().Menu = elsewhere;
        elsewhere.GetComponent<Service>().GameExit();
        Assert.True(Application.isPlaying);

        StartPlaying();
        Do("call Camera GetShowAdsLevel 3", "call Camera GetUIType 2", "call Camera GetPercentCallback 40");
        Assert.Equal(3, GlobalValue.GetShowAdsLevel);
        Assert.Equal(2, GlobalValue.UITpyeAppear);
        Assert.Equal(40, GlobalValue.GetNoTest_BL);
        string said = Output(() => Do("call Camera CallShowToast hello", "call Camera OpenMoreGame", "call Camera OpenInfo"));
        Assert.Contains("toast: hello", said);
        Assert.Contains("activity: JD_MoreGame()", said);
        Assert.True(At("Canvas/Information").activeSelf);

        GameObject main = At("Canvas/GameRoom/Main");
        main.SetActive(false);
        Do("call Camera GameExit");
        Assert.True(Application.isPlaying);
        main.SetActive(true);
        Assert.Contains("activity: gameExit", Output(() => Do("call Camera GameExit")));
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void SceneStartLoadsTheSavedRecordAndSavesTheVideoSetting()
    {
        PlayerPrefsExtend.SetIntArray("TheRecordNumber", 1, 0, 2);
        StartPlaying();
        Assert.Equal(new[] { 1, 0, 2 }, GlobalValue.TheRecordNumber);
        Assert.Equal(int.Parse(Environment.GetEnvironmentVariable("VIDEO_BUTTON") ?? "0"), PlayerPrefs.GetInt("videoAppear", -1));
    }

    [Fact]
    public void PrefsArraysAndValuesRoundTripWithSeparatorsAndDefaults()
    {
        Assert.True(PlayerPrefsExtend.SetIntArray("i", 3, -1, 7));
        Assert.Equal(new[] { 3, -1, 7 }, PlayerPrefsExtend.GetIntArray("i", 0, 5));
        Assert.Equal(new[] { 5, 5 }, PlayerPrefsExtend.GetIntArray("none", 5, 2));
        Assert.False(PlayerPrefsExtend.SetIntArray("empty"));
        Assert.Empty(PlayerPrefsExtend.GetIntArray("empty"));
        PlayerPrefsExtend.SetBoolArray("b", true, false);
        Assert.Equal(new[] { true, false }, PlayerPrefsExtend.GetBoolArray("b"));
        Assert.Equal(new[] { true, true }, PlayerPrefsExtend.GetBoolArray("none", true, 2));
        PlayerPrefsExtend.SetFloatArray("f", 1.5f, -0.25f);
        Assert.Equal(new[] { 1.5f, -0.25f }, PlayerPrefsExtend.GetFloatArray("f"));
        Assert.Equal(new[] { 2f }, PlayerPrefsExtend.GetFloatArray("none", 2f, 1));
        PlayerPrefsExtend.SetVector3("v", new Vector3(1.5f, -2, 3));
        Assert.Equal(new Vector3(1.5f, -2, 3), PlayerPrefsExtend.GetVector3("v"));
        Assert.Equal(Vector3.zero, PlayerPrefsExtend.GetVector3("none"));

        PlayerPrefsExtend.SetStringArray("s", ',', "a", "b c");
        Assert.Equal("a,b c", PlayerPrefs.GetString("s"));
        Assert.Equal(new[] { "a", "b c" }, PlayerPrefsExtend.GetStringArray("s", ','));
        PlayerPrefsExtend.SetStringArray("n", "x", "y");
        Assert.Equal(new[] { "x", "y" }, PlayerPrefsExtend.GetStringArray("n", "z", 4));
        Assert.Equal(new[] { "false", "false" }, PlayerPrefsExtend.GetStringArray("none", "false", 2));
        Assert.Equal(1, GlobalValue.UITpyeAppear);
        Assert.True(PlayerPrefs.HasKey("uiTpyeAppear"));
    }

    [Fact]
    public void LotteryTimesStartYesterdayThenReadBackWhatWasSaved()
    {
        GlobalValue.ReadLastChoujiangTime();
        Assert.InRange(DateTime.Now.AddDays(-1) - GlobalValue.LastChoujiangTime, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        Assert.Equal(GlobalValue.LastChoujiangTime.ToString(), PlayerPrefs.GetString("LastChoujiangTime"));

        DateTime saved = new DateTime(2020, 5, 6, 7, 8, 9);
        PlayerPrefs.SetString("LastChoujiangTime", saved.ToString());
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", saved.AddDays(1).ToString());
        GlobalValue.ReadLastChoujiangTime();
        GlobalValue.ReadLastAutoOpenChoujiangTime();
        Assert.Equal(saved, GlobalValue.LastChoujiangTime);
        Assert.Equal(saved.AddDays(1), GlobalValue.LastAutoOpenChoujiangTime);
        PlayerPrefs.SetString("LastChoujiangTime", "not a date");
        GlobalValue.ReadLastChoujiangTime();
        Assert.Equal(saved, GlobalValue.LastChoujiangTime);
    }

    /// <summary>Entity's static constructor again, as a restart runs it (TypeInitializer.Invoke runs it only once on .NET).</summary>
    static void LoadEntity()
    {
        DynamicMethod rerun = new DynamicMethod("LoadEntity", null, Type.EmptyTypes, typeof(Entity).Module, true);
        ILGenerator il = rerun.GetILGenerator();
        il.Emit(OpCodes.Call, typeof(Entity).TypeInitializer);
        il.Emit(OpCodes.Ret);
        rerun.Invoke(null, null);
    }

    [Fact]
    public void EntityLoadsSavedVolumeAndAchievementAndDefaultsTheOtherVolume()
    {
        try
        {
            PlayerPrefs.SetFloat("IsBGMSave", 0.4f);
            PlayerPrefs.SetInt("achievement_maze", 1);
            LoadEntity();
            StartPlaying();
            Assert.Equal(0.4f, EffectSound.instance.BGM.volume);
            Assert.Equal(1f, Entity.IsSoundSave);
            Global.instance.Achievement_Maze();
            Assert.Empty(Social.reported);
        }
        finally { PlayerPrefs.DeleteAll(); LoadEntity(); }
    }

    [Fact]
    public void EntityLoadsEverySwitchAndAchievementFromItsOwnKey()
    {
        FieldInfo[] loaded = typeof(Entity).GetFields().Where(f => f.FieldType == typeof(int)
            && (f.Name.StartsWith("Is") || f.Name.StartsWith("achievement_"))).ToArray();
        Assert.Equal(29, loaded.Length);
        try
        {
            for (int i = 0; i < loaded.Length; i++) PlayerPrefs.SetInt(loaded[i].Name, i + 1);
            LoadEntity();
            for (int i = 0; i < loaded.Length; i++) Assert.Equal(i + 1, loaded[i].GetValue(null));
            Assert.Equal(1f, Entity.IsBGMSave);
        }
        finally { PlayerPrefs.DeleteAll(); LoadEntity(); }
    }

    [Fact]
    public void BackgroundScrollsLeftAtItsSpeedAndWrapsByThreeWidths()
    {
        StartPlaying();
        RectTransform background = (RectTransform)At("Canvas/Background").transform;
        At("Canvas/Background").GetComponent<RepeatingBackground>().BgSpeed = 100;
        float x = background.anchoredPosition3D.x;
        Engine.Run(1);
        Assert.Equal(x - 100, background.anchoredPosition3D.x, 2);
        background.anchoredPosition3D = new Vector3(-717, 0, 0);
        Engine.Step();
        Assert.Equal(-719, background.anchoredPosition3D.x, 2);
        Engine.Step();
        Assert.Equal(-721 + 3 * 720, background.anchoredPosition3D.x, 2);
    }

    [Fact]
    public void StarEffectBurstsBigStarAndScattersFadingSmallStars()
    {
        StartPlaying();
        GameObject burst = UnityEngine.Object.Instantiate(At("Prefabs/GamePlay/PopEnd/Inbox/StarEffect"));
        PopStarEffect effect = burst.GetComponent<PopStarEffect>();
        Engine.Run(1.1f);
        Assert.Equal(Vector3.one, effect.BigStar.localScale);
        for (int i = 0; i < 4; i++)
            foreach (var (star, target) in new[] { (effect.EffStar1[i], effect.EffStar1Position[i]), (effect.EffStar2[i], effect.EffStar2Position[i]) })
            {
                Assert.Same(burst.transform, star.parent);
                Assert.Equal(target, star.localPosition);
                Assert.Equal(Vector3.zero, star.localScale);
                Assert.Equal(360f, star.localEulerAngles.z, 2);
                Assert.Equal(0f, star.GetComponent<Image>().color.a);
            }
        Assert.Empty(Engine.errors);
    }
}
