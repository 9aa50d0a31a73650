/*
 * Plays the game end to end under xUnit. Each test resets the engine with an empty temporary save
 * file, loads the play scene and drives it through Program.Run commands: swipes, taps, timed
 * waits, and "send" of a named method to a named object. Assertions read back the shared
 * GameDataManager instance, the save file, named scene objects and the lines gathered in
 * Engine.printed. Board overwrites the sixteen-cell hp array so a swipe starts from exact
 * positions. ProgressKept calls Start a second time on the same save path to check what survives a
 * restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the program afresh, with its own saved game, and plays the scenes as the start
/// builds them, through the start's own commands.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Read through the property on every use rather than kept in a field, so each access gets
    /// whatever GameDataManager.Instance returns at that moment.
    /// </summary>
    static GameDataManager Data => GameDataManager.Instance;

    public GameTests()
    {
        // GetTempFileName creates an empty file and deleting it at once keeps a unique path with
        // no file behind it, so the first Start finds no save.
        Engine.savePath = Path.GetTempFileName();
        File.Delete(Engine.savePath);
        // xUnit builds a new instance of the class for every fact, so each test gets its own save
        // path and its own start.
        Start();
    }

    public void Dispose() => File.Delete(Engine.savePath);

    /// <summary>A start of the program: nothing in memory, the play scene loaded.</summary>
    static void Start()
    {
        // The seed is fixed at 1 so draws from UnityEngine.Random repeat between runs, which lets
        // tests count spawned zombies and check exact cells.
        Engine.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("PlayScene");
        // The short wait lets the loaded scene finish starting up; RoundStart expects the fade-in
        // state, two hp-2 zombies and totalPlayCount=1 in the save by then.
        Program.Run("wait 0.1");
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so Find throws when the object is hidden, while
    /// Shown reports it as absent.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static string Text(string name) => Find<Text>(name).text;
    static string Sprite(string name) => Find<Image>(name).sprite.name;
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Pads the given values with zeros to sixteen cells in row order, four per row; Board(2, 2)
    /// puts hp 2 in cells 0 and 1 and 0 in the other fourteen. More than sixteen values throw, as
    /// the padding length goes negative.
    /// </summary>
    static void Board(params int[] zHp) => Data.zHp = zHp.Concat(new int[16 - zHp.Length]).ToArray();

    /// <summary>A merge of two hp-2 zombies: score 4, card 1.</summary>
    static void MergeOnce()
    {
        Board(2, 2);
        Program.Run("left");
    }

    static void ToResults()
    {
        Program.Run("send PlayUI GotoGameover");
        Program.Run("wait 1.2");
    }

    [Fact]
    public void RoundStart()
    {
        Assert.Equal(FadeEffectAni.In, Find<Animator>("Fade").GetInteger("aniState"));
        Assert.Equal("0", Text("myScore"));
        Assert.Equal("0 G", Text("myGold"));
        Assert.False(Shown("bestCard0"));
        Assert.Equal(new[] { 2, 2 }, Data.zHp.Where(hp => hp > 0));
        Assert.Equal(2, Enumerable.Range(0, 16).Count(i => Shown("cell" + i)));
        Assert.Contains("totalPlayCount=1", File.ReadAllLines(Engine.savePath));
        // Exactly these two lines in this order are expected, so any other sound or ad call during
        // start-up fails the test.
        Assert.Equal(new[] { "Sound: Sound/CardRest", "Ad: banner shown" }, Engine.printed);

        MergeOnce();
        Data.AddGold(30);
        ToResults();
        Engine.printed.Clear();
        Program.Run("send ResultUI OnClickReset");
        Program.Run("wait 1.2");
        // The 30 gold added here plus the 500 that one round pays (see Results) gives 530; the
        // banner must not be shown again on a restart from the results screen.
        Assert.Equal("530 G", Text("myGold"));
        Assert.Equal("Image/2048/z1/00", Sprite("bestCard0"));
        Assert.DoesNotContain("Ad: banner shown", Engine.printed);
    }

    [Fact]
    public void BoardPlay()
    {
        // Row 0 holds 2,2,4,0 and row 1 holds 0,0,8,0. A left swipe merges the 2s into a 4, so row
        // 0 reads 4,4,0,0. It moves the 8 to cell 4 and adds one hp-2 zombie somewhere after cell
        // 4, with score 4 from the single merge.
        Board(2, 2, 4, 0, 0, 0, 8);
        Program.Run("left");
        Assert.Equal(new[] { 4, 4, 0, 0, 8 }, Data.zHp.Take(5));
        Assert.Equal(1, Data.zHp.Skip(5).Count(hp => hp == 2));
        Assert.Equal("4", Text("myScore"));
        Assert.Equal("Image/2048/z1/00", Sprite("cell0"));
        Assert.True(Data.GetOpenCard(1));
        Assert.Equal(1, Data.GetBestCard());

        // A 4 beside a 2 cannot move left, and the test expects neither that swipe nor a tap to
        // add a zombie.
        Board(4, 2);
        Program.Run("left");
        Program.Run("tap");
        Assert.Equal(new[] { 4, 2 }, Data.zHp.Where(hp => hp > 0));
    }

    [Fact]
    public void MergeRules()
    {
        // A lone 64 at cell 5 should reach the wall in each direction: up to cell 1, down to 13,
        // left to 4, right to 7. Only that cell is checked, since a spawned zombie may appear
        // elsewhere.
        foreach ((string swipe, int cell) in new[] { ("up", 1), ("down", 13), ("left", 4), ("right", 7) })
        {
            Board(0, 0, 0, 0, 0, 64);
            Program.Run(swipe);
            Assert.Equal(64, Data.zHp[cell]);
        }

        // Each zombie merges once a move, the pair nearest the wall first.
        Board(2, 2, 2, 2, 2, 2, 2);
        Program.Run("left");
        // Four 2s in row 0 become 4,4 and not 8; three 2s in row 1 become 4,2.
        Assert.Equal(new[] { 4, 4, 0, 0, 4, 2 }, Data.zHp.Take(6));
        Board(0, 4, 2, 2);
        Program.Run("right");
        // 0,4,2,2 swiped right gives 0,0,4,4: the 4 made from the 2s does not merge again with the
        // old 4 in the same move.
        Assert.Equal(new[] { 0, 0, 4, 4 }, Data.zHp.Take(4));

        // No move left: the last free cell fills and no neighbours are equal.
        Board(2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 0, 4, 2, 4);
        Program.Run("left");
        Assert.Equal(1, Data.stateGameOver);
        // Once stateGameOver is 1 a further swipe changes nothing: the bottom row stays 4,2,4 plus
        // the 2 that filled cell 15.
        Program.Run("right");
        Assert.Equal(new[] { 4, 2, 4, 2 }, Data.zHp.Skip(12));
    }

    [Fact]
    public void BonusRound()
    {
        // The same full board as in MergeRules, so this left swipe ends normal play and opens the
        // bonus round.
        Board(2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 0, 4, 2, 4);
        Program.Run("left");
        Assert.Equal("BONUS TIME!", Text("bonusText"));
        Assert.True(Shown("tapText"));
        Assert.False(Shown("coolSlider"));

        Program.Run("wait 2.1");
        Assert.Equal(1f, Find<Slider>("coolSlider").value, 0.01f);
        // Once the slider is full a tap fires the arrows; the test expects four arrow sounds, and
        // half a second later each bottom-row zombie has lost 1 hp, 4,2,4,2 becoming 3,1,3,1.
        Program.Run("tap");
        Program.Run("wait 0.5");
        Assert.Equal(new[] { 3, 1, 3, 1 }, Data.zHp.Skip(12));
        Assert.Equal("4", Text("myScore"));
        Assert.Equal(4, Engine.printed.Count(l => l == "Sound: Sound/Arrow"));

        // A second hit takes the row to 2,0,2,0, and cell 13, now at 0, is no longer shown while
        // the slider has refilled only part way.
        Program.Run("wait 2");
        Assert.Equal(new[] { 2, 0, 2, 0 }, Data.zHp.Skip(12));
        Assert.False(Shown("cell13"));
        Assert.Equal(0.725f, Find<Slider>("coolSlider").value, 0.05f);

        // Gold is paid only after the game-over text: 0 at that point, 500 two seconds later, with
        // the best score saved to PlayerPrefs and the fade-out started before ResultUI appears.
        Program.Run("wait 8");
        Assert.Equal("GAME OVER", Text("gameoverText"));
        Assert.Equal(0, Data.GetGold());
        Program.Run("wait 2");
        Assert.Equal(500, Data.GetGold());
        Assert.Equal(PlayerPrefs.GetInt("bestScore"), Data.GetNowScore());
        Assert.False(Shown("cell0"));
        Assert.Equal(FadeEffectAni.Out, Find<Animator>("Fade").GetInteger("aniState"));
        Program.Run("wait 1");
        Assert.True(Shown("ResultUI"));
    }

    [Fact]
    public void ArrowsAimAndHit()
    {
        BonusBlockManegement bonus = Find<BonusBlockManegement>("subBG2");
        Board(0, 0, 0, 0, 0, 2, 0, 0, 0, 8);
        // With hp 2 at cell 5 and hp 8 at cell 9, argument 1 is expected to give cell 9 and
        // argument 3, which matches no zombie, -1.
        Assert.Equal(9, bonus.GetArrowTargetPostion(1));
        Assert.Equal(-1, bonus.GetArrowTargetPostion(3));

        Data.AddArcherAtk(0, 4);
        ArrowBlock arrow = new GameObject("arrow").AddComponent<ArrowBlock>();
        foreach (int cell in new[] { 9, 9, 7 })
        {
            // The same arrow object is activated again before each Move, and the wait gives each
            // shot time to land before the next one starts.
            arrow.gameObject.SetActive(true);
            arrow.Move(new Vector3(10, 0, 0), cell);
            Program.Run("wait 0.1");
        }
        Assert.Equal(0, Data.zHp[9]);
        Assert.Equal(0, Data.zHp[7]);
        Assert.Equal(8, Data.GetNowScore());
    }

    [Fact]
    public void GetCard()
    {
        MergeOnce();
        // After one merge the card popup shows card 1 and plays its sound, and best score 4 is
        // already in PlayerPrefs.
        Program.Run("send PlayUI GotoGetCard");
        Assert.Equal("Image/2048/z1/00", Sprite("GetCard(Clone)"));
        Assert.Contains("Sound: Sound/CardGet", Engine.printed);
        Assert.Equal(4, PlayerPrefs.GetInt("bestScore"));

        Program.Run("send PlayUI CloseGetCardAni");
        Assert.Equal("Image/2048/z1/00", Sprite("bestCard0"));
        Assert.Equal(1, Find<Animator>("bestCard0").GetInteger("aniState"));
        // After closing, the popup is gone within 0.6 s, the 500 gold arrives after a further 1.5
        // s and ResultUI after another 1.1 s.
        Program.Run("wait 0.6");
        Assert.False(Shown("GetCard(Clone)"));
        Program.Run("wait 1.5");
        Assert.Equal(500, Data.GetGold());
        Program.Run("wait 1.1");
        Assert.True(Shown("ResultUI"));
    }

    [Fact]
    public void ExitPopup()
    {
        // Escape twice and then cancel must leave no popup and Engine.quit false; only OK on a
        // popup reopened by escape sets it.
        Program.Run("esc");
        Program.Run("esc");
        Program.Run("send ExitPopup(Clone) OnClickCancel");
        Assert.False(Shown("ExitPopup(Clone)"));
        Assert.False(Engine.quit);
        Program.Run("esc");
        Assert.Equal("Quit the game?", Text("exitText"));
        Program.Run("send ExitPopup(Clone) OnClickOk");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Results()
    {
        MergeOnce();
        ToResults();
        Assert.Equal("4", Text("resultScore"));
        Assert.Equal("4", Text("resultBest"));
        Assert.Equal("500 G", Text("myGold"));
        Assert.True(Shown("openZombie1"));
        Assert.False(Shown("openZombie2"));
        Assert.True(Shown("buttonSoundOn"));
        Assert.Equal("1", Text("aktLevel3"));
        Assert.Equal("100", Text("atkPrice3"));
        Assert.DoesNotContain("Ad: interstitial shown", Engine.printed);

        // A second round with no merge: the interstitial ad is expected now, play count goes back
        // to 0 while the total reaches 2, the score reads 0 with best still 4, and SetBestScore
        // returns false.
        Program.Run("send ResultUI OnClickReset");
        Program.Run("wait 1.2");
        ToResults();
        Assert.Contains("Ad: interstitial shown", Engine.printed);
        Assert.Equal(0, Data.GetPlayCount());
        Assert.Equal(2, Data.GetTotalPlayCount());
        Assert.Equal("0", Text("resultScore"));
        Assert.Equal("4", Text("resultBest"));
        Assert.False(Data.SetBestScore());
    }

    [Fact]
    public void Upgrade()
    {
        ToResults();
        // Level 1 to 2 costs 100 of the 500 gold, leaving 400 with the next price at 200; two more
        // presses end at 200 G and level 3, so only one of them is expected to buy.
        Program.Run("send ResultUI OnClickAtkUp 2");
        Assert.Equal("400 G", Text("myGold"));
        Assert.Equal("2", Text("aktLevel2"));
        Assert.Equal("200", Text("atkPrice2"));
        Assert.Equal(1, Find<EffViewAni>("eff2").nowState);
        Assert.Contains("Sound: Sound/LevelUp", Engine.printed);

        Program.Run("send ResultUI OnClickAtkUp 2");
        Program.Run("send ResultUI OnClickAtkUp 2");
        Assert.Equal("200 G", Text("myGold"));
        Assert.Equal("3", Text("aktLevel2"));
    }

    [Fact]
    public void SoundOption()
    {
        ToResults();
        Engine.printed.Clear();
        // With sound off, the upgrade press adds no sound line; switching it back on adds only the
        // button sound.
        Program.Run("send ResultUI OnClickOption");
        Program.Run("send ResultUI OnClickAtkUp 0");
        Assert.False(Shown("buttonSoundOn"));
        Assert.True(Shown("buttonSoundOff"));
        Assert.DoesNotContain(Engine.printed, l => l.StartsWith("Sound:"));
        Program.Run("send ResultUI OnClickOption");
        Assert.True(Shown("buttonSoundOn"));
        Assert.Equal(new[] { "Sound: Sound/button" }, Engine.printed);
    }

    [Fact]
    public void Ranking()
    {
        MergeOnce();
        ToResults();
        Engine.printed.Clear();
        Program.Run("send ResultUI OnClickRanking");
        Assert.Equal(new[] { "Sound: Sound/button", "Social: score 4 reported to LEADERBOARD_ID", "Social: leaderboard shown" }, Engine.printed);
    }

    [Fact]
    public void Reset()
    {
        MergeOnce();
        ToResults();
        // ResultUI stays up until the wait; afterwards the board is back to two hp-2 zombies with
        // score 0.
        Program.Run("send ResultUI OnClickReset");
        Assert.True(Shown("ResultUI"));
        Program.Run("wait 1.2");
        Assert.Equal("0", Text("myScore"));
        Assert.Equal(new[] { 2, 2 }, Data.zHp.Where(hp => hp > 0));
        Assert.Equal(2, Data.GetTotalPlayCount());
    }

    [Fact]
    public void ProgressKept()
    {
        MergeOnce();
        ToResults();
        Program.Run("send ResultUI OnClickAtkUp 1");
        Program.Run("send ResultUI OnClickOption");
        // Start reuses the same savePath, so every value below is read back from what the first
        // run saved.
        Start();
        Assert.Equal(4, Data.GetBestScore());
        Assert.Equal(1, Data.GetBestCard());
        Assert.True(Data.GetOpenCard(1));
        Assert.Equal(400, Data.GetGold());
        Assert.Equal(2, Data.GetArcherAtk(1));
        Assert.True(Data.GetRemoveSound());
        Assert.Equal(2, Data.GetPlayCount());
        Assert.Equal(2, Data.GetTotalPlayCount());
    }

    [Fact]
    public void PopupAlert()
    {
        PopupAlert alert = new GameObject("alert").AddComponent<PopupAlert>();
        alert.alertPannel = new GameObject("panel");
        alert.textAlert = alert.alertPannel.AddComponent<Text>();
        alert.textButtonOk = new GameObject("ok").AddComponent<Text>();
        alert.alertPannel.SetActive(false);
        // global:: makes PopupAlert.AlertType name the type rather than this test method of the
        // same name.
        alert.ShowAlert(global::PopupAlert.AlertType.NetworkFail);
        Assert.True(alert.alertPannel.activeSelf);
        Assert.Equal("Please check your network connection.", alert.textAlert.text);
        Assert.Equal("OK", alert.textButtonOk.text);
        alert.ShowAlert("Saved.");
        Assert.Equal("Saved.", alert.textAlert.text);
        alert.HiddenAlert();
        Assert.False(alert.alertPannel.activeSelf);
    }

    [Fact]
    public void PopupSucess()
    {
        PopupSucess popup = new GameObject("popup").AddComponent<PopupSucess>();
        popup.sucessPannel = new GameObject("panel");
        popup.textMessage = popup.sucessPannel.AddComponent<Text>();
        popup.textButtonOk = new GameObject("ok").AddComponent<Text>();
        // global:: is needed for the same reason as in PopupAlert, as this method shares the
        // PopupSucess name.
        popup.ShowPopup(global::PopupSucess.PopupType.LoginSucess);
        Assert.Equal("Welcome!", popup.textMessage.text);
        Assert.Equal(global::PopupSucess.PopupType.LoginSucess, popup.nowPopup);
        popup.ShowPopup(global::PopupSucess.PopupType.StartSucess, "Go!");
        Assert.Equal("Go!", popup.textMessage.text);
        popup.HiddenPopup();
        Assert.False(popup.sucessPannel.activeSelf);
        Assert.Equal(global::PopupSucess.PopupType.NoneSucess, popup.nowPopup);
    }

    [Fact]
    public void Gradient()
    {
        Gradient gradient = new GameObject("text").AddComponent<Gradient>();
        VertexHelper helper = new VertexHelper();
        // Vertices at heights 5, 0 and 10 are expected to get red 127, 0 and 255, i.e. red scaled
        // from the lowest to the highest vertex: 5 of 10 gives 127.
        foreach (float y in new[] { 5f, 0f, 10f })
            helper.AddVert(new UIVertex { position = new Vector3(0, y, 0) });
        gradient.ModifyMesh(helper);
        List<UIVertex> vertices = new List<UIVertex>();
        helper.GetUIVertexStream(vertices);
        Assert.Equal(new byte[] { 127, 0, 255 }, vertices.Select(v => v.color.r));
    }

    [Fact]
    public void ButtonSubImage()
    {
        ButtonSubImageControl button = new GameObject("button").AddComponent<ButtonSubImageControl>();
        button.subImage = new GameObject("sub").AddComponent<Image>();
        button.newColor = new Color(1f, 0f, 0f);
        // Pressing is expected to tint the sub-image with newColor and releasing to set it back to
        // white.
        button.ButtonDown();
        Assert.Equal(button.newColor, button.subImage.color);
        button.ButtonUp();
        Assert.Equal(Color.white, button.subImage.color);
    }
}
