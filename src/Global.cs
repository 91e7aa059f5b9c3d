using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Global : MonoBehaviour
{
    public static Global instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Game_Star_Total is the stars on hand: the stars won (the sum of the best stars) since the
    /// last call are added to it, and PopGetKey spends from it. Both the sum already counted and
    /// the total are saved, so a spend survives a restart.
    /// </summary>
    public void Total_Stars()
    {
        int won = 0;
        foreach (var theme in GameInformation.instance.Game_Puzzle_Get_Star)
        {
            foreach (int stars in theme) won += stars;
        }
        GameInformation.instance.Game_Star_Total += won - PlayerPrefs.GetInt("Game_Star_Counted", 0);
        PlayerPrefs.SetInt("Game_Star_Counted", won);
        PlayerPrefs.SetInt("Game_Star_Total", GameInformation.instance.Game_Star_Total);
    }

    public void OnClick_OpenPopSetting()
    {
        Entity.IsSettingPop = true;
        OpenPop("PopSetting");
    }

    public void OnClick_ClosePopSetting()
    {
        Entity.IsSettingPop = false;
        ClosePop("PopSetting");
    }

    public void OnClick_OpenPopGetKey()
    {
        Entity.IsMoreGetKeyPop = true;
        OpenPop("PopGetKey");
    }

    public void OnClick_ClosePopGetKey()
    {
        Entity.IsMoreGetKeyPop = false;
        ClosePop("PopGetKey");
    }

    public void OnClick_OpenPopAppEnd()
    {
        Entity.IsQuitPop = true;
        OpenPop("PopAppEnd");
    }

    public void OnClick_ClosePopAppEnd()
    {
        Entity.IsQuitPop = false;
        ClosePop("PopAppEnd");
    }

    // As Playing's pause pop-up: the "BG" Image darkens and the "Inbox" grows; closing reverses
    // both and then deactivates the pop-up.
    void OpenPop(string name)
    {
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(1);

        Transform pop = GameObject.Find("Canvas").transform.Find(name);
        pop.gameObject.SetActive(true);
        pop.Find("BG").GetComponent<Image>().DOColor(new Color(0, 0, 0, 0.7f), 0.3f);
        pop.Find("Inbox").DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
    }

    void ClosePop(string name)
    {
        EffectSound.instance.SystemSound(0);
        EffectSound.instance.SystemSound(2);

        Transform pop = GameObject.Find("Canvas").transform.Find(name);
        pop.Find("BG").GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 0.5f).SetDelay(0.2f).OnComplete(() => pop.gameObject.SetActive(false));
        pop.Find("Inbox").DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack);
    }

    // Hall 0 is "A", hall 1 "B", and so on.
    public string HallName(int hall)
    {
        return ((char)('A' + hall)).ToString();
    }

    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    public void Achievement_Stars(int total)
    {
        Unlock(ref Entity.achievement_10_stars, nameof(Entity.achievement_10_stars), total >= 10);
        Unlock(ref Entity.achievement_20_stars, nameof(Entity.achievement_20_stars), total >= 20);
        Unlock(ref Entity.achievement_30_stars, nameof(Entity.achievement_30_stars), total >= 30);
        Unlock(ref Entity.achievement_50_stars, nameof(Entity.achievement_50_stars), total >= 50);
        Unlock(ref Entity.achievement_80_stars, nameof(Entity.achievement_80_stars), total >= 80);
        Unlock(ref Entity.achievement_100_stars, nameof(Entity.achievement_100_stars), total >= 100);
        Unlock(ref Entity.achievement_200_stars, nameof(Entity.achievement_200_stars), total >= 200);
        Unlock(ref Entity.achievement_400_stars, nameof(Entity.achievement_400_stars), total >= 400);
        Unlock(ref Entity.achievement_700_stars, nameof(Entity.achievement_700_stars), total >= 700);
    }

    public void Achievement_Move(int total)
    {
        Unlock(ref Entity.achievement_move_baby, nameof(Entity.achievement_move_baby), total >= 100);
        Unlock(ref Entity.achievement_move_kid, nameof(Entity.achievement_move_kid), total >= 500);
        Unlock(ref Entity.achievement_move_junior, nameof(Entity.achievement_move_junior), total >= 2000);
        Unlock(ref Entity.achievement_move_senior, nameof(Entity.achievement_move_senior), total >= 5000);
        Unlock(ref Entity.achievement_move_master, nameof(Entity.achievement_move_master), total >= 10000);
    }

    public void Achievement_Keys(int total)
    {
        Unlock(ref Entity.achievement_keys, nameof(Entity.achievement_keys), total >= 10);
        Unlock(ref Entity.achievement_collector, nameof(Entity.achievement_collector), total >= 50);
        Unlock(ref Entity.achievement_master_key, nameof(Entity.achievement_master_key), total >= 100);
    }

    public void Achievement_Maze()
    {
        Unlock(ref Entity.achievement_maze, nameof(Entity.achievement_maze));
    }

    public void Achievement_Theme_Clear(int theme)
    {
        switch (theme)
        {
            case 0: Unlock(ref Entity.achievement_graduation, nameof(Entity.achievement_graduation)); break;
            case 1: Unlock(ref Entity.achievement_art_lover, nameof(Entity.achievement_art_lover)); break;
            case 2: Unlock(ref Entity.achievement_cat_friends, nameof(Entity.achievement_cat_friends)); break;
            case 3: Unlock(ref Entity.achievement_dog_friends, nameof(Entity.achievement_dog_friends)); break;
            case 4: Unlock(ref Entity.achievement_flower_lover, nameof(Entity.achievement_flower_lover)); break;
            case 5: Unlock(ref Entity.achievement_food_lover, nameof(Entity.achievement_food_lover)); break;
            case 6: Unlock(ref Entity.achievement_ploy_expert, nameof(Entity.achievement_ploy_expert)); break;
            case 7: Unlock(ref Entity.achievement_rabbit_friends, nameof(Entity.achievement_rabbit_friends)); break;
        }
    }

    // Once only: marks the achievement in Entity and under the field's own saved key, and reports it.
    void Unlock(ref int achieved, string id, bool reached = true)
    {
        if (!reached || achieved == 1) return;
        achieved = 1;
        PlayerPrefs.SetInt(id, 1);
        Social.ReportProgress(id, 100, success => { });
    }
}
