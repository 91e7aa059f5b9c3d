using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data, built here in code, and the player's saved progress. The lists are indexed by
/// theme, then by hall or by puzzle; a theme's puzzles are numbered through all of its halls.
/// </summary>
public class GameInformation : MonoBehaviour
{
    public static GameInformation instance;

    [Header("Theme")]
    public List<string> Game_Theme_Name = new List<string> { "新手学堂", "名画", "猫咪", "狗狗", "花卉", "美食", "多边形", "兔子" };
    public List<int> Game_Theme_Price = new List<int>();
    public List<string> Game_Theme_Locked = new List<string>();
    public List<string> Game_Theme_Background = new List<string>();
    public int Game_Memory_Theme;

    [Header("Hall")]
    public List<List<int>> Game_Hall_Infor = new List<List<int>>();
    public List<int> Game_Current_Hall = new List<int>();
    public List<List<int>> Game_Hall_Key_Position = new List<List<int>>();

    [Header("Puzzle")]
    public List<List<int>> Game_Puzzle_Get_Star = new List<List<int>>();
    public List<List<string>> Game_All_Puzzle_Image = new List<List<string>>();
    public List<int[,]> Game_Puzzle_X_Y_Total = new List<int[,]>();
    public List<List<int>> Game_Puzzle_Shuffle_Counter = new List<List<int>>();
    public List<List<string>> Game_Puzzle_Title = new List<List<string>>();

    [Header("Reward")]
    // Moves allowed beyond the shuffle for 3 stars, per ThemeLevel; twice as many give 2 stars.
    public List<int> Game_Star_Range = new List<int> { 10, 20, 30 };
    // PopGetKey's rows: Star_Condition[i] stars buy Prize_Condition[i] keys.
    public List<int> Star_Condition = new List<int> { 15, 30, 50, 100, 200 };
    public List<int> Prize_Condition = new List<int> { 1, 2, 4, 9, 20 };
    public List<string> Prize_Get_Flag = new List<string>();
    public int Ad_Keys = 5;

    [Header("Total")]
    public int Game_Key_Total;
    public int Game_Key_Total_No_Change;
    public int Game_Star_Total;
    public int Game_Move_Total;

    void Awake()
    {
        instance = this;

        for (int theme = 0; theme < Game_Theme_Name.Count; theme++)
        {
            // Theme 0, the tutorial, has 3 halls of 4 small puzzles; the others 4 halls of 8, whose
            // size grows with Playing's ThemeLevel (themes 0-2, 3-5, 6-7) and in the last two halls.
            int level = theme < 3 ? 0 : theme < 6 ? 1 : 2;
            int halls = theme == 0 ? 3 : 4;
            int perHall = theme == 0 ? 4 : 8;
            int puzzles = halls * perHall;

            Game_Theme_Price.Add(theme * 5);
            Game_Theme_Background.Add("Background/Theme" + theme);

            Game_Hall_Infor.Add(new List<int>());
            Game_Hall_Key_Position.Add(new List<int>());
            for (int hall = 0; hall < halls; hall++)
            {
                Game_Hall_Infor[theme].Add(perHall);
                // The last hall also clears the theme, so it gives 2 keys more.
                Game_Hall_Key_Position[theme].Add(2 * (hall + 1) + (hall == halls - 1 ? 2 : 0));
            }

            int[,] size = new int[puzzles, 2];
            Game_All_Puzzle_Image.Add(new List<string>());
            Game_Puzzle_Shuffle_Counter.Add(new List<int>());
            Game_Puzzle_Title.Add(new List<string>());
            for (int puzzle = 0; puzzle < puzzles; puzzle++)
            {
                int hall = puzzle / perHall;
                int n = theme == 0 ? (hall == 0 ? 2 : 3) : 3 + level + (hall >= 2 ? 1 : 0);
                size[puzzle, 0] = n;
                size[puzzle, 1] = n;
                // Odd, so the shuffle never ends on the solved picture (each move shifts the gap to
                // the other colour of the board); 2x2 gets 9, fewer than the 12 that bring it back.
                Game_Puzzle_Shuffle_Counter[theme].Add(2 * n * n + 1);
                Game_All_Puzzle_Image[theme].Add("Puzzle/Theme" + theme + "/" + puzzle);
                Game_Puzzle_Title[theme].Add(Game_Theme_Name[theme] + " " + (puzzle + 1));
            }
            Game_Puzzle_X_Y_Total.Add(size);

            Game_Puzzle_Get_Star.Add(new List<int>(PlayerPrefsExtend.GetIntArray("Game_Puzzle_Get_Star" + theme, 0, puzzles)));
        }

        Game_Theme_Locked = new List<string>(PlayerPrefsExtend.GetStringArray("Game_Theme_Locked", "false", Game_Theme_Name.Count));
        Game_Theme_Locked[0] = "true";
        Game_Current_Hall = new List<int>(PlayerPrefsExtend.GetIntArray("Game_Current_Hall", 0, Game_Theme_Name.Count));
        for (int i = 0; i < Star_Condition.Count; i++)
        {
            Prize_Get_Flag.Add(PlayerPrefs.GetString("Prize_Get_Flag" + i, "false"));
        }

        Game_Memory_Theme = PlayerPrefs.GetInt("Game_Memory_Theme", 0);
        Game_Key_Total = PlayerPrefs.GetInt("Game_Key_Total", 0);
        Game_Key_Total_No_Change = PlayerPrefs.GetInt("Game_Key_Total_No_Change", 0);
        Game_Star_Total = PlayerPrefs.GetInt("Game_Star_Total", 0);
        Game_Move_Total = PlayerPrefs.GetInt("Game_Move_Total", 0);
    }

    public void Save_Key_Total(int total)
    {
        Game_Key_Total = total;
        PlayerPrefs.SetInt("Game_Key_Total", total);
    }

    public void Save_Key_Total_No_Change(int total)
    {
        Game_Key_Total_No_Change = total;
        PlayerPrefs.SetInt("Game_Key_Total_No_Change", total);
    }

    public void Save_Theme_Locked_Data(int theme, string value)
    {
        Game_Theme_Locked[theme] = value;
        PlayerPrefsExtend.SetStringArray("Game_Theme_Locked", Game_Theme_Locked.ToArray());
    }

    public void Save_Memory_Theme(int theme)
    {
        Game_Memory_Theme = theme;
        PlayerPrefs.SetInt("Game_Memory_Theme", theme);
    }

    public void Save_Get_Star_Data(int theme, int puzzle, int stars)
    {
        Game_Puzzle_Get_Star[theme][puzzle] = stars;
        PlayerPrefsExtend.SetIntArray("Game_Puzzle_Get_Star" + theme, Game_Puzzle_Get_Star[theme].ToArray());
    }

    public void Save_Current_Hall_Data(int theme, int value)
    {
        Game_Current_Hall[theme] = value;
        PlayerPrefsExtend.SetIntArray("Game_Current_Hall", Game_Current_Hall.ToArray());
    }

    // Adds the moves of one game to the total.
    public void Save_Move_Total(int moves)
    {
        Game_Move_Total += moves;
        PlayerPrefs.SetInt("Game_Move_Total", Game_Move_Total);
    }
}
