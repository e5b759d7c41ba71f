/*
 * Shows one party member's status in a four-page circular window: equipment, stats, skill points
 * and level on page 1, battle and field magic on page 2, battle skills and field magic on page 3,
 * and learnable skills on page 4. Init sets up the circular list, flick input and the button
 * callback, caches the page child tags in InitCharacterStatus, and fills the pages for the first
 * member. SetItemList resets the page manager to four logical pages and calls SetCharacterStatus.
 * That method sets unit_id, pUserMan and pPartyItemData, which every SetPage method reads, then
 * tints all labels with the member's HP colour. InitCharacterStatus must run before any SetPage
 * call, because the p*L* fields stay null until then.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class FieldStrengthStatusSingle : ListWindowBase
{
	/// <summary>
	/// Each value indexes a different array on windowPrefabTag (circularList, setInvokeList or
	/// prefabChildList), so names that share 0 point at different lists. Page1List04Child is 13 and
	/// sits after the title entries.
	/// </summary>
	private enum ListIndex
	{
		MoveTween 		= 0,		
		CircularList 	= 0,

		NextBackObj		= 0,
		Invoke_Back 	= 0,
		Invoke_Next		= 1,
		Invoke_btn02	= 2,

		Page1List01Child = 0,
		Page1List02Child = 1,
		Page1List03Child = 2,
		Page2List01Child = 3,
		Page2List02Child = 4,
		Page3List01Child = 5,
		Page3List02Child = 6,
		Page4ListChild	= 7,
		
		Page2TitleDown 	= 8,
		Page2TitleUp 	= 9,
		Page3TitleDown 	= 10,
		Page3TitleUp 	= 11,

		Page4TitleUp 	= 12,
		Page1List04Child = 13,
	}

	/// <summary>
	/// The label names index textList. The icon names reuse 0–4 and are not read in this file.
	/// </summary>
	enum P1L1Index
	{
		EquipLabel1		= 0,
		EquipLabel2		= 1,
		EquipLabel3		= 2,
		EquipLabel4		= 3,
		EquipLabel5		= 4,

		EquipIcon1		= 0,
		EquipIcon2		= 1,
		EquipIcon3		= 2,
		EquipIcon4		= 3,
		EquipIcon5		= 4
	}
	
	enum P1L2Index
	{
		S1PointLabel	= 0,
		S2PointLabel	= 1,
		S3PointLabel 	= 2,
		S4PointLabel 	= 3,

		S5PointLabel 	= 4,
		S6PointLabel 	= 5,
		S7PointLabel 	= 6,
		S8PointLabel 	= 7
	}
	
	/// <summary>
	/// 0–4 hold the points for the five skill lines, 5 the remaining unspent points and 6–10 the
	/// five skill line names.
	/// </summary>
	enum P1L3Index
	{
		SKILL1PointLabel	= 0,
		SKILL2PointLabel	= 1,
		SKILL3PointLabel 	= 2,
		SKILL4PointLabel 	= 3,
		SKILL5PointLabel 	= 4,
		SKILLPLabel		 	= 5,

		SKILL1NameLabel		= 6,
		SKILL2NameLabel		= 7,
		SKILL3NameLabel 	= 8,
		SKILL4NameLabel 	= 9,
		SKILL5NameLabel 	= 10
	}

	enum P1L4Index
	{
		SexPointLabel	= 0,
		LvPointLabel	= 1,
		ExPointLabel 	= 2,
		NextExPointLabel = 3,

		SexNameLabel	 = 4,
		LvNameLabel		 = 5,
		ExNameLabel 	 = 6,
		NextExNameLabel  = 7,

		LabelName		 = 8
	}

	/// <summary>
	/// Only Magic01 is used, as the base for a loop offset, so the number of labels filled comes
	/// from textList.Length and not from this enum.
	/// </summary>
	enum P2L1Index
	{
		Magic01	= 0,
		Magic02	= 1,
		Magic03	 = 2,
		Magic04	 = 3,
		Magic05	 = 4,
		Magic06	= 5,
		Magic07 = 6,
		Magic08 = 7,
		Magic09	= 8,
		Magic10 = 9,

		Magic11 = 10,
		Magic12 = 11,
		Magic13 = 12,
		Magic14 = 13,
		Magic15 = 14,
		Magic16 = 15,
		Magic17 = 16,
		Magic18 = 17,
		Magic19 = 18,
		Magic20 = 19,
		
		Magic21 = 20,
		Magic22 = 21,
		Magic23 = 22,
		Magic24 = 23,
		Magic25 = 24,
		Magic26 = 25
	}
	
	enum P2L2Index
	{
		Magic01		= 0,
		Magic02		= 1,
		Magic03 	= 2,
		Magic04 	= 3,
		Magic05 	= 4,
		Magic06 	= 5,
		Magic07 	= 6,
		Magic08 	= 7,
		Magic09		= 8,
		Magic10		= 9
	}

	enum P3L1Index
	{
		Skill01		= 0,
		Skill02		= 1,
		Skill03	 	= 2,
		Skill04	 	= 3,
		Skill05	 	= 4,
		Skill06		= 5,
		Skill07	 	= 6,
		Skill08	 	= 7,
		Skill09		= 8,
		Skill10		= 9,
		Skill11 	= 10,
		Skill12 	= 11,
		Skill13		= 12,
		Skill14		= 13,
		Skill15 	= 14,
		Skill16 	= 15,
		Skill17		= 16,
		Skill18		= 17,
		Skill19 	= 18,
		Skill20 	= 19,
		Skill21		= 20,
		Skill22		= 21,
		Skill23 	= 22,
		Skill24 	= 23,
		Skill25		= 24,
		Skill26		= 25,
	}
	
	enum P3L2Index
	{
		Magic01		= 0,
		Magic02		= 1,
		Magic03 	= 2,
		Magic04 	= 3,
		Magic05 	= 4,
		Magic06 	= 5,
		Magic07 	= 6,
		Magic08 	= 7,
		Magic09		= 8,
		Magic10		= 9
	}

	/// <summary>
	/// Values 0–11 are hidden by SetPage4, and 12 is the single label that gets all learnable-skill
	/// lines as tags.
	/// </summary>
	enum P4L1Index
	{
		Skill01		= 0,
		Skill02		= 1,
		Skill03	 	= 2,
		Skill04	 	= 3,
		Skill05	 	= 4,
		Skill06		= 5,
		Skill07	 	= 6,
		Skill08	 	= 7,
		Skill09		= 8,
		Skill10		= 9,
		Skill11 	= 10,
		Skill12 	= 11,
		Skill13	 	= 12,
	}

	/// <summary>
	/// Matches the four SetPage methods and is applied to the circular manager on every
	/// SetItemList.
	/// </summary>
	private const int StatusSingleLogicalPageNum = 4;

	/// <summary>
	/// Party order index of the member shown. Init sets it to -1 until the first SetItemList;
	/// GUIUtility.GetUnitIDByOrder turns it into unit_id.
	/// </summary>
	public int targetPlayerIndex;
	
	int unit_id;
	/// <summary>
	/// Set to true only by the button callback and reset by Init; this class never reads it.
	/// </summary>
	public bool mIsPressSkill;

	CUserData pUserMan;
	CPartyItemData pPartyItemData;

	PrefabChildTag p1L1;
	PrefabChildTag p1L2;
	PrefabChildTag p1L3;
	PrefabChildTag p1L4;

	PrefabChildTag p2L1;
	PrefabChildTag p2L2;

	PrefabChildTag p3L1;
	PrefabChildTag p3L2;

	PrefabChildTag p4L1;

	/// <summary>
	/// Flick is switched on for the circular list so the player can swipe between the four pages.
	/// </summary>
	public override void Init()
	{
		targetPlayerIndex = -1;

		InitItemList(windowPrefabTag.circularList[(int)ListIndex.CircularList]);

		if(circularManager != null)
		{
			FlickArea flickArea = circularManager.GetComponent<FlickArea>();
			if(flickArea != null)
			{
				flickArea.disableUseFlick = false;
				Debug.LogWarning("Enable Flick Area:"+ gameObject.name);
			}
		}

		ChangeCurrentUIAreaItemPanel(null, -1);
		InitDisplayTagIndex();

		// The callback is given by its method name as a string, so renaming
		// PressToStrategySkillDivideUp means changing this string too.
		UIButtonInvoke.SetInvokeParameter(windowPrefabTag.setInvokeList[(int)ListIndex.Invoke_btn02], this, "PressToStrategySkillDivideUp");
		
		mIsPressSkill = false;

		InitCharacterStatus();
		// Starts on the first party member; ChangeList switches to another.
		SetItemList(0);
	}
	
	/// <summary>
	/// Refills every page for the new member, then puts the item panel back to its default.
	/// </summary>
	public override void ChangeList(int charIndex)
	{
		SetItemList(charIndex);
		SettingItemPanelDefault();
	}
	
	/// <summary>
	/// The page count is set before the reset and InitPageNum, and the labels are filled before
	/// SetPageNum and RestartInitialPanel rebuild the pages from them.
	/// </summary>
	public override void SetItemList(int charIndex)
	{
		targetPlayerIndex = charIndex;
		circularManager.SetLogicalPageNum(StatusSingleLogicalPageNum);
		circularManager.ResetPageManager(true, true);
		circularManager.InitPageNum(null, PageCounter.PageNumberDisp.Auto);
		
		SetCharacterStatus(targetPlayerIndex);
	

		circularManager.SetPageNum();
		circularManager.RestartInitialPanel();
	}

	void PressToStrategySkillDivideUp()
	{
		UIDebug.Log("PressToStrategySkillDivideUp()");

		mIsPressSkill = true;
	}

	void InitCharacterStatus()
	{
		p1L1	= windowPrefabTag.prefabChildList[(int)ListIndex.Page1List01Child];
		p1L2	= windowPrefabTag.prefabChildList[(int)ListIndex.Page1List02Child];
		p1L3	= windowPrefabTag.prefabChildList[(int)ListIndex.Page1List03Child];
		p1L4	= windowPrefabTag.prefabChildList[(int)ListIndex.Page1List04Child];

		p2L1	= windowPrefabTag.prefabChildList[(int)ListIndex.Page2List01Child];
		p2L2	= windowPrefabTag.prefabChildList[(int)ListIndex.Page2List02Child];
		
		p3L1	= windowPrefabTag.prefabChildList[(int)ListIndex.Page3List01Child];
		p3L2	= windowPrefabTag.prefabChildList[(int)ListIndex.Page3List02Child];
		
		p4L1	 = windowPrefabTag.prefabChildList[(int)ListIndex.Page4ListChild];
	}

	void SetCharacterStatus(int playerIndex)
	{
		// playerIndex is the party order and unit_id the character's unit. The SetPage methods use
		// each one for different calls, so both must stay in step.
		unit_id = GUIUtility.GetUnitIDByOrder(playerIndex);
		pUserMan = dq_main.SaveData.UserData;
		pPartyItemData = pUserMan.PartyItemData;

		SetPage1(playerIndex);
		SetPage2(playerIndex);
		SetPage3(playerIndex);
		SetPage4(playerIndex);
		SetHPColor(GUIUtility.GetHPColor(unit_id));
	}

	/// <summary>
	/// Stat and level lookups use unit_id, while skill line names use charIndex (party order).
	/// </summary>
	void SetPage1(int charIndex)
	{
		// Five equipment slots. GetEquipItemNoList fills them, and each item number is turned into
		// a display name for its slot label.
		int[] itemNoList = new int[5];

		// EquipItemを取得
		pPartyItemData.GetEquipItemNoList(unit_id, itemNoList);

		string text;

		text = MsgUtility.GetNameStringForItem(itemNoList[0]);
		p1L1.textList[ (int)P1L1Index.EquipLabel1 ].text = text;

		text = MsgUtility.GetNameStringForItem(itemNoList[1]);
		p1L1.textList[ (int)P1L1Index.EquipLabel2 ].text = text;

		text = MsgUtility.GetNameStringForItem(itemNoList[2]);
		p1L1.textList[ (int)P1L1Index.EquipLabel3 ].text = text;

		text = MsgUtility.GetNameStringForItem(itemNoList[3]);
		p1L1.textList[ (int)P1L1Index.EquipLabel4 ].text = text;

		text = MsgUtility.GetNameStringForItem(itemNoList[4]);
		p1L1.textList[ (int)P1L1Index.EquipLabel5 ].text = text;
		
		// The eight stat labels read ATK, DEF, HIT and DODGE in the ALL or BATTLE variant as noted
		// per line, then max HP and max MP.
		p1L2.textList[ (int)P1L2Index.S1PointLabel ].text = ((pUserMan.GetCharaParamOne(unit_id, (int)CharaParamType.ATK,   CharaParamType.ALL,-1))).ToString();
		p1L2.textList[ (int)P1L2Index.S2PointLabel ].text = ((pUserMan.GetCharaParamOne(unit_id, (int)CharaParamType.HIT,   CharaParamType.BATTLE,-1))).ToString();
		p1L2.textList[ (int)P1L2Index.S3PointLabel ].text = ((pUserMan.GetCharaParamOne(unit_id, (int)CharaParamType.DEF,   CharaParamType.ALL,-1))).ToString();
		p1L2.textList[ (int)P1L2Index.S4PointLabel ].text = ((pUserMan.GetCharaParamOne(unit_id, (int)CharaParamType.DODGE, CharaParamType.BATTLE,-1))).ToString();
		p1L2.textList[ (int)P1L2Index.S5PointLabel ].text = ((pUserMan.GetCharaParamOne(unit_id, (int)CharaParamType.ATK,   CharaParamType.BATTLE,-1))).ToString();
		p1L2.textList[ (int)P1L2Index.S6PointLabel ].text = ((pUserMan.GetCharaParamOne(unit_id, (int)CharaParamType.DEF,   CharaParamType.BATTLE,-1))).ToString();
		p1L2.textList[ (int)P1L2Index.S7PointLabel ].text = (pUserMan.GetHpMax(unit_id)).ToString();
		p1L2.textList[ (int)P1L2Index.S8PointLabel ].text = (pUserMan.GetMpMax(unit_id)).ToString();
		
		p1L3.textList[ (int)P1L3Index.SKILL1PointLabel].text = pUserMan.GetSkillParam(unit_id, 0).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL2PointLabel].text = pUserMan.GetSkillParam(unit_id, 1).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL3PointLabel].text = pUserMan.GetSkillParam(unit_id, 2).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL4PointLabel].text = pUserMan.GetSkillParam(unit_id, 3).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL5PointLabel].text = pUserMan.GetSkillParam(unit_id, 4).ToString();

		p1L3.textList[ (int)P1L3Index.SKILLPLabel].text = SkillUtility.GetRemainSkillPoint(unit_id).ToString();

		p1L3.textList[ (int)P1L3Index.SKILL1NameLabel].text = MsgUtility.GetSkillKindName(charIndex, 0).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL2NameLabel].text = MsgUtility.GetSkillKindName(charIndex, 1).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL3NameLabel].text = MsgUtility.GetSkillKindName(charIndex, 2).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL4NameLabel].text = MsgUtility.GetSkillKindName(charIndex, 3).ToString();
		p1L3.textList[ (int)P1L3Index.SKILL5NameLabel].text = MsgUtility.GetSkillKindName(charIndex, 4).ToString();
		
		// Indexed by unit_id, so this lookup only works for unit ids 0–3.
		int[] _MSD = new int[4] { 0,0,1,0 };

		int charLevel = pUserMan.GetLevel(unit_id, 0);
		int charExLv  = pUserMan.GetLevel(unit_id, 1);
		int charExp   = (int)pUserMan.GetUnitParamCharaID(unit_id).GetExp();

		// The _MSD entry is added to the message id. Units 0, 1 and 3 get message 61585, and unit
		// 2 gets 61586.
		string text2 = MessageManager.GetCommonMsgBody((61585+_MSD[unit_id]), true);

		p1L4.textList[ (int)P1L4Index.LabelName ].text = pUserMan.GetName( unit_id );

		// 性別
		p1L4.textList[ (int)P1L4Index.SexPointLabel ].text = text2;

		// EXレベル
		p1L4.textList[ (int)P1L4Index.LvPointLabel ].text = charExLv.ToString();

		// 経験値
		p1L4.textList[ (int)P1L4Index.ExPointLabel ].text = charExp.ToString();
		// Levels come from GetLevel with 0 (charLevel) and 1 (charExLv). Only charLevel drives the
		// next-level check, while the label above shows charExLv.
		if(charLevel < 98)
		{
			int nextExp = player_grow.GetNextExp(unit_id, charLevel + 1);
			// Experience still needed, clamped at 0. For example, nextExp 1200 with charExp 1000
			// shows 200, and charExp 1300 shows 0.
			int remainExp = Math.Max(nextExp - charExp,0);

			p1L4.textList[ (int)P1L4Index.NextExPointLabel ].text = remainExp.ToString();
		}
		else
		{
			// At level 98 or above, a fixed message replaces the remaining-experience number.
			p1L4.textList[ (int)P1L4Index.NextExPointLabel ].text = MessageManager.GetCommonMsgBody((61595), true);
		}
	}
	
	/// <summary>
	/// Page 2 lists battle-usable magic in p2L1 and field-usable magic in p2L2.
	/// </summary>
	void SetPage2(int charIndex)
	{
		string text = string.Empty;

		// setting field.
		ACTION_LIST_E[] magics = GUIUtility.GetUsableMagicList(charIndex, ACTION_RADIUS.BATTLE);
		// Labels past the end of the list are blanked so names from the last member shown don't
		// stay visible. For example, 3 spells and 26 labels give names in 0–2 and empty text in
		// 3–25. Spells beyond the label count are not shown.
		for(int i=0;i<p2L1.textList.Length;i++)
		{
			if(i < magics.Length)
			{
				text = MsgUtility.GetMagicName(magics[i]);
			}
			else
			{
				text = string.Empty;
			}
			
			p2L1.textList[(int)P2L1Index.Magic01+i].text = text;
		}

		ACTION_LIST_E[] magics2 = GUIUtility.GetUsableMagicList(charIndex, ACTION_RADIUS.FIELD);
		for(int i=0;i<p2L2.textList.Length;i++)
		{
			if(i < magics2.Length)
			{
				text = MsgUtility.GetMagicName(magics2[i]);
			}
			else
			{
				text = string.Empty;
			}
			p2L2.textList[(int)P2L2Index.Magic01+i].text = text;
		}
	}
	
	/// <summary>
	/// Page 3 lists battle-usable skills, then field-usable magic again. Filled entries go through
	/// SetLabelText, and blank ones set text directly.
	/// </summary>
	void SetPage3(int charIndex)
	{
		string text = string.Empty;
		
		ACTION_LIST_E[] skills = GUIUtility.GetUsableSkillList(charIndex, ACTION_RADIUS.BATTLE);
		for(int i=0;i<p3L1.textList.Length;i++)
		{
			if(i < skills.Length)
			{
				text = MsgUtility.GetActionName(skills[i]);
				SetLabelText(p3L1.textList[(int)P3L1Index.Skill01+i], text);
			}
			else
			{
				text = string.Empty;
				p3L1.textList[(int)P3L1Index.Skill01+i].text = text;
			}
		}
		
		ACTION_LIST_E[] magics = GUIUtility.GetUsableMagicList(charIndex, ACTION_RADIUS.FIELD);
		for(int i=0;i<p3L2.textList.Length;i++)
		{
			if(i < magics.Length)
			{
				text = MsgUtility.GetMagicName(magics[i]);
				SetLabelText(p3L2.textList[(int)P3L2Index.Magic01+i], text);
			}
			else
			{
				text = string.Empty;
				p3L2.textList[(int)P3L2Index.Magic01+i].text = text;
			}
		}
	}
	
	/// <summary>
	/// Page 4 gathers the skills each of the five skill lines can still learn and turns them into
	/// message text. That text is written as up to twelve tagged lines on one label.
	/// </summary>
	void SetPage4(int charIndex)
	{
		// learn_skill is reused by every GetLearningSkill call, and learn_skill2 gathers results
		// across all five lines.
		LEARN_SKILL_INFO[] learn_skill = new LEARN_SKILL_INFO[128];

		LEARN_SKILL_INFO[] learn_skill2 = new LEARN_SKILL_INFO[128];
		int learn_num2 = 0;
		
		// スキル情報の文字列を取得の為、仮領域へ取得処理
		for(int i=0; i<64; i++)
		{
			// Clears the first 64 entries of the shared fldcmd_tactics._tmp_skill_mesinfo buffer
			// and tags each one with this unit, before _tmp_skill_mesinfo_make writes into it.
			fldcmd_tactics._tmp_skill_mesinfo[i].m_action_id = 0;
			fldcmd_tactics._tmp_skill_mesinfo[i].m_str = null;
			fldcmd_tactics._tmp_skill_mesinfo[i].chara_id = (char)(unit_id); ;
			fldcmd_tactics._tmp_skill_mesinfo[i].m_gyou = 0;
		}
		
		int learn_num = 0;
		
		{
			int ii, iii, skill_num;	
			// For each skill line, gets its points and skill id and asks for the skills it can
			// learn at the current level. Each call writes learn_skill from index 0, so non-null
			// results are copied to the end of learn_skill2.
			for( ii = 0 ; ii < 5 ; ii++ )
			{
				skill_num = pUserMan.GetSkillParam(unit_id, ii);
				int skill_id = (int)player_grow.get_personal_skill_id(unit_id, ii);
				int num = player_grow.GetLearningSkill(unit_id, skill_id, skill_num, pUserMan.GetLevel(unit_id, 0), learn_skill, 2, true);
				
				for( iii = 0 ; iii < num ; iii++)
				{
					if(learn_skill[iii] != null)
					{
						learn_skill2[learn_num2] = learn_skill[iii];
						learn_num2++;
					}
				}
				
				// learn_num adds up each num as returned, counting null entries too, while
				// learn_num2 counts only the entries copied.
				learn_num += num;
			}
		}
		
		// The return value replaces learn_num and is the number of filled message entries read
		// below.
		learn_num = fldcmd_tactics._tmp_skill_mesinfo_make( 
			                                       fldcmd_tactics._tmp_skill_mesinfo,
			                                       learn_skill2,
			                                       learn_num,
			                                       null);
		
		// The twelve separate skill labels are hidden, and all text goes through the combined
		// label at index 12.
		for( int i = 0 ; i < 12 ; i++)
		{
			p4L1.textList[(int)P4L1Index.Skill01+i].enabled = false;
		}
		
		{//UILabel-----
			UILabel label = p4L1.textList[12];
			label.enabled = true;
			
			// For example, learn_num 5 fills tags 0–4 with text and clears tags 5–11, then
			// ReCreateText rebuilds the label from its tags.
			for(int i=0;i<12;i++)
			{
				if(i < learn_num)
				{
					SetTagString(label, i, fldcmd_tactics._tmp_skill_mesinfo[i].m_str);
				}
				else
				{
					SetTagString(label, i, string.Empty);
				}
			}

			ReCreateText(label);
		}//UILabel-----
	}

	/// <summary>
	/// Applies the HP-based colour to the text on all pages, the page 2–4 titles and the page 1
	/// equipment sprites.
	/// </summary>
	void SetHPColor(Color color)
	{
		GUIUtility.SetUIWidgetColor(p1L1.spriteList, color);
		GUIUtility.SetUIWidgetColor(p1L1.textList, color);
		GUIUtility.SetUIWidgetColor(p1L2.textList, color);
		GUIUtility.SetUIWidgetColor(p1L3.textList, color);
		GUIUtility.SetUIWidgetColor(p1L4.textList, color);

		GUIUtility.SetUIWidgetColor(p2L1.textList, color);
		GUIUtility.SetUIWidgetColor(p2L2.textList, color);

		GUIUtility.SetUIWidgetColor(p3L1.textList, color);
		GUIUtility.SetUIWidgetColor(p3L2.textList, color);

		GUIUtility.SetUIWidgetColor(p4L1.textList, color);

		GUIUtility.SetUIWidgetColor(windowPrefabTag.prefabChildList[(int)ListIndex.Page2TitleDown].textList, color);
		GUIUtility.SetUIWidgetColor(windowPrefabTag.prefabChildList[(int)ListIndex.Page2TitleUp].textList, color);
		GUIUtility.SetUIWidgetColor(windowPrefabTag.prefabChildList[(int)ListIndex.Page3TitleDown].textList, color);
		GUIUtility.SetUIWidgetColor(windowPrefabTag.prefabChildList[(int)ListIndex.Page3TitleUp].textList, color);

		GUIUtility.SetUIWidgetColor(windowPrefabTag.prefabChildList[(int)ListIndex.Page4TitleUp].textList, color);
	}
}
