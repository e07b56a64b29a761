using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

    public static SoundManager sManager;

    //AudioClip
    public AudioClip[] BGM, EffectSound, HeartSound, GhostSound;
    public AudioClip DoorSound, LockDoorSound;

    //AudioSource : one for each effect, one for the heartbeat
    private AudioSource[] _aEffectSource;
    private AudioSource _aHeartSource;

    //the beat state that the heartbeat sound follows now
    private int _nHeartState;

    void Awake()
    {
        sManager = this;

        BGM = new AudioClip[2];
        EffectSound = new AudioClip[28];
        HeartSound = new AudioClip[4];
        GhostSound = new AudioClip[2];
        _aEffectSource = new AudioSource[EffectSound.Length];

        //clips from Resources
        for (int i = 0; i < BGM.Length; i++)
        {
            BGM[i] = Resources.Load("Sounds/BGM" + i, typeof(AudioClip)) as AudioClip;
        }

        for (int i = 0; i < EffectSound.Length; i++)
        {
            EffectSound[i] = Resources.Load("Sounds/Effect" + i, typeof(AudioClip)) as AudioClip;
            _aEffectSource[i] = gameObject.AddComponent<AudioSource>();
        }

        for (int i = 0; i < HeartSound.Length; i++)
        {
            HeartSound[i] = Resources.Load("Sounds/Heart" + i, typeof(AudioClip)) as AudioClip;
        }

        for (int i = 0; i < GhostSound.Length; i++)
        {
            GhostSound[i] = Resources.Load("Sounds/Ghost" + i, typeof(AudioClip)) as AudioClip;
        }

        DoorSound = Resources.Load("Sounds/Door", typeof(AudioClip)) as AudioClip;
        LockDoorSound = Resources.Load("Sounds/LockDoor", typeof(AudioClip)) as AudioClip;

        _aHeartSource = gameObject.AddComponent<AudioSource>();
        _aHeartSource.loop = true;
        _nHeartState = -1;
    }

    //Stage 2 Sect5 : the same source switches to the second piece, keeping its volume
    public IEnumerator BGM_Change()
    {
        AudioSource _aSource = PlayerControl.pControl.ObjJoystick.transform.FindChild("BackgroundImage").GetComponent<AudioSource>();

        _aSource.clip = BGM[1];
        _aSource.Play();
        yield break;
    }

    //plays each time it is called
    public IEnumerator RepeatEffectSoundOn(int nClip, float fVolume)
    {
        EndEffectSoundOn(nClip, nClip, fVolume);
        yield break;
    }

    //a sector's sound : the sector is deactivated, so it plays once
    public IEnumerator EffectSoundOn(int nClip, int nSource, float fVolume, Collider col)
    {
        col.gameObject.SetActive(false);
        EndEffectSoundOn(nClip, nSource, fVolume);
        yield break;
    }

    //at once, with no sector (ending, bathroom ghost)
    public void EndEffectSoundOn(int nClip, int nSource, float fVolume)
    {
        _aEffectSource[nSource].clip = EffectSound[nClip];
        _aEffectSource[nSource].volume = fVolume;
        _aEffectSource[nSource].Play();
    }

    //the heartbeat sound changes only when the beat state changes
    public void HeartSoundControl()
    {
        if (_nHeartState != PlayerControl.pControl.nBeatState)
        {
            _nHeartState = PlayerControl.pControl.nBeatState;
            _aHeartSource.clip = HeartSound[_nHeartState];
            _aHeartSource.Play();
        }
    }

    //the ghost's AudioSource is enabled and plays that ghost's sound
    public void SetGhostSound(GameObject ghost, int nGhostNum)
    {
        ghost.GetComponent<AudioSource>().enabled = true;
        SoundAt(ghost, GhostSound[nGhostNum]);
    }

    public IEnumerator SetDoorSound(GameObject door)
    {
        SoundAt(door, DoorSound);
        yield break;
    }

    public void SetLockDoorSound(GameObject door)
    {
        SoundAt(door, LockDoorSound);
    }

    //plays the clip on the object's own AudioSource
    private void SoundAt(GameObject obj, AudioClip clip)
    {
        AudioSource _aSource = obj.GetComponent<AudioSource>();

        _aSource.clip = clip;
        _aSource.Play();
    }
}
