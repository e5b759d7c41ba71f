using System.Collections;
using UnityEngine;

/// <summary>
/// A window of the interface: its view (a prefab named by windowPrefabFilename under NGUI/) is
/// loaded through NGUIResource and created under this object. The view's root tag
/// (windowPrefabTag) points at its labels, tweens and buttons; tweenList[0] slides the window in
/// and out. Labels that name a message (messageId) show it, with the tags the window sets.
/// This base loads and creates its view as soon as it starts.
/// </summary>
public class GUIWindow : MonoBehaviour
{
	/// <summary>The view's path, e.g. "Common/Money" (NGUIResource adds "NGUI/").</summary>
	public string			windowPrefabFilename;
	protected string		realWindowPrefabFilename;

	/// <summary>The tag on the root of the created view; null until the view is created.</summary>
	public PrefabChildTag	windowPrefabTag;
	/// <summary>The created view (a copy of the prefab, child of this object).</summary>
	public GameObject		windowInstance;

	bool				isLoadRequested;
	bool				isCreateWindow;
	bool				ignoreRootTrs = true;
	ColorChanger		enableColorChanger = new ColorChanger();

	/// <summary>
	/// True places the view at this object's origin; false keeps the position, rotation and
	/// scale the prefab's root has.
	/// </summary>
	protected bool IgnoreRootTrs
	{
		get { return ignoreRootTrs; }
		set { ignoreRootTrs = value; }
	}

	public bool IsLoaded
	{
		get { return NGUIResource.Instance.IsLoaded(realWindowPrefabFilename); }
	}

	public bool IsCreateWindow
	{
		get { return isCreateWindow; }
	}

	//-------------------------------------------------------------- MonoBehaviour
	protected virtual void Awake()
	{
		UpdateRealWindowPrefabFilename();
	}

	protected virtual IEnumerator Start()
	{
		Load();
		while (!IsLoaded) {
			yield return 0;
		}
		CreateStart();
	}

	void Update()
	{
		UpdateInner();
	}

	void LateUpdate()
	{
		LateUpdateInner();
	}

	void OnDestroy()
	{
		OnDestroyInner();
	}

	protected virtual void UpdateInner()
	{
	}

	protected virtual void LateUpdateInner()
	{
	}

	/// <summary>Drops the view and the load reference the window holds.</summary>
	protected virtual void OnDestroyInner()
	{
		if (isCreateWindow) {
			Dispose();
		}
		Unload();
	}

	//-------------------------------------------------------------- load and create
	/// <summary>Takes a change of windowPrefabFilename into account (call it before Load).</summary>
	public void UpdateRealWindowPrefabFilename()
	{
		realWindowPrefabFilename = string.IsNullOrEmpty(windowPrefabFilename) ? string.Empty : NGUIResource.ReplacePath(windowPrefabFilename);
	}

	/// <summary>Requests the view; a resident view is loaded already, others take some frames.</summary>
	public void Load()
	{
		if (isLoadRequested) {
			return;
		}
		isLoadRequested = true;
		NGUIResource.Instance.Load(realWindowPrefabFilename);
	}

	void Unload()
	{
		if (!isLoadRequested) {
			return;
		}
		isLoadRequested = false;
		if (NGUIResource.Instance != null) {
			NGUIResource.Instance.Unload(realWindowPrefabFilename);
		}
	}

	/// <summary>
	/// Creates the view at once (the view must be loaded): PreCreate, the copy under this object,
	/// the labels' messages (after BeforeSetLabelTextAuto), then PostCreate.
	/// </summary>
	public void CreateStart()
	{
		if (isCreateWindow) {
			return;
		}
		PreCreate();

		GameObject prefab = NGUIResource.Instance.GetPrefabResource(realWindowPrefabFilename);
		windowInstance = (GameObject)Instantiate(prefab);
		Transform trs = windowInstance.transform;
		Vector3 position = trs.localPosition;
		Quaternion rotation = trs.localRotation;
		Vector3 scale = trs.localScale;
		trs.parent = transform;
		if (IgnoreRootTrs) {
			trs.localPosition = Vector3.zero;
			trs.localRotation = Quaternion.identity;
			trs.localScale = Vector3.one;
		}
		else {
			trs.localPosition = position;
			trs.localRotation = rotation;
			trs.localScale = scale;
		}
		windowPrefabTag = windowInstance.GetComponent<PrefabChildTag>();

		// A button of the view that names a method but no target calls this window.
		foreach (UIButtonInvoke invoke in windowInstance.GetComponentsInChildren<UIButtonInvoke>(true)) {
			if (invoke.scriptWithMethodToInvoke == null && !string.IsNullOrEmpty(invoke.methodToInvoke)) {
				invoke.scriptWithMethodToInvoke = this;
			}
		}

		UILabel[] labels = windowInstance.GetComponentsInChildren<UILabel>(true);
		foreach (UILabel label in labels) {
			LabelMsgDic.AddLabel(label);
		}
		BeforeSetLabelTextAuto();
		foreach (UILabel label in labels) {
			if (label.messageId >= 0) {
				LabelMsgDic.SetText(label, label.messageId);
			}
		}

		PostCreate();
		isCreateWindow = true;
	}

	protected virtual void PreCreate()
	{
	}

	/// <summary>Called after the view's labels have their tags and before they show their messages.</summary>
	protected virtual void BeforeSetLabelTextAuto()
	{
	}

	protected virtual void PostCreate()
	{
	}

	/// <summary>Set-up that needs the created view (called by the window's owner).</summary>
	public virtual void Init()
	{
	}

