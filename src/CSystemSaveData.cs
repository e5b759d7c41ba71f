/*
 * Holds save data kept apart from the game slots: sound options, present code, a user id string
 * and an empty marker. The constructor calls Initialize, and CopyTo copies into the other
 * instance's existing sub-objects. Save and Load hand the instance to SaveDataAccessor.ForSystem.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("CSystemSaveData")]
public class CSystemSaveData : CppClass
{
	SvSoundOption	m_soundOption	= new SvSoundOption();
	CPresentCode	m_presentCode	= new CPresentCode();

	ulong			m_userID;
	string			m_strUserID;
	bool			m_empty;


	public				CSystemSaveData()
	{
		Initialize();
	}

	public string	UserID
	{
		get { return m_strUserID; }
		set { m_strUserID = value; }
	}

	public CPresentCode	PresentCode
	{
		get { return m_presentCode; }
	}

	public bool	Empty
	{
		get { return m_empty; }
		set { m_empty = value; }
	}

	public void	Initialize()
	{
		// The user id resets to an empty string, not to null.
		UserID	= string.Empty;
		Empty	= false;

		SoundOption.Initialize();
		PresentCode.Initialize();
	}

	public SvSoundOption	SoundOption
	{
		get { return m_soundOption; }
	}

	public void	CopyTo(CSystemSaveData other)
	{
		other.UserID	= this.UserID;
		other.Empty		= this.Empty;

		this.SoundOption.CopyTo(other.SoundOption);
		this.PresentCode.CopyTo(other.PresentCode);
	}

	public bool	Save()
	{
		return SaveDataAccessor.ForSystem.save(this);
	}

	public bool	Load()
	{
		return SaveDataAccessor.ForSystem.load(this);
	}
}
