/*
 * Runs the title fade-in, the picture and note pickup tweens, screen flashes, on-screen messages,
 * the ghost scares and the ending sequence, mostly as Unity coroutines. Most loops change a
 * colour, alpha or transform by a fixed step once per frame (yield return null), so their length
 * is counted in frames and real time depends on frame rate. State is shared through the
 * GameManager.gManager and PlayerControl.pControl singletons. Coroutines set flags such as
 * isGhostPass, isGhostFly and isSurprised, and the plain methods GhostMoving, GhostMoving2,
 * GhostIllusion and GhostFlying act on those flags each time they are called. Results go back to
 * GameManager through AfterGetPicture, isGetNote and HeartAttack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimationControl : MonoBehaviour {

	/// <summary>
	/// Global handle to this component; it stays null until this object's Start has run.
	/// </summary>
	public static AnimationControl aControl = null;

	void Start()
	{
		// A script that reads aControl in its own Awake, or in a Start that runs earlier, gets
		// null. If several instances exist, the last one to start replaces the others.
		aControl = this;
	}

	#region[TitleScene Animation Method]
	// start button animation
	public IEnumerator TitleBGAnimation()
	{
		// All three channels start at zero and rise together, so the background goes from black to
		// white. At 0.005 per frame that takes about 200 frames, roughly 3.3 s at 60 fps.
		float _fColorR = 0.0f;
		float _fColorG = 0.0f;
		float _fColorB = 0.0f;

		while (_fColorR < 1.0f) 
		{
			TitleControl.tControl.ImgBG.color = new Vector4 (_fColorR, _fColorG, _fColorB, 1.0f);
			_fColorR += 0.005f;
			_fColorG += 0.005f;
			_fColorB += 0.005f;
			yield return null;

			// The check after the yield lets the title text and buttons appear in the same frame
			// the fade ends. The last colour written is just under 1.0, because the colour is set
			// before the step.
			if (_fColorR >= 1.0f) 
			{
				TitleControl.tControl.Tx_Title.gameObject.SetActive (true);
				TitleControl.tControl.Btn_Start.gameObject.SetActive (true);
				TitleControl.tControl.Btn_About.gameObject.SetActive (true);
				TitleControl.tControl.Btn_Exit.gameObject.SetActive (true);
				break;
			}
		}
	}
	#endregion[TitleScene Animation Method]

	#region[GameScene Animation Method]
	// picture and note animation
	public IEnumerator GetPictureAnim()
	{
		// deploy variable
		Image _imgCapture = GameManager.gManager.ImgCapture;
		// The capture image starts at the origin at full size, then moves up and right while it
		// turns and shrinks, fades out together with the stamp, and is reset and hidden.
		Image _imgStamp = GameManager.gManager.ImgStamp;
		float _fStartPosX = 0.0f;
		float _fStartPosY = 0.0f;
		float _fStartRotZ = 0.0f;
		float _fStartScaleX = 1.0f;
		float _fStartScaleY = 1.0f;
		// 541.5 / 8.05 ≈ 67.3, so the loop runs 68 frames. The last pose written is x = 67 × 8.05
		// = 539.35, y = 274.7, rotation −6.7° and scale about 0.116 × 0.129.
		float _fPosX = 541.5f;
		float _fColorA = 1.0f;

		while (_fStartPosX < _fPosX) 
		{
			_imgCapture.transform.localPosition = new Vector3 (_fStartPosX, _fStartPosY, 0.0f);
			// eulerAngles sets the world rotation, while position and scale are set locally.
			_imgCapture.transform.eulerAngles = new Vector3 (0.0f, 0.0f, _fStartRotZ);
			_imgCapture.transform.localScale = new Vector3 (_fStartScaleX, _fStartScaleY, 1.0f);
			_fStartPosX += 8.05f;
			_fStartPosY += 4.1f;
			_fStartRotZ += -0.1f;
			_fStartScaleX += -0.0132f;
			_fStartScaleY += -0.013f;
			yield return null;

			if (_fStartPosX >= _fPosX) 
			{
				break;
			}
		}

		// A short hold at the end of the move, before the fade begins.
		yield return new WaitForSeconds (0.2f);

		while (_fColorA > 0.0f) 
		{
			// The capture keeps its 0.63 grey tint while it fades. At −0.02 per frame both images
			// reach zero alpha after 50 frames.
			_imgCapture.color = new Vector4 (0.63f, 0.63f, 0.63f, _fColorA);
			_imgStamp.color = new Vector4 (1.0f, 1.0f, 1.0f, _fColorA);
			_fColorA += -0.02f;
			yield return null;

			if (_fColorA <= 0.0f) 
			{
				break;
			}
		}

		// reset transform value
		_imgCapture.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
		// The transform and colours are restored before the images are hidden, so the next
		// RealArtStampEff shows the capture at full size and opacity.
		_imgCapture.transform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
		_imgCapture.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		_imgCapture.color = new Vector4 (0.63f, 0.63f, 0.63f, 1.0f);
		_imgStamp.color = new Vector4 (1.0f, 1.0f, 1.0f, 1.0f);
		_imgCapture.gameObject.SetActive (false);
		_imgStamp.gameObject.SetActive (false);


		// This is called only after both images are hidden.
		GameManager.gManager.AfterGetPicture ();
	}

	public IEnumerator GetNoteAnim()
	{
		// The note is shown here. Its move, fade and hide follow the same pattern as the picture
		// animation, but it goes up and to the left.
		Image _imgNote = GameManager.gManager.ImgNote;
		_imgNote.gameObject.SetActive (true);
        
		float _fStartPosX = 0.0f;
		float _fStartPosY = 0.0f;
		float _fStartRotZ = 0.0f;
		float _fStartScaleX = 1.0f;
		float _fStartScaleY = 1.0f;
		// 400 / 6.05 ≈ 66.1, so the loop runs 67 frames. The last x written is −66 × 6.05 =
		// −399.3.
		float _fPosX = -400.0f;
		float _fColorA = 1.0f;

		while (_fStartPosX > _fPosX) 
		{
			_imgNote.transform.localPosition = new Vector3 (_fStartPosX, _fStartPosY, 0.0f);
			_imgNote.transform.eulerAngles = new Vector3 (0.0f, 0.0f, _fStartRotZ);
			_imgNote.transform.localScale = new Vector3 (_fStartScaleX, _fStartScaleY, 1.0f);
			_fStartPosX += -6.05f;
			_fStartPosY += 3.94f;
			_fStartRotZ += 0.19f;
			_fStartScaleX += -0.0132f;
			_fStartScaleY += -0.012f;
			yield return null;

			if (_fStartPosX <= _fPosX) 
			{
                break;
			}
		}

		yield return new WaitForSeconds (0.2f);

		while (_fColorA > 0.0f) 
		{
			_imgNote.color = new Vector4 (1.0f, 1.0f, 1.0f, _fColorA);
			_fColorA += -0.02f;
			yield return null;

			if (_fColorA <= 0.0f) 
			{
				break;
			}
		}

		_imgNote.gameObject.SetActive (false);
        // isGetNote becomes true only after the full move and fade, about 117 frames plus 0.2 s.
        GameManager.gManager.isGetNote = true;
	}
	#endregion[GameScene Animation Method]

	#region[InGameScene Animation Method]
	// camera shutter charge animation
	public IEnumerator CameraShutter()
	{
		// The fade starts from the image's current alpha, not from zero, so a run that begins
		// while the shutter is part-lit is shorter.
		float _fColorA = GameManager.gManager.ImgShutter.color.a;

		GameManager.gManager.ImgShutter.gameObject.SetActive (true);

		while (_fColorA < 1.0f) 
		{
			GameManager.gManager.ImgShutter.color = new Vector4 (1.0f, 1.0f, 1.0f, _fColorA);
			// From zero, the flash rises in 9 frames at 0.12 per frame, then falls at 0.02 per
			// frame, about 50 frames.
			_fColorA += 0.12f;
			yield return null;

			if (_fColorA >= 1.0f) 
			{
				break;
			}
		}

		while (_fColorA > 0.0f) 
		{
			GameManager.gManager.ImgShutter.color = new Vector4 (1.0f, 1.0f, 1.0f, _fColorA);
			_fColorA -= 0.02f;
			yield return null;

			if (_fColorA <= 0.0f) 
			{
				break;
			}
		}

		GameManager.gManager.ImgShutter.gameObject.SetActive (false);
	}

	// next floor move animation
	public IEnumerator NextFloorSceneAnimation()
	{
		Image _imgLoading = GameManager.gManager.ObjLoading.GetComponent<Image> ();
		// The black overlay also starts from its current alpha. It rises in 20 frames at 0.05 per
		// frame and falls in 50 at 0.02 per frame.
		float _fColorA = _imgLoading.color.a;

		_imgLoading.gameObject.SetActive (true);

		while (_fColorA < 1.0f) 
		{
			_imgLoading.color = new Vector4 (0.0f, 0.0f, 0.0f, _fColorA);
			_fColorA += 0.05f;
			yield return null;

			if (_fColorA >= 1.0f) 
			{
				break;
			}
		}

		while (_fColorA > 0.0f) 
		{
			_imgLoading.color = new Vector4 (0.0f, 0.0f, 0.0f, _fColorA);
			_fColorA -= 0.02f;
			yield return null;

			if (_fColorA <= 0.0f) 
			{
				break;
			}
		}

		_imgLoading.gameObject.SetActive (false);
	}

	// output message animation
	public IEnumerator OutputMessage(int nMsgNum)
	{
		// A message that is already showing blocks new ones. The new request is dropped, not
		// queued.
		if (GameManager.gManager.TxMessage.gameObject.activeInHierarchy) 
		{
			yield break;
		}

		float _fAlpha = 1.0f;
		Text _txMessage = GameManager.gManager.TxMessage;
		
		// A number outside 0–7 matches no case, so the text from the previous message stays.
		switch (nMsgNum) 
		{
            case 0:
                _txMessage.text = "The door is locked.";
                break;
            case 1:
                _txMessage.text = "Nothing Happened.";
                break;
            case 2:
                _txMessage.text = "I need more picture.";
                break;
            case 3:
                _txMessage.text = "I have to find picture.";
                break;
            case 4:
                _txMessage.text = "I can't go out.";
                break;
            case 5:
                _txMessage.text = "You can't get out of here.";
                break;
            case 6:
                _txMessage.text = "Oh, my god!";
                break;
            case 7:
                _txMessage.text = "A key has just been used.";
                break;
		}

		_txMessage.gameObject.SetActive (true);

		// The text fades from 1.0 to just under 0.1 at 0.015 per frame, which is about 60 frames,
		// and is then hidden. The next call writes alpha 1.0 again on its first frame.
		while (_fAlpha > 0.1f) 
		{
			_txMessage.color = new Color (1.0f, 1.0f, 1.0f, _fAlpha);
			_fAlpha -= 0.015f;
			yield return null;
		}


		_txMessage.gameObject.SetActive (false);
	}

	// normal ghost effect animation
	public IEnumerator GhostEffect_Glitch(int nGhostNum, int nOrderNum, int nDirection, Collider colSector)
	{
		// isSurprised stays true for the whole scare. Turning off the trigger sector stops the
		// same collider from starting the scare again.
		GameManager.gManager.isSurprised = true;
		colSector.gameObject.SetActive (false);

		// ready and reset		
		GameObject _objGhost = GameManager.gManager.ObjGhost [nGhostNum];
        SoundManager.sManager.SetGhostSound(_objGhost, nGhostNum);
        GameManager.gManager.PlayerMoveControl (false);
		// GhostPosition is called here before the ghost is shown. It is called again with the same
		// order number to supply an argument for each PlayerLookAt stage below.
		GameManager.gManager.GhostPosition (_objGhost, nOrderNum);
		_objGhost.SetActive (true);
        // calculation position between ghost and player
        float _fDist = Vector3.Distance(PlayerControl.pControl.ObjGameCamera.transform.position, GameManager.gManager.ObjGhost[nGhostNum].transform.position);
        // process
        PlayerControl.pControl.PlayerLookAt(nGhostNum, false, 0, nDirection, _objGhost, GameManager.gManager.GhostPosition(_objGhost, nOrderNum), _fDist);
        // Camera–ghost distance is measured once, after placement, and the same value is passed to
        // all three PlayerLookAt stages.
        GameManager.gManager.HeartAttack(2);
		// Timeline: glitch on, stage 1 at 0.6 s, stage 2 at 2.6 s when movement returns at speed
		// 7, then ghost hidden, speed 5 and glitch off at 3.6 s.
		PlayerControl.pControl.ObjGameCamera.transform.GetComponent<GlitchEffect> ().enabled = true;
		yield return new WaitForSeconds (0.6f);
        PlayerControl.pControl.PlayerLookAt(nGhostNum, true, 1, nDirection, _objGhost, GameManager.gManager.GhostPosition(_objGhost, nOrderNum), _fDist);
        yield return new WaitForSeconds (2.0f);
        PlayerControl.pControl.PlayerLookAt(nGhostNum, true, 2, nDirection, _objGhost, GameManager.gManager.GhostPosition(_objGhost, nOrderNum), _fDist);
		PlayerControl.pControl.fMoveSpeed = 7f;
		GameManager.gManager.PlayerMoveControl (true);

		// player distance away from ghost
		yield return new WaitForSeconds (1.0f);

		// destroy
		_objGhost.SetActive (false);
        // The faster speed 7 lasts only that final second.
        PlayerControl.pControl.fMoveSpeed = 5f;
		PlayerControl.pControl.ObjGameCamera.transform.GetComponent<GlitchEffect> ().enabled = false;
        _objGhost.transform.GetComponent<AudioSource>().enabled = false;
        GameManager.gManager.isSurprised = false;
    }

    // ghost 2 effect animation
    public IEnumerator GhostEffect_2()
	{
		// status setting
		GameObject _objGhost = GameManager.gManager.ObjGhost[0];
		// Fixed world pose for the passing ghost. Setting isGhostPass lets GhostMoving move it.
		_objGhost.transform.position = new Vector3 (8.71f, 8.8f, 77.37f);
		_objGhost.transform.eulerAngles = new Vector3 (0.0f, -90.0f, 180.0f);
		_objGhost.SetActive (true);
		GameManager.gManager.isGhostPass = true;
		yield return null;

		// execute
		yield return new WaitForSeconds (0.5f);
		// HeartAttack runs about 0.5 s and one frame after the ghost appears, while it is moving.
		GameManager.gManager.HeartAttack (0);
	}

	// ghost 2 moving method
	// this method is executed by update method synchronization
	public void GhostMoving()
	{
		if (GameManager.gManager.isGhostPass) 
		{
			GameObject _objGhost = GameManager.gManager.ObjGhost [0];

			// At 35 units/s along world −x, the ghost travels from 8.71 to −20, about 28.7 units,
			// in roughly 0.82 s.
			if (_objGhost.transform.position.x > -20.0f) 
			{
				_objGhost.transform.Translate (Vector3.left * Time.deltaTime * 35.0f, Space.World);
			}

			// This check is separate from the move, so the frame in which the ghost passes −20
			// also clears the flag and hides it.
			if (_objGhost.transform.position.x < -20.0f) 
			{
				GameManager.gManager.isGhostPass = false;
				_objGhost.SetActive (false);
			}
		}
	}

	// ghost 3 effect animation
	public IEnumerator GhostEffect_3()
	{
		// Fixed spawn point in front of the player. The ghost stays still until GhostMoving2 sees
		// the player reach z 95.
		GameObject _objGhost = GameManager.gManager.ObjGhost [0];
		_objGhost.transform.position = new Vector3 (0.0f, 0.3f, 130.0f);  
		_objGhost.transform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
		_objGhost.SetActive (true);
		yield return null;
	}

	// ghost 3 moving method
	// this method is executed by update method synchronization
	public void GhostMoving2()
	{
		// Player z is the only trigger: from 95 onward the ghost slides along world +x at 10
		// units/s. From x = 0 it reaches 10 in about 1 s and is then hidden.
		if (PlayerControl.pControl.ObjPlayer.transform.position.z >= 95.0f) 
		{
			GameObject _objGhost = GameManager.gManager.ObjGhost [0];

			if (_objGhost.transform.position.x < 10.0f) 
			{
				_objGhost.transform.Translate (Vector3.right * Time.deltaTime * 10.0f, Space.World);
			} 
			else if (_objGhost.transform.position.x > 10.0f) 
			{
				_objGhost.SetActive (false);
			}
		}
	}

    // ghost 1 image effect animation
    public IEnumerator ShowGhostImage(int nImgGhostNum, Collider colSector)
	{
		// The sector is disabled at once so it cannot fire again during the 1 s delay.
		colSector.gameObject.SetActive (false);
		// initialize
        float _fAlpha = 0.5f;
        GameManager.gManager.ImgGhost.sprite = GameManager.gManager.SpGhost[nImgGhostNum];
		Image _ImgBlackBG = GameManager.gManager.ImgBlackBG;
		Image _ImgGhost = GameManager.gManager.ImgGhost;

		// process
		yield return new WaitForSeconds (1.0f);
		
		_ImgBlackBG.gameObject.SetActive (true);
		_ImgGhost.gameObject.SetActive (true);
        // The sound coroutine runs on this component, so it runs alongside the fade below.
        StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(1, 0.5f));
		
		// Alpha falls from 0.5 to just under 0.01 in steps of 0.013, which is 38 frames, before
		// both images are hidden and HeartAttack(0) runs.
		while (_fAlpha > 0.01f) 
		{
			_ImgGhost.color = new Vector4 (1.0f, 1.0f, 1.0f, _fAlpha);
			_fAlpha += -0.013f;
			yield return null;
		}

        // end
        _ImgBlackBG.gameObject.SetActive (false);
		_ImgGhost.gameObject.SetActive (false);
		GameManager.gManager.HeartAttack (0);
	}

	public void GhostIllusion()
	{
		// Each call does one step of the illusion while isGhostIllusion is set.
		if (GameManager.gManager.isGhostIllusion) 
		{
			GameObject _objGhost = GameManager.gManager.ObjGhost[1];
			GameObject _objPlayer = PlayerControl.pControl.ObjPlayer;

			// Below z 85 the player is pushed along its own back axis at 20 units/s, and its move
			// speed is held at zero.
			if (_objPlayer.transform.position.z < 85f) 
			{
				_objPlayer.transform.Translate (Vector3.back * 20.0f * Time.deltaTime);
				PlayerControl.pControl.fMoveSpeed = 0.0f;
			}
			// While isGhostMoved is set, the ghost is pinned at x −17.8, 30 units ahead of the
			// player in world z.
			if (GameManager.gManager.isGhostMoved) 
			{
				float _fPosZ = 30.0f;
				_objGhost.transform.position = new Vector3(-17.8f, 0.4f, _objPlayer.transform.position.z + _fPosZ);
			}
			// Reaching z 85 ends the illusion, restores speed 5, hides the ghost and enables the
			// third sector.
			if (_objPlayer.transform.position.z >= 85f) 
			{
				GameManager.gManager.isGhostIllusion = false;
				PlayerControl.pControl.fMoveSpeed = 5.0f;
				_objGhost.SetActive (false);
				GameManager.gManager.ObjSector3 [2].SetActive (true);
			}
			// Below z 20 the ghost stops following, and the first sector is enabled again.
			if (_objPlayer.transform.position.z < 20f) 
			{
				GameManager.gManager.isGhostMoved = false;
				GameManager.gManager.ObjSector3 [0].SetActive (true);
			}
		}
	}

	public IEnumerator GhostBloody()
	{
		yield return null;
	}

    // real art effect method
    public IEnumerator RealArtStampEff(int nArtNum)
	{
		// Shows the capture with the chosen art plus the stamp. GetPictureAnim later moves, fades
		// and hides these same two images.
		Image _imgCapture = GameManager.gManager.ImgCapture;
		Image _imgStamp = GameManager.gManager.ImgStamp;

		_imgCapture.sprite = GameManager.gManager.SpPicture [nArtNum];
		_imgCapture.gameObject.SetActive (true);
		_imgStamp.gameObject.SetActive (true);
		yield return null;
	}

    // fake art effect method
    public IEnumerator FakeArtBloodEff(int nArtNum)
	{
		GameManager.gManager.isSurprised = true;
		float _fColorR = 1.0f;
		float _fColorG = 1.0f;
		float _fColorB = 1.0f;
		float _fColorA = 1.0f;
		// The hand and the glow fade on separate tracks. The red channel decides when the loop
		// ends.
		float _fColorA2 = 0.2f;

		Image _imgCapture = GameManager.gManager.ImgCapture;
		Image _imgBloodHand = GameManager.gManager.ImgBloodHand;
		Image _imgBloodGrow = GameManager.gManager.ImgBloodGrow;

		_imgCapture.sprite = GameManager.gManager.SpPicture [nArtNum];

		// One second passes before anything shows, and the sound starts at the same moment as the
		// images.
		yield return new WaitForSeconds (1.0f);
        StartCoroutine(SoundManager.sManager.RepeatEffectSoundOn(15, 1.0f));


        _imgCapture.gameObject.SetActive (true);
		_imgBloodHand.gameObject.SetActive (true);
		_imgBloodGrow.gameObject.SetActive (true);

		// Red falls from 1.0 to 0.78 in steps of 0.002, which is 110 frames. The hand's alpha
		// falls 0.01 per frame and reaches zero near frame 100. The glow goes from 0.2 to about
		// 0.09.
		while (_fColorR > 0.78f) 
		{
			_imgBloodHand.color = new Vector4 (_fColorR, _fColorG, _fColorB, _fColorA);
			_imgBloodGrow.color = new Vector4 (1.0f, 0.0f, 0.0f, _fColorA2);

			_fColorR += -0.002f;
			_fColorG += -0.002f;
			_fColorB += -0.002f;
			_fColorA += -0.01f;
			_fColorA2 += -0.001f;
            yield return null;


			if (_fColorR <= 0.78f) 
			{
				_imgCapture.gameObject.SetActive (false);
				_imgBloodHand.gameObject.SetActive (false);
				_imgBloodGrow.gameObject.SetActive (false);

				break;
			}
		}

		// HeartAttack(1) runs only after the images are hidden, and isSurprised is cleared
		// afterwards.
		GameManager.gManager.HeartAttack (1);
		GameManager.gManager.isSurprised = false;
    }

    // ghost 5 effect 
    public void GhostFlying()
	{
		// EndingSceneSetting sets isGhostFly. The ghost then moves along world +z at 25 units/s
		// until the x test hides it.
		GameObject _objGhost = GameManager.gManager.ObjGhost [0];
		if (GameManager.gManager.isGhostFly) 
		{
			_objGhost.transform.Translate (Vector3.forward * Time.deltaTime * 25.0f, Space.World);
			if (_objGhost.transform.position.x > 5.0f) 
			{
				GameManager.gManager.isGhostFly = false;
				_objGhost.SetActive (false);
			}
		}
	}

	// -----------------------------------------stage 3------------------------------------
	// ghost 0_2 effect animation
	public IEnumerator GhostEffect_Bathroom(Collider col)
	{
		// Disabling the trigger makes this scare run once.
		col.gameObject.SetActive (false);
		GameObject _objGhost = GameManager.gManager.ObjGhost [0];
		GameManager.gManager.GhostPosition (_objGhost, 7);

		_objGhost.transform.eulerAngles = Vector3.zero;
		// The animator is turned off while the ghost is visible and turned back on before it is
		// hidden, so it stays in a fixed pose for the 0.9 s.
		_objGhost.transform.GetComponent<Animator>().enabled = false;
		_objGhost.SetActive (true);
		PlayerControl.pControl.ObjGameCamera.transform.GetComponent<GlitchEffect> ().enabled = true;
        // The camera is aimed at the ghost before ResetPlayerRotation and before movement is
        // locked.
        PlayerControl.pControl.ObjGameCamera.transform.LookAt (_objGhost.transform);
		GameManager.gManager.ResetPlayerRotation ();
		GameManager.gManager.PlayerMoveControl (false);
        SoundManager.sManager.EndEffectSoundOn(21, 21, 1.0f);

        yield return new WaitForSeconds (0.9f);
        
		PlayerControl.pControl.ObjGameCamera.transform.GetComponent<GlitchEffect> ().enabled = false;
		GameManager.gManager.PlayerMoveControl (true);
		_objGhost.transform.GetComponent<Animator>().enabled = true;
		_objGhost.SetActive (false);

		yield return null;
	}

	// chair_0 effect animation
	public IEnumerator ObjectEffect_FlyingChair()
	{
		GameObject[] _objChair = new GameObject[3];
		// Each FindChild path must exist; a missing child gives null, and .gameObject then throws.
		GameObject _objSmoke = GameManager.gManager.ObjStage[0].transform.FindChild ("Objects/chairs/flyingchair/Smoke").gameObject;

		int ii = 0;
		while (ii < 3) 
		{
            _objChair[ii] = GameManager.gManager.ObjStage[0].transform.FindChild("Objects/chairs/flyingchair/flyingchair" + ii).gameObject;
            // Adding a Rigidbody lets physics take over, so the chairs fall from their placed
            // positions.
            _objChair [ii].AddComponent<Rigidbody> ();
			ii++;
		} 

		_objSmoke.SetActive (true);

		yield return new WaitForSeconds (3.0f);

		_objSmoke.SetActive (false);
	}

	// ghost_1 effect animation
	public IEnumerator GhostEffect_Blink(int nGhostNum, int nPosNum, Collider col)
	{
		// Disabling the collider makes this blink run once.
		col.gameObject.SetActive (false);

		GameObject _objPlayer = PlayerControl.pControl.ObjPlayer;
		GameObject _objGhost = GameManager.gManager.ObjGhost[nGhostNum];
		GameManager.gManager.GhostPosition (_objGhost, nPosNum);

		Camera _mCamera = PlayerControl.pControl.ObjGameCamera.GetComponent<Camera> ();
		Image _imgBloodGrow = GameManager.gManager.ImgBloodGrow;

		_objGhost.transform.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
        _objGhost.transform.GetComponent<Animator>().enabled = false;
		_objGhost.SetActive (true);
        _imgBloodGrow.gameObject.SetActive (true);

		GameManager.gManager.PlayerMoveControl (false);
		// The ghost faces the player's child named GhostTarget_ plus the ghost number, and the
		// camera looks at the ghost's Target child.
		_objGhost.transform.LookAt (_objPlayer.transform.FindChild ("GhostTarget_" + nGhostNum));
		PlayerControl.pControl.ObjGameCamera.transform.LookAt (_objGhost.transform.FindChild ("Target"));

		// Flicker sequence: visible for 0.6 s, hidden with FOV 45 for 0.2 s, visible with FOV 50
		// for 0.2 s, then hidden. The blood overlay toggles in step with the ghost.
		yield return new WaitForSeconds (0.6f);

        _objGhost.SetActive (false);
		_mCamera.fieldOfView = 45.0f;
        _imgBloodGrow.gameObject.SetActive (false);

		yield return new WaitForSeconds (0.2f);

        _objGhost.SetActive (true);
		_mCamera.fieldOfView = 50.0f;
        _imgBloodGrow.gameObject.SetActive (true);

        yield return new WaitForSeconds (0.2f);

        _objGhost.SetActive (false);
        _objGhost.transform.GetComponent<Animator>().enabled = true;
        // Field of view is set to 60 at the end, whatever it was before the blink.
        _mCamera.fieldOfView = 60.0f;
        _imgBloodGrow.gameObject.SetActive (false);

        GameManager.gManager.ResetPlayerRotation ();
		GameManager.gManager.PlayerMoveControl (true);

        yield return null;
    }

    // ending scene setting method
    public IEnumerator EndingSceneSetting()
	{
		float _fColorA = 0.0f;
		GameObject _objGhost = GameManager.gManager.ObjGhost[0];
		
		// process
		_objGhost.GetComponent<AudioSource> ().enabled = false;
		// The animator and audio are turned off, so the ghost stands still and silent in a fixed
		// pose behind the start point.
		_objGhost.GetComponent<Animator> ().enabled = false;
		_objGhost.transform.position = new Vector3 (0.0f, 0.8f, -10.5f);
		_objGhost.transform.eulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);
        _objGhost.SetActive (true);
		// Setting move and rotate speeds to zero freezes the player without PlayerMoveControl. The
		// HUD objects that follow are hidden.
		PlayerControl.pControl.fMoveSpeed = 0.0f;
		PlayerControl.pControl.fRotSpeed = 0.0f;
		// FindChild here searches this component's own transform, so both backgrounds must be
		// children of this object.
		transform.FindChild ("BackgroundImage").gameObject.SetActive(false);
		transform.FindChild ("BackgroundImage2").gameObject.SetActive(false);
		GameManager.gManager.BtnSetting.gameObject.SetActive (false);
		GameManager.gManager.BtnMap.gameObject.SetActive (false);
		GameManager.gManager.ImgKey.gameObject.SetActive (false);
		GameManager.gManager.ObjPicture.SetActive (false);
		PlayerControl.pControl.ObjHeart.SetActive (false);
		PlayerControl.pControl.ObjBeat.SetActive (false);

        yield return new WaitForSeconds(2.0f);

        // message output
        SoundManager.sManager.EndEffectSoundOn(18, 18, 0.5f);
		// The message box is enlarged for the ending line and is not resized back. OutputMessage
		// still returns early if another message is showing.
		GameManager.gManager.TxMessage.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1200, 500);
		GameManager.gManager.TxMessage.fontSize = 100;
		StartCoroutine (aControl.OutputMessage (5));

		// ending process
		yield return new WaitForSeconds (2.0f);
		// Setting isGhostFly makes GhostFlying move the ghost on later calls, while the message
		// fade is still running.
		GameManager.gManager.isGhostFly = true;
        yield return new WaitForSeconds(1.0f);
        GameManager.gManager.ObjLoading.SetActive(true);
		
        // The overlay fades to black at 0.015 per frame, about 67 frames.
        while (_fColorA < 1.0f) 
		{
            GameManager.gManager.ObjLoading.transform.GetComponent<Image>().color = new Vector4(0f, 0f, 0f, _fColorA);
            _fColorA += 0.015f;
			yield return null;

			// After the screen is black comes a 4 s hold, then ShowRewardedAd, then the Title
			// scene is loaded.
			if (_fColorA >= 1.0f) 
			{
				break;
			}
		}
	

		// finish
		yield return new WaitForSeconds (4.0f);

        // rewarded ad
        UnityAdsHelper.uAdsHelper.ShowRewardedAd();
        // scene change
        SceneManager.LoadScene ("Title");
	}
	#endregion[GameScene Animation Method]
}
