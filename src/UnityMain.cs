/*
 * Owns the map manager and the build data of each character model it creates, and forwards
 * per-frame load and post updates to both. Init must run first, since it publishes the instance
 * and clears the list. The load methods create a controller on a character's first request and
 * register its build data so the update loops drive it; RemoveList takes that data back out. Exit
 * runs the map manager's exit coroutine to completion before clearing instance.
 */
using System.Collections.Generic;

public class UnityMain
{
	public UnityMapManager							mapManager            = new	UnityMapManager();
	
	private List<UnityCharacter.BuildData>			chrBuildDatas          = new List<UnityCharacter.BuildData>();

	public static UnityMain							instance;
    /// <summary>
    /// Cleared at the end of every PostUpdate, so it holds for at most one update pass.
    /// </summary>
    public static bool                              LandingTrigger;
	
	public void Init()
	{
		instance = this;	//Mainより後だから

		CharaInit();
		mapManager.Init();
	}
	
	public System.Collections.IEnumerator Exit()
	{
		System.Collections.IEnumerator it;
		it = mapManager.Exit();
		// One frame is yielded per step of the map manager's exit, and its yielded values are
		// dropped.
		while( it.MoveNext() ) {
			yield return null;
		}

		instance = null;		//Mainより先だから
	}

	public void LoadUpdate()
	{
		mapManager.LoadUpdate();
		CharaLoadUpdate();
	}

	public void PostUpdate()
	{
		mapManager.PostUpdate();
		CharaPostUpdate();
		MessageWindowUtility.Update();
		LandingTrigger = false;
	}

	void CharaInit()
	{
		chrBuildDatas.Clear();
		// TrimExcess also releases the list's spare capacity.
		chrBuildDatas.TrimExcess();
	}

	void CharaLoadUpdate()
	{
		foreach( var data in chrBuildDatas ) {
			switch( data.state ) {
			// Characters that are still loading get BuildUpdate but not PostUpdate, which needs
			// State.Update.
			case UnityCharacter.BuildData.State.Loading:
			case UnityCharacter.BuildData.State.Update:
				data.controller.BuildUpdate();
				break;
			}
		}
	}

	void CharaPostUpdate()
	{
		foreach( var data in chrBuildDatas ) {
			switch( data.state ) {
			case UnityCharacter.BuildData.State.Update:
				data.controller.PostUpdate ();
				break;
			}
		}
	}

	public UnityCharacter CharaModelLoadModel( CCharacter chara, LoadChrInfo info )
	{
		// A controller is built only when the character has none; later calls reuse it and load
		// only the body or motions that the info flags ask for.
		if( ! chara.unityCharacter ) {
			UnityCharacter.BuildData data = UnityCharacter.Build( info, main.instance.transform, chara );
			chrBuildDatas.Add( data );
			chara.unityCharacter = data.controller;
		}
		if( info.unity.IsFlag( LoadChrInfo.Unity.Flag.Model ) ) {
			chara.unityCharacter.LoadBody( info );
		}
		return chara.unityCharacter;
	}
	
	public UnityCharacter CharaMotionLoadModel( CCharacter chara, LoadChrInfo info, int data_id )
	{
		if( ! chara.unityCharacter ) {
			UnityCharacter.BuildData data = UnityCharacter.Build( info, main.instance.transform, chara );
			chrBuildDatas.Add( data );
			chara.unityCharacter = data.controller;
		}
		// Motions load only if the Motion flag is set and the info holds at least one motion.
		if( info.unity.IsFlag( LoadChrInfo.Unity.Flag.Motion ) && info.unity.GetMotionCount() > 0 ) {
			chara.unityCharacter.LoadAddMotion( info, data_id );
		}
		return chara.unityCharacter;
	}

	public UnityCharacter CharaClone( CCharacter dest_chr, CCharacter src_chr )
	{
		// The clone is built from src_chr's controller and registered so that the update loops
		// drive it.
		UnityCharacter.BuildData data = src_chr.unityCharacter.Clone(dest_chr, src_chr, main.instance.transform );
		chrBuildDatas.Add( data );
		return data.controller;
	}
	
	public void RemoveList( ref UnityCharacter.BuildData data )
	{
		if( data == null ) { return; }
		chrBuildDatas.Remove( data );
		data.Reset();
		// data is taken by ref so the caller's reference is cleared too; Reset runs even if data
		// was not in the list.
		data = null;
	}
}
