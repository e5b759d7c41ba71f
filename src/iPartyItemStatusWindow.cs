using UnityEngine;

/// <summary>
/// The party beside the goods list: a row for each party place (prefabChildList[0..3]: name in
/// textList[0], in textList[1] what the item selected does for the member). For equipment it is
/// the change of the stat the item raises against what the member wears now (an "E" when the
/// member wears this very item), nothing for a member who cannot equip it; other items show
/// nothing. Rows of the places whose bit is set in SetEnableParty are bright, the others dimmed.
/// </summary>
public class iPartyItemStatusWindow : ShopDelayWindow
{
	private const int PARTY_NUM = 4;

	private enum eText
	{
		Name	= 0,
		Status,
	}

	/// <summary>Fills the members' names (call once the view is created).</summary>
	public override void Init()
	{
		CUserData userData = dq_main.SaveData.UserData;
		for( int i = 0; i < PARTY_NUM; i++ ){
			PrefabChildTag row = GetPrefabChild( i );
			bool isMember = GUIUtility3.IsPlayerIndex( i );
			row.gameObject.SetActive( isMember );
			if( isMember ){
				row.textList[(int)eText.Name].text = userData.GetName( GUIUtility3.GetUnitIDByOrder( i ) );
				row.textList[(int)eText.Status].text = string.Empty;
			}
		}
	}

	/// <summary>Shows what item_no does for each member.</summary>
	public void SetPartyItemInfo( int item_no )
	{
		nameShop.sItemInfo.GetInfo( item_no, false );
		bool isEquip = ( (int)nameShop.sItemInfo.equipItem >= 0 );
		int stat = GetRaisedStat( nameShop.sItemInfo.effectValue );
		for( int i = 0; i < PARTY_NUM; i++ ){
			if( !GUIUtility3.IsPlayerIndex( i ) ){
				continue;
			}
			int cid = GUIUtility3.GetUnitIDByOrder( i );
			string text = string.Empty;
			if( isEquip && item_no > 0 ){
				if( nameShop.sItemInfo.IsPartyEquip( cid, item_no ) ){
					text = "E";
				}
				else if( nameShop.sItemInfo.CanPartyEquip( cid, item_no ) ){
					int now = nameShop.sItemInfo.GetPartyEquipItem( cid, nameShop.sItemInfo.itemType );
					int nowValue = ( now > 0 ) ? itemdata.GetItemEffectiveValue( now ).value[stat] : 0;
					int diff = nameShop.sItemInfo.effectValue.value[stat] - nowValue;
					text = ( diff >= 0 ) ? "+" + diff : diff.ToString();
				}
			}
			GetPrefabChild( i ).textList[(int)eText.Status].text = text;
		}
	}

	/// <summary>The first stat the item changes (attack, defence, agility, wisdom); attack for none.</summary>
	private static int GetRaisedStat( ITEM_EFFECT_VALUE effect )
	{
		for( int i = 0; i < ITEM_EFFECT_VALUE.VALUE_NUM; i++ ){
			if( effect.value[i] != 0 ){
				return i;
			}
		}
		return 0;
	}

	/// <summary>Bit i bright for party place i (255 all, 0 none).</summary>
	public void SetEnableParty( byte flag )
	{
		for( int i = 0; i < PARTY_NUM; i++ ){
			EnableObjectColor( GetPrefabChild( i ).gameObject, ( flag & ( 1 << i ) ) != 0 );
		}
	}
}
