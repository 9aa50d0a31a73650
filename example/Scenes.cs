// The two scenes, built as the engine would load them from the editor's scene files, which are not
// written here: each object with the components and references that its scripts expect.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each builder is stored under its scene name, and LoadScene finds its builder only by that
    /// name, so Register must run before the first scene load ends a frame.
    /// </summary>
    public static void Register()
    {
        Engine.Scene("PlayScene", BuildPlayScene);
        Engine.Scene("ResultScene", BuildResultScene);
    }

    /// <summary>
    /// SetParent with null makes a root object, and every root not kept by DontDestroyOnLoad goes
    /// with all its children at the next scene load, so all built here lasts one scene.
    /// </summary>
    static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// AddComponent runs the script's Awake before this returns, so Awake sees none of the fields
    /// that the builders assign afterward.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Labels start inactive, so they neither run nor print until something activates them.
    /// </summary>
    static Text Label(string name, Transform parent, string text)
    {
        Text label = Add<Text>(name, parent, false);
        label.text = text;
        return label;
    }

    /// <summary>The fade, whose "out" clip ends in SetFadeOutEnd.</summary>
    static GameObject Fade(Transform canvas)
    {
        GameObject fade = Make("Fade", canvas);
        fade.AddComponent<Image>();
        // Setting FadeEffectAni.Out as the state starts a one-second wait, twenty frames at 0.05
        // s, after which SetFadeOutEnd goes to every script on the Fade object.
        fade.AddComponent<Animator>().OnState(FadeEffectAni.Out, 1f, "SetFadeOutEnd");
        fade.AddComponent<FadeEffectAni>();
        return fade;
    }

    static void BuildPlayScene()
    {
        Transform canvas = Make("Canvas", null).transform;
        GameObject fade = Fade(canvas);

        // PlaySceneControl.Start needs what PlayUiManager.Start sets, so it comes second.
        GameObject ui = Make("PlayUI", canvas);
        // Both scripts sit on one object, and scripts start in the order they were added, which is
        // what puts PlayUiManager's Start first.
        PlayUiManager uiManager = ui.AddComponent<PlayUiManager>();
        ui.AddComponent<PlaySceneControl>().fadeEffect = fade;
        uiManager.blockCanvas = canvas.gameObject;
        uiManager.myScore = Add<Text>("myScore", canvas);
        uiManager.myGold = Add<Text>("myGold", canvas);
        uiManager.bestCard = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            uiManager.bestCard[i] = Add<Image>("bestCard" + i, canvas).gameObject;
            uiManager.bestCard[i].AddComponent<Animator>();
            uiManager.bestCard[i].AddComponent<BestNumBlock>();
        }

        // The board: 16 cells, 4x4, row 3 nearest the archers.
        uiManager.subBG = Make("subBG", canvas);
        // The manager comes before any cell, and the 16 cells are subBG's only children, made in
        // index order, so GetChild(i) is the cell for zHp[i]; any earlier child would shift every
        // index.
        uiManager.subBG.AddComponent<NumberBlockManegement>();
        Transform[] cells = new Transform[16];
        for (int i = 0; i < 16; i++)
        {
            cells[i] = Add<Image>("cell" + i, uiManager.subBG.transform).transform;
            // Columns run right and rows downward: cell 6 is row 1, column 2, at (200, -100), and
            // cell 12, row 3, sits lowest at (0, -300).
            cells[i].position = new Vector3(100 * (i % 4), -100 * (i / 4), 0);
        }

        // The bonus round: archer spots, then launch spots, below the board.
        uiManager.subBG2 = Make("subBG2", canvas);
        BonusBlockManegement bonus = uiManager.subBG2.AddComponent<BonusBlockManegement>();
        uiManager.subBG2.AddComponent<BonusController>();
        for (int row = 0; row < 2; row++)
        {
            // subBG2 gets archerSpots, then launchSpots, each with spot0 to spot3 at x 0 to 300,
            // the board's column positions; the launch spots sit 50 above the archers.
            Transform spots = Make(row == 0 ? "archerSpots" : "launchSpots", uiManager.subBG2.transform).transform;
            for (int i = 0; i < 4; i++)
                Make("spot" + i, spots).transform.position = new Vector3(100 * i, row == 0 ? -500 : -450, 0);
        }
        bonus.blockCanvas = canvas.gameObject;
        // The very array of board cells, so targetBase[i] is the cell of zHp[i] and shares its x
        // with spot i % 4.
        bonus.targetBase = cells;

        // Prefabs, inactive so that they never run: the scripts activate each copy.
        uiManager.getCardPrefab = Add<Image>("GetCard", null, false).gameObject;
        // State 2 on a copy's Animator sends DestroyGetCardAni to that copy's scripts after 0.5 s,
        // ten frames; the copy carries this event because its Animator is cloned with it.
        uiManager.getCardPrefab.AddComponent<Animator>().OnState(2, 0.5f, "DestroyGetCardAni");
        uiManager.getCardPrefab.AddComponent<CardViewAni>();
        uiManager.getCardPrefab.AddComponent<GetCardAniControl>();

        uiManager.exitPrefab = Add<PopupExit>("ExitPopup", null, false).gameObject;
        Add<Text>("exitText", uiManager.exitPrefab.transform).text = "Quit the game?";

        // These fields point at the panel's own children; Instantiate maps such references into
        // the copy, so a copy's fields reach its own children, not these.
        BonusPlayManager panel = Add<BonusPlayManager>("BonusPanel", null, false);
        panel.bounsFade = Add<Image>("bonusFade", panel.transform, false);
        panel.bonusText = Label("bonusText", panel.transform, "BONUS TIME!");
        panel.tapText = Label("tapText", panel.transform, "Tap to shoot!");
        panel.gameoverText = Label("gameoverText", panel.transform, "GAME OVER");
        panel.coolSlider = Add<Slider>("coolSlider", panel.transform, false);
        uiManager.bonusPrefab = panel.gameObject;

        bonus.bonusBlockPrefab = Add<Image>("Archer", null, false).gameObject;
        bonus.bonusBlockPrefab.AddComponent<Animator>();
        bonus.bonusBlockPrefab.AddComponent<BonusBlock>();

        Image arrow = Add<Image>("Arrow", null, false);
        arrow.sprite = Resources.Load<Sprite>("Image/2048/arrow");
        arrow.gameObject.AddComponent<ArrowBlock>();
        bonus.arrowPrefab = arrow.gameObject;
    }

    static void BuildResultScene()
    {
        Transform canvas = Make("Canvas", null).transform;
        GameObject fade = Fade(canvas);

        GameObject ui = Make("ResultUI", canvas);
        ResultUiManager uiManager = ui.AddComponent<ResultUiManager>();
        // Added after ResultUiManager on the same object, so in each frame its Start and Update
        // run after that script's.
        ResultSceneControl control = ui.AddComponent<ResultSceneControl>();
        control.fadeEffect = fade;
        uiManager.resultScore = Add<Text>("resultScore", canvas);
        uiManager.resultBest = Add<Text>("resultBest", canvas);
        uiManager.myGold = Add<Text>("myGold", canvas);

        // One slot per card index 0 to 21; slot n shows the sprite the board gives hp 2^(n+1), so
        // openZombie5 holds z5/00, the card of hp 64.
        uiManager.openZombie = new GameObject[22];
        for (int i = 0; i < 22; i++)
        {
            Image zombie = Add<Image>("openZombie" + i, canvas);
            zombie.sprite = Resources.Load<Sprite>("Image/2048/z" + i + "/00");
            uiManager.openZombie[i] = zombie.gameObject;
        }

        uiManager.buttonSoundOn = Add<Button>("buttonSoundOn", canvas).gameObject;
        uiManager.buttonSoundOff = Add<Button>("buttonSoundOff", canvas).gameObject;

        uiManager.aktLevel = new Text[4];
        uiManager.atkPrice = new Text[4];
        control.effImage = new GameObject[4];
        // The three arrays are filled in one pass, so index i of each belongs together; effImage
        // goes to the scene control, the other two to the UI manager.
        for (int i = 0; i < 4; i++)
        {
            uiManager.aktLevel[i] = Add<Text>("aktLevel" + i, canvas);
            uiManager.atkPrice[i] = Add<Text>("atkPrice" + i, canvas);
            control.effImage[i] = Add<Image>("eff" + i, canvas).gameObject;
            control.effImage[i].AddComponent<EffViewAni>();
        }
    }
}
