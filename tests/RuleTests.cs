/*
 * Each test starts a fresh game with Game(), drives it through Play's commands and asserts on the
 * scene, audio, console and player state. Several tests build on ReachStage3 or Photograph, so
 * they depend on those paths still working.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void BeatStates_FollowTheBeatAndState3FallsEvenWalking()
    {
        Game();
        PlayerControl _player = PlayerControl.pControl;
        // Pairs of beat and expected state: 110 is the first state 1 and 131 the first state 3.
        foreach ((float beat, int state) in new[] { (109.5f, 0), (110f, 1), (127f, 2), (129f, 2), (131f, 3) })
        {
            _player.nNowBeat = beat;
            Do("wait 0.02");
            Assert.Equal(state, _player.nBeatState);
        }
        Do("axis Vertical 1", "wait 0.5");
        // Half a second is 30 frames at 60 fps, and walking lowers the beat by 0.03 a frame: 131 −
        // 0.9 = 130.1, compared to one decimal place.
        Assert.Equal(131f - 30 * 0.03f, _player.nNowBeat, 1);
        Assert.True(Obj(UI + "ImgHeart").GetComponent<Animator>().GetBool("isVeryHigh"));
        Assert.Contains("Heart3", Heard("SoundManager"));
    }

    [Fact]
    public void RandomSets_OneRealArtOnStages1And2ThreeOnStage3AndTheSameThreeKeysOnEachFloor()
    {
        // The sets are drawn at random, so ten games test more than one draw.
        for (int game = 0; game < 10; game++)
        {
            Game();
            Assert.Single(RealArts(1));
            Assert.Single(RealArts(2));
            Assert.Equal(3, RealArts(3).Length);
            // Eleven art slots are tried on each stage, and all tagged arts across the three
            // stages add up to eleven.
            Assert.Equal(11, RealArts(1).Length + RealArts(2).Length + RealArts(3).Length + FakeArts(1).Length + FakeArts(2).Length + FakeArts(3).Length);
            // Keeps the suffix from the last underscore, so ".../key_5" gives "_5": three distinct
            // keys, in the same order on each floor.
            string[] _keys = Keys(1).Select(k => k.Substring(k.LastIndexOf('_'))).ToArray();
            Assert.Equal(3, _keys.Distinct().Count());
            Assert.Equal(_keys, Keys(2).Select(k => k.Substring(k.LastIndexOf('_'))));
            Assert.Equal(_keys, Keys(3).Select(k => k.Substring(k.LastIndexOf('_'))));
        }
    }

    [Fact]
    public void Moves_FirstPhotoOpensMove1And2SecondOpensMove3AndPicture2()
    {
        Game();
        // Without a photo, Move1 gives the message and leaves the player on stage 1.
        Do("touch Stages/Stage1/Move1", "wait 0.6");
        Assert.Equal("I have to find picture.", Message);
        Assert.True(Shown("Stages/Stage1"));

        // One photo is not enough for Move3, and Picture2 stays hidden.
        Photograph(RealArts(1)[0]);
        Do("touch Stages/Stage1/Move3", "wait 0.6");
        Assert.Equal("I have to find picture.", Message);
        Assert.False(Shown(UI + "Picture/Picture2"));

        ReachStage3();
        Assert.True(Shown("Stages/Stage3"));
        Assert.True(Shown(UI + "Picture/Picture2"));
        Assert.Equal(new Vector3(-27.3f, 3.9f, 25.0f), Player);
    }

    [Fact]
    public void Move6_WithFewerThanFivePhotosSendsBackToStage1()
    {
        Game();
        ReachStage3();
        // ReachStage3 takes two photos, fewer than five, so Move6 returns the player to stage 1
        // and no ghost appears.
        Do("touch Stages/Stage3/Move6", "wait 0.6");
        Assert.True(Shown("Stages/Stage1"));
        Assert.False(Shown("Ghst0"));
        Assert.Equal(new Vector3(-13.2f, 3.9f, 85.2f), Player);
    }

    [Fact]
    public void Message_IsIgnoredWhileOneIsShowing()
    {
        Game();
        // Both touches land in the same frame: the second message is dropped while the first
        // shows, then appears once the first has hidden.
        Do("touch Stages/Stage1/Exit", "touch Stages/Stage1/LockedDoorHinge/DoorLocked");
        Assert.Equal("I can't go out.", Message);
        Do("wait 1.1");
        Assert.Null(Message);
        Do("touch Stages/Stage1/LockedDoorHinge/DoorLocked");
        Assert.Equal("The door is locked.", Message);
    }

    [Fact]
    public void Review_OnlyOnTheFirstGameOver()
    {
        Game();
        // A beat of 145 ends the game, and the review popup shows only the first time.
        PlayerControl.pControl.nNowBeat = 145;
        Do("wait 2.1", "click " + UI + "ReviewPopUp/BtnNo");
        Assert.False(Shown(UI + "ReviewPopUp"));
        Do("wait 6");
        PlayerControl.pControl.nNowBeat = 145;
        Do("wait 2.1");
        Assert.True(Shown(UI + "ImgGameOver"));
        Assert.False(Shown(UI + "ReviewPopUp"));
        // The console shows that the missing-app store link was never opened.
        Assert.DoesNotContain("com.dorrizo.missing", Printed.ToString());
    }

    [Fact]
    public void Banner_OpensTheKoreanStorePageInKorean()
    {
        Game();
        // The language is switched after start and is read when the banner is clicked.
        Application.systemLanguage = SystemLanguage.Korean;
        Do("click " + UI + "BtnSetting", "click " + UI + "Setting/BtnMainMenu", "click " + UI + "ConfirmPopUp/Img_Banner");
        Assert.Contains("open market://details?id=com.dorrizo.tacticscrush\n", Printed.ToString().Replace("\r", ""));
    }

    [Fact]
    public void Joystick_ClampsToAFullPushAndStopsOnRelease()
    {
        Game();
        const string PAD = UI + "BackgroundImage";
        Do("drag " + PAD + " 200 350", "wait 1");
        Assert.Equal(5.5f, Player.z, 1);
        Assert.True(PlayerControl.pControl.nNowBeat > 90.5f);
        // A drag far past the pad's edge is held to a full push.
        Do("drag " + PAD + " 200 5000", "wait 1");
        Assert.Equal(11f, Player.z, 1);
        Do("drag " + PAD + " 275 200", "wait 1");
        Assert.Equal(2.75f, Player.x, 1);
        Vector3 _released = Player;
        Do("release " + PAD, "wait 1");
        // Exact equality: after release the player does not drift at all.
        Assert.Equal(_released, Player);
    }

    [Fact]
    public void Click_OnAnInactiveOrNonInteractableButtonDoesNothing()
    {
        Game();
        // Before any art is touched the capture button is inactive, so the click shows no shutter.
        Do("click " + UI + "BtnCaptureArt", "wait 0.05");
        Assert.False(Shown(UI + "ImgShutter"));
        Obj(UI + "BtnSetting").GetComponent<Button>().interactable = false;
        Do("click " + UI + "BtnSetting");
        Assert.False(Shown(UI + "Setting"));
    }

    [Fact]
    public void Host_AnswersAMistypedCommandOrPathWithOneLine()
    {
        Game();
        int _lines = Printed.ToString().Split('\n').Length;
        // An unknown command, a path with no button and an unreadable wait each print one line.
        Do("jump", "click " + UI + "BtnNowhere", "wait soon");
        Assert.Equal(_lines + 3, Printed.ToString().Split('\n').Length);
        Assert.Contains("no Button at " + UI + "BtnNowhere", Printed.ToString());
    }

    [Fact]
    public void Stage1Scares_RoomSoundGhostPassChairsAndBlink()
    {
        Game();
        // Sect0 shows the ghost only after Room0 has been touched.
        Do("touch Stages/Stage1/Sect0", "wait 0.05");
        Assert.False(Shown("Ghst0"));
        Do("touch Stages/Stage1/Room0", "touch Stages/Stage1/Sect0", "wait 0.05");
        Assert.True(Shown("Ghst0"));
        Do("wait 4");

        // Sect4 plays Effect2 on source 2 and hides itself, so a later touch plays nothing.
        Do("touch Stages/Stage1/Sect4");
        Assert.Equal("Effect2", Heard("SoundManager", 2));
        Assert.False(Shown("Stages/Stage1/Sect4"));
        Do("wait 1.1", "touch Stages/Stage1/Sect4");
        Assert.Null(Heard("SoundManager", 2));

        Do("touch Stages/Stage1/Sect1");
        Assert.True(Shown("Stages/Stage1/Sect2"));
        Do("touch Stages/Stage1/Sect2", "wait 0.6");
        Assert.True(Shown("Ghst0"));
        Do("wait 1");
        Assert.False(Shown("Ghst0"));
        Assert.False(Shown("Stages/Stage1/Sect2"));

        // The flying chair gets smoke and a Rigidbody, and the smoke is gone after 3 s.
        Do("touch Stages/Stage1/Sect11", "wait 0.05");
        Assert.True(Shown("Stages/Stage1/Objects/chairs/flyingchair/Smoke"));
        Assert.NotNull(Obj("Stages/Stage1/Objects/chairs/flyingchair/flyingchair2").GetComponent<Rigidbody>());
        Do("wait 3");
        Assert.False(Shown("Stages/Stage1/Objects/chairs/flyingchair/Smoke"));

        // The blink narrows the view to 45 and then restores 60 and movement.
        Do("touch Stages/Stage1/Sect12", "wait 0.7");
        Assert.Equal(45, GameCamera.GetComponent<UnityEngine.Camera>().fieldOfView);
        Do("wait 0.5");
        Assert.Equal(60, GameCamera.GetComponent<UnityEngine.Camera>().fieldOfView);
        Assert.True(PlayerControl.pControl.isCanMove);
    }

    [Fact]
    public void Stage2Scares_GhostPictureMusicChangeAndLateSector()
    {
        Game();
        Photograph(RealArts(1)[0]);
        Do("touch Stages/Stage1/Move1", "wait 1.5");
        float _beat = PlayerControl.pControl.nNowBeat;
        Do("touch Stages/Stage2/Sect0", "wait 1.1");
        Assert.True(Shown(UI + "ImgGhost"));
        Assert.Equal("Ghost1", Obj(UI + "ImgGhost").GetComponent<Image>().sprite.name);
        Assert.Contains("Effect1", Heard("SoundManager"));
        Do("wait 1");
        Assert.False(Shown(UI + "ImgGhost"));
        // The ghost picture raises the beat by 5, compared to whole numbers.
        Assert.Equal(_beat + 5, PlayerControl.pControl.nNowBeat, 0);

        // The slider is set before Sect5 changes the music, and BGM1 keeps the 0.4 volume.
        Do("click " + UI + "BtnSetting", "slide " + UI + "Setting/SlBGM 0.4", "wait 0.05", "click " + UI + "Setting/BtnSettingExit");
        Do("touch Stages/Stage2/Sect5");
        Assert.Equal("BGM1", Heard(UI + "BackgroundImage", 0));
        Assert.Equal(0.4f, Obj(UI + "BackgroundImage").GetComponent<AudioSource>().volume);

        // Sect3 appears between 2.9 s and 3.1 s after Sect2 and replaces it.
        Do("touch Stages/Stage2/Sect2", "wait 2.9");
        Assert.False(Shown("Stages/Stage2/Sect3"));
        Do("wait 0.2");
        Assert.True(Shown("Stages/Stage2/Sect3"));
        Assert.False(Shown("Stages/Stage2/Sect2"));
    }

    [Fact]
    public void Stage3Scares_IllusionPullsThePlayerOnAndSect12And13ShareASource()
    {
        Game();
        ReachStage3();
        Do("touch Stages/Stage3/Sect0", "wait 0.05");
        Assert.Equal("Oh, my god!", Message);
        Assert.True(Shown("Ghst1"));
        // The ghost stands 30 units ahead of the player while speed is 0. After 3.1 s the player
        // is at z 85 or beyond, and speed is back to 5.
        Assert.Equal(Player.z + 30, Obj("Ghst1").transform.position.z, 0);
        Assert.Equal(0, PlayerControl.pControl.fMoveSpeed);
        Do("wait 3.1");
        Assert.True(Player.z >= 85);
        Assert.False(Shown("Ghst1"));
        Assert.True(Shown("Stages/Stage3/Sect2"));
        Assert.Equal(5, PlayerControl.pControl.fMoveSpeed);

        // Sect12 and Sect13 both play on source 4, so the second clip replaces the first.
        Do("touch Stages/Stage3/Sect12");
        Assert.Equal("Effect26", Heard("SoundManager", 4));
        Do("touch Stages/Stage3/Sect13");
        Assert.Equal("Effect27", Heard("SoundManager", 4));
    }
}
