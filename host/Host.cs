// The start of "Missing": does the engine's part on the engine stand-in. It builds the scenes, loads
// "Title", and runs the game by typed commands, one a line, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // Start must run first: it registers both scenes and loads Title before the first command
        // is read.
        Start();
        // Reading stops at the end of the input, where ReadLine gives null, or once Engine.isQuit
        // is set, which Application.Quit does, for example from the title's Exit button.
        string _line;
        while (!Engine.isQuit && (_line = Console.ReadLine()) != null) Do(_line);
    }

    public static void Start()
    {
        // Clearing the quit flag and zeroing both axes lets a second Start begin from the same
        // state as the first.
        Engine.isQuit = false;
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", 0);
        Engine.RegisterScene("Title", Scenes.Title);
        Engine.RegisterScene("Game", Scenes.Game);
        // LoadScene only records the name and the scene changes at the end of a frame, so the
        // Frame call that follows runs one frame to put Title in place.
        SceneManager.LoadScene("Title");
        Engine.Frame();
    }

    // the object at that path from its scene root, as FindChild takes it
    public static GameObject Find(string path)
    {
        // Split with a count of 2 gives at most two parts, the root's name and the rest:
        // "Canvas/AboutPopUp/Tx_About" gives "Canvas" and "AboutPopUp/Tx_About", and the rest goes
        // to FindChild whole.
        string[] _names = path.Split('/', 2);
        // Only parentless objects count as roots, and the first match in Engine.objects wins.
        GameObject _root = Engine.objects.FirstOrDefault(o => o.transform.parent == null && o.name == _names[0]);
        // With no slash, or no such root, the root itself is returned, or null.
        Transform _found = _names.Length == 1 || _root == null ? _root?.transform : _root.transform.FindChild(_names[1]);
        return _found?.gameObject;
    }

    public static void Do(string line)
    {
        // Runs of spaces give no empty words, and a blank line does nothing.
        string[] _words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (_words.Length == 0) return;
        // each word after the command as a number, NaN where it is not one
        float[] _n = _words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();

        // The key joins the command with its word count, so "drag VirtualJoystick/BackgroundImage
        // 350 200" becomes "drag 4". A command with the wrong number of words, or whose when-check
        // fails on a NaN, falls to default. _n[0] is the first word after the command.
        switch (_words[0] + " " + _words.Length)
        {
            // A click on an inactive or non-interactable button does nothing and prints nothing.
            case "click 2": On<Button>(_words[1], b => { if (b.gameObject.activeInHierarchy && b.interactable) b.onClick.Invoke(); }); break;
            // A NaN in either coordinate makes the sum NaN, so one check covers both.
            case "drag 4" when !float.IsNaN(_n[1] + _n[2]):
                PointerEventData _pointer = new PointerEventData { position = new Vector2(_n[1], _n[2]) };
                // A press followed by a drag at the same point. The cast relies on the component
                // that takes the press also taking drags, as VirtualJoystick does.
                On<IPointerDownHandler>(_words[1], j => { j.OnPointerDown(_pointer); ((IDragHandler)j).OnDrag(_pointer); });
                break;
            // The release carries a default position; VirtualJoystick ignores it and zeroes its
            // direction.
            case "release 2": On<IPointerUpHandler>(_words[1], j => j.OnPointerUp(new PointerEventData())); break;
            case "axis 3" when !float.IsNaN(_n[1]): Engine.SetAxis(_words[1], _n[1]); break;
            // The value is written straight onto the slider.
            case "slide 3" when !float.IsNaN(_n[1]): On<Slider>(_words[1], s => s.value = _n[1]); break;
            case "touch 2": On<Collider>(_words[1], c => Contact(c, "Enter")); break;
            case "leave 2": On<Collider>(_words[1], c => Contact(c, "Exit")); break;
            // The number of seconds goes to Engine.Run.
            case "wait 2" when !float.IsNaN(_n[0]): Engine.Run(_n[0]); break;
            case "show 1": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// T may be an interface, as for the pointer handlers. Both a missing object and a missing
    /// component give the same message.
    /// </summary>
    static void On<T>(string path, Action<T> action) where T : class
    {
        T _target = Find(path)?.GetComponent<T>();
        if (_target == null) Console.WriteLine("no " + typeof(T).Name + " at " + path);
        else action(_target);
    }

    // the stand-in of Unity's physics: the Player runs into, or out of, that object
    static void Contact(Collider col, string phase)
    {
        // A disabled collider, or one on an inactive object, makes no contact at all.
        if (!col.enabled || !col.gameObject.activeInHierarchy) return;
        GameObject _player = GameObject.Find("Player");
        // A trigger gets OnTriggerEnter or OnTriggerExit with the collider itself, and a solid
        // collider gets OnCollisionEnter or OnCollisionExit with a Collision holding its object.
        if (col.isTrigger) _player.SendMessage("OnTrigger" + phase, col);
        else _player.SendMessage("OnCollision" + phase, new Collision(col.gameObject));
    }

    /// <summary>
    /// The path is built up from the root, for example "VirtualJoystick/Setting/SlBGM", in the form
    /// Find takes.
    /// </summary>
    static string PathOf(GameObject obj) => obj.transform.parent == null ? obj.name : PathOf(obj.transform.parent.gameObject) + "/" + obj.name;

    /// <summary>
    /// Two decimals in the invariant culture, for example "(0.00, 3.90, 0.00)".
    /// </summary>
    static string Format(Vector3 v) => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);

    static string Colour(Color c) => string.Format(CultureInfo.InvariantCulture, "colour {0:0.00} {1:0.00} {2:0.00} {3:0.00}", c.r, c.g, c.b, c.a);

    // what the screen shows and the speakers play
    public static void Show()
    {
        // Only active objects are listed, one line each, and only when they have at least one of
        // the four components.
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            List<string> _parts = new List<string>();
            Text _text = obj.GetComponent<Text>();
            Image _image = obj.GetComponent<Image>();
            Button _button = obj.GetComponent<Button>();
            Slider _slider = obj.GetComponent<Slider>();
            if (_text != null) _parts.Add("text \"" + _text.text + "\" " + Colour(_text.color));
            // "-" stands for no sprite.
            if (_image != null) _parts.Add("image " + (_image.sprite?.name ?? "-") + " " + Colour(_image.color));
            if (_button != null) _parts.Add(_button.interactable ? "button" : "button not interactable");
            if (_slider != null) _parts.Add("slider " + _slider.value.ToString(CultureInfo.InvariantCulture));
            if (_parts.Count > 0) Console.WriteLine(PathOf(obj) + ": " + string.Join(", ", _parts));
        }
        // Every object is checked here, not just active ones; the stub's isPlaying is false on an
        // inactive object anyway. The index tells apart several sources on one object, such as
        // SoundManager's effect sources.
        foreach (GameObject obj in Engine.objects)
        {
            AudioSource[] _sources = obj.GetComponents<AudioSource>();
            for (int i = 0; i < _sources.Length; i++)
                if (_sources[i].isPlaying)
                    Console.WriteLine("sound " + PathOf(obj) + "#" + i + ": " + (_sources[i].clip?.name ?? "-") + " volume " + _sources[i].volume.ToString(CultureInfo.InvariantCulture));
        }
        GameObject _camera = GameObject.Find("GameCamera");
        // Only Game has a GameCamera, so in Title the output ends after the UI and the sounds.
        if (_camera == null) return;
        Animator _heart = Find("VirtualJoystick/ImgHeart").GetComponent<Animator>();
        // Only the flags that are set are named: "heart isLow", or just "heart" when none is set.
        Console.WriteLine("heart " + string.Join(" ", new[] { "isLow", "isMedium", "isHigh", "isVeryHigh" }.Where(_heart.GetBool)));
        Console.WriteLine("camera position " + Format(_camera.transform.position) + " rotation " + Format(_camera.transform.eulerAngles)
            + " fov " + _camera.GetComponent<Camera>().fieldOfView + " glitch " + (_camera.GetComponent<GlitchEffect>().enabled ? "on" : "off"));
        Console.WriteLine("player position " + Format(GameObject.Find("Player").transform.position));
    }
}
