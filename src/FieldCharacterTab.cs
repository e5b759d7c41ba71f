using UnityEngine;

/// <summary>
/// The field's tabs at the top of the screen, which stay while the field runs: a tab for each
/// party member (characterTab), the bag's tab (partyBag) and the common back and close buttons
/// (backCloseBtn, a window with a view of its own that this flow loads and creates). The screens
/// of the field (shop, church, ...) reach it through Get().
/// </summary>
public class FieldCharacterTab : StateFlowBaseTemplate<FieldCharacterTab, FieldCharacterTabStatus>
{
	public FieldCharacterTabWindow		characterTab;
	public FieldPartyBagWindow			partyBag;
	public FieldBackCloseButtonWindow	backCloseBtn;

	void Awake()
	{
		InitInstance( this );
	}

	void Start()
	{
		currentStatus = FieldCharacterTabStatus.Load;
		updateStatus = true;
	}

	protected override void UpdateStatus()
	{
		switch( currentStatus ){
		case FieldCharacterTabStatus.Load:
			backCloseBtn.Load();
			SetNextStatus( FieldCharacterTabStatus.Create );
			break;
		case FieldCharacterTabStatus.Create:
			if( backCloseBtn.IsLoaded ){
				backCloseBtn.CreateStart();
				backCloseBtn.MoveWindow( false );
				SetNextStatus( FieldCharacterTabStatus.Ready );
			}
			break;
		}
		ChangeNextStatus();
	}

	/// <summary>The tabs and the bag take touches again, at full brightness.</summary>
	public void RevertCharacterTabStatus()
	{
		characterTab.SetEnableTab( true );
		partyBag.SetEnableTab( true );
	}

	/// <summary>The tabs and the bag take no touches and are dimmed (while a choice is made elsewhere).</summary>
	public void DisableAndDarknessCharacterTab()
	{
		characterTab.SetEnableTab( false );
		partyBag.SetEnableTab( false );
	}

	/// <summary>
	/// The common buttons out of the screen: the close-only button (none here) and the back and
	/// close buttons (while a message is up, or a screen closes).
	/// </summary>
	public void SetOutCloseOutBackClose()
	{
		backCloseBtn.MoveWindow( false );
	}

	/// <summary>The close-only button out (none here) and the back and close buttons in.</summary>
	public void SetOutCloseInBackClose()
	{
		backCloseBtn.MoveWindow( true );
	}
}
