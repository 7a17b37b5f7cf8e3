// The host's part that Unity's scene files play: it makes each scene's objects and wires them as the
// editor would. Art is blank placeholders: a sprite or clip is only a name.
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public static class Scenes
{
    // The objects that stay for the whole run, then the level-select map.
    public static void Boot()
    {
        // Engine.Frame calls the builder registered under a scene's name when that scene loads,
        // after it has removed the previous scene's root objects that are not kept.
        Engine.scenes["LevelSelect"] = LevelSelect;
        Engine.scenes["GameScene"] = GameScene;
        // These three names get only the shared objects (camera, input, transition, canvas), so
        // loading one gives a scene with no level content.
        foreach (string name in new[] { "MainScene", "LevelDesigner", "LevelDesigner 1" })
            Engine.scenes[name] = () => Common(out _);
        // Build wakes the objects only after this lambda has wired every field, so each field set
        // below is already in place when the Awake methods run.
        Engine.Build(() =>
        {
            UIManager ui = Add<UIManager>("UIManager");
            ui.quitObj = Label("QuitDialog", ui.transform, "确定退出游戏？").gameObject;
            ui.quitObj.SetActive(false);
            AudioManager audio = Add<AudioManager>("AudioManager");
            audio.bgmSource = audio.gameObject.AddComponent<AudioSource>();
            audio.effSource = audio.gameObject.AddComponent<AudioSource>();
            audio.bgmClip = new AudioClip { name = "bgm" };
            audio.buttonClip = new AudioClip { name = "button" };
            audio.chessClip = new AudioClip { name = "chess" };
            Add<LevelManager>("LevelManager");
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("LevelSelect");
        // Engine.Frame takes up a pending scene only after the frame's Start and update calls, so
        // this frame is what brings LevelSelect up.
        Engine.Frame();
    }

    static void LevelSelect()
    {
        Camera camera = Common(out Transform canvas);
        CameraLerp lerp = camera.gameObject.AddComponent<CameraLerp>();
        lerp.lerpSpeed = 5f;
        lerp.maxX = 4f;
        Transform prefabs = Obj("Prefabs").transform;
        // An inactive Prefabs root keeps its templates out of Engine.Frame's Start and update
        // passes and out of Host.Show; only copies made from them take part.
        prefabs.gameObject.SetActive(false);
        LevelSelectMgr mgr = Add<LevelSelectMgr>("LevelSelectMgr");
        // 5/360 is the world size of one screen pixel for the stub camera (orthographic size 5,
        // 360 pixels from centre to top edge): a 72-pixel drag equals 1 unit.
        mgr.dragSpeed = 5f / 360f;
        mgr.unlockDeltaPos = new Vector3(0f, 2.5f, 0f);
        mgr.containerPar = Obj("Blocks");
        LevelBlock block = Add<LevelBlock>("Block", prefabs);
        // Physics.Raycast hits this box when the pointer is within 1 unit sideways and 2 units
        // vertically of the block's centre; for a block at z 0, seen from the camera at z −10, the
        // distance is 0 − 0.5 + 10 = 9.5.
        block.gameObject.AddComponent<BoxCollider>().size = new Vector3(2f, 4f, 1f);
        block.textLevelName = Add<TextMesh>("LevelName", block.transform);
        block.textLevelNum = Add<TextMesh>("LevelNum", block.transform);
        block.finishObj = Add<Image>("Finish", block.transform).gameObject;
        block.finishObj.GetComponent<Image>().sprite = new Sprite { name = "Finish" };
        mgr.prefabBlock = block.gameObject;
        UPFade unlock = Add<UPFade>("Unlock", prefabs);
        unlock.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Lock" };
        unlock.fadeSpeed = 2f;
        unlock.moveSpeed = 1f;
        unlock.fadeTime = 0.5f;
        mgr.unlockPrefab = unlock.gameObject;
        LevelPosMgr pos = Add<LevelPosMgr>("LevelPosMgr");
        pos.pos1_1 = Obj("Pos1_1");
        pos.pos1_2 = Obj("Pos1_2", null, 4f, 0f);
        UIProcess process = Add<UIProcess>("UIProcess", canvas);
        process.pos0 = Obj("Process0", canvas, -4f, -4f);
        process.pos1 = Obj("Process1", canvas, 4f, -4f);
        process.processObj = Obj("ProcessBar", canvas);
        BgmAudioBtn bgm = Add<BgmAudioBtn>("BgmButton", canvas);
        bgm.gameObject.AddComponent<Image>();
        bgm.on = new Sprite { name = "BgmOn" };
        bgm.off = new Sprite { name = "BgmOff" };
        EffAudioBtn eff = Add<EffAudioBtn>("EffButton", canvas);
        eff.gameObject.AddComponent<Image>();
        eff.on = new Sprite { name = "EffOn" };
        eff.off = new Sprite { name = "EffOff" };
        // Both labels are built hidden, so Host.Click, which looks for components only on active
        // objects, cannot find theirs until something shows them.
        Label("ZHIFUBAO", canvas, "支付宝").gameObject.AddComponent<ZHIFUBAO>().gameObject.SetActive(false);
        Label("CHONGZHI", canvas, "重置进度").gameObject.AddComponent<CHONGZHI>().gameObject.SetActive(false);
        UIScaleAni hint = Label("Hint", canvas, "点击关卡开始").gameObject.AddComponent<UIScaleAni>();
        hint.bigThre = 1.2f;
        hint.time = 0.5f;
        PlayableDirector director = Add<PlayableDirector>("Background");
        director.duration = 10;
        director.gameObject.AddComponent<TimeLineCtrl>().speed = 1f;
        Label("Path", canvas).gameObject.AddComponent<test>();
    }

    static void GameScene()
    {
        Common(out Transform canvas);
        Add<GameCtrl>("GameCtrl");
        Add<GameModel>("GameModel");
        GameView view = Add<GameView>("GameView");
        Transform prefabs = Obj("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        view.prefabChess = Add<SpriteRenderer>("Chess", prefabs).gameObject;
        view.prefabHasReach = Add<SpriteRenderer>("HasReach", prefabs).gameObject;
        // The sprite name HasReached is what Host.Board prints as *; Next does not start with H,
        // so Board ignores the move marks.
        view.prefabHasReach.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "HasReached" };
        view.prefabNext = Add<SpriteRenderer>("Next", prefabs).gameObject;
        view.prefabNext.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Next" };
        // GetNames lists names in order of value, so index (int)kind holds the sprite named after
        // kind as long as BrushKind's values run 0, 1, 2 … without gaps.
        view.sprites = System.Enum.GetNames<BrushKind>().Select(n => new Sprite { name = n }).ToList();
        TeachObject teach = Add<TeachObject>("Teach0", prefabs);
        Label("Page1", teach.transform, "拖动红方棋子到空格，每走一步用去一步");
        Label("Page2", teach.transform, "红黑轮流走，走遍所有空格即过关");
        // GameView.CreateTeach indexes this list, so only teaching number 0 has pages here.
        view.prefabTeach = new List<GameObject> { teach.gameObject };
        view.canvas = canvas.gameObject;
        view.textLevelName = Label("LevelName", canvas);
        view.textStep = Label("Step", canvas);
        view.textCamp = Label("Camp", canvas);
        ChessBoardPosMgr board = Add<ChessBoardPosMgr>("ChessBoardPosMgr");
        // These anchors put squares 1 unit apart: column c lies at x = c − 5 and row r at y = 5.5
        // − r, so square (9, 10) is at (4, −4.5); Host.Board reverses exactly this mapping.
        board.pos1_1 = Obj("Pos1_1", board.transform, -4f, 4.5f);
        board.pos9_10 = Obj("Pos9_10", board.transform, 4f, -4.5f);
    }

    // What every scene holds: camera, input, the transition, the buttons' functions and the canvas.
    static Camera Common(out Transform canvas)
    {
        // At z −10 the camera starts the stub's rays, so Physics.Raycast sees objects at z 0 ahead
        // of it along +z.
        Camera camera = Add<Camera>("Main Camera", null, 0f, 0f, -10f);
        Add<InputManager>("InputManager");
        canvas = Obj("Canvas").transform;
        WinAniCtrl win = Add<WinAniCtrl>("WinAni", canvas);
        win.time = 1f;
        win.text = Label("Transition", win.transform);
        win.aniObj = win.text.gameObject;
        win.aniObj.SetActive(false);
        Add<UIFunction>("UIFunction");
        return camera;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root, where Engine.Frame removes it at the next
        // scene load unless it is marked to be kept; its children go with it.
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component, new()
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        // Host.Show prints every active Text, so even a label left empty appears as its name
        // followed by a colon.
        label.text = text;
        return label;
    }
}
