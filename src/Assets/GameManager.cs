/*
 * Central controller for one play session of the game scene. Awake looks up every stage, sector,
 * key, note, art, ghost and UI object by hierarchy path, loads sprites from Resources, and wires
 * each button to EventGameAction with an integer action code. Update runs a state machine on
 * nGameState: the first frame runs StartSetting, which randomizes keys, notes and real arts and
 * switches to stage 1; later frames drive per-stage ghost animation through AnimationControl and
 * call PlayerControl's movement, heartbeat and rotation every frame. Floor changes go through
 * WaitNextFloorAnim and NowStage. A heartbeat of 140 or more starts the GameOver coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene singleton that owns the stage state and all in-game UI, and calls into AnimationControl,
/// PlayerControl, SoundManager and UnityAdsHelper through their static instances.
/// </summary>
public class GameManager : MonoBehaviour{

    /// <summary>
    /// Assigned in Awake, so it is usable by the time Start and Update run anywhere; if two
    /// GameManagers exist, whichever Awake runs last wins.
    /// </summary>
    public static GameManager gManager;

    //GameManager의 상태체크를 위한 상수 선언
    //nGameState
    private const int START_GAME = 0;
    /// <summary>
    /// Values 1 to 4 are the stage states stored in nGameState. For STAGE1 to STAGE3, nGameState -
    /// 1 indexes isGetMap and SpMap, so STAGE2 (2) uses slot 1.
    /// </summary>
    private const int STAGE1 = 1;
    private const int STAGE2 = 2;
    private const int STAGE3 = 3;
    private const int END_STAGE = 4;
    /// <summary>
    /// From here on the values are button action codes passed to EventGameAction. They are never
    /// stored in nGameState.
    /// </summary>
    private const int SETTING = 5;
    private const int SETTING_EXIT = 6;
    private const int MAP = 7;
    private const int MAP_EXIT = 8;
    private const int CONFIRM = 9;
    private const int MAIN_MENU = 10;
    private const int CANCEL = 11;
    private const int TOUCH_ART = 12;
    private const int TOUCH_FAKE = 13;
    private const int RETRY = 14;
    private const int REVIEW = 15;
    private const int CANCEL_REVIEW = 16;
    private const int TUTORIAL = 17;
    private const int TACTICS = 18;

    //GameObject
    public GameObject ObjChapter;
    /// <summary>
    /// Filled in Awake with Stage1, Stage2, Stage3 and End_Stage in that order. NowStage keeps
    /// exactly one of them active.
    /// </summary>
    public GameObject[] ObjStage;
    /// <summary>
    /// One array per stage. The sizes set in Awake (13, 11, 14) must equal the number of Sect
    /// children under each stage, because the lookup loop dereferences every child it asks for.
    /// </summary>
    public GameObject[] ObjSector, ObjSector2, ObjSector3;
    /// <summary>
    /// Eight key slots per stage. KeyRandomSet turns on the same three indexes in all three stages.
    /// </summary>
    public GameObject[] ObjKey, ObjKey2, ObjKey3;
    public GameObject ObjNote;
    /// <summary>
    /// Two note slots each for stages 2 and 3. NoteRandomSet activates the same index in both.
    /// </summary>
    public GameObject[] ObjNote2, ObjNote3;
    /// <summary>
    /// 25 art slots, where the index equals the two-digit number in the object name. Indexes 0-2
    /// and 11-13 live in stage 1, 3-5 and 14-24 in stage 2, and 6-10 in stage 3.
    /// </summary>
    public GameObject[] ObjArt, ObjGhost;
    public GameObject ObjTarget, ObjSetting, ObjMap, ObjConfirm, ObjLoading, ObjPicture, ObjPicture2, ObjGameOver;
    public GameObject ObjReview, ObjTutorial;
    /// <summary>
    /// Move1 to Move3 under stage 1. AfterGetPicture makes their colliders triggers as pictures are
    /// collected.
    /// </summary>
    public GameObject[] ObjMove;

    //Vector3
    public Vector3 V3_GhostPos;

    //Image
    public Image ImgGhost, ImgBlackBG, ImgShutter, ImgCapture, ImgBloodHand, ImgBloodGrow, ImgStamp, ImgPaper, ImgMap;
    public Image ImgNote, ImgKey, ImgBanner;
    /// <summary>
    /// SpPicture holds Art0 to Art10, SpGhost holds Ghost0 and Ghost1, and SpMap holds one map per
    /// stage, indexed by nGameState - 1.
    /// </summary>
    public Sprite[] SpGhost, SpPicture, SpMap;

    //Text
    public Text TxMessage, TxExit, TxGameOver;
    /// <summary>
    /// Five map symbol labels. SettingMap moves them to new local positions whenever the map is
    /// opened.
    /// </summary>
    public Text[] TxSymbol;

    //Button
    public Button BtnSetting, BtnSettingExit, BtnMap, BtnMapExit;
    /// <summary>
    /// One button per floor, indexed like the stages. NowStage leaves only the current floor's
    /// button interactable.
    /// </summary>
    public Button[] BtnFloor;
    public Button BtnMainMenu, BtnMainMenu2, BtnYes, BtnNo, BtnCaptureArt, BtnCaptureFakeArt, BtnRetry;
    public Button BtnYes2, BtnNo2;
    public Button BtnTutorial, BtnTactics;

    //Slider
    public Slider SlReception, SlBGM;

    //int
    public int nGameState;
    /// <summary>
    /// Indexes of the real arts: [0] from 0-2, [1] from 3-5, [2] to [4] three distinct values from
    /// 6-10. TouchArt overwrites a found entry with -1.
    /// </summary>
    public int[] nRandNum;
    /// <summary>
    /// Index of the art the player is next to. CloserArt or CloserFakeArt sets it, and the
    /// TOUCH_ART and TOUCH_FAKE actions read it.
    /// </summary>
    public int nArtNum;
    public int nAdsState;
    /// <summary>
    /// 0 means the review popup still appears at game over. Either review answer sets it to 1. A
    /// scene reload runs Awake again, which resets it to 0.
    /// </summary>
    public int nReview;
    //int nTemp[] 초기화를 위한 변수
    private int[] nTemp;

    //bool
    public bool isGhostPass, isGhostIllusion, isGhostMoved, isGhostFly;
    /// <summary>
    /// Map ownership per stage, indexed by nGameState - 1. SettingMap and MAP_EXIT read it to
    /// decide whether to show the map and play a sound.
    /// </summary>
    public bool[] isGetMap;
    /// <summary>
    /// isGameOver blocks Update from starting GameOver again while one run is in progress.
    /// isVolumeChange is true only while the settings panel is open, and during that time Update
    /// copies the BGM slider into the music volume every frame.
    /// </summary>
    public bool isGameOver, isSurprised, isGetNote, isVolumeChange;

    //float
    private float _fColorA;


    /// <summary>
    /// The order of lookups matters. ObjStage must be filled before the sector, key, note and art
    /// loops, and ObjSetting, ObjMap, ObjConfirm, ObjGameOver and ObjReview must exist before the
    /// buttons and sliders under them are found. ImgPaper must come before ImgMap, TxExit and
    /// TxSymbol. Any missing child makes the chained .gameObject or GetComponent call throw. Arrays
    /// allocated here replace anything assigned in the Inspector.
    /// </summary>
    void Awake()
    {
        // Set first so the static reference exists even if a later lookup throws.
        gManager = this;

        //게임 오브젝트 배열 초기화
        ObjStage = new GameObject[4];
        // Each length must match the count of Sect children in the matching stage.
        ObjSector = new GameObject[13];
        ObjSector2 = new GameObject[11];
        ObjSector3 = new GameObject[14];
        ObjKey = new GameObject[8];
        ObjKey2 = new GameObject[8];
        ObjKey3 = new GameObject[8];
        ObjNote2 = new GameObject[2];
        ObjNote3 = new GameObject[2];
        ObjArt = new GameObject[25];
        ObjGhost = new GameObject[2];
        ObjMove = new GameObject[3];

        //Sprite 배열 초기화
        SpGhost = new Sprite[2];
        SpPicture = new Sprite[11];
        SpMap = new Sprite[3];

        //Text 배열 초기화
        TxSymbol = new Text[5];

        //Button 배열 초기화
        BtnFloor = new Button[3];

        //int 배열 초기화
        nRandNum = new int[5];
        nTemp = new int[3];

        //bool 배열 초기화
        isGetMap = new bool[3];

        //nGameState 초기 상태 : StartSetting
        nGameState = START_GAME;

        nAdsState = 0;
        nReview = 0;

        //Application targetFrameRate : 60
        //QualitySettings의 vSyncCount : 0
        Application.targetFrameRate = 60;
        // Unity ignores targetFrameRate while vSyncCount is nonzero, so vsync is turned off for
        // the 60 fps cap to apply.
        QualitySettings.vSyncCount = 0;

        //게임 시작 시의 꼬임방지 및 상태체크
        Screen.autorotateToLandscapeLeft = true;
        // Only the two landscape orientations are allowed for auto-rotation.
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        // GameObject.Find only returns active objects, so "Stages" must be active when this runs.
        ObjChapter = GameObject.Find("Stages");
        ObjStage[0] = ObjChapter.transform.FindChild("Stage1").gameObject;
        ObjStage[1] = ObjChapter.transform.FindChild("Stage2").gameObject;
        ObjStage[2] = ObjChapter.transform.FindChild("Stage3").gameObject;
        ObjStage[3] = ObjChapter.transform.FindChild("End_Stage").gameObject;

        // All three Move objects sit under stage 1.
        ObjMove[0] = ObjStage[0].transform.FindChild("Move1").gameObject;
        ObjMove[1] = ObjStage[0].transform.FindChild("Move2").gameObject;
        ObjMove[2] = ObjStage[0].transform.FindChild("Move3").gameObject;

        //Sectort 오브젝트 생성
        for(int i = 0; i < ObjSector.Length; i++)
        {
            // Child names are "Sect" plus the index, so ObjSector[12] is "Sect12".
            ObjSector[i] = ObjStage[0].transform.FindChild("Sect" + i).gameObject;
        }

        for (int i = 0; i < ObjSector2.Length; i++)
        {
            ObjSector2[i] = ObjStage[1].transform.FindChild("Sect" + i).gameObject;
        }

        for (int i = 0; i < ObjSector3.Length; i++)
        {
            ObjSector3[i] = ObjStage[2].transform.FindChild("Sect" + i).gameObject;
        }

        //Key 오브젝트 생성
        for(int i = 0; i < 8; i++)
        {
            // Paths run from "KeyItem/key_0" to "KeyItem/key_7" under each of the first three
            // stages.
            ObjKey[i] = ObjStage[0].transform.FindChild("KeyItem/key_" + i).gameObject;
            ObjKey2[i] = ObjStage[1].transform.FindChild("KeyItem/key_" + i).gameObject;
            ObjKey3[i] = ObjStage[2].transform.FindChild("KeyItem/key_" + i).gameObject;
        }

        //Note 오브젝트 생성
        for (int i = 0; i < 2; i++)
        {
            // Paths are "NoteItem/note0" and "NoteItem/note1" under stages 2 and 3.
            ObjNote2[i] = ObjStage[1].transform.FindChild("NoteItem/note" + i).gameObject;
            ObjNote3[i] = ObjStage[2].transform.FindChild("NoteItem/note" + i).gameObject;
        }

        //Random Number 초기화 : 0으로 초기화
        for(int i = 0; i < nRandNum.Length; i++)
        {
            // ArtRandomSet later overwrites every entry during StartSetting.
            nRandNum[i] = 0;
        }

        //Art 생성
        for(int i = 0; i < 11; i++)
        {
            // Indexes below 10 get the "art_0" prefix so every name carries two digits. For
            // example, i = 4 gives "art_04", and CloserArt parses name characters 4-5 ("04") back
            // to 4.
            if(i >= 0 && i < 3)
            {
                ObjArt[i] = ObjStage[0].transform.FindChild("Arts/art_0" + i).gameObject;
            }
            else if(i >= 3 && i < 6)
            {
                ObjArt[i] = ObjStage[1].transform.FindChild("Arts/art_0" + i).gameObject;
            }
            else if(i >= 6 && i < 10)
            {
                ObjArt[i] = ObjStage[2].transform.FindChild("Arts/art_0" + i).gameObject;
            }
            else
            {
                // Only i = 10 reaches this branch, giving "art_10" in stage 3.
                ObjArt[i] = ObjStage[2].transform.FindChild("Arts/art_" + i).gameObject;
            }
        }

        // Covers indexes 11-24: 11-13 go to stage 1 and 14-24 to stage 2.
        for(int i = 11; i < 25; i++)
        {
            if(i >= 11 && i < 14)
            {
                ObjArt[i] = ObjStage[0].transform.FindChild("Arts/art_" + i).gameObject;
            }
            else if(i >= 14 && i < 25)
            {
                ObjArt[i] = ObjStage[1].transform.FindChild("Arts/art_" + i).gameObject;
            }
            else
            {
                ObjArt[i] = ObjStage[2].transform.FindChild("Arts/art_" + i).gameObject;
            }
        }
        
        // Both ghosts must be active in the scene at this point for GameObject.Find to see them.
        // They are deactivated a few steps later.
        ObjGhost[0] = GameObject.Find("Ghst0");
        ObjGhost[1] = GameObject.Find("Ghst1");

        // The Target child of ghost 0.
        ObjTarget = ObjGhost[0].transform.FindChild("Target").gameObject;

        // These UI objects are direct or nested children of this manager's own transform.
        ObjSetting = transform.FindChild("Setting").gameObject;
        ObjMap = transform.FindChild("Map").gameObject;
        ObjConfirm = transform.FindChild("ConfirmPopUp").gameObject;
        ObjLoading = transform.FindChild("Loading").gameObject;
        ObjPicture = transform.FindChild("Picture").gameObject;
        // Nested inside Picture. AfterGetPicture activates it once two pictures are collected.
        ObjPicture2 = ObjPicture.transform.FindChild("Picture2").gameObject;
        ObjGameOver = transform.FindChild("ImgGameOver").gameObject;
        ObjReview = transform.FindChild("ReviewPopUp").gameObject;
        ObjTutorial = transform.FindChild("TutorialPopUp").gameObject;
        

        //유령 엠블럼을 위한 변수 초기화
        V3_GhostPos = Vector3.zero;

        ImgGhost = transform.FindChild("ImgGhost").GetComponent<Image>();
        ImgBlackBG = transform.FindChild("ImgBlackBG").GetComponent<Image>();
        ImgShutter = transform.FindChild("ImgShutter").GetComponent<Image>();
        ImgCapture = transform.FindChild("ImgCapture").GetComponent<Image>();
        ImgBloodHand = transform.FindChild("ImgBloodHand").GetComponent<Image>();
        ImgBloodGrow = transform.FindChild("ImgBloodGrow").GetComponent<Image>();
        // The stamp image is a child of ImgCapture, not of the manager.
        ImgStamp = transform.FindChild("ImgCapture/ImgStamp").GetComponent<Image>();
        ImgPaper = ObjMap.transform.FindChild("ImgPaper").GetComponent<Image>();
        ImgMap = ImgPaper.transform.FindChild("ImgMap").GetComponent<Image>();
        ImgNote = transform.FindChild("ImgNote").GetComponent<Image>();
        ImgKey = transform.FindChild("Key").GetComponent<Image>();
        ImgBanner = ObjConfirm.transform.FindChild("Img_Banner").GetComponent<Image>();
        

        //유령 이미지 배열에 Resouces에 있는 파일 대입
        SpGhost[0] = Resources.Load("Images/Ghost0", typeof(Sprite)) as Sprite;
        SpGhost[1] = Resources.Load("Images/Ghost1", typeof(Sprite)) as Sprite;

        //사진 이미지 배열에 Resouces에 있는 파일 대입
        for (int i = 0; i < SpPicture.Length; i++)
        {
            // Loads Images/Art0 through Images/Art10. Resources.Load returns null for a missing
            // asset, and the `as Sprite` cast leaves a null entry in that case.
            SpPicture[i] = Resources.Load("Images/Art" + i, typeof(Sprite)) as Sprite;
        }

        //지도 이미지 배열에 Resouces에 있는 파일 대입
        for (int i = 0; i < 3; i++)
        {
            // Map0 to Map2, one per stage, used by SettingMap.
            SpMap[i] = Resources.Load("Images/Map" + i, typeof(Sprite)) as Sprite;
        }

        //유령의 활성화 여부 체크 전 게임오브젝트 비활성화
        ObjGhost[0].SetActive(false);
        // Both ghosts start hidden. StartSetting hides them again before adding their
        // AudioSources.
        ObjGhost[1].SetActive(false);

        //유령 이펙트 체크를 위한 bool 변수들 초기화
        isGhostPass = false;
        isGhostIllusion = false;
        isGhostMoved = false;
        isGhostFly = false;

        isGetMap[0] = false;
        isGetMap[1] = false;
        isGetMap[2] = false;

        //GameOver 상태를 체크하기 위한 bool 변수 초기화
        isGameOver = false;

        //예기치 못한 상황에 대한 상태 판단
        isSurprised = false;

        //노트 획득 여부를 체크하기 위한 bool 변수 초기화
        isGetNote = false;

        isVolumeChange = false;

        //낚시 게임 오브젝트 고유번호 초기화
        nArtNum = 0;

        //Alpha값 초기화
        _fColorA = 0.0f;
        
        
        // Message text found under the manager.
        TxMessage = transform.FindChild("Tx_Message").GetComponent<Text>();

        //GameOver 텍스트
        TxGameOver = ObjGameOver.transform.FindChild("Tx_GameOver").GetComponent<Text>();

        //Exit 텍스트 및 지도 기호 텍스트
        TxExit = ImgPaper.transform.FindChild("Tx_Exit").GetComponent<Text>();
        // Labels are Tx_Symbol0 to Tx_Symbol4 under the map paper.
        for (int i = 0; i < TxSymbol.Length; i++)
        {
            TxSymbol[i] = ImgPaper.transform.FindChild("Tx_Symbol" + i).GetComponent<Text>();
        }

        //버튼 컴포넌트들을 붙일 스크립트의 오브젝트 명과 버튼 컴포넌트 오브젝트 명을 한줄로 나타냄
        BtnSetting = transform.FindChild("BtnSetting").GetComponent<Button>();
        // Each button is found under the panel that contains it, so the panels above must already
        // be assigned.
        BtnSettingExit = ObjSetting.transform.FindChild("BtnSettingExit").GetComponent<Button>();
        BtnMap = transform.FindChild("BtnMap").GetComponent<Button>();
        BtnFloor[0] = ObjMap.transform.FindChild("BtnFirstFloor").GetComponent<Button>();
        BtnFloor[1] = ObjMap.transform.FindChild("BtnSecondFloor").GetComponent<Button>();
        BtnFloor[2] = ObjMap.transform.FindChild("BtnUnderFloor").GetComponent<Button>();
        BtnMapExit = ObjMap.transform.FindChild("BtnMapExit").GetComponent<Button>();
        BtnMainMenu = ObjSetting.transform.FindChild("BtnMainMenu").GetComponent<Button>();
        BtnMainMenu2 = ObjGameOver.transform.FindChild("BtnMainMenu2").GetComponent<Button>();
        BtnYes = ObjConfirm.transform.FindChild("BtnYes").GetComponent<Button>();
        BtnNo = ObjConfirm.transform.FindChild("BtnNo").GetComponent<Button>();
        BtnCaptureArt = transform.FindChild("BtnCaptureArt").GetComponent<Button>();
        BtnCaptureFakeArt = transform.FindChild("BtnCaptureFakeArt").GetComponent<Button>();
        BtnRetry = ObjGameOver.transform.FindChild("BtnRetry").GetComponent<Button>();
        BtnYes2 = ObjReview.transform.FindChild("BtnYes").GetComponent<Button>();
        BtnNo2 = ObjReview.transform.FindChild("BtnNo").GetComponent<Button>();
        // The tutorial popup itself carries the Button, so a tap anywhere on it closes it.
        BtnTutorial = ObjTutorial.transform.GetComponent<Button>();
        // The same Img_Banner object as ImgBanner. The banner picture and its click target are one
        // object.
        BtnTactics = ObjConfirm.transform.FindChild("Img_Banner").GetComponent<Button>(); 

        //슬라이더 컴포넌트들을 붙일 스크립트의 오브젝트 명과 버튼 컴포넌트 오브젝트 명을 한줄로 나타냄
        SlReception = ObjSetting.transform.FindChild("SlReception").GetComponent<Slider>();
        // SlReception is applied to rotation speed when settings close. SlBGM is copied to music
        // volume each frame while settings are open.
        SlBGM = ObjSetting.transform.FindChild("SlBGM").GetComponent<Slider>();

        //동적으로 버튼 이벤트 할당(Setting -> Exit, Main Menu -> Exit, Exit, Confirm -> Yes, No...)
        BtnSetting.onClick.AddListener(delegate { EventGameAction(SETTING); });
        // Each delegate captures one constant code. Both main-menu buttons route to CONFIRM, so
        // leaving always shows the confirm popup first, and only its Yes button (MAIN_MENU) loads
        // the title scene.
        BtnSettingExit.onClick.AddListener(delegate { EventGameAction(SETTING_EXIT); });
        BtnMainMenu.onClick.AddListener(delegate { EventGameAction(CONFIRM); });
        BtnMainMenu2.onClick.AddListener(delegate { EventGameAction(CONFIRM); });
        BtnMap.onClick.AddListener(delegate { EventGameAction(MAP); });
        BtnMapExit.onClick.AddListener(delegate { EventGameAction(MAP_EXIT); });
        BtnYes.onClick.AddListener(delegate { EventGameAction(MAIN_MENU); });
        BtnNo.onClick.AddListener(delegate { EventGameAction(CANCEL); });
        BtnCaptureArt.onClick.AddListener(delegate { EventGameAction(TOUCH_ART); });
        BtnCaptureFakeArt.onClick.AddListener(delegate { EventGameAction(TOUCH_FAKE); });
        BtnRetry.onClick.AddListener(delegate { EventGameAction(RETRY); });
        BtnYes2.onClick.AddListener(delegate { EventGameAction(REVIEW); });
        BtnNo2.onClick.AddListener(delegate { EventGameAction(CANCEL_REVIEW); });
        BtnTutorial.onClick.AddListener(delegate { EventGameAction(TUTORIAL); });
        BtnTactics.onClick.AddListener(delegate { EventGameAction(TACTICS); });
    }

    /// <summary>
    /// START_GAME runs StartSetting on the first frame. That call ends in NowStage(STAGE1), which
    /// changes nGameState, so it runs only once. STAGE2 has no per-frame ghost behaviour. The
    /// PlayerControl calls and the heartbeat check below run every frame in every state, END_STAGE
    /// included.
    /// </summary>
    void Update()
    {
        switch(nGameState)
        {
            //GameManager의 초기상태
            case START_GAME:
                // Runs once, because StartSetting switches nGameState to STAGE1.
                StartSetting();
                break;
            //Section_One : 유령의 이벤트
            case STAGE1:
                // Stage 1 advances both ghost movement routines every frame.
                AnimationControl.aControl.GhostMoving();
                AnimationControl.aControl.GhostMoving2();
                break;
            //Section_Two
            case STAGE2:
                break;
            
            case STAGE3:
                // Stage 3 runs the illusion ghost logic each frame.
                AnimationControl.aControl.GhostIllusion();
                break;
            //Section_Three
            case END_STAGE:
                // The end stage runs the flying ghost animation.
                AnimationControl.aControl.GhostFlying();
                break;
        }


        // Player movement, heartbeat and rotation update every frame regardless of state.
        PlayerControl.pControl.PlayerMovement();
        PlayerControl.pControl.PlayerHeartBeat();
        PlayerControl.pControl.PlayerRotation();

        if(isVolumeChange)
        {
            // Looks up the background music source on every frame while settings are open, so
            // slider changes are heard immediately.
            PlayerControl.pControl.ObjJoystick.transform.FindChild("BackgroundImage").
                GetComponent<AudioSource>().volume = SlBGM.value;
        }

        //플레이어의 심박수가 140 이상이고 게임 오버 중이 아니면 코루틴 Method(게임 오버)를 실행
        if (PlayerControl.pControl.nNowBeat >= 140 && !isGameOver)
        {
            // isGameOver is set at the very start of GameOver, so later frames skip this call
            // while the coroutine runs. For example, nNowBeat at 140 starts it once.
            StartCoroutine(GameOver());
        }
    }

    //게임 시작시 illusion의 단정을 위한 설정
    public void StartSetting()
    {
        // The order of steps matters here. Music starts first, and ghosts are hidden and given
        // AudioSources before anything can show them; SetIllusion later reads ghost 1's
        // AudioSource. Keys, arts and notes are randomized before the player UI refresh, and
        // NowStage(STAGE1) comes last, which also stops Update from calling this again.
        ObjTutorial.SetActive(true);
        SoundSetting();

        ObjGhost[0].SetActive(false);
        ObjGhost[1].SetActive(false);

        // AddComponent adds a new AudioSource on each call. This happens only once because the
        // method runs only in START_GAME.
        ObjGhost[0].AddComponent<AudioSource>();
        ObjGhost[1].AddComponent<AudioSource>();

        // Random placement of items for this session.
        KeyRandomSet();
        ArtRandomSet();
        NoteRandomSet();

        PlayerControl.pControl.PlayerSettingUI();
        
        // Activates stage 1, enables only the first floor button, and leaves the START_GAME state.
        NowStage(STAGE1);
    }

    //게임화면을 나타내줄 Canvas의 각 버튼 이벤트 메서드
    public void EventGameAction(int n)
    {
        // Dispatches the action code captured by each button listener in Awake. Unknown codes do
        // nothing.
        switch(n)
        {
            //Setting 열기
            case SETTING:
                ObjSetting.SetActive(true);
                // Enables the per-frame BGM volume copy in Update while the panel is open.
                isVolumeChange = true;
                break;
            //Setting 닫기
            case SETTING_EXIT:
                ObjSetting.SetActive(false);
                isVolumeChange = false;
                // Rotation speed takes the slider value only when the panel closes, not while the
                // slider is dragged.
                PlayerControl.pControl.fRotSpeed = SlReception.value;
                break;
            //Map 열기
            case MAP:
                // Positions the symbols and picks the map sprite for the current stage before the
                // panel is shown.
                SettingMap();
                ObjMap.SetActive(true);
                break;
            //Map 닫기
            case MAP_EXIT:
                // Indexes by the current stage. For example, in STAGE2 it reads isGetMap[1], and
                // effect 17 plays only when that floor's map is owned.
                if(isGetMap[nGameState - 1])
                {
                    StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(17, 0.5f));
                }

                ObjMap.SetActive(false);
                break;
            //Title로 돌아가는 버튼
            case CONFIRM:
                // Picks a random banner image before the confirm popup appears.
                TacticsBanner();
                ObjConfirm.SetActive(true);
                break;
            //Yes 버튼
            case MAIN_MENU:
                // Shows a rewarded ad, then loads the Title scene.
                UnityAdsHelper.uAdsHelper.ShowRewardedAd();
                SceneManager.LoadScene("Title");
                break;
            //No 버튼
            case CANCEL:
                ObjConfirm.SetActive(false);
                break;
            //낚시할 미술 사진 버튼
            case TOUCH_ART:
                // Uses the index stored by CloserArt when the player approached the art.
                TouchArt(nArtNum);
                break;
            //가짜 미술 사진 버튼
            case TOUCH_FAKE:
                TouchFakeArt(nArtNum);
                break;
            //Retry 버튼
            case RETRY:
                UnityAdsHelper.uAdsHelper.ShowRewardedAd();
                // Reloading the Game scene rebuilds this manager through Awake, so all flags and
                // random picks start fresh.
                SceneManager.LoadScene("Game");
                break;
            //리뷰 이벤트 버튼 확인
            case REVIEW:
                // Opens the store page for the review, then hides the popup for the rest of this
                // scene.
                Application.OpenURL("market://details?id=com.dorrizo.missing");
                nReview = 1;
                ObjReview.SetActive(false);
                break;
            //리뷰 이벤트 버튼 취소
            case CANCEL_REVIEW:
                // Declining also sets nReview to 1, so the popup is not offered again until the
                // scene reloads.
                nReview = 1;
                ObjReview.SetActive(false);
                break;
            case TUTORIAL:
                // Closes the tutorial popup that StartSetting opened.
                ObjTutorial.SetActive(false);
                break;
            case TACTICS:
                // Chooses between two store pages based on the device's system language.
                if(Application.systemLanguage == SystemLanguage.Korean)
                {
                    Application.OpenURL("market://details?id=com.dorrizo.tacticscrush");
                }
                else
                {
                    Application.OpenURL("market://details?id=com.dorrizo.tacticscrushgb");
                }
                
                break;

        }
    }


    //Sound 세팅 메서드
    public void SoundSetting()
    {
        // The music AudioSource lives on the joystick's BackgroundImage child. It is the same
        // source whose volume Update adjusts from SlBGM.
        AudioSource _aSource = 
            PlayerControl.pControl.ObjJoystick.transform.FindChild("BackgroundImage")
                .transform.GetComponent<AudioSource>();

        // Plays the first BGM clip from SoundManager.
        _aSource.clip = SoundManager.sManager.BGM[0];
        _aSource.Play();
    }

    //현재 어느 스테이지 선택 함수
    public void NowStage(int n)
    {
        // Sets nGameState, activates exactly one stage object, and for stages 1-3 leaves only that
        // floor's map button interactable. END_STAGE instead disables the whole map button and
        // leaves the floor buttons as they were. Any other value changes nothing.
        switch (n)
        {
            case STAGE1:
                nGameState = STAGE1;

                ObjStage[0].SetActive(true);
                ObjStage[1].SetActive(false);
                ObjStage[2].SetActive(false);
                ObjStage[3].SetActive(false);

                BtnFloor[0].interactable = true;
                BtnFloor[1].interactable = false;
                BtnFloor[2].interactable = false;

                break;
            case STAGE2:
                nGameState = STAGE2;

                ObjStage[0].SetActive(false);
                ObjStage[1].SetActive(true);
                ObjStage[2].SetActive(false);
                ObjStage[3].SetActive(false);

                BtnFloor[0].interactable = false;
                BtnFloor[1].interactable = true;
                BtnFloor[2].interactable = false;

                break;
            case STAGE3:
                nGameState = STAGE3;

                ObjStage[0].SetActive(false);
                ObjStage[1].SetActive(false);
                ObjStage[2].SetActive(true);
                ObjStage[3].SetActive(false);

                BtnFloor[0].interactable = false;
                BtnFloor[1].interactable = false;
                BtnFloor[2].interactable = true;

                break;
            case END_STAGE:
                nGameState = END_STAGE;

                ObjStage[0].SetActive(false);
                ObjStage[1].SetActive(false);
                ObjStage[2].SetActive(false);
                ObjStage[3].SetActive(true);

                BtnMap.interactable = false;

                break;
        }
        
        
    }

    //층이 이동할 때 씬이 전환되는 효과
    public IEnumerator WaitNextFloorAnim(int n)
    {
        // The transition animation starts first. The half-second wait means the stage swap and
        // teleport happen partway through it. The player object is captured before the wait.
        StartCoroutine(AnimationControl.aControl.NextFloorSceneAnimation());
        GameObject _objPlayer = PlayerControl.pControl.ObjPlayer;
        yield return new WaitForSeconds(0.5f);
        //0 : 1층 입구 -(화장실)-> 2층 입구
        //1 : 2층 입구 -(계단)-> 1층 입구
        //2 : 2층 입구 -(문)-> 1층 쉼터
        //3 : 1층 쉼터 -(계단)-> 2층 경품
        //4 : 2층 경품 -(문)-> 1층 경품
        //5 : 2층 경품 -(조커카드)-> 3층 지하실
        //6 : 3층 지하실 -(계단)-> 실패엔딩(어둠속으로)
        switch (n)
        {
            case 0:
                //2층 입구로 전환
                NowStage(STAGE2);

                //플레이어 위치 전환
                _objPlayer.transform.position = new Vector3(-5.0f, 3.9f, 0.0f);

                // Facing is set through PlayerControl's rotX and rotY fields, the same fields
                // ResetPlayerRotation fills from the camera.
                PlayerControl.pControl.rotX = 0;
                PlayerControl.pControl.rotY = 90f;
                break;

            case 1:
                //1층 입구로 전환
                NowStage(STAGE2);

                //플레이어 위치 전환
                _objPlayer.transform.position = new Vector3(-9.3f, 3.9f, 85.0f);

                PlayerControl.pControl.rotX = 0;
                PlayerControl.pControl.rotY = 180f;
                break;
            case 2:
                //1층 쉼터로 전환
                NowStage(STAGE3);

                //플레이어 위치 전환
                _objPlayer.transform.position = new Vector3(-27.3f, 3.9f, 25.0f);

                PlayerControl.pControl.rotX = 0;
                PlayerControl.pControl.rotY = 180f;
                break;
            case 3:
                //2층 경품으로 전환
                NowStage(STAGE1);

                //플레이어 위치 전환
                _objPlayer.transform.position = new Vector3(-7.4f, 3.9f, 4.0f);

                PlayerControl.pControl.rotX = 0;
                PlayerControl.pControl.rotY = 90f;
                break;
            case 4:
                //1층 경품으로 전환
                NowStage(STAGE1);

                //플레이어 위치 전환
                _objPlayer.transform.position = new Vector3(-13.2f, 3.9f, 85.2f);

                PlayerControl.pControl.rotX = 0;
                PlayerControl.pControl.rotY = 180f;
                break;
            case 5:
                //3층 지하실
                NowStage(STAGE1);

                //플레이어 위치 전환
                _objPlayer.transform.position = new Vector3(-13.2f, 3.9f, 85.2f);

                PlayerControl.pControl.rotX = 0;
                PlayerControl.pControl.rotY = 180f;
                break;
            case 6:
                //실패엔딩
                NowStage(END_STAGE);

                //플레이어 위치 전환
                _objPlayer.transform.position = new Vector3(0.0f, 3.9f, 0.0f);

                PlayerControl.pControl.rotX = 0;
                PlayerControl.pControl.rotY = 180f;
                // Case 6 uses END_STAGE, which also disables the map button. Values outside 0-6
                // only play the animation.
                break;
        }

    }
    
    //어느 층이든 Key는 각 층마다 3개만 활성화
    public void KeyRandomSet()
    {
        // Draws three key indexes from 0-7, retrying on duplicates by stepping i back. For
        // example, draws 5 then 5: at i = 1, j = 0 matches, so i becomes 0, key 5 is re-activated
        // harmlessly, and the loop increments back to i = 1 to draw again. The chosen indexes are
        // activated in all three stages. Keys not chosen keep their scene active state.
        for (int i = 0; i < 3; i++)
        {
            nTemp[i] = Random.Range(0, ObjKey.Length);

            for (int j = 0; j < i; j++)
            {
                if (nTemp[i] == nTemp[j])
                {
                    i--;
                }
            }

            ObjKey[nTemp[i]].SetActive(true);
            ObjKey2[nTemp[i]].SetActive(true);
            ObjKey3[nTemp[i]].SetActive(true);
        }
    }

    //어느 층이든 Note는 각 층마다 1개만 활성화
    public void NoteRandomSet()
    {
        // The loop runs once, so the duplicate check never executes. One index, 0 or 1, is drawn
        // and the same note is activated in stages 2 and 3.
        for(int i = 0; i < 1; i++)
        {
            nTemp[i] = Random.Range(0, ObjNote2.Length);

            for(int j = 0; j < i; j++)
            {
                if(nTemp[i] == nTemp[j])
                {
                    i--;
                }
            }


            //랜덤으로 정해진 노트만 활성화
            //Stage2
            ObjNote2[nTemp[i]].SetActive(true);

            //Stage3
            ObjNote3[nTemp[i]].SetActive(true);
        }

    }

    //도구 및 아이템 사용시 player의 심박수 증가
    public void HeartAttack(int n)
    {
        // Raises PlayerControl's heartbeat by 5, 10 or 20 for n = 0, 1 or 2; any other n does
        // nothing. For example, 130 plus case 1 gives 140, which triggers GameOver on the next
        // Update.
        switch(n)
        {
            //플레이어의 심박수 증가량(5)
            case 0:
                PlayerControl.pControl.nNowBeat += 5;
                break;
            //플레이어의 심박수 증가량(10)
            case 1:
                PlayerControl.pControl.nNowBeat += 10;
                break;
            //플레이어의 심박수 증가량(20)
            case 2:
                PlayerControl.pControl.nNowBeat += 20;
                break;
        }
        
    }

    //게임 시작 시 Art 랜덤으로 1개씩 활성화
    //tag의 null, Art이렇게 두개로 구분
    public void ArtRandomSet()
    {
        // Random.Range with ints excludes the maximum, so this picks one of 0-2 for stage 1 and
        // one of 3-5 for stage 2. The stage 3 slots draw from 6-10 and reject repeats among slots
        // 2-4. Only the chosen objects are tagged "Art". Indexes 11-24 are never picked here, so
        // those objects keep their scene tags.
        nRandNum[0] = Random.Range(0, 3);
        nRandNum[1] = Random.Range(3, 6);
        //Stage 3의 Art 5개 중 3개를 중복 없이 선택
        for (int i = 2; i < nRandNum.Length; i++)
        {
            nRandNum[i] = Random.Range(6, 11);
            //스테이지 별 Art까지 검사
            for (int m = 2; m < i; m++)
            {
                if (nRandNum[i] == nRandNum[m])
                {
                    i--;
                }
            }
        }

        for (int j = 0; j < nRandNum.Length; j++)
        {
            // Tags each chosen index as a real art. For example, nRandNum {1, 4, 6, 9, 7} tags
            // art_01, art_04, art_06, art_09 and art_07.
            ObjArt[nRandNum[j]].tag = "Art";
        }
    }

    
    /// <summary>
    /// Moves the given ghost to one of 13 preset points chosen by index and returns the resulting
    /// position. Any other index leaves the ghost where it is and returns its current position.
    /// </summary>
    public Vector3 GhostPosition(GameObject _objGhost, int _nPosNum)
    {
        //유령 등장에 필요한 위치좌표 및 확률
        switch (_nPosNum)
        {
            //위치1
            case 0:
                _objGhost.transform.position = new Vector3(0f, 0.3f, 18.0f);
                break;
            case 1:
                _objGhost.transform.position = new Vector3(9.26f, 0.3f, 5.0f);
                break;
            case 2:
                _objGhost.transform.position = new Vector3(22.3f, 0.4f, 62.6f);
                break;

            //위치2
            case 3:
                _objGhost.transform.position = new Vector3(-22f, 0.4f, 77.2f);
                break;
            case 4:
                _objGhost.transform.position = new Vector3(21.7f, 0.4f, 0f);
                break;
            case 5:
                _objGhost.transform.position = new Vector3(-6.21f, 0.3f, 107.4f);
                break;

            //위치3
            case 6:
                _objGhost.transform.position = new Vector3(24.2f, 0.4f, 107.4f);
                break;
            case 7:
                _objGhost.transform.position = new Vector3(19.2f, 0.3f, 97.0f);
                break;
            case 8:
                _objGhost.transform.position = new Vector3(-10.7f, 0.3f, 44.5f);
                break;

            //위치4
            case 9:
                _objGhost.transform.position = new Vector3(14.3f, 0.4f, 139.0f);
                break;
            case 10:
                _objGhost.transform.position = new Vector3(17.0f, 0.4f, 94.9f);
                break;
            case 11:
                _objGhost.transform.position = new Vector3(8.83f, 0.3f, 86.0f);
                break;

            case 12:
                _objGhost.transform.position = new Vector3(4.3f, 0.4f, 38f);
                break;
            default:
                break;
        }

        return _objGhost.transform.position;
    }

    //지상1층에서 비스트매니를 맞닥뜨렸을 때 연출
    public IEnumerator SetSectorOn(int nStageNum, int nSectorNum, float fTime)
    {
        // Must be started with StartCoroutine. After fTime seconds it always hides stage 2's
        // sector 2, then shows Sect<nSectorNum> in stage nStageNum. For example, (1, 3, 2f) swaps
        // stage 2's Sect2 for Sect3 after two seconds.
        yield return new WaitForSeconds(fTime);
        ObjSector2[2].SetActive(false);
        ObjStage[nStageNum].transform.FindChild("Sect" + nSectorNum).gameObject.SetActive(true);
    }

    //지상 2층 또는 쉼터의 어둠에서 벗어났을 때 환영 Ghost 활성화 및 Ghost2의 SetActive를 false(본체 Ghost)
    public void SetIllusion()
    {
        //환영 Ghost가 가리키는 것은 둘중 하나의 Ghost가 활성화 되어야하기 때문에
        //Ghost의 관하여 체크를 하지 않음
        if (isGhostIllusion == true)
        {
            // Ghost 1 is placed at a fixed point facing 180 degrees with its sound disabled. This
            // depends on the AudioSource that StartSetting added, and it does nothing unless
            // isGhostIllusion is set.
            ObjGhost[1].transform.position = new Vector3(-17.8f, 0.4f, 71.7f);
            ObjGhost[1].transform.eulerAngles = new Vector3(0, 180, 0);

            ObjGhost[1].GetComponent<AudioSource>().enabled = false;

            ObjGhost[1].SetActive(true);
        }
    }

    //플레이어가 어떠한 미술 사진에 다가갔을 때 일어나는 이벤트(터치 -> 획득)
    public void CloserArt(Collider col)
    {
        // Reads name characters 4-5 as the art index. For example, "art_07" gives 7, which must
        // match the ObjArt slot built in Awake.
        nArtNum = int.Parse(col.gameObject.name.Substring(4, 2)); 
        BtnCaptureArt.gameObject.SetActive(true);
    }

    public void TouchArt(int n)
    {
        // The shutter, stamp and picture animations run in parallel. The camera is turned toward
        // the art, and ResetPlayerRotation then copies that view into PlayerControl's stored
        // angles.
        StartCoroutine(AnimationControl.aControl.CameraShutter());
        StartCoroutine(AnimationControl.aControl.RealArtStampEff(n));
        StartCoroutine(AnimationControl.aControl.GetPictureAnim());
        PlayerControl.pControl.ObjGameCamera.transform.LookAt(ObjArt[n].transform);

        ResetPlayerRotation();
        StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(12, 0.5f));

        // If n is one of the real arts, the capture button hides, the art is renamed and its
        // collider disabled so it no longer raises trigger events, and its nRandNum entry becomes
        // -1 so it cannot match again.
        for (int j = 0; j < nRandNum.Length; j++)
        {
            if (n == nRandNum[j])
            {
                BtnCaptureArt.gameObject.SetActive(false);

                ObjArt[n].name = "FindArt";
                ObjArt[n].GetComponent<BoxCollider>().enabled = false;
                nRandNum[j] = -1;
            }
        }
    }

    /// <summary>
    /// Each collected picture bumps the count and refreshes the UI. With 1 or more, Move1 and Move2
    /// become triggers, which no longer block movement. With 2 or more, Picture2 shows and Move3
    /// opens as well.
    /// </summary>
    public void AfterGetPicture()
    {
        PlayerControl.pControl.nPicCount += 1;
        PlayerControl.pControl.PlayerSettingUI();

        if (PlayerControl.pControl.nPicCount > 0)
        {
            ObjMove[0].GetComponent<BoxCollider>().isTrigger = true;
            ObjMove[1].GetComponent<BoxCollider>().isTrigger = true;
        }
        if (PlayerControl.pControl.nPicCount > 1)
        {
            ObjPicture2.SetActive(true);
            ObjMove[2].GetComponent<BoxCollider>().isTrigger = true;
        }
    }

    public void CloserFakeArt(Collider col)
    {
        // Same name parsing as CloserArt, so fake arts must also be named art_NN.
        nArtNum = int.Parse(col.gameObject.name.Substring(4, 2));
        BtnCaptureFakeArt.gameObject.SetActive(true);
    }

    public void TouchFakeArt(int n)
    {
        // The button is hidden and the collider disabled before the effects start, so the same
        // fake art cannot be captured twice.
        BtnCaptureFakeArt.gameObject.SetActive(false);
        ObjArt[n].name = "WrongArt";
        ObjArt[n].GetComponent<BoxCollider>().enabled = false;

        StartCoroutine(AnimationControl.aControl.CameraShutter());
        StartCoroutine(AnimationControl.aControl.FakeArtBloodEff(n));
        PlayerControl.pControl.ObjGameCamera.transform.LookAt(ObjArt[n].transform);

        ResetPlayerRotation();
    }

    public void SettingMap()
    {
        // Places the five symbol labels for the current stage. Labels not used on stages 1 and 2
        // are all parked at (0, -380). Only stages 1 and 2 differ in whether the exit label shows.
        switch (nGameState)
        {
            case STAGE1:
                TxExit.gameObject.SetActive(true);
                TxSymbol[0].gameObject.transform.localPosition = new Vector3(-285f, 105f, 0);
                TxSymbol[1].gameObject.transform.localPosition = new Vector3(-285f, -117f, 0);
                TxSymbol[2].gameObject.transform.localPosition = new Vector3(310f, 115f, 0);
                TxSymbol[3].gameObject.transform.localPosition = new Vector3(0f, -380f, 0);
                TxSymbol[4].gameObject.transform.localPosition = new Vector3(0f, -380f, 0);

                break;
            case STAGE2:
                TxExit.gameObject.SetActive(false);
                TxSymbol[0].gameObject.transform.localPosition = new Vector3(-142f, -96f, 0);
                TxSymbol[1].gameObject.transform.localPosition = new Vector3(-285f, 41f, 0);
                TxSymbol[2].gameObject.transform.localPosition = new Vector3(242f, 68f, 0);
                TxSymbol[3].gameObject.transform.localPosition = new Vector3(0f, -380f, 0);
                TxSymbol[4].gameObject.transform.localPosition = new Vector3(0f, -380f, 0);

                break;
            case STAGE3:
                TxExit.gameObject.SetActive(false);
                TxSymbol[0].gameObject.transform.localPosition = new Vector3(-249f, -104f, 0);
                TxSymbol[1].gameObject.transform.localPosition = new Vector3(-234f, 91f, 0);
                TxSymbol[2].gameObject.transform.localPosition = new Vector3(-122f, -28f, 0);
                TxSymbol[3].gameObject.transform.localPosition = new Vector3(8f, -22f, 0);
                TxSymbol[4].gameObject.transform.localPosition = new Vector3(257f, 97f, 0);

                break;
        }

        // The map image and paper appear only if this floor's map is owned. For example, STAGE3
        // shows SpMap[2] when isGetMap[2] is set; otherwise both are hidden.
        if(isGetMap[nGameState - 1])
        {
            StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(16, 0.5f));

            ImgMap.sprite = SpMap[nGameState - 1];
            ImgMap.gameObject.SetActive(true);
            ImgPaper.gameObject.SetActive(true);
        }
        else
        {
            ImgMap.gameObject.SetActive(false);
            ImgPaper.gameObject.SetActive(false);
        }

    }

    //Ghost와 마주침
    public IEnumerator GameOver()
    {
        // The flag is set before the first yield, so Update cannot start a second run during the
        // two-second delay.
        isGameOver = true;

        yield return new WaitForSeconds(2.0f);

        // The panel and fade proceed only if isGameOver is still set after the delay.
        if(isGameOver == true)
        {
            ObjGameOver.SetActive(true);

            // The review popup is offered only while nReview is still 0.
            if(nReview == 0)
            {
                ObjReview.SetActive(true);
            }
            
            while (_fColorA < 1.0f)
            {
                // Assigned as a Vector4, which converts implicitly to Color. The colour stays a
                // fixed dark red while alpha rises.
                TxGameOver.color = new Vector4(0.75f, 0.05f, 0.05f, _fColorA);
                // Alpha grows by 0.005 per frame, so the fade takes about 200 frames, roughly 3.3
                // seconds at the 60 fps target.
                _fColorA += 0.005f;
                yield return null;

                if(_fColorA >= 1.0f)
                {
                    // After the fade completes, a one-second pause runs before the main-menu and
                    // retry buttons appear.
                    yield return new WaitForSeconds(1.0f);

                    BtnMainMenu2.gameObject.SetActive(true);
                    BtnRetry.gameObject.SetActive(true);

                    break;
                }
                
            }
        }

        // Clearing the flag lets Update start GameOver again if the heartbeat is still at or above
        // 140.
        isGameOver = false;
    }

    //Player의 위치 초기화
    public void ResetPlayerRotation()
    {
        // Copies the camera's current euler angles into PlayerControl, so rotation continues from
        // wherever LookAt pointed the camera.
        Vector3 eulerRot = PlayerControl.pControl.ObjGameCamera.transform.eulerAngles;
        PlayerControl.pControl.rotX = eulerRot.x;
        PlayerControl.pControl.rotY = eulerRot.y;
    }

    /// <summary>
    /// Movement and rotation are always enabled or disabled together.
    /// </summary>
    public void PlayerMoveControl(bool isControl)
    {
        if(isControl == true)
        {
            PlayerControl.pControl.isCanMove = true;
            PlayerControl.pControl.isCanRot = true;
        }
        else if(isControl == false)
        {
            PlayerControl.pControl.isCanMove = false;
            PlayerControl.pControl.isCanRot = false;
        }
    }

    public void TacticsBanner()
    {
        // Picks 0, 1 or 2 (the maximum is excluded) and loads Banner/0, Banner/1 or Banner/2. A
        // missing asset leaves the banner sprite null.
        int iRandNum = Random.Range(0, 3);

        ImgBanner.sprite = Resources.Load("Banner/" + iRandNum, typeof(Sprite)) as Sprite;
    }
}
