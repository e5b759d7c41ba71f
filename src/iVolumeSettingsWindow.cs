using UnityEngine;

/// <summary>
/// The volume settings of the title (view Title/VolumeSettings): music and sound effects, each
/// with a down and an up button, kept in the system save's sound option and applied at once.
/// </summary>
public class iVolumeSettingsWindow : ShopDelayWindow
{
	enum eText
	{
		Bgm = 0,
		Se,
	}

	protected override void PostCreate()
	{
		base.PostCreate();
		DispVolume();
	}

	void PressBgmDownBtn()
	{
		ChangeVolume( ref dq_main.SystemSaveData.SoundOption.bgmVolume, -1 );
	}

	void PressBgmUpBtn()
	{
		ChangeVolume( ref dq_main.SystemSaveData.SoundOption.bgmVolume, 1 );
	}

	void PressSeDownBtn()
	{
		ChangeVolume( ref dq_main.SystemSaveData.SoundOption.seVolume, -1 );
	}

	void PressSeUpBtn()
	{
		ChangeVolume( ref dq_main.SystemSaveData.SoundOption.seVolume, 1 );
	}

	void ChangeVolume( ref int volume, int add )
	{
		volume = Mathf.Clamp( volume + add, 0, SvSoundOption.VOLUME_MAX );
		dq_sound.SoundPortVolUpdate();
		DispVolume();
	}

	void DispVolume()
	{
		SvSoundOption option = dq_main.SystemSaveData.SoundOption;
		SetTagValue( windowPrefabTag.textList[(int)eText.Bgm], 0, option.bgmVolume, true );
		SetTagValue( windowPrefabTag.textList[(int)eText.Se], 0, option.seVolume, true );
	}
}
