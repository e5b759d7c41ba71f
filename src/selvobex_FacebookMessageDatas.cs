/*
 * CMsgString pairs a message number with text and offers a linear lookup by number.
 * AnotherMessageControl implements IMessageControl with a single NGUI label created under the
 * scene object named AnotherMessage. Open instantiates that label prefab if needed and records the
 * instance in the static OpeningInstance; Close clears the label, destroys the prefab instance and
 * resets that static. Because open state is read from the static, one open instance makes IsOpened
 * true for every instance. The paging, sizing and positioning members do nothing and return fixed
 * values.
 */
using System;
using UnityEngine;

public class CMsgString {
	public int num;
	public string str;

	public CMsgString() :
		this(0, string.Empty) {
	}

	public CMsgString(CMsgString src) :
		this(src.num, src.str) {
	}

	public CMsgString(int num, string str) {
		this.num = num;
		this.str = str;
	}

	/// <summary>
	/// The first entry with a matching number wins. Returns null, not an empty string, when none
	/// matches.
	/// </summary>
	public static string GetStr(CMsgString[] msgs, int msgNo) {
		foreach (CMsgString item in msgs) {
			if (item.num == msgNo) {
				return item.str;
			}
		}
		return null;
	}
}

public class AnotherMessageControl : IMessageControl
{
	public AnotherMessageControl()
	{
		// The root is found by name at construction, so the scene must already contain
		// AnotherMessage.
		_root = GameObject.Find("AnotherMessage");
		Debug.Assert(_root != null);
	}
	
	public static AnotherMessageControl OpeningInstance {get; private set;}

	#region IMessageControl member

	GameObject _root;
	GameObject _prefabInstance;
	UILabel _label;

	// プロパティ
	public string Text
	{
		get
		{
			return GetText();
		}
		set
		{
			// The setter needs Open to have run first, because _label is null before Open and
			// after Close.
			_label.text = value;
		}
	}
	public void Open(CMessage owner)
	{
		// The assert checks the shared static, so it fails if any instance is open, not only this
		// one.
		Debug.Assert(!IsOpened());
		
		//! @note サンプルコードはPrefabを引数に取るが、
		//       InstantiatePrefabの内部でGamｅObject.Instantiateを実行しているだけなのでサンプルをそのまま使う

		if (_prefabInstance == null)
		{
			_prefabInstance = GUIUtility.CreatePrefabUI(_root, "NGUI/Common/AnotherMessage", LayerMask.LayerToName(_root.layer), false);
		}
		_label = _prefabInstance.GetComponent<UILabel>();
		Debug.Assert(_label != null);
		_label.enabled = true;

		Owner = owner;
		OpeningInstance = this;
	}

	public int NowPage { get; set; }
	public int DrawCount { get; set; }

	public CMessage Owner{
		get; set;
	}

	public bool IsOpened()
	{
		return OpeningInstance != null;
	}
	
	public void Close()
	{
		// Does nothing unless some instance is open.
		if (!IsOpened())
		{
			return;
		}
		
		_label.text = string.Empty;
		_label.enabled = false;
		_label = null;
		
		if (_prefabInstance != null)
		{
			UnityEngine.Object.Destroy(_prefabInstance);
			_prefabInstance = null;
		}
		
		Owner = null;
		OpeningInstance = null;
	}

	public void Reset()
	{
		//画面表示とは関係ないため未実装
	}
	public void SetDrawType(MessageControlDefs.DrawType type){}

	public void SetPos(Vector3 pos)
	{
		//個別設定対応のため未実装
	}
	public void SetScale(Vector3 scale)
	{
		//個別設定対応のため未実装
	}

	public Vector3 GetSize()
	{
		return Vector3.zero;
	}

	public void SetLabelPosOfs(Vector2 ofs)
	{
		//個別設定対応のため未実装
	}

	public void SetDispFrame(bool disp) {}
	public bool IsDispFrame() { return false; }
	
	public float GetTextWidth(string text)
	{
		return 0.0f;
	}
	
	public bool AddPage(string msg)
	{
		return false;
	}
	
	public void GoNextPage() {}
	
	public int GetPageNum()
	{
		return 0;
	}
	
	public bool IsDrawFinished()
	{
		// Reports drawing as finished at once, since text is set directly on the label with no
		// paging.
		return true;
	}
	
	public string GetText()
	{
		if (_label == null)
		{
			return string.Empty;
		}

		return _label.text;
	}
	
	public bool UseReplaceTag()
	{
		return true;	//メッセージ変換タグ対応であるため、CMessage依存である本クラスではEmptyでない値を返す必要有
	}
	
	public bool UseBranchTag()
	{
		return false;   //分岐処理は行わないので、false
	}
	
	public bool HasNameTab()
	{
		return false;	//一人称タブ処理対応されていないため、値はfalse
	}
	
	public void SetCenteringLabel(bool sw2) {}
	public bool IsCenteringLabel() { return false; }
	
	#endregion
}
