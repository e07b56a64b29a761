/*
 * Moves and turns a first-person player from the keyboard axes or two on-screen joysticks, and
 * keeps a heart-rate value that rises while the player walks and falls while standing still. It
 * also reacts to collisions and trigger volumes by opening doors, collecting keys and notes,
 * moving between floors and starting per-floor scare effects. Awake must run first: it stores the
 * instance in the static pControl, finds scene objects by name and parents the camera to the
 * player. PlayerMovement, PlayerRotation and PlayerHeartBeat are public, and nothing in this class
 * calls them. PlayerMovement writes RotDir and HeartBeatControl reads it, so running movement
 * before the heartbeat gives the heart rate the current frame's speed. Most trigger reactions
 * branch on GameManager.gManager.nGameState, so the same volume name can do something different on
 * each floor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    // static PlayerControl Properties
    public static PlayerControl pControl;

    // Player can not move when isCanMove's value is false, can move when isCanMove's value is true
    public GameObject ObjJoystick;
    /// <summary>
    /// Awake does not set either joystick, so both must be assigned before PlayerMovement or
    /// PlayerRotation runs, since each dereferences its joystick on every call.
    /// </summary>
    public VirtualJoystick MoveJoystick;
    public VirtualJoystick RotJoystick;
    /// <summary>
    /// World-space horizontal step direction scaled by input strength (0 to 1). HeartBeatControl
    /// uses its length as the player's speed, and it keeps its last value while isCanMove is false.
    /// </summary>
    public Vector3 RotDir;
    private Transform camTransform;
    public bool isCanMove;
    public bool isCanRot;
    public float fMoveSpeed;
    public float fRotSpeed;
    // rotation, horizontal, vertical value
    public float rotX;
    public float rotY;
    // about player control basic elements
    public GameObject ObjGameCamera;
    public GameObject ObjPlayer;
    // heartbeat state integer
    public int nBeatState;
    /// <summary>
    /// Stays -1 until the first-floor "Room0" trigger sets it to 0, which is what lets the
    /// first-floor "Sect0" glitch fire.
    /// </summary>
    public int nSectorState;
    // about heartbeat state
    public GameObject ObjHeart;
    public GameObject ObjBeat;
    private Animator _pAnimator;
    private Text _txBeat;
    /// <summary>
    /// A float despite its prefix, because HeartBeatControl changes it by fractions such as 0.01
    /// per call.
    /// </summary>
    public float nNowBeat;
    public int nMinBeat;
    public int nMaxBeat;
    // about player information
    public int nKeyCount;
    public int nPicCount;
    private Text _txKeyCount;
    private Text _txPicCount;


    private void Awake()
    {
        // static instance setting
        pControl = this;
        // initailize movement state
        isCanMove = true;
        isCanRot = true;
        fMoveSpeed = 5.5f;
        nBeatState = 0;
        nSectorState = -1;
        // Starting at nMinBeat means the heart rate begins at its floor, in band 0.
        nNowBeat = 90.0f;
        nMinBeat = 90;
        nMaxBeat = 140;
        // rotation setting
        fRotSpeed = 2.0f;
        rotX = 0.0f;
        rotY = 0.0f;
        // player's key, pic information setting
        nKeyCount = 0;
        nPicCount = 0;

        // player's UI object setting
        ObjJoystick = GameObject.Find("VirtualJoystick");
        // GameObject.Find returns null when no active object has the name, so a missing or
        // inactive "VirtualJoystick", "GameCamera" or "Player" makes the lookups below throw.
        camTransform = GameObject.Find("GameCamera").transform;
        ObjGameCamera = GameObject.Find("GameCamera");
        ObjPlayer = GameObject.Find("Player");
        ObjHeart = ObjJoystick.transform.FindChild("ImgHeart").gameObject;
        ObjBeat = ObjHeart.transform.FindChild("Tx_Beat").gameObject;
        _pAnimator = ObjHeart.transform.GetComponent<Animator>();
        _txBeat = ObjHeart.transform.FindChild("Tx_Beat").GetComponent<Text>();
        // Child paths are relative to the joystick canvas, so the key counter must sit at
        // Key/Tx_KeyCount under it.
        _txKeyCount = ObjJoystick.transform.FindChild("Key/Tx_KeyCount").GetComponent<Text>();
        _txPicCount = ObjJoystick.transform.FindChild("Picture/Tx_PictureCount").GetComponent<Text>();

        // camera's position and rotation setting
        ObjGameCamera.transform.SetParent(ObjPlayer.transform);
        ObjGameCamera.transform.localPosition = Vector3.zero;
        // Seeds the rotation accumulators from the camera's current angles, which PlayerRotation
        // then adds to.
        rotX = ObjGameCamera.transform.eulerAngles.x;
        rotY = ObjGameCamera.transform.eulerAngles.y;
    }


    // Player's moving method
    public void PlayerMovement()
    {
        // What happens when joystick is changed
        if (isCanMove)
        {
            // Local input vector: x is strafe and z is forward. y stays zero, so the later
            // flattening only has to undo camera pitch.
            Vector3 forward = Vector3.zero;

            forward.x = Input.GetAxis("Horizontal");
            forward.z = Input.GetAxis("Vertical");

            // keyboard control
            if (forward.magnitude > 1)
                forward.Normalize();

            // Virtual Joystick control
            if (MoveJoystick.InputDirection != Vector3.zero)
                forward = MoveJoystick.InputDirection;

            // character will be moved to direction of camera
            RotDir = camTransform.TransformDirection(forward);
            // Dropping y and rescaling keeps pitch from slowing the walk. For example, forward
            // (0,0,1) with the camera pitched 10° becomes about (0,-0.17,0.98), which flattens to
            // (0,0,0.98) and is restored to length 1. Zero input gives a zero vector.
            RotDir = new Vector3(RotDir.x, 0.0f, RotDir.z);
            RotDir = RotDir.normalized * forward.magnitude;

            // RotDir.y is zero after flattening, so height is untouched. At full tilt and 60
            // frames per second the step is about 5.5 × 0.0167 ≈ 0.09 units per frame.
            ObjPlayer.transform.localPosition += new Vector3(RotDir.x * fMoveSpeed * Time.deltaTime, RotDir.y, RotDir.z * fMoveSpeed * Time.deltaTime);
        }
    }


    // Player's rotation method (using keyboard(pc) or virtual joystick(mobile))
    public void PlayerRotation()
    {
        // Reads the same Horizontal and Vertical axes as PlayerMovement, so with a keyboard the
        // same keys both move and turn whenever both methods run.
        if (isCanRot)
        {
            Vector3 forward = Vector3.zero;

            forward.x = Input.GetAxis("Horizontal");
            forward.z = Input.GetAxis("Vertical");

            // keyboard control
            if (forward.magnitude > 1)
                forward.Normalize();

            // Virtual Joystick control
            if (RotJoystick.InputDirection != Vector3.zero)
                forward = RotJoystick.InputDirection;

            // rotation
            rotX -= forward.z * fRotSpeed;
            rotY += forward.x * fRotSpeed;
            // For example, rotX at 9 with z of -1 becomes 11 and is clamped to 10. Yaw is never
            // clamped and can grow without bound.
            rotX = Mathf.Clamp(rotX, -10, 10);

            // Sets world angles with zero roll. This overwrites any rotation applied elsewhere,
            // such as PlayerLookAt, with the stored rotX and rotY.
            ObjGameCamera.transform.eulerAngles = new Vector3(rotX, rotY, 0.0f);
        }
    }


    // Player's status UI setting method
    public void PlayerSettingUI()
    {
        // number of keys, photos UI text setting
        _txKeyCount.text = nKeyCount.ToString("N0");
        // "N0" prints whole numbers with the culture's group separator, so 1234 shows as "1,234"
        // in an English culture.
        _txPicCount.text = nPicCount.ToString("N0");
    }


    // Player's heartbeat setting method
    public void PlayerHeartBeat()
    {
        // heartbeat state setting
        HeartBeatControl();
        // heartbeat's animation setting (according to heartbeat state)
        HeartBeatAnimation();
        // heartbeat's sound setting
        SoundManager.sManager.HeartSoundControl();
    }


    // HeartBeatControl : Control the player's heartbeat
    public void HeartBeatControl()
    {
        // heartbeat's value is increased per frame while the player moves
        // and decreased while the player stands still
        _txBeat.text = nNowBeat.ToString("N0");

        // Speed is 0 to 1 from the last PlayerMovement call, and 0.6 or more counts as moving in
        // every band below.
        float fPlayerMagnitude = RotDir.magnitude;

        // heartbeat state setting
        if (nNowBeat < 110)                         nBeatState = 0;
        else if (nNowBeat >= 110 && nNowBeat < 120) nBeatState = 1;
        else if (nNowBeat >= 120 && nNowBeat < 128) nBeatState = 2;
        else if (nNowBeat >= 130 && nNowBeat < 140) nBeatState = 3;

        // Values from 128 up to 130, and 140 or above, match no band, so nBeatState keeps its
        // previous value. Rising from band 2 it stays 2 until 130, and falling from band 3 it
        // stays 3 until below 128.
        switch (nBeatState)
        {
            // heartbeat's a value is slowly increased per frame while moving
            case 0:
                // Band 0 rises at 0.01 per call, so climbing from 90 to 110 takes 2000 moving
                // calls, about 33 s at 60 calls per second. Limits are checked before the change,
                // so the value can end one step past nMinBeat or nMaxBeat.
                if (fPlayerMagnitude >= 0.6f && nNowBeat <= nMaxBeat) nNowBeat += 0.01f;
                else if (fPlayerMagnitude < 0.6f && nNowBeat > nMinBeat) nNowBeat -= 0.01f;
                break;

            // if player moves, heartbeat's a value is increased more fast
            case 1:
                // Higher bands rise faster and fall faster when idle: band 1 rises at 0.012 and
                // falls at 0.02, and band 2 rises at 0.014 and falls at 0.03.
                if (fPlayerMagnitude >= 0.6f && nNowBeat <= nMaxBeat) nNowBeat += 0.012f;
                else if (fPlayerMagnitude < 0.6f && nNowBeat > nMinBeat) nNowBeat -= 0.02f;
                break;

            // if player moves, heartbeat's a value is increased per frame
            case 2:
                if (fPlayerMagnitude >= 0.6f && nNowBeat <= nMaxBeat) nNowBeat += 0.014f;
                else if (fPlayerMagnitude < 0.6f && nNowBeat > nMinBeat) nNowBeat -= 0.03f;
                break;

            // heartbeat's a value is decreased per frame
            case 3:
                // Band 3 falls on every call whether or not the player moves, so the heart rate
                // drifts back toward band 2.
                if (nNowBeat > nMinBeat) nNowBeat -= 0.03f;
                break;
        }
    }

    // HeartBeatAnimation : Heartbeat's animation setting
    public void HeartBeatAnimation()
    {
        // Exactly one of the four flags is true after each known state. Any other value leaves the
        // animator unchanged.
        switch (nBeatState)
        {
            case 0:
                _pAnimator.SetBool("isLow", true);
                _pAnimator.SetBool("isMedium", false);
                _pAnimator.SetBool("isHigh", false);
                _pAnimator.SetBool("isVeryHigh", false);
                break;

            case 1:
                _pAnimator.SetBool("isLow", false);
                _pAnimator.SetBool("isMedium", true);
                _pAnimator.SetBool("isHigh", false);
                _pAnimator.SetBool("isVeryHigh", false);
                break;

            case 2:
                _pAnimator.SetBool("isLow", false);
                _pAnimator.SetBool("isMedium", false);
                _pAnimator.SetBool("isHigh", true);
                _pAnimator.SetBool("isVeryHigh", false);
                break;

            case 3:
                _pAnimator.SetBool("isLow", false);
                _pAnimator.SetBool("isMedium", false);
                _pAnimator.SetBool("isHigh", false);
                _pAnimator.SetBool("isVeryHigh", true);
                break;
        }
    }


    // When Player stops bumping a wall or door, the player's rigidbody is reset
    void OnCollisionExit(Collision col)
    {
        // Only Wall and Door contacts toggle the body kinematic and back. LockedDoor and other
        // contacts leave the rigidbody untouched.
        if (col.gameObject.CompareTag("Wall") || col.gameObject.CompareTag("Door"))
        {
            ObjPlayer.GetComponent<Rigidbody>().isKinematic = true;
            ObjPlayer.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // when player bumped with door, it will be opened
        if (col.transform.CompareTag("Door"))
        {
            // The Animator is taken from the collider's parent, so each door collider must be a
            // child of the animated door object.
            Animator pAnimator = col.transform.parent.GetComponent<Animator>();
            pAnimator.SetBool("Open", true);

            // Substring(0, 4) throws when the name is shorter than four characters, so names of
            // Door- and LockedDoor-tagged objects need at least four. Only names starting with
            // "Door" play the door sound.
            if (col.gameObject.name.Substring(0, 4) == "Door")
            {
                StartCoroutine(SoundManager.sManager.SetDoorSound(col.gameObject));
            }
        }

        // when player bumped with locked doo, it can not be opened unless player has keys
        else if (col.transform.CompareTag("LockedDoor"))
        {
            // Door will be opened, key will be removed when player has to key
            if (nKeyCount > 0 && col.gameObject.name.Substring(0, 4) == "Door")
            {
                Animator pAnimator = col.transform.parent.GetComponent<Animator>();
                pAnimator.SetBool("Open", true);
                // One key is spent per opening, and the UI is refreshed straight away so the
                // counter matches.
                nKeyCount -= 1;
                PlayerSettingUI();

                if (col.gameObject.name.Substring(0, 4) == "Door")
                {
                    // Message indices are passed to AnimationControl as they are: 7 on a
                    // successful unlock here, and 0 when the unlock fails below.
                    StartCoroutine(AnimationControl.aControl.OutputMessage(7));
                    StartCoroutine(SoundManager.sManager.SetDoorSound(col.gameObject));
                }
            }
            // Door will not be opened when player has not to key
            else
            {
                // Reached with no keys or with a name not starting with "Door". The lock sound is
                // a direct call, not a coroutine.
                StartCoroutine(AnimationControl.aControl.OutputMessage(0));
                SoundManager.sManager.SetLockDoorSound(col.gameObject);
            }
        }

        // Runs for every collision whatever its tag. Only Move1 to Move3 show a message here, and
        // all three show message 3.
        switch (col.gameObject.name)
        {
            case "Move1":
                StartCoroutine(AnimationControl.aControl.OutputMessage(3));
                break;

            case "Move2":
                StartCoroutine(AnimationControl.aControl.OutputMessage(3));
                break;

            case "Move3":
                StartCoroutine(AnimationControl.aControl.OutputMessage(3));
                break;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // show output message for how to go to next floor
        switch(col.gameObject.name)
        {
            // Move1 to Move5 map to WaitNextFloorAnim indices 0 to 4.
            case "Move1":
                StartCoroutine(GameManager.gManager.WaitNextFloorAnim(0));

                break;

            case "Move2":
                StartCoroutine(GameManager.gManager.WaitNextFloorAnim(1));

                break;

            case "Move3":
                StartCoroutine(GameManager.gManager.WaitNextFloorAnim(2));

                break;

            case "Move4":
                StartCoroutine(GameManager.gManager.WaitNextFloorAnim(3));

                break;

            case "Move5":
                StartCoroutine(GameManager.gManager.WaitNextFloorAnim(4));

                break;

            case "Move6":
                // Nothing in this class increases nPicCount, so reaching the ending depends on it
                // being raised elsewhere to at least 5.
                if (nPicCount < 5)
                {
                    StartCoroutine(GameManager.gManager.WaitNextFloorAnim(5));
                }
                else
                {
                    // nGameState is increased before the floor blocks below read it in this same
                    // call, and Move6 matches no SectN name there.
                    GameManager.gManager.nGameState += 1;
                    StartCoroutine(GameManager.gManager.WaitNextFloorAnim(6));
                    StartCoroutine(AnimationControl.aControl.EndingSceneSetting());
                }
                    
                break;

            case "Exit":
                StartCoroutine(AnimationControl.aControl.OutputMessage(4));
                break;
        }


        #region First Floor Setting
        // Show Ghost's Picture And Ghost's Movement
        if (GameManager.gManager.nGameState == 1)
        {
            // Section names repeat on every floor, so which effect a "SectN" volume triggers
            // depends on nGameState. Outside states 1 to 3 no section effect runs.
            switch (col.gameObject.name)
            {
                case "Room0":
                    nSectorState = 0;
                    break;

                // It shows corpse and ghost changes image as corpse, flickering in front of the player.
                case "Sect0":
                    // nSectorState is not reset in this class, so after Room0 this glitch starts
                    // again on every entry into Sect0.
                    if (nSectorState == 0)
                    {
                        StartCoroutine(AnimationControl.aControl.GhostEffect_Glitch(0, 0, 0, col));
                    }

                    break;

                // It shows upside down corpse, the picture become clear, then collapse.
                case "Sect1":
                    // Sect1 and Sect2 index ObjSector up to 2, so the array needs at least three
                    // entries.
                    GameManager.gManager.ObjSector[2].SetActive(true);
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(0, 0, 0.8f, col));
                    break;

                case "Sect2":
                    GameManager.gManager.ObjSector[1].SetActive(false);
                    GameManager.gManager.ObjSector[2].SetActive(false);
                    StartCoroutine(AnimationControl.aControl.GhostEffect_2());
                    break;

                // It shows picture in the bathroom. 
                case "Sect3":
                    StartCoroutine(AnimationControl.aControl.ShowGhostImage(0, col));
                    break;

                // Playing the creepy sound.
                case "Sect4":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(2, 2, 0.5f, col));
                    break;

                case "Sect5":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(2, 2, 0.5f, col));
                    break;

                // Corpse image is coming out in the scene behind the shoji. 
                case "Sect6":
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Glitch(0, 1, 0, col));
                    break;

                case "Sect7":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(3, 3, 0.5f, col));
                    break;

                // It shows ghost's picture in the room.
                case "Sect8":
                    StartCoroutine(AnimationControl.aControl.ShowGhostImage(0, col));
                    break;

                case "Sect9":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(19, 19, 0.2f, col));
                    StartCoroutine(AnimationControl.aControl.GhostEffect_3());
                    break;

                case "Sect10":
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Bathroom(col));
                    break;

                // Creepy sound in front and a flying chair.
                case "Sect11":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(7, 7, 0.5f, col));
                    StartCoroutine(AnimationControl.aControl.ObjectEffect_FlyingChair());
                    break;

                case "Sect12":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(25, 25, 0.8f, col));
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Blink(0, 8, col));
                    break;
            }
        }
        #endregion

        #region Second Floor Setting
        // Second floor setting
        else if (GameManager.gManager.nGameState == 2)
        {
            switch (col.gameObject.name)
            {
                // It shows picture when first enter(TriggerEnter).
                case "Sect0":
                    StartCoroutine(AnimationControl.aControl.ShowGhostImage(1, col));
                    break;

                // Creepy sound when enter(TriggerEnter).
                case "Sect1":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(4, 4, 0.5f, col));
                    break;

                case "Sect2":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(5, 5, 0.5f, col));
                    // Arguments are passed to GameManager as they are and are not interpreted
                    // here.
                    StartCoroutine(GameManager.gManager.SetSectorOn(1, 3, 3.0f));
                    break;

                case "Sect3":
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Glitch(1, 2, 1, col));
                    break;

                case "Sect4":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(6, 6, 0.5f, col));
                    break;

                // If you come in the scene, BGM is changed.
                case "Sect5":
                    StartCoroutine(SoundManager.sManager.BGM_Change());
                    break;

                case "Sect6":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(13, 13, 0.5f, col));
                    break;

                case "Sect7":
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Glitch(1, 3, 2, col));
                    break;

                case "Sect8":
                    StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(25, 0.8f));
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Blink(1, 9, col));
                    break;

                case "Sect9":
                    StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(25, 0.8f));
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Blink(1, 10, col));
                    break;

                case "Sect10":
                    StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(25, 0.8f));
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Blink(1, 12, col));
                    break;
            }
        }
        #endregion

        #region Third Floor Setting
        // Third Floor Setting
        else if (GameManager.gManager.nGameState == 3)
        {
            switch (col.gameObject.name)
            {
                case "Sect0":
                    // Unlike the other sections, this one also changes GameManager state directly:
                    // it sets both illusion flags before calling SetIllusion.
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(20, 20, 0.5f, col));
                    StartCoroutine(AnimationControl.aControl.OutputMessage(6));
                    GameManager.gManager.isGhostIllusion = true;
                    GameManager.gManager.isGhostMoved = true;
                    GameManager.gManager.SetIllusion();
                    break;

                case "Sect1":
                    StartCoroutine(AnimationControl.aControl.ShowGhostImage(1, col));
                    break;

                case "Sect2":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(22, 22, 0.5f, col));
                    break;

                case "Sect3":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(8, 8, 1.0f, col));
                    break;

                case "Sect4":
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Glitch(1, 4, 0, col));
                    break;

                case "Sect5":
                    StartCoroutine(AnimationControl.aControl.ShowGhostImage(0, col));
                    break;

                // Playing creepy sound.
                case "Sect6":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(9, 9, 0.5f, col));
                    break;

                case "Sect7":
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Glitch(0, 5, 2, col));
                    break;

                case "Sect8":
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Glitch(1, 6, 1, col));
                    break;

                case "Sect9":
                    StartCoroutine(AnimationControl.aControl.ShowGhostImage(1, col));
                    break;

                case "Sect10":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(23, 23, 0.5f, col));
                    break;

                // TriggerEnter : Creepy sound and ghost blinking.
                case "Sect11":
                    StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(25, 0.8f));
                    StartCoroutine(AnimationControl.aControl.GhostEffect_Blink(0, 11, col));
                    break;

                case "Sect12":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(26, 4, 0.5f, col));
                    break;

                case "Sect13":
                    StartCoroutine(SoundManager.sManager.EffectSoundOn(27, 4, 0.5f, col));
                    break;
            }
        }
        #endregion

        // Item Setting
        switch (col.gameObject.tag)
        {
            // increase the number of keys when player meet key
            case "Key":
                nKeyCount += 1;
                PlayerSettingUI();
                StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(10, 0.5f));
                // Deactivating the key stops it from being collected again on a later entry.
                col.gameObject.SetActive(false);
                break;

            // When player meet note
            case "Note":
                StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(24, 0.5f));
                // Indexes the map flags by floor, so nGameState must be at least 1 and within
                // isGetMap's length, or this throws.
                GameManager.gManager.isGetMap[GameManager.gManager.nGameState - 1] = true;

                // This class never sets isGetNote, so the note animation plays whenever
                // GameManager still reports it false.
                if (!GameManager.gManager.isGetNote)
                {
                    StartCoroutine(AnimationControl.aControl.GetNoteAnim());
                }

                col.gameObject.SetActive(false);
                break;

            // when player meet art
            case "Art":
                // GameManager handles being near an artwork. OnTriggerExit undoes the
                // capture-button state when the player leaves.
                GameManager.gManager.CloserArt(col);
                break;

            // when player meet fakeArt
            case "FakeArt":
                GameManager.gManager.CloserFakeArt(col);
                break;
        }
    }

    // set capture button false
    void OnTriggerExit (Collider col)
    {
        // Both tags take the same path: hide both capture buttons and set nArtNum back to -1,
        // whichever kind of art was left.
        if (col.transform.CompareTag("Art"))
        {
            GameManager.gManager.BtnCaptureArt.gameObject.SetActive(false);
            GameManager.gManager.BtnCaptureFakeArt.gameObject.SetActive(false);
            GameManager.gManager.nArtNum = -1;
        }

        else if (col.transform.CompareTag("FakeArt"))
        {
            GameManager.gManager.BtnCaptureArt.gameObject.SetActive(false);
            GameManager.gManager.BtnCaptureFakeArt.gameObject.SetActive(false);
            GameManager.gManager.nArtNum = -1;
        }
    }

    /// <summary>
    /// Function: PlayerLookAt
    /// Turns the ghost toward the player and the camera toward the ghost
    /// </summary>
    public void PlayerLookAt(int nTargetNum, bool isOn, int nDepth, int nDir, GameObject objGhost, 
        Vector3 ghostPos, float fDistance)
    {
        Vector3 tempPos = ghostPos;
        // Two offset distances, as fractions of fDistance. For example, fDistance 6 gives fDepth1
        // = 2 and fDepth2 ≈ 3.33.
        float fDepth1 = fDistance / 3.0f;
        float fDepth2 = fDistance / 1.8f;

        // set ghost's position and rotation according to the index of dir
        switch(nDir)
        {
            case 0:
                if (isOn && nDepth < 2)  tempPos.z += fDepth1;
                else if (isOn && nDepth > 1) tempPos.z += fDepth2;
                      
                objGhost.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                break;

            case 1:
                if (isOn && nDepth < 2)  tempPos.x -= fDepth1;
                else if (isOn && nDepth > 1) tempPos.x -= fDepth2;
                        
                objGhost.transform.eulerAngles = new Vector3(0f, -90f, 0f);
                break;

            case 2:
                if (isOn && nDepth < 2)  tempPos.x += fDepth1;
                else if (isOn && nDepth > 1) tempPos.x += fDepth2;
                       
                objGhost.transform.eulerAngles = new Vector3(0f, 90f, 0f);
                break;

            case 3:
                if (isOn && nDepth < 2)  tempPos.z -= fDepth1;
                else if (isOn && nDepth > 1) tempPos.z -= fDepth2;

                objGhost.transform.eulerAngles = new Vector3(0f, 180f, 0f);
                break;
        }

        // FindChild returns null when the player has no child named GhostTarget_ plus the number,
        // and the LookAt calls here dereference that result.
        objGhost.transform.LookAt(ObjPlayer.transform.FindChild("GhostTarget_" + nTargetNum));

        // ghost's position will be changed only when isOn value is true
        if (isOn && nDepth == 1)
        {
            objGhost.transform.position = tempPos;
            // The ghost is aimed again after moving, because its first LookAt was computed from
            // the old position.
            objGhost.transform.LookAt(ObjPlayer.transform.FindChild("GhostTarget_" + nTargetNum));
        }

        if (isOn && nDepth == 2)
        {
            objGhost.transform.position = tempPos;
            objGhost.transform.LookAt(ObjPlayer.transform.FindChild("GhostTarget_" + nTargetNum));
        }
      
        // camera looks at the ghost's target
        ObjGameCamera.transform.LookAt(objGhost.transform.FindChild("Target"));
        GameManager.gManager.ResetPlayerRotation();
    }
}
