/*
 * Boots the game through Host and drives it with text commands such as wait, click, touch, axis,
 * drag and release, each passed to Host.Do in order. Title must run first, since it starts the
 * host and points console output at a fresh Printed. Queries look objects up by scene path and
 * read whether they are active, their text, their playing audio clips and the player's position.
 * The art and key helpers build indexed child paths and filter them by tag or active flag.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the game and the stand-in keep static state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as host/ does: its scene builders and typed commands, at 60 frames a second.
static class Play
{
    /// <summary>
    /// Prefix joined to UI object names, as in UI + "Tx_Message".
    /// </summary>
    public const string UI = "VirtualJoystick/";
    public static StringWriter Printed;

    public static void Title()
    {
        // A new writer for each game, so Printed holds only this game's output; tests read it for
        // host replies and opened store links.
        Printed = new StringWriter();
        Console.SetOut(Printed);
        Application.systemLanguage = SystemLanguage.English;
        Host.Start();
    }

    // through the title's Start button, past the tutorial
    public static void Game()
    {
        Title();
        Do("wait 3.4", "click Canvas/Btn_Start", "wait 0.05", "click " + UI + "TutorialPopUp");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    public static GameObject Obj(string path) => Host.Find(path);
    public static bool Shown(string path) => Obj(path).activeInHierarchy;
    public static string Text(string path) => Obj(path).GetComponent<Text>().text;
    /// <summary>
    /// Null while the message object is hidden, so tests can assert that no message is showing.
    /// </summary>
    public static string Message => Shown(UI + "Tx_Message") ? Text(UI + "Tx_Message") : null;
    public static Transform GameCamera => Obj("Player/GameCamera").transform;
    public static Vector3 Player => Obj("Player").transform.position;

    // the clips that the object's sources play now
    public static string[] Heard(string path) => Obj(path).GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();

    public static string Heard(string path, int source)
    {
        // The index follows the order of GetComponents, and an index past the last source throws.
        AudioSource _source = Obj(path).GetComponents<AudioSource>()[source];
        return _source.isPlaying ? _source.clip.name : null;
    }

    /// <summary>
    /// Arts are numbered with two digits and keys with one or more, so art_ with i = 7 gives
    /// parent/art_07. A slot with no object is skipped.
    /// </summary>
    public static string[] Named(string parent, string prefix, int count, Func<GameObject, bool> which) =>
        Enumerable.Range(0, count).Select(i => parent + "/" + prefix + (prefix == "art_" ? i.ToString("00") : i.ToString()))
            .Where(p => Obj(p) != null && which(Obj(p))).ToArray();

    public static string[] RealArts(int stage) => Named("Stages/Stage" + stage + "/Arts", "art_", 11, o => o.CompareTag("Art"));
    public static string[] FakeArts(int stage) => Named("Stages/Stage" + stage + "/Arts", "art_", 11, o => o.CompareTag("FakeArt"));
    /// <summary>
    /// Keys use activeSelf, so a key counts even when its parent is hidden.
    /// </summary>
    public static string[] Keys(int stage) => Named("Stages/Stage" + stage + "/KeyItem", "key_", 8, o => o.activeSelf);

    public static void Photograph(string art) => Do("touch " + art, "click " + UI + "BtnCaptureArt", "wait 2.5");

    // two photographs open Move3, the way to stage 3
    public static void ReachStage3()
    {
        // Every real art of stage 1 is photographed, then stage 2's first.
        foreach (string art in RealArts(1)) Photograph(art);
        Do("touch Stages/Stage1/Move1", "wait 1.5");
        Photograph(RealArts(2)[0]);
        Do("touch Stages/Stage2/Move4", "wait 1.5", "touch Stages/Stage1/Move3", "wait 1.5");
    }
}
