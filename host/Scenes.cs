// The engine's part of the scenes: builds "Title" and "Game" with the objects the scripts look up, under
// those names, with the components they take from them and the starting state the scenes hold.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // finds the object at that path from its scene root, making whatever is missing
    public static GameObject Node(string path)
    {
        string[] _names = path.Split('/');
        // A missing root is made as a new parentless object, and each missing level below it is
        // made one at a time.
        GameObject _node = Host.Find(_names[0]) ?? new GameObject(_names[0]);
        for (int i = 1; i < _names.Length; i++)
        {
            // FindChild takes one name at a time here, so the walk goes a level per step.
            Transform _child = _node.transform.FindChild(_names[i]);
            if (_child == null)
            {
                _child = new GameObject(_names[i]).transform;
                _child.SetParent(_node.transform);
            }
            _node = _child.gameObject;
        }
        return _node;
    }

    /// <summary>
    /// Calling Add twice on one path puts both components on the same object, as Canvas gets
    /// AnimationControl and then TitleControl.
    /// </summary>
    static T Add<T>(string path) where T : Component, new() => Node(path).AddComponent<T>();

    /// <summary>
    /// The object is made if it is missing, then deactivated.
    /// </summary>
    static void Inactive(string path) => Node(path).SetActive(false);

    /// <summary>
    /// With isTrigger false the box is solid, so Host's touch command sends OnCollisionEnter with a
    /// Collision instead of OnTriggerEnter.
    /// </summary>
    static GameObject Trigger(string path, string tag, bool isTrigger = true)
    {
        BoxCollider _collider = Add<BoxCollider>(path);
        _collider.isTrigger = isTrigger;
        // A null tag becomes "Untagged".
        _collider.gameObject.tag = tag ?? "Untagged";
        return _collider.gameObject;
    }

    static void Button(string path) => Add<Button>(path);

    static void Text(string path, string text) => Add<Text>(path).text = text;

    public static void Title()
    {
        Add<AnimationControl>("Canvas");
        Add<TitleControl>("Canvas");
        // The background starts opaque black.
        Add<Image>("Canvas/ImgBG").color = new Color(0, 0, 0, 1);
        Text("Canvas/Tx_Title", "Missing");
        Button("Canvas/Btn_Start");
        Button("Canvas/Btn_About");
        Button("Canvas/Btn_Exit");
        // The pop-up is itself a Button. TitleControl hooks its click to close the pop-up, so a
        // click anywhere on it closes it.
        Button("Canvas/AboutPopUp");
        Text("Canvas/AboutPopUp/Tx_About", "Missing");
        // These start inactive, and Host's click ignores buttons that are not active in the
        // hierarchy.
        foreach (string name in new[] { "Tx_Title", "Btn_Start", "Btn_About", "Btn_Exit", "AboutPopUp" })
            Inactive("Canvas/" + name);
    }

    public static void Game()
    {
        // The sector counts for Stage1 to Stage3: Stage1 gets Sect0 to Sect12, Stage2 gets Sect0
        // to Sect10 and Stage3 gets Sect0 to Sect13.
        int[] _nSectors = { 13, 11, 14 };
        // One sector per stage starts inactive, indexed in step with _nSectors: Sect2 in Stage1,
        // Sect3 in Stage2 and Sect2 in Stage3.
        string[] _inactiveSectors = { "Sect2", "Sect3", "Sect2" };
        for (int s = 0; s < 3; s++)
        {
            string _stage = "Stages/Stage" + (s + 1) + "/";
            for (int i = 0; i < _nSectors[s]; i++) Trigger(_stage + "Sect" + i, null);
            Inactive(_stage + _inactiveSectors[s]);
            // Eight keys per stage, key_0 to key_7, tagged Key, all starting inactive.
            for (int i = 0; i < 8; i++) Trigger(_stage + "KeyItem/key_" + i, "Key").SetActive(false);
            // The s > 0 test gives notes only to Stage2 and Stage3. Stage1's single note is made
            // further down.
            for (int i = 0; i < 2 && s > 0; i++) Trigger(_stage + "NoteItem/note" + i, "Note").SetActive(false);
            Add<Animator>(_stage + "DoorHinge");
            // Doors are solid and carry their own AudioSource, the one SoundManager plays door
            // sounds on.
            Trigger(_stage + "DoorHinge/Door", "Door", false).AddComponent<AudioSource>();
            Add<Animator>(_stage + "LockedDoorHinge");
            Trigger(_stage + "LockedDoorHinge/DoorLocked", "LockedDoor", false).AddComponent<AudioSource>();
        }
        Node("Stages/End_Stage");

        // art_00-art_10 may be real, the rest are plain
        int[] _nArtStage = { 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 3, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };
        for (int i = 0; i < _nArtStage.Length; i++)
            Trigger("Stages/Stage" + _nArtStage[i] + "/Arts/art_" + i.ToString("00"), i < 11 ? "FakeArt" : null, i < 11);

        // Made after the stage loop and never deactivated, so Stage1's note0 starts active, unlike
        // the notes of the later stages.
        Trigger("Stages/Stage1/NoteItem/note0", "Note");
        // Move1 to Move3 are solid colliders, so touching them sends a collision.
        for (int i = 1; i <= 3; i++) Trigger("Stages/Stage1/Move" + i, null, false);
        Trigger("Stages/Stage1/Exit", null);
        Trigger("Stages/Stage1/Room0", null);
        Inactive("Stages/Stage1/Objects/chairs/flyingchair/Smoke");
        for (int i = 0; i < 3; i++) Node("Stages/Stage1/Objects/chairs/flyingchair/flyingchair" + i);
        Trigger("Stages/Stage2/Move4", null);
        Trigger("Stages/Stage2/Move5", null);
        Trigger("Stages/Stage3/Move6", null);

        for (int i = 0; i < 2; i++)
        {
            Add<Animator>("Ghst" + i);
            // Each ghost gets a Target child placed 3.5 above it.
            Node("Ghst" + i + "/Target").transform.localPosition = new Vector3(0, 3.5f, 0);
        }

        Add<Camera>("GameCamera");
        // The glitch starts off, and Host's show reports it as "glitch off".
        Add<GlitchEffect>("GameCamera").enabled = false;
        Add<CameraControl>("GameCamera");

        // the Player faces back along z, so the stage 3 illusion pulls it on toward z = 85
        GameObject _player = Node("Player");
        _player.transform.position = new Vector3(0, 3.9f, 0);
        _player.transform.eulerAngles = new Vector3(0, 180, 0);
        _player.AddComponent<Rigidbody>();
        PlayerControl _pControl = _player.AddComponent<PlayerControl>();
        Node("Player/GhostTarget_0");
        Node("Player/GhostTarget_1");

        const string UI = "VirtualJoystick/";
        Add<GameManager>("VirtualJoystick");
        Add<AnimationControl>("VirtualJoystick");

        Button(UI + "Setting/BtnSettingExit");
        Button(UI + "Setting/BtnMainMenu");
        // These are the starting values the setting sliders hold.
        Add<Slider>(UI + "Setting/SlReception").value = 2.0f;
        Add<Slider>(UI + "Setting/SlBGM").value = 1.0f;

        Add<Image>(UI + "Map/ImgPaper");
        Add<Image>(UI + "Map/ImgPaper/ImgMap");
        Text(UI + "Map/ImgPaper/Tx_Exit", "EXIT");
        for (int i = 0; i < 5; i++) Text(UI + "Map/ImgPaper/Tx_Symbol" + i, "X");
        foreach (string name in new[] { "BtnFirstFloor", "BtnSecondFloor", "BtnUnderFloor", "BtnMapExit" }) Button(UI + "Map/" + name);

        Add<Image>(UI + "ConfirmPopUp/Img_Banner");
        foreach (string name in new[] { "ConfirmPopUp/Img_Banner", "ConfirmPopUp/BtnYes", "ConfirmPopUp/BtnNo", "ReviewPopUp/BtnYes", "ReviewPopUp/BtnNo",
            "TutorialPopUp", "BtnSetting", "BtnMap", "BtnCaptureArt", "BtnCaptureFakeArt", "ImgGameOver/BtnMainMenu2", "ImgGameOver/BtnRetry" })
            Button(UI + name);
        Text(UI + "TutorialPopUp/Tx_Tutorial", "Walk with the left pad, look with the right one.");

        Add<Image>(UI + "Loading").color = new Color(0, 0, 0, 0);
        Add<Image>(UI + "ImgShutter").color = new Color(1, 1, 1, 0);
        foreach (string name in new[] { "ImgGhost", "ImgBlackBG", "ImgCapture", "ImgCapture/ImgStamp", "ImgBloodHand", "ImgBloodGrow", "ImgNote", "Picture", "Picture/Picture2", "Key", "ImgHeart" })
            Add<Image>(UI + name);
        Text(UI + "Picture/Tx_PictureCount", "0");
        Text(UI + "Key/Tx_KeyCount", "0");
        Add<Animator>(UI + "ImgHeart");
        Text(UI + "ImgHeart/Tx_Beat", "90");
        // The game-over text is dark red at zero alpha, so it starts invisible.
        Add<Text>(UI + "ImgGameOver/Tx_GameOver").color = new Color(0.75f, 0.05f, 0.05f, 0);
        Text(UI + "Tx_Message", "");
        Add<RectTransform>(UI + "Tx_Message");

        // the two joysticks: the walking one plays the music
        Add<AudioSource>(UI + "BackgroundImage").loop = true;
        // The walking pad's centre is (200, 200). A press at (350, 200) gives (350 − 200) / 150 =
        // 1, so a direction of (1, 0, 0). A press at (500, 200) gives 2, which is normalized back
        // down to 1.
        _pControl.MoveJoystick = Joystick(UI + "BackgroundImage", 200);
        _pControl.RotJoystick = Joystick(UI + "BackgroundImage2", 1720);

        // Picture stays active while its child Picture2 is hidden. BtnMainMenu2 and BtnRetry are
        // hidden as well as their parent ImgGameOver.
        foreach (string name in new[] { "Setting", "Map", "ConfirmPopUp", "Loading", "Picture/Picture2", "ImgGameOver", "ImgGameOver/BtnMainMenu2",
            "ImgGameOver/BtnRetry", "ReviewPopUp", "TutorialPopUp", "ImgGhost", "ImgBlackBG", "ImgShutter", "ImgCapture", "ImgBloodHand",
            "ImgBloodGrow", "ImgNote", "Tx_Message", "BtnCaptureArt", "BtnCaptureFakeArt" })
            Inactive(UI + name);

        // SoundManager sits on its own root object, which also gets the effect and heartbeat
        // sources that SoundManager adds in Awake.
        Add<SoundManager>("SoundManager");
    }

    // a 300 x 300 pad centred at (x, 200) on the screen
    static VirtualJoystick Joystick(string path, float x)
    {
        Add<Image>(path);
        RectTransform _rect = Add<RectTransform>(path);
        _rect.sizeDelta = new Vector2(300, 300);
        _rect.position = new Vector3(x, 200, 0);
        // VirtualJoystick is added last, after the RectTransform it reads in Awake.
        return Add<VirtualJoystick>(path);
    }
}
