// Plain stand-in for the game's scene character (a model with motions, drawn by the original engine): it keeps its pose, frames, motion and its progress, alpha, sound and draw settings; nothing is drawn.
using UnityEngine;

/// <summary>
/// A character of the scene with its model and motions. A motion plays for MOTION_FRAMES frames
/// of 30 fps (the motion banks are art, so every motion lasts the same); Step moves it on.
/// </summary>
public class CCharacter2 : CCharacter
{
	/// <summary>How many 30 fps frames a motion lasts.</summary>
	public const float MOTION_FRAMES = 30f;

	/// <summary>The height of a character model, in the game's units.</summary>
	const float DEFAULT_HEIGHT = 34f;

	mgCFrame rootFrame = new mgCFrame("root");
	string modelPath = string.Empty;
	bool enable = true;
	float charaAlpha = 1f;
	string motionName;
	MTN motionFlag;
	float motionFrame;
	float motionPlayed;
	float stepRate = 1f;
	float changeStep;
	float nearDist;
	float farDist;
	SND_ID soundID = SND_ID.NONE;
	SND_ID exSoundID = SND_ID.NONE;
	SND_ID footSeID = SND_ID.NONE;
	int footSeNo = -1;
	bool texAnimeUpdate = true;
	bool texAnimeAllOff;
	uint drawOffFlag;
	Vector3 velo = Vector3.zero;
	Vector3 lastPosition = Vector3.zero;

	/// <summary>The file the model was built from.</summary>
	public string GetModelPath()
	{
		return modelPath;
	}

	/// <summary>Builds the model from a character file (a pack read into memory).</summary>
	public void LoadModel(FileBytePtr pack)
	{
		modelPath = pack == null ? string.Empty : pack.filepath ?? string.Empty;
		rootFrame = new mgCFrame("root");
		enable = true;
	}

	/// <summary>Adds the motions of a character file to the model.</summary>
	public void LoadChrFile(CHR_LOAD_INFO info)
	{
		if (!info.ol_flag) {
			motionName = null;
		}
	}

	/// <summary>Replaces the model's skin (its look) with the one in the file.</summary>
	public void LoadSkinFile(CHR_LOAD_INFO info)
	{
		LoadModel(info.pack);
	}

	/// <summary>Deletes the character's model (an effect model built outside the scene): it is empty and off.</summary>
	public void DeleteChara()
	{
		DeleteImage();
		enable = false;
		motionName = null;
	}

	/// <summary>Drops the model's image; the character keeps its place.</summary>
	public void DeleteImage()
	{
		rootFrame = new mgCFrame("root");
		modelPath = string.Empty;
	}

	public mgCFrame GetFrame()
	{
		return rootFrame;
	}

	public mgCFrame GetFrame(string name)
	{
		return rootFrame.SearchFrame(name);
	}

	public float GetHeight()
	{
		return DEFAULT_HEIGHT;
	}

	public bool IsEnable()
	{
		return enable;
	}

	public void Enable()
	{
		enable = true;
	}

	public void Disable()
	{
		enable = false;
	}

	public float GetCharaAlpha()
	{
		return charaAlpha;
	}

	public void SetCharaAlpha(float alpha)
	{
		charaAlpha = alpha;
	}

	/// <summary>Starts a motion (NO_LOOP plays it once); the motion starts over even when it is the one playing.</summary>
	public void SetMotion(string name, MTN flag)
	{
		motionName = name;
		motionFlag = flag;
		motionFrame = 0f;
		motionPlayed = 0f;
	}

	public string GetNowMotionName()
	{
		return motionName;
	}

	/// <summary>How far the motion has played, 0 to 1.</summary>
	public float GetNowMotionRate()
	{
		if (motionName == null) {
			return 1f;
		}
		return Mathf.Min(motionPlayed / MOTION_FRAMES, 1f);
	}

	/// <summary>True once the motion has run all its frames.</summary>
	public bool CheckMotionEnd()
	{
		return motionName == null || motionPlayed >= MOTION_FRAMES;
	}

	/// <summary>Moves the motion on by rate frames (times the character's own step) and follows the pose for the velocity.</summary>
	public void Step(float rate)
	{
		if (motionName != null) {
			float add = rate * stepRate;
			motionPlayed += add;
			motionFrame += add;
			if (motionFrame >= MOTION_FRAMES) {
				motionFrame = (motionFlag & MTN.NO_LOOP) != 0 ? MOTION_FRAMES : motionFrame - MOTION_FRAMES;
			}
		}
		Vector3 pos = GetPosition();
		velo = pos - lastPosition;
		lastPosition = pos;
	}

	public void SetStep(float rate)
	{
		stepRate = rate;
	}

	public void SetChangeStep(float frames)
	{
		changeStep = frames;
	}

	public Vector3 GetVelo()
	{
		return velo;
	}

	/// <summary>Moves the camera to this camera-pass character: its position and facing.</summary>
	public void DriveCameraMotion(int id, CFollowCamera camera)
	{
		camera.SetPos(GetPosition());
		Vector3 rot = GetRotation();
		camera.SetRef(GetPosition() + new Vector3(Mathf.Sin(rot.y), 0f, Mathf.Cos(rot.y)));
	}

	/// <summary>Draws the character at once (nothing is drawn here).</summary>
	public void DrawDirect()
	{
	}

	public void SetNearDist(float dist)
	{
		nearDist = dist;
	}

	public void SetFarDist(float dist)
	{
		farDist = dist;
	}

	public void SetSoundID(SND_ID id)
	{
		soundID = id;
	}

	public SND_ID GetSoundID()
	{
		return soundID;
	}

	public void SetExSoundID(SND_ID id)
	{
		exSoundID = id;
	}

	public void SetFootSeID(SND_ID id)
	{
		footSeID = id;
	}

	public void SetFootSeNo(int no)
	{
		footSeNo = no;
	}

	public int GetFootSeNo()
	{
		return footSeNo;
	}

	/// <summary>Stops every texture animation (blinks, faces).</summary>
	public void TexAnimeAllOff()
	{
		texAnimeAllOff = true;
	}

	public void SetTexAnimeFlag(bool is_update)
	{
		texAnimeUpdate = is_update;
		if (is_update) {
			texAnimeAllOff = false;
		}
	}

	public void SetDrawOffFlag(uint flag)
	{
		drawOffFlag |= flag;
	}

	public void ResetDrawOffFlag(uint flag)
	{
		drawOffFlag &= ~flag;
	}

	public uint GetDrawOffFlag()
	{
		return drawOffFlag;
	}
}
