// Plain stand-in for the building of the monsters' models (the original renderer's model build): it reads each monster's model file, puts a character for it in its scene slot and gives it a clone of its model's object; nothing is drawn.
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Builds the battle's monster models: Load queues the read of each monster's model file
/// (MONSTER_DATA.szCHRFileName under chara/), Step builds the characters once the reads are done.
/// </summary>
public static class buildMonster
{
	public class CBuildMonster
	{
		class Entry
		{
			public int scene_id;
			public string file;
			public bool built;
		}

		List<Entry> entries = new List<Entry>();
		/// <summary>The object of each model read, by its file: the monsters of the model show clones of it.</summary>
		Dictionary<string, CCharacter> origins = new Dictionary<string, CCharacter>();
		bool loaded;
		bool done;

		/// <summary>Empties the builder, origins left by a battle that did not end included.</summary>
		public void Init()
		{
			DeleteOriginAll();
		}

		/// <summary>Queues the model reads of the monsters (and guests) in the battle.</summary>
		public void Load(CBattleCharaMan man, mgCStack stack)
		{
			entries.Clear();
			done = false;
			BTL_CHARA_INFO[] infs = man.GetCharaInfoPtr();
			for (int i = 0; i < infs.Length; i++) {
				BTL_CHARA_INFO inf = infs[i];
				if (!inf.IsEnable() || inf.scene_id < CBattleCharaMan.SCENE_ID_MONSTER) {
					continue;
				}
				MONSTER_DATA data = dq_battle_data.btlMonsterID.GetData(inf.unit_id);
				string name = (data != null && !string.IsNullOrEmpty(data.szCHRFileName)) ? data.szCHRFileName : string.Format("m{0:D3}.chr", inf.unit_id);
				Entry e = new Entry();
				e.scene_id = inf.scene_id;
				e.file = btl_file.ConvCharacterFilePath(name);
				entries.Add(e);
				int size;
				FileBytePtr adr = (FileBytePtr)stack.GetAddress();
				@file.LoadFileBG(e.file, ref adr, out size);
			}
			loaded = true;
		}

		/// <summary>True once every model file is read.</summary>
		public bool IsLoad()
		{
			return loaded && !dq_main.dqReadBGSync();
		}

		/// <summary>
		/// Builds the monsters whose files are read; done once all are built. Each monster's object
		/// is a clone of its model's origin.
		/// </summary>
		public void Step(dqCScene scene, mgCStack read_stack)
		{
			if (!IsLoad()) {
				return;
			}
			foreach (Entry e in entries) {
				if (e.built) {
					continue;
				}
				BG_READ_INFO info = @file.GetReadBGFile(e.file);
				FileBytePtr pack = info != null ? info.GetFileBytePtr() : (FileBytePtr)BytePtr.Null;
				scene.LoadChara(e.scene_id, pack, mloop._chara_build_cfgname, read_stack);
				CCharacter2 chara = scene.GetCharacter(e.scene_id);
				chara.unityCharacter = App.unityMain.CharaClone(chara, Origin(e.file));
				UIDebug.Log("[battle] monster " + e.scene_id + ": a clone of " + chara.unityCharacter.name);
				e.built = true;
			}
			done = true;
		}

		public bool IsDone()
		{
			return done;
		}

		/// <summary>
		/// The origin of a model: loaded the first time (its body chara/NAME.unity3d and its motions
		/// chara/NAME_m00.unity3d, NAME the model file's), not shown itself.
		/// </summary>
		CCharacter Origin(string file)
		{
			CCharacter origin;
			if (origins.TryGetValue(file, out origin)) {
				return origin;
			}
			string name = "chara/" + Path.GetFileNameWithoutExtension(file);
			LoadChrInfo info = new LoadChrInfo();
			info.unity.flag = LoadChrInfo.Unity.Flag.Model | LoadChrInfo.Unity.Flag.Motion;
			info.unity.model = name + ".unity3d";
			info.unity.motions.Add(name + "_m00.unity3d");
			origin = new CCharacter();
			App.unityMain.CharaModelLoadModel(origin, info);
			App.unityMain.CharaMotionLoadModel(origin, info, 0);
			origin.unityCharacter.gameObject.SetActive(false);
			origins.Add(file, origin);
			UIDebug.Log("[battle] model " + name + " loading");
			return origin;
		}

		/// <summary>Drops the models the monsters were built from, and their origins' objects.</summary>
		public void DeleteOriginAll()
		{
			foreach (CCharacter origin in origins.Values) {
				UnityCharacter.BuildData data = origin.unityCharacter.buildData;
				App.unityMain.RemoveList(ref data);
			}
			origins.Clear();
			entries.Clear();
			loaded = false;
			done = false;
		}
	}

	public static CBuildMonster btlBuildMonster = new CBuildMonster();
}
