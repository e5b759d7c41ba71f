/*
 * Field-menu state base that adds panel toggling, nested screen dimming and input helpers to the
 * generic state flow. Begin disables the menu background camera's UICamera and pauses the balloon
 * camera, and End restores both. Dimming is counted in brightnessCount. Only the first
 * DownScreenBrightness dims the background, character tab and party status through colorChanger
 * and locks input. Only the ResetScreenBrightness that takes the count from 1 to 0 reverts that,
 * while ForceResetScreenBrightness undoes any depth at once.
 */
using UnityEngine;

public class StateFieldFlowBase<TClass, TStatus> : StateFlowBaseTemplate<TClass, TStatus>
{
	public FieldUIPanelManager.FieldPanelIndex[] targetPanelIndex = new FieldUIPanelManager.FieldPanelIndex[0];
	
	/// <summary>
	/// Nesting depth of the dimming calls; it never drops below 0.
	/// </summary>
	protected int				brightnessCount = 0;
	/// <summary>
	/// Records the colors changed while dimmed so Revert can restore them.
	/// </summary>
	protected ColorChanger		colorChanger = new ColorChanger();
	
	
	public override void Begin()
	{
		base.Begin();
		
		// Stays disabled until End; App.GUIRoot, when set, is cast to FieldNGUI, so this base
		// expects a field GUI root.
		App.cameraManager.menuBgCamera.GetComponent<UICamera>().enabled = false;
		
		//メッセージウィンドウとバルーンを強制停止.
		if (App.GUIRoot != null) {
			((FieldNGUI)App.GUIRoot).SetBalloonCameraEnabled(false);
		}
	}
	
	public override void End()
	{
		base.End();
		
		App.cameraManager.menuBgCamera.GetComponent<UICamera>().enabled = true;
		
		//メッセージウィンドウとバルーンを再開.
		if (App.GUIRoot != null) {
			((FieldNGUI)App.GUIRoot).SetBalloonCameraEnabled(true);
		}
	}
	
	protected override void OnDestroyInner()
	{
		UIDebug.Log(this.name + ":OnDestroyInner()_StateFieldFlowBase" );
		
		if (UIDebug.IsMeasuresMemoryLeak) {
			PartySelect.UnsetColorFromOutside();	//for UIManager1.0 MemoryLeak対策.
		}
		base.OnDestroyInner();
		
	}
	
	protected override void EnableUIPanel(bool sw)
	{
		if (FieldUIPanelManager.Get() != null) {
			for (int i = 0; i < this.targetPanelIndex.Length; ++i) {
				FieldUIPanelManager.Get().EnableFieldPanel(this.targetPanelIndex[i], sw);
			}
			
			//利便性向上のための警告.
			UIDebug.LogWarning(
				(targetPanelIndex.Length <= 1), this.gameObject.name + ":Panelが2つ以上あるときは、パネルを無効にするタイミングに注意せよ"
			);
		}
		
	}
	
	public override void DownScreenBrightness()
	{
		// Two Downs then two Resets: the first Down dims and locks, the second only raises the
		// count to 2; the first Reset lowers it to 1, and the second reverts and reaches 0.
		if (brightnessCount < 1) {
			MessageWindowUtility.FadeBg(false ,colorChanger);
			
			NoColliderInput.LockInput();
			
			// 操作キャラ一人ステータスを暗くしてから下に下がってもらう.
			if( ( StateFlowBaseTemplate<FieldCharacterTab,FieldCharacterTabStatus>.Get() != null ) &&
				( StateFlowBaseTemplate<FieldCharacterTab,FieldCharacterTabStatus>.Get().characterTab != null ) ) {
				StateFlowBaseTemplate<FieldCharacterTab,FieldCharacterTabStatus>.Get().characterTab.SetColorFromOutside( true, ColorChangerSettings.DEFAULT_DARKNESS_RATE );
			}
			
			PartySelect.SetColorFromOutside( true, ColorChangerSettings.DEFAULT_DARKNESS_RATE, colorChanger );
		}
		
		brightnessCount++;
	}

	public override void AddDownScreenBrightness()
	{
		// Applies the background fade again without changing the count, and does nothing when not
		// dimmed.
		if (brightnessCount >= 1) {
			MessageWindowUtility.FadeBg(false, colorChanger);
		}
	}
	
	public override void ResetScreenBrightness()
	{
		// Checked before the decrement so the restore runs on the step from 1 to 0; a reset at 0
		// does nothing.
		if (brightnessCount == 1) {
			ResetScreenBrightnessProcess();
		}
		
		if (brightnessCount > 0) {
			brightnessCount--;
		}
	}
	
	public override void ForceResetScreenBrightness()
	{
		if (brightnessCount >= 1) {
			ResetScreenBrightnessProcess();
		}

		// Any depth returns to 0 with one restore; a count of 3 restores once and becomes 0.
		brightnessCount = 0;
	}
	
	private void ResetScreenBrightnessProcess()
	{
		colorChanger.Revert();
		
		// Matches the LockInput in DownScreenBrightness, so a restore must run once for each
		// dimming.
		NoColliderInput.UnlockInput();

		// 操作キャラ一人ステータスを元の色に戻す.
		if ((StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get() != null) &&
		    (StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab != null)) {
			StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>.Get().characterTab.SetColorFromOutside( false, 0.0f );
		}

		PartySelect.SetColorFromOutside( false, 0.0f, colorChanger );
		
		if ( DrawTriggerManager.Get() != null )
		{
			// パーティメンバーのステータスを更新してもらう.
			// 戦闘クリア直後に戻ると、上で PartySelect の SetColorFromOutside が
			// 呼ばれているので、ステータスが全員色変わりしたままになる.
			DrawTriggerManager.Get().CallEventImmediate( DrawTrg.Type.CharStatus, 0, 0 );
		}
	}
	
	protected virtual void LockInputFieldFlow() {
		// Saves the block-input log flag, turns it on for the lock call, then puts back the
		// previous value.
		var flactag  = UICamera.isBlockInputLog;
		UICamera.isBlockInputLog = true;
		UICamera.LockInput(this.name);
		UICamera.isBlockInputLog = flactag;
	}

	protected virtual void UnlockInputFieldFlow() {
		var flactag  = UICamera.isBlockInputLog;
		UICamera.isBlockInputLog = true;
		// Unlocks by gameObject.name where the lock used this.name; for a Unity component the two
		// give the same string.
		UICamera.UnlockInput(this.gameObject.name);
		UICamera.isBlockInputLog = flactag;
	}
	
	protected virtual string GetTargetActiveKey() {
		return string.Empty;
	}
	
	/// <summary>
	/// True only when the menu control interface and its current definition both exist and the
	/// definition's name equals keyname; if either is missing, it logs and returns false.
	/// </summary>
	protected virtual bool WaitFlowSync(string keyname) {
		var result = false;
		var ctrlif = dq_menu.GetMenuCtrlIF();
		if(ctrlif != null) {
			var keydef = ctrlif.GetDef();
			if(keydef != null) {
				UIDebug.Log("activekey is " + keydef.name);
				if(keydef.name == keyname) { 
					result = true;
				}
			}
			else {
				UIDebug.Log("MKEY_CTRL_DEF is null");
			}
		} else {
			UIDebug.Log("MenuCtrlIF is null");
		}
		return result;
	}
	
	protected virtual void BranchFlow() {
		
	}
}
