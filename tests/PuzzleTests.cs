// Jobs 4, 5, 6 and 8 of design.md, played through the player's commands as a user plays: theme ->
// halls -> puzzles -> puzzle and back; playing a puzzle; hints; hall and theme clear.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : World
{
    const string Room = "Canvas/GameRoom/", Hall = Room + "ArtMuseum0(Clone)", List = Room + "GameList(Clone)",
        Play = Room + "GamePlay(Clone)", Box = Play + "/PuzzleBox/SlideBox";

    public PuzzleTests()
    {
        UnityEngine.Random.InitState(7);
    }

    /// <summary>Saved progress of theme 0 (keys, halls cleared, stars per puzzle), then the start.</summary>
    static void Progress(int keys, int halls, params int[] stars)
    {
        PlayerPrefs.SetInt("Game_Key_Total", keys);
        PlayerPrefsExtend.SetIntArray("Game_Current_Hall", halls, 0, 0, 0, 0, 0, 0, 0);
        PlayerPrefsExtend.SetIntArray("Game_Puzzle_Get_Star0", stars.Concat(new int[12 - stars.Length]).ToArray());
        StartPlaying();
    }

    static void OpenPuzzle(int hall, int puzzle, string settle)
    {
        Do("tap " + Room + "Main/Map0/BtnStartBox/BtnStart", "wait 1", "tap " + Hall + "/HallBoxes/Hall" + hall, "wait 1",
            "tap " + List + "/ListBox/Puzzle" + puzzle, "wait " + settle);
    }

    static List<Block> Pieces() { return At(Box).transform.Cast<Transform>().Select(t => t.GetComponent<Block>()).ToList(); }
    static int Side() { return (int)Math.Round(Math.Sqrt(Pieces().Count)); }
    static Transform Label(Block b) { return b.transform.GetChild(0); }
    static int Home(Block b) { return int.Parse(Label(b).GetComponent<Text>().text) - 1; }
    static int Cell(Block b) { return b.coord.y * Side() + b.coord.x; }
    static Block Gap() { return Pieces().Single(b => b.GetComponent<Shadow>() != null); }

    /// <summary>The cells to tap, fewest first: a breadth-first search over the pieces' places.</summary>
    static List<int> Path()
    {
        int w = Side();
        char[] start = new char[w * w];
        foreach (Block b in Pieces()) start[Cell(b)] = (char)('a' + Home(b));
        string goal = new string(Enumerable.Range(0, w * w).Select(i => (char)('a' + i)).ToArray());
        char gap = (char)('a' + Home(Gap()));
        var from = new Dictionary<string, (string, int)> { [new string(start)] = (null, -1) };
        var queue = new Queue<string>(new[] { new string(start) });
        while (!from.ContainsKey(goal))
        {
            string s = queue.Dequeue();
            int e = s.IndexOf(gap);
            foreach (int n in new[] { e - w, e + w, e % w > 0 ? e - 1 : -1, e % w < w - 1 ? e + 1 : -1 })
            {
                if (n < 0 || n >= s.Length) continue;
                char[] next = s.ToCharArray();
                next[e] = next[n];
                next[n] = gap;
                if (from.TryAdd(new string(next), (s, n))) queue.Enqueue(new string(next));
            }
        }
        var path = new List<int>();
        for (string s = goal; from[s].Item1 != null; s = from[s].Item1) path.Insert(0, from[s].Item2);
        return path;
    }

    static void Tap(int cell)
    {
        int k = Pieces().FindIndex(b => Cell(b) == cell);
        Do("tap " + Box + "/slide(Clone)#" + (k + 1), "wait 0.26");
    }

    /// <summary>Solves the puzzle in the given number of moves (fewest when 0): first a piece moved
    /// beside the gap and back as often as needed, then the shortest path; then the end pop-up.</summary>
    static void Solve(int moves = 0)
    {
        List<int> path = Path();
        int extra = moves == 0 ? 0 : moves - path.Count;
        Assert.True(extra >= 0 && extra % 2 == 0, "no play of " + moves + " moves from here");
        for (; extra > 0; extra -= 2)
        {
            int e = Cell(Gap());
            Tap(e % Side() > 0 ? e - 1 : e + 1);
            Tap(e);
        }
        path.ForEach(Tap);
        Do("wait 4");
    }

    static int Keys() { return PlayerPrefs.GetInt("Game_Key_Total"); }
    static int[] Saved() { return PlayerPrefsExtend.GetIntArray("Game_Puzzle_Get_Star0", 0, 12); }
    static int EndStars() { return Enumerable.Range(0, 3).Count(i => At(Play + "/PopEnd/Inbox/Star" + i).activeSelf); }
    static int RowStars(int puzzle) { return Enumerable.Range(1, 3).Count(s => At(List + "/ListBox/Puzzle" + puzzle + "/Star" + s).activeSelf); }
    static string Counter() { return At(Play + "/MoveCounter").GetComponent<Text>().text; }
    static bool Active(string path) { return At(path).activeSelf; }

    [Fact]
    public void ThemeOpensOpenHallsTheirPuzzlesAndAPuzzleAndBackLeadsHomeFromEach()
    {
        Progress(0, 1, 0, 0, 0, 0, 0, 2);
        Do("tap " + Room + "Main/Map0/BtnStartBox/BtnStart", "wait 1");
        Assert.False(Active(Room + "Main"));
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(h => Active(Hall + "/HallBoxes/Hall" + h + "/Lock")));
        Do("tap " + Hall + "/HallBoxes/Hall2", "wait 1");
        Assert.Null(Engine.FindPath(List));
        Assert.True(Active(Hall));

        Do("tap " + Hall + "/HallBoxes/Hall1", "wait 1");
        Assert.False(Active(Hall));
        Assert.Equal(new[] { "Puzzle4", "Puzzle5", "Puzzle6", "Puzzle7" }, At(List + "/ListBox").transform.Cast<Transform>().Select(t => t.name));
        Assert.Equal(new[] { 0, 2, 0, 0 }, Enumerable.Range(4, 4).Select(RowStars));

        Do("tap " + List + "/ListBox/Puzzle5", "wait 5.2");
        Assert.False(Active(List));
        Assert.Equal("[ 新手学堂 6 ]", At(Play + "/PaintingTitle").GetComponent<Text>().text);
        Assert.Equal(9, Pieces().Count);

        Do("call " + Play + " OnClickBack", "wait 0.6");
        Assert.True(Active(Play + "/PopGameEnd"));
        Do("call " + Play + " OnClick_Back_Yes", "wait 1");
        Assert.Null(Engine.FindPath(Play));
        Assert.True(Active(List));
        Do("call " + List + " OnClick_Back", "wait 1");
        Assert.Null(Engine.FindPath(List));
        Assert.True(Active(Hall));
        Do("call " + Hall + " OnClick_Back", "wait 1");
        Assert.Null(Engine.FindPath(Hall));
        Assert.True(Active(Room + "Main"));
        Assert.False(At(Room + "Main").GetComponent<Main>().Game_Room_Flag[0]);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void MainFromAPuzzleClosesEveryScreenAndTheThemeOpensAgain()
    {
        Progress(0, 0);
        OpenPuzzle(0, 1, "3.5");
        Do("call " + Play + " OnClick_Main", "wait 1");
        Assert.Equal(new[] { "Main" }, At("Canvas/GameRoom").transform.Cast<Transform>().Select(t => t.name));
        Assert.True(Active(Room + "Main"));
        Do("tap " + Room + "Main/Map0/BtnStartBox/BtnStart", "wait 1");
        Assert.True(Active(Hall));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SolvingAShuffledPuzzleCountsMovesSavesStarsShowsTheEndAndGoesToTheNext()
    {
        Progress(0, 0, 3);
        OpenPuzzle(0, 1, "3.5");
        Assert.False(Active(Play + "/PopTutorial"));
        Assert.Contains(Pieces(), b => !b.IsAtStartingCoord());

        Block gap = Gap();
        Vector2Int before = gap.coord;
        Tap((1 - before.y) * 2 + 1 - before.x); // the piece across the diagonal
        Assert.Equal(before, gap.coord);
        Assert.Equal("", Counter());

        Tap(Path()[0]);
        Assert.Equal("步数 : 1", Counter());
        Solve();
        Assert.Equal("步数 : 3", Counter()); // 9 shuffle moves round the 2x2 ring are 3 back
        Assert.True(Active(Play + "/PopEnd"));
        Assert.Equal(3, EndStars());
        Assert.Equal(3, Saved()[1]);
        Assert.Equal(3, RowStars(1));

        Do("call " + Play + " MoveNextGame", "wait 1");
        Assert.Equal("[ 新手学堂 3 ]", At(Play + "/PaintingTitle").GetComponent<Text>().text);
        Assert.Single(At("Canvas/GameRoom").transform.Cast<Transform>(), t => t.name == "GamePlay(Clone)");
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void StarsGoByMovesBeyondTheShuffleAndOnlyABetterResultIsSaved()
    {
        Progress(0, 0);
        OpenPuzzle(0, 1, "3.5");
        // Shuffle 9, range 10: up to 19 moves give 3 stars, up to 29 two, more one; each replay is a restart.
        foreach (var (moves, shown, kept) in new[] { (21, 2, 2), (19, 3, 3), (29, 2, 3), (31, 1, 3) })
        {
            Solve(moves);
            Assert.Equal("步数 : " + moves, Counter());
            Assert.Equal((shown, kept, kept), (EndStars(), Saved()[1], RowStars(1)));
            if (moves != 31) Do("call " + Play + " OnClick_Restart", "wait 3.8");
        }
        // The next game is the hall's first puzzle without stars, here the one before.
        Do("call " + Play + " MoveNextGame", "wait 1");
        Assert.Equal("[ 新手学堂 1 ]", At(Play + "/PaintingTitle").GetComponent<Text>().text);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void FirstPuzzleSlicesItsOwnPixelsTopLeftFirstUnderTheTutorial()
    {
        Progress(0, 0);
        Texture2D image = new Texture2D(6, 4);
        for (int x = 0; x < 6; x++)
            for (int y = 0; y < 4; y++) image.SetPixel(x, y, new Color(x / 8f, y / 8f, 0));
        OpenPuzzle(0, 0, "0.4");
        At(Play).GetComponent<Playing>().image = image; // before StartAction cuts it
        Do("wait 0.5");
        Assert.True(Active(Play + "/PopTutorial"));
        foreach (Block b in Pieces())
        {
            Texture2D slice = b.GetComponent<Image>().sprite.texture;
            Assert.Equal((3, 2), (slice.width, slice.height));
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 2; j++)
                    Assert.Equal(image.GetPixel(b.coord.x * 3 + i, 2 - b.coord.y * 2 + j), slice.GetPixel(i, j));
        }
    }

    [Fact]
    public void PictureHintCostsOneKeyAndNumbersTwo()
    {
        Progress(3, 0);
        OpenPuzzle(0, 1, "3.5");
        Do("call " + Play + " OpenHintPictureAsking", "wait 0.5");
        Assert.True(Active(Play + "/PopHintPictureAsking"));
        Do("call " + Play + " HintPictureAsking_Yes", "wait 1");
        Assert.False(Active(Play + "/PopHintPictureAsking"));
        Assert.True(Active(Play + "/PopHintPicture"));
        Assert.Equal(2, Keys());

        Do("call " + Play + " OpenHintNumberAsking", "wait 0.5", "call " + Play + " HintNumberAsking_Yes", "wait 1.5");
        Assert.Equal(0, Keys());
        Assert.Equal("0", At(Play + "/KeyTotal").GetComponent<Text>().text);
        Assert.All(Pieces(), b => Assert.Equal(1f, Label(b).localScale.x, 3));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TooFewKeysGiveAToastAndNoHint()
    {
        Progress(1, 0);
        OpenPuzzle(0, 1, "3.5");
        string said = Output(() => Do("call " + Play + " OpenHintNumberAsking", "wait 0.5", "call " + Play + " HintNumberAsking_Yes", "wait 1.5"));
        Assert.Contains("toast: 钥匙不足", said);
        Assert.False(Active(Play + "/PopHintNumberAsking"));
        Assert.All(Pieces(), b => Assert.Equal(0f, Label(b).localScale.x));
        Assert.Equal(1, Keys());

        // The one key buys the picture here; a new game of the puzzle then has none for it.
        Do("call " + Play + " OpenHintPictureAsking", "wait 0.5", "call " + Play + " HintPictureAsking_Yes", "wait 1");
        Assert.Equal(0, Keys());
        Do("call " + Play + " OnClickBack", "wait 0.6", "call " + Play + " OnClick_Back_Yes", "wait 1",
            "tap " + List + "/ListBox/Puzzle1", "wait 3.5");
        said = Output(() => Do("call " + Play + " OpenHintPictureAsking", "wait 0.5", "call " + Play + " HintPictureAsking_Yes", "wait 1"));
        Assert.Contains("toast: 钥匙不足", said);
        Assert.False(Active(Play + "/PopHintPicture"));
        Assert.Equal(0, Keys());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void WithVideosOnTheAdGivesBothHintsWithoutKeys()
    {
        string setting = Environment.GetEnvironmentVariable("VIDEO_BUTTON");
        Environment.SetEnvironmentVariable("VIDEO_BUTTON", "1");
        try
        {
            PlayerPrefs.SetInt("videoAppear", 1);
            Progress(0, 0);
            OpenPuzzle(0, 1, "3.5");
            Assert.True(Active(Play + "/v1"));
            string said = Output(() => Do("call " + Play + " OpenHintPictureAsking", "wait 1", "call " + Play + " OpenHintNumberAsking", "wait 1.5"));
            Assert.Contains("show_Inter_Video_Ad(2)", said);
            Assert.Contains("show_Inter_Video_Ad(3)", said);
            Assert.True(Active(Play + "/PopHintPicture"));
            Assert.All(Pieces(), b => Assert.Equal(1f, Label(b).localScale.x, 3));
            Assert.Equal(0, Keys());
            Assert.Empty(Engine.errors);
        }
        finally
        {
            Environment.SetEnvironmentVariable("VIDEO_BUTTON", setting);
        }
    }

    [Fact]
    public void ClearingHallAOpensHallBAndItsPopUpGivesHallAsKeys()
    {
        Progress(0, 0, 0, 3, 3, 3);
        OpenPuzzle(0, 0, "3.5");
        Solve();
        Assert.Equal(1, PlayerPrefsExtend.GetIntArray("Game_Current_Hall", 0, 8)[0]);
        Do("call " + Play + " OnClick_GO_Hall", "wait 1");
        Assert.True(Active("Canvas/PopHallClear"));
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(h => Active(Hall + "/HallBoxes/Hall" + h + "/Lock")));
        Assert.Equal(0, Keys());

        Do("wait 6");
        Assert.False(Active("Canvas/PopHallClear"));
        int reward = GameInformation.instance.Game_Hall_Key_Position[0][0];
        Assert.Equal(reward, Keys());
        Assert.Equal(reward.ToString(), At(Hall + "/KeyTotal").GetComponent<Text>().text);
        Do("tap " + Hall + "/HallBoxes/Hall1", "wait 1");
        Assert.NotNull(Engine.FindPath(List + "/ListBox/Puzzle4"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ReplayingAStarredPuzzleOfAClearedHallClearsNothingAgain()
    {
        Progress(0, 1, 3, 3, 3, 3);
        OpenPuzzle(0, 0, "3.5");
        Solve();
        Do("call " + Play + " MoveNextGame", "wait 1");
        Assert.False(Active("Canvas/PopHallClear"));
        Assert.Equal(1, GameInformation.instance.Game_Current_Hall[0]);
        Assert.True(At(Hall + "/HallBoxes/Hall2/Lock").activeSelf);
        // With every puzzle of the hall starred, the next game is the following puzzle.
        Assert.Equal("[ 新手学堂 2 ]", At(Play + "/PaintingTitle").GetComponent<Text>().text);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ClearingTheLastHallClearsTheThemeWithItsKeysAndGraduation()
    {
        Entity.achievement_graduation = 0;
        Progress(0, 2, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3);
        OpenPuzzle(2, 11, "5.2");
        Solve();
        Do("call " + Play + " MoveNextGame", "wait 1");
        Assert.True(Active("Canvas/PopThemeClear"));
        Assert.False(Active("Canvas/PopHallClear"));
        Assert.DoesNotContain("achievement_graduation", Social.reported);

        Do("wait 6");
        Assert.False(Active("Canvas/PopThemeClear"));
        Assert.Equal(3, PlayerPrefsExtend.GetIntArray("Game_Current_Hall", 0, 8)[0]);
        Assert.Equal(GameInformation.instance.Game_Hall_Key_Position[0][2], Keys());
        Assert.Equal(1, Entity.achievement_graduation);
        Assert.Contains("achievement_graduation", Social.reported);
        Assert.Empty(Engine.errors);
    }
}
