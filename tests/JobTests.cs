/*
 * Plays the game end to end through Play's helpers. Each test builds the Title or Game scene,
 * drives it with Do commands such as wait, click, touch, leave, drag, axis and slide, and then
 * checks what is shown, heard, printed or stored. Time moves only through the stub engine, at 60
 * frames a second, so a wait of 0.05 s is three frames. A scene asked for with
 * SceneManager.LoadScene is built at the end of the frame that asked for it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// One test a job of the design, each driven from the title as a player would.
public class JobTests
{
    [Fact]
    public void Title_FadesInThenStartsAboutAndExits()
    {
        // The test expects nothing of the title on screen at 1 s, and the fade and all three
        // buttons done by 3.4 s. The About popup closes on a click on itself because its own
        // Button carries the ABOUT_EXIT listener.
        Title();
        Do("wait 1");
        Assert.False(Shown("Canvas/Tx_Title"));
        Assert.False(Shown("Canvas/Btn_Start"));
        Do("wait 2.4");
        Assert.True(Obj("Canvas/ImgBG").GetComponent<Image>().color.r >= 0.99f);
        Assert.True(Shown("Canvas/Tx_Title") && Shown("Canvas/Btn_Start") && Shown("Canvas/Btn_About") && Shown("Canvas/Btn_Exit"));

        Do("click Canvas/Btn_About");
        Assert.True(Shown("Canvas/AboutPopUp"));
        Do("click Canvas/AboutPopUp");
        Assert.False(Shown("Canvas/AboutPopUp"));

        // LoadScene only records the name, so at least one frame (here three) must run before
        // Engine.sceneName reads Game.
        Do("click Canvas/Btn_Start", "wait 0.05");
        Assert.Equal("Game", Engine.sceneName);

        // A fresh title scene means another 3.4 s fade before Exit can be clicked; the stub's
        // Application.Quit only sets Engine.isQuit.
        Title();
        Do("wait 3.4", "click Canvas/Btn_Exit");
        Assert.True(Engine.isQuit);
    }

    [Fact]
    public void GameStart_ShowsTutorialPlaysMusicAndPlacesItems()
    {
        Title();
        Do("wait 3.4", "click Canvas/Btn_Start", "wait 0.05");
        Assert.True(Shown(UI + "TutorialPopUp"));
        Do("click " + UI + "TutorialPopUp");
        Assert.False(Shown(UI + "TutorialPopUp"));

        // BackgroundImage carries the music source. It starts on BGM0, and BGM_Change later puts
        // BGM1 on that same source.
        Assert.Equal("BGM0", Heard(UI + "BackgroundImage", 0));
        Assert.True(Shown("Stages/Stage1"));
        Assert.False(Shown("Stages/Stage2") || Shown("Stages/Stage3"));
        Assert.Equal(3, Keys(1).Length);
        // One, one and three real arts on the three floors: the five that the ending test counts.
        Assert.Equal(new[] { 1, 1, 3 }, new[] { RealArts(1).Length, RealArts(2).Length, RealArts(3).Length });
        Assert.Single(Named("Stages/Stage2/NoteItem", "note", 2, o => o.activeSelf));
        Assert.Single(Named("Stages/Stage3/NoteItem", "note", 2, o => o.activeSelf));
        Assert.Equal("0", Text(UI + "Key/Tx_KeyCount"));
        Assert.Equal("0", Text(UI + "Picture/Tx_PictureCount"));
    }

    [Fact]
    public void WalkAndLook_KeyboardWalksJoystickTurnsCameraBobs()
    {
        Game();
        // Holding Vertical at 1 for 60 frames is expected to leave the player at 5.5 along z with
        // x unmoved.
        Do("axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.Equal(5.5f, Player.z, 1);
        Assert.Equal(0, Player.x, 2);

        // Half a second of dragging right of the look pad turns the camera to a yaw of 60. The
        // vertical drags read back a pitch of -10 as 350, since eulerAngles are wrapped into [0,
        // 360), and +10 as 10.
        Do("drag " + UI + "BackgroundImage2 1870 200", "wait 0.5");
        Assert.Equal(60, GameCamera.eulerAngles.y, 0);
        Do("drag " + UI + "BackgroundImage2 1720 350", "wait 0.5");
        Assert.Equal(350, GameCamera.eulerAngles.x, 1);
        Do("drag " + UI + "BackgroundImage2 1720 50", "wait 0.5", "release " + UI + "BackgroundImage2");
        Assert.Equal(10, GameCamera.eulerAngles.x, 1);

        // The camera bobs with z: its height is 3.9 plus a tenth of cos(z), e.g. 4.0 at z = 0.
        Vector3 _camera = GameCamera.position;
        Assert.Equal(3.9f + Mathf.Cos(_camera.z) * 0.1f, _camera.y, 3);
    }

    [Fact]
    public void Heartbeat_RisesWalkingFallsStillAndItsAnimationAndSoundFollow()
    {
        Game();
        PlayerControl _player = PlayerControl.pControl;
        // From the 90 that a game starts with (see the retry test), a second of walking gives 90.6
        // and half a second standing gives 90.3. That is 0.6 up and 0.3 down, 0.01 a frame either
        // way.
        Do("axis Vertical 1", "wait 1");
        Assert.Equal(90.6f, _player.nNowBeat, 1);
        Do("axis Vertical 0", "wait 0.5");
        Assert.Equal(90.3f, _player.nNowBeat, 1);
        // HeartSoundControl swaps the clip only when nBeatState changes, so the clip name follows
        // the beat state: Heart0 at 90, Heart1 once the beat is set to 115.
        Assert.Contains("Heart0", Heard("SoundManager"));

        _player.nNowBeat = 115;
        Do("wait 0.05");
        Assert.True(Obj(UI + "ImgHeart").GetComponent<Animator>().GetBool("isMedium"));
        Assert.False(Obj(UI + "ImgHeart").GetComponent<Animator>().GetBool("isLow"));
        Assert.Contains("Heart1", Heard("SoundManager"));
        Assert.Equal("115", Text(UI + "ImgHeart/Tx_Beat"));
    }

    [Fact]
    public void KeysAndDoors_KeyOpensLockedDoorOnce()
    {
        Game();
        const string LOCKED = "Stages/Stage1/LockedDoorHinge/DoorLocked";
        // Touching a key takes it: the count goes to 1 with Effect10, and two keys are left on the
        // first floor.
        Do("touch " + Keys(1)[0]);
        Assert.Equal("1", Text(UI + "Key/Tx_KeyCount"));
        Assert.Contains("Effect10", Heard("SoundManager"));
        Assert.Equal(2, Keys(1).Length);

        // The locked door spends the key. The count drops back to 0, the door plays DoorSound on
        // its own AudioSource, and its hinge opens.
        Do("touch " + LOCKED);
        Assert.Equal("0", Text(UI + "Key/Tx_KeyCount"));
        Assert.Equal("A key has just been used.", Message);
        Assert.Equal("Door", Heard(LOCKED, 0));
        Assert.True(Obj("Stages/Stage1/LockedDoorHinge").GetComponent<Animator>().GetBool("Open"));

        // With no key left, a second touch gives the locked message and LockDoorSound. A plain
        // door opens without a key.
        Do("wait 1.2", "touch " + LOCKED);
        Assert.Equal("The door is locked.", Message);
        Assert.Equal("LockDoor", Heard(LOCKED, 0));

        Do("touch Stages/Stage1/DoorHinge/Door");
        Assert.True(Obj("Stages/Stage1/DoorHinge").GetComponent<Animator>().GetBool("Open"));
        Assert.Equal("Door", Heard("Stages/Stage1/DoorHinge/Door", 0));
    }

    [Fact]
    public void Photographs_RealArtCountsFakeArtScares()
    {
        Game();
        string _real = RealArts(1)[0];
        // leaving another trigger keeps the painting that is near
        Do("touch Stages/Stage1/Room0", "touch " + _real, "leave Stages/Stage1/Room0");
        // Capturing a real art shows the shutter and stamp. The sprite is Art plus the art's
        // two-digit suffix read as a number, e.g. a suffix of 07 gives Art7.
        Assert.True(Shown(UI + "BtnCaptureArt"));
        Do("click " + UI + "BtnCaptureArt", "wait 0.05");
        Assert.True(Shown(UI + "ImgShutter") && Shown(UI + "ImgCapture/ImgStamp"));
        Assert.Equal("Art" + int.Parse(_real.Substring(_real.Length - 2)), Obj(UI + "ImgCapture").GetComponent<Image>().sprite.name);
        Assert.Contains("Effect12", Heard("SoundManager"));
        // After 2.5 s the photo is counted and the button is gone, so each real art is taken once.
        Do("wait 2.5");
        Assert.Equal("1", Text(UI + "Picture/Tx_PictureCount"));
        Assert.False(Shown(UI + "BtnCaptureArt"));

        // A fake art's capture button shows only while the player is near it. Capturing it brings
        // the blood hand with Effect15, which is gone two seconds later, having raised the beat by
        // 10.
        string _fake = FakeArts(1)[0];
        Do("touch " + _fake);
        Assert.True(Shown(UI + "BtnCaptureFakeArt"));
        Do("leave " + _fake);
        Assert.False(Shown(UI + "BtnCaptureFakeArt"));
        Do("touch " + _fake, "click " + UI + "BtnCaptureFakeArt", "wait 1.1");
        Assert.True(Shown(UI + "ImgBloodHand"));
        Assert.Contains("Effect15", Heard("SoundManager"));
        float _beat = PlayerControl.pControl.nNowBeat;
        Do("wait 2");
        Assert.False(Shown(UI + "ImgBloodHand"));
        Assert.Equal(_beat + 10, PlayerControl.pControl.nNowBeat, 0);
    }

    [Fact]
    public void NotesAndMap_NoteMakesTheFloorsMapKnown()
    {
        Game();
        // Before any note the map opens without its paper, and closing it then plays no Effect17.
        Do("click " + UI + "BtnMap");
        Assert.True(Shown(UI + "Map"));
        Assert.False(Shown(UI + "Map/ImgPaper"));
        Do("click " + UI + "Map/BtnMapExit");
        Assert.DoesNotContain("Effect17", Heard("SoundManager"));

        // Picking up note0 shows the note for under 3 s with Effect24. After that the map shows
        // its paper with the Map0 sprite, Effect16 on opening and Effect17 on closing.
        Do("touch Stages/Stage1/NoteItem/note0", "wait 0.05");
        Assert.True(Shown(UI + "ImgNote"));
        Assert.Contains("Effect24", Heard("SoundManager"));
        Do("wait 3");
        Assert.False(Shown(UI + "ImgNote"));

        Do("click " + UI + "BtnMap");
        Assert.True(Shown(UI + "Map/ImgPaper/ImgMap") && Shown(UI + "Map/ImgPaper/Tx_Exit"));
        Assert.Equal("Map0", Obj(UI + "Map/ImgPaper/ImgMap").GetComponent<Image>().sprite.name);
        Assert.Contains("Effect16", Heard("SoundManager"));
        Do("click " + UI + "Map/BtnMapExit");
        Assert.False(Shown(UI + "Map"));
        Assert.Contains("Effect17", Heard("SoundManager"));
    }

    [Fact]
    public void Floors_MoveFadesAndCarriesThePlayer()
    {
        Game();
        Do("touch Stages/Stage1/Exit");
        Assert.Equal("I can't go out.", Message);
        Photograph(RealArts(1)[0]);

        // Move1 shows Loading within 0.1 s, and by 0.6 s the floors are swapped and the player is
        // at (-5, 3.9, 0).
        Do("touch Stages/Stage1/Move1", "wait 0.1");
        Assert.True(Shown(UI + "Loading"));
        Do("wait 0.5");
        Assert.True(Shown("Stages/Stage2"));
        Assert.False(Shown("Stages/Stage1"));
        Assert.Equal(new Vector3(-5.0f, 3.9f, 0.0f), Player);
        Assert.False(Obj(UI + "Map/BtnFirstFloor").GetComponent<Button>().interactable);

        // Move5 on the second floor brings the player back to the first floor, at (-13.2, 3.9,
        // 85.2).
        Do("wait 1", "touch Stages/Stage2/Move5", "wait 0.6");
        Assert.True(Shown("Stages/Stage1"));
        Assert.Equal(new Vector3(-13.2f, 3.9f, 85.2f), Player);
    }

    [Fact]
    public void Scares_GlitchGhostRunsOnceAndAddsTwenty()
    {
        Game();
        const string SECTOR = "Stages/Stage1/Sect6";
        // Sect6 turns the glitch on and shows Ghst0 with Ghost0 on the ghost's own AudioSource. It
        // also stops the player and lifts the beat by twenty; checking for 109.9 rather than 110
        // allows a small drift over the frames waited.
        Do("touch " + SECTOR, "wait 0.05");
        Assert.True(GameCamera.gameObject.GetComponent<GlitchEffect>().enabled);
        Assert.True(Shown("Ghst0"));
        Assert.Equal("Ghost0", Heard("Ghst0", 0));
        Assert.True(PlayerControl.pControl.nNowBeat >= 109.9f);
        Assert.False(PlayerControl.pControl.isCanMove);

        // Everything is undone within 4 s, and a second touch brings no ghost, so the scare runs
        // once.
        Do("wait 4");
        Assert.False(GameCamera.gameObject.GetComponent<GlitchEffect>().enabled);
        Assert.False(Shown("Ghst0"));
        Assert.True(PlayerControl.pControl.isCanMove);
        Do("touch " + SECTOR, "wait 0.05");
        Assert.False(Shown("Ghst0"));
    }

    [Fact]
    public void Settings_BgmSliderSetsVolumeWhileOpenAndClosingSetsTurnSpeed()
    {
        Game();
        Do("click " + UI + "BtnSetting");
        Assert.True(Shown(UI + "Setting"));
        // The BGM slider changes the music at once while the panel is open. The reception value of
        // 4 reaches fRotSpeed only when the panel closes.
        Do("slide " + UI + "Setting/SlBGM 0.3", "slide " + UI + "Setting/SlReception 4", "wait 0.05");
        Assert.Equal(0.3f, Obj(UI + "BackgroundImage").GetComponent<AudioSource>().volume);
        Do("click " + UI + "Setting/BtnSettingExit");
        Assert.False(Shown(UI + "Setting"));
        Assert.Equal(4, PlayerControl.pControl.fRotSpeed);

        // With the panel closed the slider no longer changes the volume. At the new turn speed,
        // the 60° yaw that the walk test reached in 0.5 s comes in 0.25 s.
        Do("slide " + UI + "Setting/SlBGM 0.8", "drag " + UI + "BackgroundImage2 1870 200", "wait 0.25");
        Assert.Equal(0.3f, Obj(UI + "BackgroundImage").GetComponent<AudioSource>().volume);
        Assert.Equal(60, GameCamera.eulerAngles.y, 0);
    }

    [Fact]
    public void MainMenu_ConfirmBannerNoAndYes()
    {
        Game();
        // Main Menu asks first. The banner is one of three sprites, and clicking it opens a store
        // page, which the test sees through the stub's printed open line.
        Do("click " + UI + "BtnSetting", "click " + UI + "Setting/BtnMainMenu");
        Assert.True(Shown(UI + "ConfirmPopUp"));
        Assert.Contains(Obj(UI + "ConfirmPopUp/Img_Banner").GetComponent<Image>().sprite.name, new[] { "0", "1", "2" });
        Do("click " + UI + "ConfirmPopUp/Img_Banner");
        Assert.Contains("open market://details?id=com.dorrizo.tacticscrushgb", Printed.ToString());
        // No only closes the popup; Yes asks for a rewarded ad and loads the title scene.
        Do("click " + UI + "ConfirmPopUp/BtnNo");
        Assert.False(Shown(UI + "ConfirmPopUp"));

        Do("click " + UI + "Setting/BtnMainMenu", "click " + UI + "ConfirmPopUp/BtnYes", "wait 0.05");
        Assert.Contains("rewarded ad asked for", Printed.ToString());
        Assert.Equal("Title", Engine.sceneName);
    }

    [Fact]
    public void GameOver_TextFadesInReviewThenRetry()
    {
        Game();
        // A beat of 145 brings the game over between 1.9 and 2.1 s later, along with the review
        // popup, whose Yes opens the store page and closes the popup.
        PlayerControl.pControl.nNowBeat = 145;
        Do("wait 1.9");
        Assert.False(Shown(UI + "ImgGameOver"));
        Do("wait 0.2");
        Assert.True(Shown(UI + "ImgGameOver") && Shown(UI + "ReviewPopUp"));
        Do("click " + UI + "ReviewPopUp/BtnYes");
        Assert.Contains("open market://details?id=com.dorrizo.missing", Printed.ToString());
        Assert.False(Shown(UI + "ReviewPopUp"));

        // one game over at a time: the text takes 200 frames to fade in
        Do("wait 1");
        // The 200 frames last 3.33 s. One second in, alpha is still under half; 4.5 s in it is
        // full, and the main menu and retry buttons show.
        Assert.True(Obj(UI + "ImgGameOver/Tx_GameOver").GetComponent<Text>().color.a < 0.5f);
        Do("wait 3.5");
        Assert.True(Obj(UI + "ImgGameOver/Tx_GameOver").GetComponent<Text>().color.a >= 0.99f);
        Assert.True(Shown(UI + "ImgGameOver/BtnMainMenu2") && Shown(UI + "ImgGameOver/BtnRetry"));
        // Retry asks for a rewarded ad and rebuilds the game scene: the tutorial shows again and
        // the beat is back to 90.
        Do("click " + UI + "ImgGameOver/BtnRetry", "wait 0.05");
        Assert.Contains("rewarded ad asked for", Printed.ToString());
        Assert.Equal("Game", Engine.sceneName);
        Assert.True(Shown(UI + "TutorialPopUp"));
        Assert.Equal(90, PlayerControl.pControl.nNowBeat, 0);
    }

    [Fact]
    public void Ending_FivePhotosMove6BringsTheGhostThenTitle()
    {
        Game();
        // The count of 5 after the three third-floor arts shows that the two lower-floor arts were
        // taken on the way up.
        ReachStage3();
        foreach (string art in RealArts(3)) Photograph(art);
        Assert.Equal("5", Text(UI + "Picture/Tx_PictureCount"));

        // With every photo taken, Move6 brings Ghst0 and hides the play UI; two seconds later the
        // end stage shows its message with Effect18.
        Do("touch Stages/Stage3/Move6", "wait 0.1");
        Assert.True(Shown("Ghst0"));
        Assert.False(Shown(UI + "BtnSetting") || Shown(UI + "BtnMap") || Shown(UI + "BackgroundImage") || Shown(UI + "ImgHeart"));
        Do("wait 2");
        Assert.True(Shown("Stages/End_Stage"));
        Assert.Equal("You can't get out of here.", Message);
        Assert.Contains("Effect18", Heard("SoundManager"));
        // The ghost then comes more than 5 units along z in 2.5 s, and Loading is opaque 2 s
        // later. Only after 4 s more is the rewarded ad asked for and the title loaded.
        float _ghostZ = Obj("Ghst0").transform.position.z;
        Do("wait 2.5");
        Assert.True(Obj("Ghst0").transform.position.z > _ghostZ + 5);
        Do("wait 2");
        Assert.Equal(1, Obj(UI + "Loading").GetComponent<Image>().color.a, 1);
        Assert.DoesNotContain("rewarded ad", Printed.ToString());
        Do("wait 4");
        Assert.Contains("rewarded ad asked for", Printed.ToString());
        Assert.Equal("Title", Engine.sceneName);
    }
}