	/// <summary>Destroys the view at once; the window can create it again.</summary>
	public virtual void Dispose()
	{
		if (windowInstance != null) {
			Destroy(windowInstance);
		}
		windowInstance = null;
		windowPrefabTag = null;
		isCreateWindow = false;
	}

	/// <summary>Destroys the view after time seconds (at once for 0).</summary>
	public void DestroyWindow(float time)
	{
		if (time <= 0f) {
			Dispose();
		}
		else {
			Invoke("Dispose", time);
		}
	}

	//-------------------------------------------------------------- moving
	/// <summary>Slides the window in (true) or out (false) with tweenList[0].</summary>
	public virtual void MoveWindow(bool sw)
	{
		if (windowPrefabTag != null && windowPrefabTag.tweenList.Length > 0) {
			windowPrefabTag.tweenList[0].Play(sw);
		}
	}

	/// <summary>Slides the window out, then destroys the view (TweenFinished).</summary>
	public void MoveWindowAndDestroy()
	{
		if (windowPrefabTag != null && windowPrefabTag.tweenList.Length > 0) {
			SetPrefabTagTweenWhinished(0, gameObject, "TweenFinished");
			windowPrefabTag.tweenList[0].Play(false);
		}
		else {
			TweenFinished();
		}
	}

	/// <summary>
	/// Slides the window in with its view shown, or out with the view hidden once the tween has
	/// ended (TweenMoveBackFinished).
	/// </summary>
	public virtual void MoveWindowAndDisablePanel(bool sw)
	{
		if (windowInstance == null) {
			return;
		}
		if (sw) {
			windowInstance.SetActive(true);
		}
		if (windowPrefabTag.tweenList.Length > 0) {
			SetPrefabTagTweenWhinished(0, gameObject, "TweenMoveBackFinished");
		}
		else if (!sw) {
			windowInstance.SetActive(false);
		}
		MoveWindow(sw);
	}

	/// <summary>The end of a slide: a slide out hides the view.</summary>
	void TweenMoveBackFinished(UITweener tween)
	{
		if (windowInstance != null && tween.direction == AnimationOrTween.Direction.Reverse) {
			windowInstance.SetActive(false);
		}
	}

	/// <summary>The end of the slide of MoveWindowAndDestroy: the view is destroyed.</summary>
	public virtual void TweenFinished()
	{
		Dispose();
	}

	/// <summary>Sends method to target when windowPrefabTag.tweenList[index] finishes.</summary>
	public void SetPrefabTagTweenWhinished(int index, GameObject target, string method)
	{
		SetPrefabChildTagTweenWhinished(windowPrefabTag, index, target, method);
	}

	public static void SetPrefabChildTagTweenWhinished(PrefabChildTag tag, int index, GameObject target, string method)
	{
		UITweener tween = tag.tweenList[index];
		tween.eventReceiver = target;
		tween.callWhenFinished = method;
	}

	//-------------------------------------------------------------- parts of the view
	public PrefabChildTag GetPrefabChild(int index)
	{
		return windowPrefabTag.prefabChildList[index];
	}

	public GameObject GetOtherGameObject(int index)
	{
		return windowPrefabTag.otherGameObjectList[index];
	}

	public DescriptionTag GetDescriptionTag(int index)
	{
		return windowPrefabTag.descriptionList[index];
	}

	public MonoBehaviour GetInvoke(int index)
	{
		return windowPrefabTag.setInvokeList[index];
	}

	//-------------------------------------------------------------- buttons
	/// <summary>Makes a part usable or not: its colliders and its brightness.</summary>
	public void EnableObject(GameObject obj, bool enable, ColorChanger changer = null)
	{
		EnableObjectCollider(obj, enable);
		EnableObjectColor(obj, enable, changer);
	}

	public void EnableObjectCollider(GameObject obj, bool enable)
	{
		GUIUtility3.SetEnableCollider(obj, enable);
	}

	/// <summary>Shows a part at full brightness or dimmed.</summary>
	public void EnableObjectColor(GameObject obj, bool enable, ColorChanger changer = null)
	{
		if (changer == null) {
			changer = enableColorChanger;
		}
		changer.ChangeBrightness(obj.GetComponentsInChildren<UIWidget>(true), enable ? 1f : ColorChangerSettings.DEFAULT_DARKNESS_RATE);
	}

	//-------------------------------------------------------------- label texts
	/// <summary>Shows message msgId in the label, with the label's tags.</summary>
	public void SetLabelText(UILabel label, int msgId)
	{
		LabelMsgDic.SetText(label, msgId);
	}

	public void SetLabelText(UILabel label, string text)
	{
		label.text = text;
	}

	/// <summary>Shows the label's message again, so tags set since then appear.</summary>
	public void ReCreateText(UILabel label)
	{
		if (label.messageId >= 0) {
			LabelMsgDic.SetText(label, label.messageId);
		}
	}

	/// <summary>Sets number tag no of the label's message; reCreate shows the message again.</summary>
	public void SetTagValue(UILabel label, int no, int value, bool reCreate = true)
	{
		LabelMsgDic.GetMessage(label).SetValue(no, value, 0);
		if (reCreate) {
			ReCreateText(label);
		}
	}

	public void SetTagString(UILabel label, int no, string str, bool reCreate = true)
	{
		LabelMsgDic.GetMessage(label).SetStr(no, str);
		if (reCreate) {
			ReCreateText(label);
		}
	}

	/// <summary>Sets tag no to the text of message itemNo (an item's or a person's name).</summary>
	public void SetTagItem(UILabel label, int no, int itemNo, bool reCreate = true)
	{
		LabelMsgDic.GetMessage(label).SetItemNo(no, itemNo);
		if (reCreate) {
			ReCreateText(label);
		}
	}
}
