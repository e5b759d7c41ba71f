/*
 * Turns a battle command into finished message text. convert_mesmake_info, or
 * convert_mesmake_info_for_migawari, fills a BTL_MESMAKE_INFO with the actor, target, item, team
 * and player names and the shown value, taken from the command's target list. make_btl_message
 * then builds base, definite and indefinite forms of each name and swaps the template's tags for
 * them through a replace table, which it keeps in code_tbl only while it runs. It then runs
 * convert_sentence_specialcode up to twelve times; each pass sends <IF_...> blocks through
 * btlif_table to handlers that keep one branch through ifelse_func. The language code from
 * lang_func decides how names are joined, whether articles are dropped and how the LANG_KOR
 * phoneme blocks resolve.
 */
using System;
using UnityEngine;

public static class btl_mess {
	/// <summary>
	/// Fixed two-slot value array. Indexes 0 and 1 map to fields; any other index reads _dummy and
	/// is ignored on write, so bad indexes never throw.
	/// </summary>
	public struct VAL_ARRAY_2<Type>
	{
		Type _val0;

		Type _val1;

		/// <summary>
		/// Never assigned, so an out-of-range read returns default(Type).
		/// </summary>
		Type _dummy;

		public Type this[int i]
		{
			get
			{
				if (i == 0)
				{
					return _val0;
				}
				if (i == 1)
				{
					return _val1;
				}
				// For example, this[2] or this[-1] both land here and yield the default value.
				return _dummy;
			}
			set
			{
				// Writes to any index other than 0 or 1 match no case and are dropped without
				// error.
				switch (i)
				{
				case 0:
					_val0 = value;
					break;
				case 1:
					_val1 = value;
					break;
				}
			}
		}

		/// <summary>
		/// Constant; it does not count how many slots were written.
		/// </summary>
		public int Length
		{
			get
			{
				return 2;
			}
		}
	}

	/// <summary>
	/// Four-slot version of VAL_ARRAY_2 with the same rules: indexes 0 to 3 are stored, and any
	/// other index reads _dummy and ignores writes.
	/// </summary>
	public struct VAL_ARRAY_4<Type>
	{
		Type _val0;

		Type _val1;

		Type _val2;

		Type _val3;

		Type _dummy;

		public Type this[int i]
		{
			get
			{
				if (i == 0)
				{
					return _val0;
				}
				if (i == 1)
				{
					return _val1;
				}
				if (i == 2)
				{
					return _val2;
				}
				if (i == 3)
				{
					return _val3;
				}
				// Reached for any index outside 0 to 3, returning the never-written default.
				return _dummy;
			}
			set
			{
				// Any index outside 0 to 3 falls through without a matching case, so the value is
				// discarded.
				switch (i)
				{
				case 0:
					_val0 = value;
					break;
				case 1:
					_val1 = value;
					break;
				case 2:
					_val2 = value;
					break;
				case 3:
					_val3 = value;
					break;
				}
			}
		}

		public int Length
		{
			get
			{
				return 4;
			}
		}
	}

	public const int LOC_STACK_BUFFSIZE = 1024;

	public const int WIN_BATTLE_ANALYZE_WINX = 32;

	/// <summary>
	/// Set once when the class is first used, from the draw manager's screen height minus 88 (14 +
	/// 56 + 18); for example, a 720-high screen gives 632. WIN_BATTLE_ANALYZE_WINY_SET adds row
	/// offsets to it.
	/// </summary>
	public static readonly int WIN_BATTLE_ANALYZE_WINY = mglib.mgGetDrawManager().GetScreenHeight() - 14 - 56 - 18;

	public const string BTLMES_SPACE_STRING = " ";

	public static int BTLMES_SE_MESOKURI = 0;

	/// <summary>
	/// Each wait count is a base frame count passed through GameDeltaFrame.TIMESPEED_ADJUSTRATE
	/// when the class is first used. These are mutable statics, so later changes affect every
	/// reader.
	/// </summary>
	public static int BTLMES_WAITTIME_CNT_AUTO = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_INIT_NORMAL = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_INIT_BEFORE_ACTION = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_INIT_ACTION = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_INIT_BEFORE_EFFECT = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_INIT_EFFECT = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_INIT_AFTER_EFFECT = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_INIT_AFTER_ACTION = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	/// <summary>
	/// Plain count that is not passed through the time-speed adjustment, unlike the wait counts
	/// around it.
	/// </summary>
	public static int BTLMES_IFELSE_TEMPBUFF = 384;

	/// <summary>
	/// Same adjustment as the counts above, with a base of 30.
	/// </summary>
	public static int BTLMES_WAITTIME_CNT_APPEAR = GameDeltaFrame.TIMESPEED_ADJUSTRATE(30);

	public static int BTLMES_WAITTIME_CNT_FIRST_ATTACK = GameDeltaFrame.TIMESPEED_ADJUSTRATE(30);

	public static int BTLMES_WAITTIME_CNT_DEAD = GameDeltaFrame.TIMESPEED_ADJUSTRATE(30);

	/// <summary>
	/// Base of 15 before the time-speed adjustment.
	/// </summary>
	public static int BTLMES_WAITTIME_CNT_CONFUSE = GameDeltaFrame.TIMESPEED_ADJUSTRATE(15);

	public static int BTLMES_WAITTIME_CNT_IKINARI_OSOU = GameDeltaFrame.TIMESPEED_ADJUSTRATE(15);

	public static int BTLMES_WAITTIME_CNT_MIGAWARI = GameDeltaFrame.TIMESPEED_ADJUSTRATE(15);

	public static int BTLMES_WAITTIME_CNT_KAISHIN = GameDeltaFrame.TIMESPEED_ADJUSTRATE(30);

	public static int BTLMES_WAITTIME_CNT_ATTACK_ALONE = GameDeltaFrame.TIMESPEED_ADJUSTRATE(15);

	public static int BTLMES_WAITTIME_CNT_ATTACK_WIDE = GameDeltaFrame.TIMESPEED_ADJUSTRATE(20);

	public static int BTLMES_WAITTIME_CNT_MAHOKANTA = GameDeltaFrame.TIMESPEED_ADJUSTRATE(15);

	public static int BTLMES_WAITTIME_CNT_ACTION_ALONE = GameDeltaFrame.TIMESPEED_ADJUSTRATE(15);

	/// <summary>
	/// One tag substitution for make_btl_message. str is the tag, len is how many source characters
	/// the tag consumes, and replace_ptr is its replacement. The scanner advances by len rather
	/// than str.Length, so the two must agree.
	/// </summary>
	public struct BTLMES_REPLACE
	{
		public string str;

		/// <summary>
		/// sbyte caps a tag length at 127 characters.
		/// </summary>
		public sbyte len;

		/// <summary>
		/// Null for the "&lt;#G#" entry; BtlGermanMacroConvert supplies that replacement at scan
		/// time.
		/// </summary>
		public string replace_ptr;

		public BTLMES_REPLACE(string str, sbyte len, string replace_ptr)
		{
			this.str = str;
			this.len = len;
			this.replace_ptr = replace_ptr;
		}
	}

	/// <summary>
	/// Says which setting a german_table entry changes in BtlGermanMacroConvert: the article, the
	/// number (BG_NUM) or the case (BG_KAKU).
	/// </summary>
	private enum eBTL_GERCODE
	{
		BG_ARTICLE = 0,
		BG_KAKU = 1,
		BG_NUM = 2
	}

	/// <summary>
	/// Only value is ReplaceSpace, which GetExKoreaCode maps to a placeholder string.
	/// </summary>
	private enum ExKoreaCode
	{
		ReplaceSpace = 0
	}

	/// <summary>
	/// One keyword of the "&lt;#G#" macro: its text, which setting it changes, and the value cast
	/// to that setting's enum.
	/// </summary>
	private class BTL_GERMAN_CODE
	{
		public string str;

		public eBTL_GERCODE code;

		public sbyte data;

		public BTL_GERMAN_CODE(string str, eBTL_GERCODE code, sbyte data)
		{
			this.str = str;
			this.code = code;
			this.data = data;
		}
	}

	/// <summary>
	/// Pairs an ACTOR or TARGET keyword with that name's word info so that _BtlIfFunc_PR_CHECK can
	/// test its bit1_def.
	/// </summary>
	private struct PR_CHECK_STRUCT
	{
		public string keyword;

		public WORD_INFO pWordInfo;

		public PR_CHECK_STRUCT(string keyword = null, WORD_INFO word_info = null)
		{
			this.keyword = keyword;
			pWordInfo = word_info;
		}
	}

	/// <summary>
	/// Holds make_btl_message's replace table only while that method runs, and is set back to null
	/// at its end. _BtlIfFunc_R_VOWEL_CHECK reads it to find a tag's replacement and returns 1 when
	/// it is null. Because it is one static, two message builds must not overlap.
	/// </summary>
	public static BTLMES_REPLACE[] code_tbl { get; set; }

	/// <summary>
	/// Indexed by a monster's sub id to get its suffix letter. Index 0 is empty and valid sub ids
	/// run from 1 to 16; NameCatSubID indexes it directly, so a sub id above 16 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public static string[] nameSubTable = new string[17]
	{
		string.Empty,
		"A",
		"B",
		"C",
		"D",
		"E",
		"F",
		"G",
		"H",
		"I",
		"J",
		"K",
		"L",
		"M",
		"N",
		"O",
		"P"
	};

	/// <summary>
	/// Scanned in order and the first prefix match wins. The null-keyed last entry is skipped
	/// because its str is null. "AC" is also a prefix of the reference name "ACTOR", which is why
	/// BtlGermanMacroConvert checks references after this table and lets a reference match
	/// override.
	/// </summary>
	private static BTL_GERMAN_CODE[] german_table = new BTL_GERMAN_CODE[9]
	{
		new BTL_GERMAN_CODE("DEF", eBTL_GERCODE.BG_ARTICLE, 1),
		new BTL_GERMAN_CODE("INDEF", eBTL_GERCODE.BG_ARTICLE, 0),
		new BTL_GERMAN_CODE("S", eBTL_GERCODE.BG_NUM, 0),
		new BTL_GERMAN_CODE("P", eBTL_GERCODE.BG_NUM, 3),
		new BTL_GERMAN_CODE("NO", eBTL_GERCODE.BG_KAKU, 0),
		new BTL_GERMAN_CODE("GE", eBTL_GERCODE.BG_KAKU, 1),
		new BTL_GERMAN_CODE("DA", eBTL_GERCODE.BG_KAKU, 2),
		new BTL_GERMAN_CODE("AC", eBTL_GERCODE.BG_KAKU, 3),
		new BTL_GERMAN_CODE(null, eBTL_GERCODE.BG_ARTICLE, 0)
	};

	/// <summary>
	/// Dispatch table for &lt;IF_...&gt; blocks. Each entry gives an id, the length to skip, the
	/// keyword, the handler and an extra skip. convert_sentence_specialcode skips "&lt;IF_" plus
	/// the length plus the extra skip. The extra skip of 1 consumes the closing '&gt;' or '_'. PR_
	/// uses 0 because its handler reads ACTOR or TARGET itself. CheckBtlIfCode ignores entries with
	/// an empty keyword.
	/// </summary>
	public static BtlIfCode[] btlif_table = new BtlIfCode[14]
	{
		new BtlIfCode(BTLIF.ACTOR_SOLO, 10, "ACTOR_SOLO", _BtlIfFunc_ACTOR_SOLO, 1),
		new BtlIfCode(BTLIF.TARGET_SOLO, 11, "TARGET_SOLO", _BtlIfFunc_TARGET_SOLO, 1),
		new BtlIfCode(BTLIF.VALUE_SINGLE, 10, "SING value", _BtlIfFunc_VALUE_SING, 1),
		new BtlIfCode(BTLIF.PARTY_SOLO, 4, "SOLO", _BtlIfFunc_PARTYSOLO, 1),
		new BtlIfCode(BTLIF.MIX_SOLO, 3, "MIX", _BtlIfFunc_ISMIXED, 1),
		new BtlIfCode(BTLIF.ACTOR_SEXCHECK, 7, "ACTOR_M", _BtlIfFunc_ACTOR_SEXCHECK, 1),
		new BtlIfCode(BTLIF.TARGET_SEXCHECK, 8, "TARGET_M", _BtlIfFunc_TARGET_SEXCHECK, 1),
		new BtlIfCode(BTLIF.ACTOR_EQUAL_TARGET, 10, "ACT=TARGET", _BtlIfFunc_ACT_EQUAL_TARGET, 1),
		new BtlIfCode(BTLIF.TARGETTOP_SIDECHECK, 16, "TARGETTOP_SIDE_P", _BtlIfFunc_TARGETTOP_SIDE_CHECK, 1),
		new BtlIfCode(BTLIF.IS_TEAMCAPTION_EXIST, 16, "TEAM_TITLE_EXIST", _BtlIfFunc_IS_TEAM_CAPTION_EXIST, 1),
		new BtlIfCode(BTLIF.PR_CHECK, 3, "PR_", _BtlIfFunc_PR_CHECK, 0),
		new BtlIfCode(BTLIF.ITEM_SEXCHECK, 10, "I_NAME_1_M", _BtlIfFunc_I_NAME_V_SEX_CHECK, 1),
		new BtlIfCode(BTLIF.R_VOWELCHECK, 7, "R_VOWEL", _BtlIfFunc_R_VOWEL_CHECK, 1),
		new BtlIfCode()
	};

	/// <summary>
	/// Each of these pairs gives ifelse_func the end tag at index 0 and the else tag at index 1 for
	/// one &lt;IF_...&gt; kind.
	/// </summary>
	private static readonly string[] p_table_BtlIfFunc_ACTOR_SOLO = new string[2]
	{
		"<ENDIF_ACTOR_SOLO>",
		"<ELSE_ACTOR_NOT_SOLO>"
	};

	private static readonly string[] p_table_BtlIfFunc_TARGET_SOLO = new string[2]
	{
		"<ENDIF_TARGET_SOLO>",
		"<ELSE_TARGET_NOT_SOLO>"
	};

	private static readonly string[] p_table_BtlIfFunc_VALUE_SING = new string[2]
	{
		"<ENDIF_SING>",
		"<ELSE_NOT_SING>"
	};

	private static readonly string[] p_table_BtlIfFunc_PARTYSOLO = new string[2]
	{
		"<ENDIF_SOLO>",
		"<ELSE_NOT_SOLO>"
	};

	private static readonly string[] p_table_BtlIfFunc_ISMIXED = new string[2]
	{
		"<ENDIF_MIX>",
		"<ELSE_NOT_MIX>"
	};

	private static readonly string[] p_table_BtlIfFunc_ACT_EQUAL_TARGET = new string[2]
	{
		"<ENDIF_ACT=TARGET>",
		"<ELSE_ACT!=TARGET>"
	};

	private static readonly string[] p_table_BtlIfFunc_TARGETTOP_SIDE_CHECK = new string[2]
	{
		"<ENDIF_TARGETTOP_SIDE_P>",
		"<ELSE_NOT_TARGETTOP_SIDE_P>"
	};

	private static readonly string[] p_table_BtlIfFunc_IS_TEAM_CAPTION_EXIST = new string[2]
	{
		"<ENDIF_TEAM_TITLE_EXIST>",
		"<ELSE_NOT_TEAM_TITLE_EXIST>"
	};

	/// <summary>
	/// Fills object_name_info for the targets of a command and returns how many targets passed the
	/// filters, or 0 when there is no visobj or none qualify. Among the qualifying targets it picks
	/// a front-most one, named from the lowest group_id, then group_list_id, then monster_sub_id.
	/// Players get their name or the party word, and monsters their name with a sub id or the group
	/// word. avg_header is set to the average or summary caption when more than one target counted.
	/// </summary>
	public static int automake_object_name(ref CBtlMessage.CBTLMES_NAMEINFO object_name_info, ref string avg_header, ref CBtlMessage.BTL_MESMAKE_ARGINFO arg_inf, bool allow_mamononomure = true, bool for_reaction_chara = false, bool for_dead_chara = false, bool only_enemy = false, bool not_average = false, bool for_damage_action = false, bool need_monster_subid = false)
	{
		// Reset only when the caller passed a non-null string; the captions below are assigned
		// either way.
		if (avg_header != null)
		{
			avg_header = string.Empty;
		}
		object_name_info.Init();
		VIS_COMMAND_OBJ visobj = arg_inf.visobj;
		if (visobj == null)
		{
			return 0;
		}
		int result = 0;
		int target_num = visobj.target_idnum;
		BTL_ACTION_TARGETINFO[] targets = visobj.target_info;
		BTL_ACTION_TARGETINFO target = null;
		BTL_ACTION_TARGETINFO top_target = null;
		BTL_CHARA_INFO chara_info = null;
		BTL_CHARA_INFO first_chara = null;
		BTL_CHARA_INFO cur_chara = null;
		int unit_id = -1;
		// Self-reaction messages name the command's self-reaction list instead of its target list;
		// convert_mesmake_info uses the same switch.
		if (arg_inf.for_selfreaction)
		{
			target_num = arg_inf.visobj.selfreaction_num;
			targets = arg_inf.visobj.selfreaction_info;
		}
		if (target_num <= 0)
		{
			return 0;
		}
		bool multiple = false;
		bool same_chara = true;
		bool mixed_unit = false;
		int damage_num = 0;
		for (int i = 0; i < target_num; i++)
		{
			target = targets[i];
			cur_chara = target.p_chara_info;
			// Uses the type's bool conversion, so entries with no character are skipped and do not
			// count.
			if (!cur_chara)
			{
				continue;
			}
			if (only_enemy && cur_chara.IsSide() != GROUP_ABSID.MONSTER)
			{
				continue;
			}
			// For reaction names only successful targets count. With for_damage_action a target
			// must also have the DAMAGE effect and a DMG, DMG2, DEAD or DEAD2 reaction.
			if (for_reaction_chara)
			{
				if (for_damage_action)
				{
					if (target.msg_info.default_effect != ACTION_EFFECT_E.DAMAGE)
					{
						continue;
					}
					if (target.reaction != BTL_DMG_REACT.DMG && target.reaction != BTL_DMG_REACT.DMG2 && target.reaction != BTL_DMG_REACT.DEAD && target.reaction != BTL_DMG_REACT.DEAD2)
					{
						continue;
					}
				}
				if (!target.msg_info.is_success)
				{
					continue;
				}
			}
			// Counted before the for_dead_chara filter, so a damaged target that survived still
			// adds to damage_num and can trigger the summary caption.
			if (target.msg_info.default_effect == ACTION_EFFECT_E.DAMAGE)
			{
				damage_num++;
			}
			if (for_dead_chara && target.reaction != BTL_DMG_REACT.DEAD && target.reaction != BTL_DMG_REACT.DEAD2)
			{
				continue;
			}
			// The first qualifying target sets first_chara, which later targets are compared
			// against, and is the starting front-most target.
			if (!first_chara)
			{
				first_chara = cur_chara;
				chara_info = cur_chara;
				top_target = target;
			}
			else
			{
				multiple = true;
				if (first_chara != cur_chara)
				{
					same_chara = false;
				}
				if (first_chara.first_unit_id != cur_chara.first_unit_id)
				{
					mixed_unit = true;
				}
				// A target moves to the front when it sorts lower. For example, if the top has
				// group_id 1 and the current target has group 0, the current one wins; with equal
				// group and list ids, sub_id 1 beats sub_id 2.
				bool is_front = false;
				if (chara_info.group_id > cur_chara.group_id)
				{
					is_front = true;
				}
				else if (chara_info.group_id == cur_chara.group_id)
				{
					if (chara_info.group_list_id > cur_chara.group_list_id)
					{
						is_front = true;
					}
					else if (chara_info.group_list_id == cur_chara.group_list_id && chara_info.monster_sub_id > cur_chara.monster_sub_id)
					{
						is_front = true;
					}
				}
				if (is_front)
				{
					chara_info = cur_chara;
					top_target = target;
				}
			}
			// Counts every qualifying hit, so one character hit three times adds 3.
			result++;
		}
		if ((bool)chara_info && (bool)top_target)
		{
			cur_chara = chara_info;
			target = top_target;
			unit_id = target.target_unit_id;
			if (cur_chara.IsSide() == GROUP_ABSID.PLAYER)
			{
				object_name_info.m_side = GROUP_ABSID.PLAYER;
				automake_chara_name(unit_id, null, ref object_name_info.m_name);
				object_name_info.m_num = 1;
				// Several different player characters. LANG_NIPPON appends the party word and
				// keeps m_num at the count. LANG_HAN, LANG_KAN and LANG_KOR append it with m_num
				// 1. Any other language replaces the name with the party word, unless that word is
				// empty.
				if (!same_chara)
				{
					string text = get_party_word();
					if (lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON)
					{
						if (!string.IsNullOrEmpty(text))
						{
							switch (lang_func.GetLanguageCode())
							{
							case eDQ_LANG_CODE.LANG_HAN:
							case eDQ_LANG_CODE.LANG_KAN:
							case eDQ_LANG_CODE.LANG_KOR:
								object_name_info.m_name += text;
								break;
							default:
								object_name_info.m_name = text;
								break;
							}
						}
						object_name_info.m_num = 1;
					}
					else
					{
						if (!string.IsNullOrEmpty(text))
						{
							object_name_info.m_name += text;
						}
						object_name_info.m_num = result;
					}
				}
				else
				{
					// A lone player keeps its unit id so that checks such as ACT=TARGET can
					// compare ids.
					object_name_info.m_unit_id = unit_id;
				}
				object_name_info.SetWordInfo();
			}
			else
			{
				object_name_info.m_side = GROUP_ABSID.MONSTER;
				// Different monster units are named with the group word when the caller allows it,
				// and the count goes into m_num.
				if (allow_mamononomure && mixed_unit)
				{
					object_name_info.m_name = get_mamononomure();
					object_name_info.m_num = result;
					object_name_info.SetWordInfo();
				}
				else
				{
					string chara_name = string.Empty;
					automake_chara_name(unit_id, chara_info, ref chara_name, false);
					object_name_info.SetWordInfo();
					object_name_info.m_num = result;
					// Different monsters of the same unit. With a single count and a reaction,
					// dead or sub-id request, the name carries the sub id. Otherwise it is built
					// without one. That overload calls Init first, which is why m_num is set again
					// afterwards.
					if (!same_chara)
					{
						if (result == 1 && (for_reaction_chara || for_dead_chara || need_monster_subid))
						{
							automake_chara_name(unit_id, chara_info, ref object_name_info);
						}
						else
						{
							automake_chara_name(unit_id, chara_info, ref object_name_info, false);
							object_name_info.m_num = result;
						}
					}
					else
					{
						// The same monster hit repeatedly is named once, with its sub id.
						automake_chara_name(unit_id, chara_info, ref object_name_info);
					}
				}
			}
			// Several different characters get the average caption unless not_average is set. One
			// character hit at least twice with damage gets the summary caption; for example, one
			// monster struck three times gives damage_num 3.
			if (multiple && !same_chara && !not_average)
			{
				// string.Copy gives the header its own string instance.
				avg_header = string.Copy(get_average_caption());
			}
			if (multiple && same_chara && damage_num >= 2)
			{
				avg_header = string.Copy(get_summary_caption());
			}
		}
		else
		{
			// When the reaction filters left nothing, retry once without for_reaction_chara. The
			// retry passes false, so it cannot recurse again. Its count is not returned; this call
			// still returns 0.
			if (for_reaction_chara)
			{
				automake_object_name(ref object_name_info, ref avg_header, ref arg_inf, allow_mamononomure, false, for_dead_chara, only_enemy, not_average, for_damage_action, need_monster_subid);
			}
			return 0;
		}
		return result;
	}

	/// <summary>
	/// Fills inf from arg_inf for one command: the actor, action, target and target-top names, the
	/// item, the shown value, the team fields, the three player names, and the cause and steal
	/// items. inf is cleared first, so fields this method skips stay at their cleared values.
	/// </summary>
	public static void convert_mesmake_info(ref CBtlMessage.BTL_MESMAKE_ARGINFO arg_inf, ref CBtlMessage.BTL_MESMAKE_INFO inf, bool allow_mamononomure = true, bool for_reaction_chara = false, bool for_dead_chara = false, bool not_average = false, bool for_damage_action = false)
	{
		if (arg_inf.visobj == null)
		{
			return;
		}
		inf.Clear();
		inf.m_MakeArgInfo.Copy(ref arg_inf);
		int target_num = arg_inf.visobj.target_idnum;
		BTL_ACTION_TARGETINFO[] targets = arg_inf.visobj.target_info;
		if (arg_inf.for_selfreaction)
		{
			target_num = arg_inf.visobj.selfreaction_num;
			targets = arg_inf.visobj.selfreaction_info;
		}
		int actor_unit_id = 0;
		if ((bool)arg_inf.action_chara)
		{
			actor_unit_id = arg_inf.action_chara.unit_id;
		}
		// visobj's unit id takes precedence over action_chara's whenever visobj converts to true.
		if ((bool)arg_inf.visobj)
		{
			actor_unit_id = arg_inf.visobj.unit_id;
		}
		automake_chara_name(actor_unit_id, arg_inf.action_chara, ref inf.actor_name);
		inf.action_chara_num = 1;
		ACTION_LIST_E action_tagid = arg_inf.visobj.action_tagid;
		// Ids of 3000 or more are reduced modulo 3000, so 3012 becomes 12. A result of 2000 or
		// more is then replaced by the command's action_tagid_org.
		if ((int)action_tagid >= 3000)
		{
			action_tagid = (ACTION_LIST_E)((int)action_tagid % 3000);
		}
		if ((int)action_tagid >= 2000)
		{
			action_tagid = arg_inf.visobj.action_tagid_org;
		}
		ACTION_DATA action_data = dq_battle.monsterAI.getActionDataPtr(action_tagid);
		// When the action's misc flags include bit 0x20 and ChooseSide reports at least two
		// characters on the actor's side, the actor is named as a group. action_chara_num then
		// becomes 2, which makes ACTOR_SOLO pick its else branch.
		if ((action_data.misc_flags & 0x20u) != 0 && (bool)arg_inf.action_chara && dq_battle.btlChrMan.ChooseSide(arg_inf.action_chara.IsSide(), null, WIN_BATTLE_ANALYZE_WINX, true, false, false, -1, false) >= 2)
		{
			GROUP_ABSID side = arg_inf.action_chara.IsSide();
			if (side == GROUP_ABSID.PLAYER)
			{
				string party_word = get_party_word();
				// Only LANG_USA and LANG_FRA replace the actor name with the party word; every
				// other language, LANG_NIPPON included, appends it.
				if (lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_USA || lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_FRA)
				{
					if (!string.IsNullOrEmpty(party_word))
					{
						inf.actor_name.m_name = party_word;
					}
				}
				else
				{
					inf.actor_name.m_name += party_word;
				}
				// Clearing the word info makes make_convert_name use the joined name as written,
				// with no article forms.
				inf.actor_name.pWordInfo = null;
			}
			inf.action_chara_num = 2;
		}
		inf.SetActionName(action_tagid);
		// The target name takes the caller's filters and fills the real average header. The
		// target-top name takes no filters but asks for monster sub ids, and its header is
		// discarded into a local.
		automake_object_name(ref inf.target_name, ref inf.avg_header, ref arg_inf, allow_mamononomure, for_reaction_chara, for_dead_chara, false, not_average, for_damage_action);
		string avg_header = string.Empty;
		automake_object_name(ref inf.target_top, ref avg_header, ref arg_inf, false, false, false, false, false, false, true);
		inf.item_name.Init();
		// The item name is filled only when the acting character has a positive item number in
		// use.
		if ((bool)arg_inf.action_chara && 0 < arg_inf.action_chara.sts_param.use_item_no)
		{
			inf.item_name.m_unit_id = arg_inf.action_chara.sts_param.use_item_no;
			itemdata.GetItemNameString(inf.item_name.m_unit_id, ref inf.item_name.m_name, 0);
			inf.item_name.SetWordInfo();
		}
		// With no targets the values are zeroed. Otherwise only visible targets with a positive
		// change are summed, optionally limited to summary_action_effect. More than one distinct
		// scene shows the integer average and exactly one shows the total. For example, 30 and 50
		// on scenes 1 and 2 give 40, while both on scene 1 give 80.
		if (target_num == 0)
		{
			inf.SetValue(0, 0, 0);
		}
		else
		{
			int total_point = 0;
			int point_num = 0;
			int average = 0;
			int scene_num = 0;
			// Holds each distinct scene id once; more than 128 distinct scenes among the targets
			// would overrun it.
			int[] scene_ids = new int[128];
			for (int i = 0; i < target_num; i++)
			{
				BTL_ACTION_TARGETINFO target = targets[i];
				if (target.msg_info.hide_msg || target.msg_info.show_blank_msg)
				{
					continue;
				}
				if (arg_inf.summary_action_effect != 0 && arg_inf.summary_action_effect != (int)target.msg_info.default_effect)
				{
					continue;
				}
				int totalChngPoint = target.GetTotalChngPoint();
				// Zero or negative changes are skipped and do not count toward point_num or the
				// scene list.
				if (totalChngPoint > 0)
				{
					total_point += totalChngPoint;
					point_num++;
					bool found = false;
					short target_scene_id = target.target_scene_id;
					for (int j = 0; j < scene_num; j++)
					{
						if (target_scene_id == scene_ids[j])
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						scene_ids[scene_num++] = target_scene_id;
					}
				}
			}
			if (scene_num > 1)
			{
				average = total_point / point_num;
				inf.SetValue(0, Mathf.Abs(average), 0);
			}
			else if (scene_num == 1)
			{
				inf.SetValue(0, Mathf.Abs(total_point), 0);
			}
		}
		// Takes the first team id, except during a battle load, which supplies its own. A negative
		// id leaves the team fields as Clear set them.
		int team_id = arg_inf.team_id[0];
		if (dq_battle_cond.btlConditionMan.IsInBattleLoad())
		{
			team_id = dq_battle_cond.btlConditionMan.GetBattleLoadTeamID();
		}
		if (team_id >= 0)
		{
			CMonsterTeamData monsterTeam = dq_main.SaveData.MonsterTeam;
			string teamCaption = monsterTeam.GetTeamCaption(team_id);
			string teamName = monsterTeam.GetTeamName(team_id);
			inf.team_caption = string.Empty;
			inf.team_name = string.Empty;
			if (teamCaption != null)
			{
				inf.team_caption = teamCaption;
			}
			if (teamName != null)
			{
				inf.team_name = teamName;
				// For TAME actions other than the three listed ones, the team name replaces the
				// actor name.
				if (action_data.actionType == ACTION_TYPE.TAME && action_tagid != ACTION_LIST_E.TEAM_GATTAI_SLIME && action_tagid != ACTION_LIST_E.TEAM_GATTAI_DORAKI && action_tagid != ACTION_LIST_E.TEAM_IKARI_MAJIN)
				{
					inf.actor_name.m_name = teamName;
				}
			}
		}
		// Three variants: the first party member, the first living member, and the living members
		// joined with the party word when two or more are alive.
		automake_player_name(out inf.player_top, alive_player: false, add_plural_suffix: false);
		automake_player_name(out inf.alive_player_top, alive_player: true, add_plural_suffix: false);
		automake_player_name(out inf.alive_players, alive_player: true, add_plural_suffix: true);
		// Only the first target with a cause item is used; the name is fetched with mode 4.
		for (int k = 0; k < target_num; k++)
		{
			BTL_ACTION_TARGETINFO target = targets[k];
			if (target.cause_item_no > 0)
			{
				itemdata.GetItemNameString(target.cause_item_no, ref inf.cause_item, 4);
				break;
			}
		}
		// The stolen item's number is read from add_point of the first STEAL_ITEM target.
		for (int l = 0; l < target_num; l++)
		{
			BTL_ACTION_TARGETINFO target = targets[l];
			if (target.reaction == BTL_DMG_REACT.STEAL_ITEM)
			{
				itemdata.GetItemNameString(target.add_point, ref inf.steal_item, 0);
				break;
			}
		}
	}

	/// <summary>
	/// Each row adds 24 pixels; for example, row 2 on a base of 632 gives 680.
	/// </summary>
	public static int WIN_BATTLE_ANALYZE_WINY_SET(int _o)
	{
		return WIN_BATTLE_ANALYZE_WINY + 24 * _o;
	}

	/// <summary>
	/// Splits text up to end_str into three buckets. Index 0 holds text before any marker, 1 text
	/// after female_str, and 2 text after neutral_str. For example,
	/// "he&lt;F&gt;she&lt;N&gt;it&lt;END&gt; x" gives ["he","she","it"] and leaves pSrc as " x".
	/// Without end_str, all of pSrc is consumed.
	/// </summary>
	public static void ifelse_sexstring_pickup_context(ref string pSrc, out string[] pickupTbl, string female_str, string neutral_str, string end_str)
	{
		pickupTbl = new string[3]
		{
			string.Empty,
			string.Empty,
			string.Empty
		};
		int index = 0;
		while (pSrc.Length > 0)
		{
			bool matched = false;
			// Markers are only tried at a '<'; any other character goes straight to the current
			// bucket.
			if (pSrc[0] == '<')
			{
				if (Conversion.strncmp(pSrc, end_str, end_str.Length) == 0)
				{
					pSrc = pSrc.Substring(end_str.Length);
					break;
				}
				if (Conversion.strncmp(pSrc, female_str, female_str.Length) == 0)
				{
					matched = true;
					pSrc = pSrc.Substring(female_str.Length);
					index = 1;
				}
				// Tried right after a female match too, so a neutral marker that follows directly
				// is consumed as well and leaves index at 2.
				if (Conversion.strncmp(pSrc, neutral_str, neutral_str.Length) == 0)
				{
					matched = true;
					pSrc = pSrc.Substring(neutral_str.Length);
					index = 2;
				}
			}
			if (!matched)
			{
				// An unmatched '<' is copied as plain text.
				pickupTbl[index] += pSrc[0];
				pSrc = pSrc.Substring(1);
			}
		}
	}

	/// <summary>
	/// Writes arg_num as text, first padding with zeros up to ketasoroe digits. LANG_NIPPON uses a
	/// full-width zero. For example, 7 with ketasoroe 3 gives two zeros before "7". A number that
	/// already has enough digits gets no padding.
	/// </summary>
	public static void convert_num_to_str(out string buff, int arg_num, int ketasoroe = 0)
	{
		buff = string.Empty;
		if (0 < ketasoroe)
		{
			string zero = ((lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_NIPPON) ? "０" : "0");
			int numberKeta = menuutil.GetNumberKeta(arg_num);
			for (int i = 0; i < ketasoroe - numberKeta; i++)
			{
				buff += zero;
			}
		}
		string value;
		message.IntTo1ByteStr(arg_num, out value);
		buff += value;
	}

	/// <summary>
	/// These getters return fixed extra message texts, looked up by id on each call.
	/// </summary>
	public static string get_mamononomure()
	{
		return btl_msg_act.GetBtlExtMessageText(BTLMES_ID.MAMONONOMURE);
	}

	public static string get_average_caption()
	{
		return btl_msg_act.GetBtlExtMessageText(BTLMES_ID.AVERAGE);
	}

	public static string get_summary_caption()
	{
		return btl_msg_act.GetBtlExtMessageText(BTLMES_ID.SUMMARY);
	}

	public static string get_plural_suffix()
	{
		return btl_msg_act.GetBtlExtMessageText(BTLMES_ID.PLURAL_SUFFIX);
	}

	public static string get_party_word()
	{
		return btl_msg_act.GetBtlExtMessageText(BTLMES_ID.PARTY);
	}

	/// <summary>
	/// Appends the sub id letter when sub_id is positive. LANG_HAN and LANG_KAN add no separator.
	/// LANG_KOR adds a placeholder that ReplaceExKoreaCode later turns into a space, and that
	/// GetCopyFlgKoreaPhoneme uses to spot suffixed names. Any other language adds a space; sub id
	/// 2 on "Slime" gives "Slime B".
	/// </summary>
	public static void NameCatSubID(ref string src, int sub_id)
	{
		if (sub_id > 0)
		{
			switch (lang_func.GetLanguageCode())
			{
			case eDQ_LANG_CODE.LANG_HAN:
			case eDQ_LANG_CODE.LANG_KAN:
				break;
			case eDQ_LANG_CODE.LANG_KOR:
				src += GetExKoreaCode(ExKoreaCode.ReplaceSpace);
				break;
			default:
				src += " ";
				break;
			}
			src += nameSubTable[sub_id];
		}
	}

	/// <summary>
	/// Does nothing when chara_info converts to false.
	/// </summary>
	public static void NameCatSubID(ref string src, BTL_CHARA_INFO chara_info)
	{
		if ((bool)chara_info)
		{
			NameCatSubID(ref src, chara_info.monster_sub_id);
		}
	}

	/// <summary>
	/// Overload for a plain string. It does nothing when chara_name is null. The side comes from
	/// chara_info, or PLAYER when there is none, and the sub id is appended unless add_subid is
	/// false.
	/// </summary>
	public static void automake_chara_name(int unit_id, BTL_CHARA_INFO chara_info, ref string chara_name, bool add_subid = true)
	{
		if (chara_name != null)
		{
			GROUP_ABSID side = ((chara_info != null) ? chara_info.IsSide() : GROUP_ABSID.PLAYER);
			GetBtlCharaName(unit_id, out chara_name, side);
			if (add_subid)
			{
				NameCatSubID(ref chara_name, chara_info);
			}
		}
	}

	/// <summary>
	/// Overload for a name info. It stores the sub id in sub_id instead of appending it, so that
	/// make_convert_name can add it after the article forms.
	/// </summary>
	public static void automake_chara_name(int unit_id, BTL_CHARA_INFO chara_info, ref CBtlMessage.CBTLMES_NAMEINFO chara_name, bool add_subid = true)
	{
		chara_name.Init();
		GROUP_ABSID side = ((chara_info != null) ? chara_info.IsSide() : GROUP_ABSID.PLAYER);
		chara_name.m_side = side;
		chara_name.m_unit_id = unit_id;
		GetBtlCharaName(unit_id, out chara_name.m_name, side);
		chara_name.SetWordInfo();
		if (add_subid && chara_info != null && chara_info.monster_sub_id > 0)
		{
			chara_name.sub_id = (sbyte)chara_info.monster_sub_id;
		}
	}

	/// <summary>
	/// Without alive_player, returns the name in party order slot 0. Otherwise it returns the first
	/// living member among four slots and counts how many are alive. If nobody alive is found it
	/// falls back to GetPartyLiveTop. With two or more alive and add_plural_suffix, the party word
	/// is joined by the same language rules as in automake_object_name.
	/// </summary>
	public static void automake_player_name(out string player_name, bool alive_player, bool add_plural_suffix)
	{
		player_name = string.Empty;
		CUserData user_data = dq_main.SaveData.UserData;
		if (user_data == null)
		{
			return;
		}
		if (!alive_player)
		{
			player_name = user_data.GetName(user_data.GetPartyOrder(0));
			return;
		}
		int alive_num = 0;
		bool found = false;
		for (int i = 0; i < 4; i++)
		{
			int partyOrder = user_data.GetPartyOrder(i);
			// Slot values outside 0 to 3 are skipped.
			if (partyOrder < 0 || partyOrder >= 4)
			{
				continue;
			}
			BTL_CHARA_INFO chara_info = dq_battle.btlChrMan.GetCharaInfoPtrScene(partyOrder);
			if (chara_info != null && chara_info.GetHp() > 0)
			{
				if (!found)
				{
					player_name = user_data.GetName(partyOrder);
					found = true;
				}
				alive_num++;
			}
		}
		if (!found)
		{
			string name = user_data.GetName(user_param.GetPartyLiveTop());
			if (!string.IsNullOrEmpty(name))
			{
				player_name = name;
			}
		}
		if (!add_plural_suffix || alive_num < 2)
		{
			return;
		}
		string party_word = get_party_word();
		if (!string.IsNullOrEmpty(party_word))
		{
			if (lang_func.GetLanguageCode() != eDQ_LANG_CODE.LANG_NIPPON)
			{
				switch (lang_func.GetLanguageCode())
				{
				case eDQ_LANG_CODE.LANG_HAN:
				case eDQ_LANG_CODE.LANG_KAN:
				case eDQ_LANG_CODE.LANG_KOR:
					player_name += party_word;
					break;
				default:
					player_name = party_word;
					break;
				}
			}
			else
			{
				player_name += party_word;
			}
		}
	}

	/// <summary>
	/// Builds the name used in death messages. A single monster with a sub id under LANG_USA or
	/// LANG_EUROPE gets no article, and inf.m_avoid_article is set as a side effect. A name with
	/// word info goes through GetSystemWord. A plain name gets the sub id only when m_num is
	/// exactly 1.
	/// </summary>
	public static void make_dead_charaname(ref CBtlMessage.CBTLMES_NAMEINFO inf, out string death_name)
	{
		death_name = string.Empty;
		eWORD_INFO_ARTICLE article = eWORD_INFO_ARTICLE.WORD_INFO_ART_DEF;
		if (inf.m_num <= 1 && 0 < inf.sub_id)
		{
			switch (lang_func.GetLanguageCode())
			{
			case eDQ_LANG_CODE.LANG_USA:
			case eDQ_LANG_CODE.LANG_EUROPE:
				article = eWORD_INFO_ARTICLE.WORD_INFO_ART_NONE;
				inf.m_avoid_article = 1;
				break;
			}
		}
		if (lang_func.SearchHashWordInfo(inf.m_name) != null)
		{
			lang_func.GetSystemWord(out death_name, inf.m_name, (int)article, inf.m_num, eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
		}
		else if (inf.m_num == 1)
		{
			death_name = inf.m_name;
			NameCatSubID(ref death_name, inf.sub_id);
		}
		else
		{
			death_name = inf.m_name;
		}
	}

	/// <summary>
	/// Builds message info for a substitution. The actor is migawari_to, and only the target's name
	/// string is set, from migawari_from with its sub id. arg_inf.action_chara must be non-null for
	/// the item check, and the item number itself comes from migawari_to. Every other field is
	/// emptied so its tags expand to nothing.
	/// </summary>
	public static void convert_mesmake_info_for_migawari(ref CBtlMessage.BTL_MESMAKE_ARGINFO arg_inf, ref CBtlMessage.BTL_MESMAKE_INFO inf, BTL_CHARA_INFO migawari_to, BTL_CHARA_INFO migawari_from)
	{
		inf.Clear();
		automake_chara_name(migawari_to.unit_id, migawari_to, ref inf.actor_name);
		inf.SetActionName(migawari_to.ai_params.action_id);
		automake_chara_name(migawari_from.unit_id, migawari_from, ref inf.target_name.m_name);
		inf.target_top.Init();
		inf.avg_header = string.Empty;
		if (0 < arg_inf.action_chara.sts_param.use_item_no)
		{
			inf.item_name.m_unit_id = migawari_to.sts_param.use_item_no;
			itemdata.GetItemNameString(migawari_to.sts_param.use_item_no, ref inf.item_name.m_name, 0);
			inf.item_name.SetWordInfo();
		}
		inf.SetValue(0, 0, 0);
		inf.team_caption = string.Empty;
		inf.team_name = string.Empty;
		inf.player_top = string.Empty;
		inf.alive_player_top = string.Empty;
		inf.alive_players = string.Empty;
		inf.cause_item = string.Empty;
		inf.steal_item = string.Empty;
	}

	/// <summary>
	/// Returns the first table entry whose keyword starts src, or null when none does.
	/// </summary>
	public static BtlIfCode CheckBtlIfCode(string src)
	{
		for (int i = 0; i < btlif_table.Length; i++)
		{
			BtlIfCode btlIfCode = btlif_table[i];
			if (btlIfCode.key_word.Length > 0 && Conversion.strncmp(src, btlIfCode.key_word, btlIfCode.key_word.Length) == 0)
			{
				return btlIfCode;
			}
		}
		return null;
	}

	/// <summary>
	/// Runs one pass over src and appends to dst. At each known "&lt;IF_" it skips the header and
	/// lets the handler consume the block and append the chosen text. Any other character is
	/// copied, including an unknown "&lt;IF_". Returns the number of blocks handled. A kept branch
	/// is copied as it stands, so nested blocks need another pass.
	/// </summary>
	public static int convert_sentence_specialcode(string src, ref string dst, CBtlMessage.BTL_MESMAKE_INFO inf)
	{
		int count = 0;
		string rest = string.Copy(src);
		string if_tag = "<IF_";
		while (!string.IsNullOrEmpty(rest))
		{
			bool converted = false;
			if (Conversion.strncmp(rest, if_tag, if_tag.Length) == 0)
			{
				BtlIfCode btlIfCode = CheckBtlIfCode(rest.Substring(if_tag.Length));
				if (btlIfCode != null)
				{
					rest = rest.Substring(if_tag.Length + btlIfCode.key_word_len + btlIfCode.close_add);
					if (btlIfCode.pFunc != null)
					{
						btlIfCode.pFunc(ref rest, ref dst, inf);
					}
					count++;
					converted = true;
					BattleDebug.Log($"[CONV : {btlIfCode.key_word}]");
				}
			}
			if (!converted)
			{
				dst += rest[0];
				rest = rest.Substring(1);
			}
		}
		return count;
	}

	/// <summary>
	/// Produces three forms of a name: base (article value 2), definite and indefinite. Without
	/// word info, or when the name is not in the word hash, all three are the raw name. Finally the
	/// sub id is appended to all three.
	/// </summary>
	public static void make_convert_name(ref CBtlMessage.CBTLMES_NAMEINFO pSrc, ref CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO pDst)
	{
		pDst.Init();
		if (pSrc.pWordInfo == null)
		{
			pDst.base_name = pSrc.m_name;
			pDst.def_name = pSrc.m_name;
			pDst.indef_name = pSrc.m_name;
		}
		else
		{
			eWORD_INFO_ARTICLE def_article = eWORD_INFO_ARTICLE.WORD_INFO_ART_DEF;
			eWORD_INFO_ARTICLE indef_article = eWORD_INFO_ARTICLE.WORD_INFO_ART_INDEF;
			// A name marked to avoid articles, or one carrying a sub id, gets no article in any
			// form under LANG_USA and LANG_EUROPE.
			if (pSrc.m_avoid_article != 0 || 0 < pSrc.sub_id)
			{
				switch (lang_func.GetLanguageCode())
				{
				case eDQ_LANG_CODE.LANG_USA:
				case eDQ_LANG_CODE.LANG_EUROPE:
					def_article = eWORD_INFO_ARTICLE.WORD_INFO_ART_NONE;
					indef_article = eWORD_INFO_ARTICLE.WORD_INFO_ART_NONE;
					break;
				}
			}
			if (lang_func.SearchHashWordInfo(pSrc.m_name) == null)
			{
				pDst.base_name = pSrc.m_name;
				pDst.def_name = pSrc.m_name;
				pDst.indef_name = pSrc.m_name;
			}
			else
			{
				lang_func.GetSystemWord(out pDst.base_name, pSrc.m_name, 2, pSrc.m_num, eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
				lang_func.GetSystemWord(out pDst.def_name, pSrc.m_name, (int)def_article, pSrc.m_num, eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
				lang_func.GetSystemWord(out pDst.indef_name, pSrc.m_name, (int)indef_article, pSrc.m_num, eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
			}
		}
		if (pSrc.sub_id > 0)
		{
			NameCatSubID(ref pDst.base_name, pSrc.sub_id);
			NameCatSubID(ref pDst.def_name, pSrc.sub_id);
			NameCatSubID(ref pDst.indef_name, pSrc.sub_id);
		}
	}

	/// <summary>
	/// Parses the text after "&lt;#G#" up to '&gt;'. Underscores separate keywords. Keywords from
	/// german_table set the article, number and case; names from replace_table choose what to
	/// inflect, and the last matched name wins. Any other character is skipped one at a time. The
	/// chosen name is then resolved with those settings, and codeLength covers the parsed text plus
	/// the '&gt;'.
	/// </summary>
	public static int BtlGermanMacroConvert(GERMAN_MACRO_ARGUMENT inf, GERMAN_REFER_NAME[] replace_table)
	{
		string src = inf.beginSrc;
		eWORD_INFO_ARTICLE inCaseArt = eWORD_INFO_ARTICLE.WORD_INFO_ART_NONE;
		eWORD_INFO_KAKU_GER case_ger = eWORD_INFO_KAKU_GER.WIK_SYUKAKU;
		eWORD_INFO_STRING number = eWORD_INFO_STRING.WORD_INFO_STR_SINGULAR;
		GERMAN_REFER_NAME refer_name = null;
		int pos = 0;
		while (src[pos] != '>' && pos < src.Length)
		{
			if (src[pos] == '_')
			{
				pos++;
				continue;
			}
			BTL_GERMAN_CODE code = null;
			int len = 0;
			int code_len = 0;
			for (int i = 0; i < german_table.Length; i++)
			{
				BTL_GERMAN_CODE entry = german_table[i];
				string str = entry.str;
				if (str != null)
				{
					len = str.Length;
					if (string.CompareOrdinal(src, pos, entry.str, 0, len) == 0)
					{
						code = entry;
						code_len = len;
						break;
					}
				}
			}
			// Runs after the settings table so that a name such as "ACTOR" overrides the shorter
			// "AC" found at the same position.
			for (int j = 0; j < replace_table.Length; j++)
			{
				GERMAN_REFER_NAME refer_entry = replace_table[j];
				string refer_str = refer_entry.str;
				if (refer_str != null)
				{
					len = refer_str.Length;
					if (string.CompareOrdinal(src, pos, refer_entry.str, 0, len) == 0)
					{
						refer_name = refer_entry;
						code = null;
						code_len = len;
						break;
					}
				}
			}
			if (code != null)
			{
				switch (code.code)
				{
				case eBTL_GERCODE.BG_ARTICLE:
					inCaseArt = (eWORD_INFO_ARTICLE)code.data;
					break;
				case eBTL_GERCODE.BG_NUM:
					number = (eWORD_INFO_STRING)code.data;
					break;
				case eBTL_GERCODE.BG_KAKU:
					case_ger = (eWORD_INFO_KAKU_GER)code.data;
					break;
				}
				pos += code_len;
			}
			else if (refer_name != null)
			{
				pos += code_len;
			}
			else
			{
				pos++;
				BattleDebug.Log("****%s is No Hit!!!***\n");
			}
		}
		// A name with more than one count forces the number to WORD_INFO_STR_INVALID, whatever
		// keyword was given. A name missing from the word hash is used as written, and the sub id
		// is appended afterwards.
		if (refer_name != null)
		{
			if (refer_name.replaceInfo.m_num > 1)
			{
				number = eWORD_INFO_STRING.WORD_INFO_STR_INVALID;
			}
			if (lang_func.SearchHashWordInfo(refer_name.replaceInfo.m_name) != null)
			{
				lang_func.GetSystemWord(out inf.dstName, refer_name.replaceInfo.m_name, (int)inCaseArt, (int)number, case_ger);
			}
			else
			{
				inf.dstName = refer_name.replaceInfo.m_name;
			}
			if (0 < refer_name.replaceInfo.sub_id)
			{
				NameCatSubID(ref inf.dstName, refer_name.replaceInfo.sub_id);
			}
		}
		// For example, "DEF_DA_TAR>" stops at position 10, so codeLength is 11; make_btl_message
		// adds its 4-character prefix to get 15, the full tag.
		inf.codeLength = pos + 1;
		return 0;
	}

	/// <summary>
	/// Expands src into des using inf. It converts every name to its three forms, substitutes tags
	/// from a replace table and resolves &lt;IF_...&gt; blocks in repeated passes. LANG_KOR
	/// placeholders are turned into spaces last. Returns early when src or des is null, after only
	/// the optional target_names have been converted.
	/// </summary>
	public static void make_btl_message(string src, ref string des, ref CBtlMessage.BTL_MESMAKE_INFO inf, CBtlMessage.CBTLMES_NAMEINFO[] target_names)
	{
		CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO target1_name = new CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO();
		CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO target2_name = new CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO();
		// When given, target_names needs at least two entries; they feed <TARGET1> and <TARGET2>.
		if (target_names != null)
		{
			make_convert_name(ref target_names[0], ref target1_name);
			make_convert_name(ref target_names[1], ref target2_name);
		}
		if (src == null || des == null)
		{
			return;
		}
		CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO item_name = new CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO();
		// An item count of 0 is treated as 1, and the change is written back into inf.
		if (inf.item_name.m_num == 0)
		{
			inf.item_name.m_num = 1;
		}
		make_convert_name(ref inf.item_name, ref item_name);
		string def_action;
		string indef_action;
		// Action names with word info get a definite (article 1) and an indefinite (article 0)
		// form, both with count 1; otherwise both are the action name as written.
		if (lang_func.SearchHashWordInfo(inf.action) != null)
		{
			lang_func.GetSystemWord(out def_action, inf.action, 1, 1, eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
			lang_func.GetSystemWord(out indef_action, inf.action, 0, 1, eWORD_INFO_KAKU_GER.WIK_SYUKAKU);
		}
		else
		{
			def_action = inf.action;
			indef_action = inf.action;
		}
		CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO target_name = new CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO();
		make_convert_name(ref inf.target_name, ref target_name);
		CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO target_top_name = new CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO();
		make_convert_name(ref inf.target_top, ref target_top_name);
		CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO actor_name = new CBtlMessage.CBTLMESS_EXTRACT_NAMEINFO();
		make_convert_name(ref inf.actor_name, ref actor_name);
		string steal_item;
		// The stolen item is inflected with WIK_TAIKAKU and article 0 instead of the default case.
		if (lang_func.SearchHashWordInfo(inf.steal_item) != null)
		{
			lang_func.GetSystemWord(out steal_item, inf.steal_item, 0, 1, eWORD_INFO_KAKU_GER.WIK_TAIKAKU);
		}
		else
		{
			steal_item = inf.steal_item;
		}
		// These counts drive TARGET_SOLO and PARTY_SOLO. The ptr_vowel slots take the actor and
		// target base names.
		inf.target_chara_num = inf.target_name.m_num;
		inf.m_MakeArgInfo.ptr_vowel[0] = actor_name.base_name;
		inf.m_MakeArgInfo.ptr_vowel[1] = target_name.base_name;
		inf.party_chara_num = dq_battle.btlChrMan.ChooseSide(GROUP_ABSID.PLAYER, null, WIN_BATTLE_ANALYZE_WINX, true, false, false, -1, true);
		// Matching is by case-insensitive prefix in table order, so "<team>" also matches
		// "<TEAM>". Each len must equal its tag's length, because the scanner skips len
		// characters. The null entry at the end stops the scan.
		BTLMES_REPLACE[] replace_table = new BTLMES_REPLACE[36]
		{
			new BTLMES_REPLACE("<ACTOR>", 7, actor_name.base_name),
			new BTLMES_REPLACE("<DEF_ART_ACTOR>", 15, actor_name.def_name),
			new BTLMES_REPLACE("<INDEF_ART_ACTOR>", 17, actor_name.indef_name),
			new BTLMES_REPLACE("<ACTION>", 8, inf.action),
			new BTLMES_REPLACE("<DEF_ART_ACTION>", 16, def_action),
			new BTLMES_REPLACE("<INDEF_ART_ACTION>", 18, indef_action),
			new BTLMES_REPLACE("<TARGET>", 8, target_name.base_name),
			new BTLMES_REPLACE("<DEF_ART_TARGET>", 16, target_name.def_name),
			new BTLMES_REPLACE("<INDEF_ART_TARGET>", 18, target_name.indef_name),
			new BTLMES_REPLACE("<TARGET1>", 9, target1_name.indef_name),
			new BTLMES_REPLACE("<TARGET2>", 9, target2_name.indef_name),
			new BTLMES_REPLACE("<INDEF_ART_TARGET_1>", 20, target1_name.indef_name),
			new BTLMES_REPLACE("<INDEF_ART_TARGET_2>", 20, target2_name.indef_name),
			new BTLMES_REPLACE("<target_top>", 12, inf.target_top.m_name),
			new BTLMES_REPLACE("<INDEF_ART_TARGET_TOP>", 22, target_top_name.indef_name),
			new BTLMES_REPLACE("<AVG>", 5, inf.avg_header),
			new BTLMES_REPLACE("<VALUE>", 7, inf.str_values[0]),
			new BTLMES_REPLACE("<TEAM_TITLE>", 12, inf.team_caption),
			new BTLMES_REPLACE("<team>", 6, inf.team_name),
			new BTLMES_REPLACE("<TEAM_NAME>", 11, inf.team_name),
			new BTLMES_REPLACE("<TEAM_OWNER>", 12, inf.team_owner),
			new BTLMES_REPLACE("<player>", 8, inf.player_top),
			new BTLMES_REPLACE("<alive_player>", 14, inf.alive_player_top),
			new BTLMES_REPLACE("<alive_players>", 15, inf.alive_players),
			new BTLMES_REPLACE("<item>", 6, item_name.base_name),
			new BTLMES_REPLACE("<DEF_ART_SGL_I_NAME>", 20, item_name.def_name),
			new BTLMES_REPLACE("<INDEF_ART_SGL_I_NAME>", 22, item_name.indef_name),
			new BTLMES_REPLACE("<NICK_NAME>", 11, inf.nick_name),
			new BTLMES_REPLACE("<cause_item>", 12, inf.cause_item),
			new BTLMES_REPLACE("<steal_item>", 12, steal_item),
			new BTLMES_REPLACE("<#G#", 4, null),
			new BTLMES_REPLACE("<VALUE0>", 8, inf.str_values[0]),
			new BTLMES_REPLACE("<VALUE1>", 8, inf.str_values[1]),
			new BTLMES_REPLACE("<VALUE2>", 8, inf.str_values[2]),
			new BTLMES_REPLACE("<VALUE3>", 8, inf.str_values[3]),
			new BTLMES_REPLACE(null, 0, null)
		};
		// Published for _BtlIfFunc_R_VOWEL_CHECK, which looks up a tag's replacement here; it is
		// cleared before returning.
		code_tbl = replace_table;
		string src_text = string.Empty;
		string dst_text = string.Empty;
		string item_tag = string.Empty;
		src_text = src;
		// <item> becomes an article form. Monsters use the indefinite form. Players use the
		// definite form unless they hold more than one of that item. Both spellings are replaced
		// because String.Replace is case-sensitive.
		if ((bool)inf.m_MakeArgInfo.visobj && (bool)inf.m_MakeArgInfo.visobj.p_chara_info)
		{
			BTL_CHARA_INFO p_chara_info = inf.m_MakeArgInfo.visobj.p_chara_info;
			if (p_chara_info.IsSide() == GROUP_ABSID.MONSTER)
			{
				item_tag = "<INDEF_ART_SGL_I_NAME>";
			}
			else
			{
				item_tag = ((dq_main.SaveData.UserData.CountNumItemNo(p_chara_info.sts_param.use_item_who, p_chara_info.sts_param.use_item_no) > 1) ? "<INDEF_ART_SGL_I_NAME>" : "<DEF_ART_SGL_I_NAME>");
			}
			src_text = src_text.Replace("<item>", item_tag);
			src_text = src_text.Replace("<ITEM>", item_tag);
		}
		bool high_se = false;
		string s = src_text;
		string converted = dst_text;
		int pos = 0;
		// Tries every tag at each position. On a hit the replacement is appended and len
		// characters are skipped; otherwise one character is copied.
		while (pos < s.Length)
		{
			int hit = -1;
			for (int i = 0; replace_table[i].str != null; i++)
			{
				if (Conversion.strncmpi(s.Substring(pos), replace_table[i].str, replace_table[i].str.Length) != 0)
				{
					continue;
				}
				hit = 1;
				string replace = replace_table[i].replace_ptr;
				int len = replace_table[i].len;
				GERMAN_MACRO_ARGUMENT german_arg = new GERMAN_MACRO_ARGUMENT();
				// For the "<#G#" macro the replacement comes from BtlGermanMacroConvert with the
				// actor, target and item names. The skip grows by codeLength, so "<#G#DEF_DA_TAR>"
				// consumes 4 + 11 = 15 characters.
				if (replace_table[i].str == "<#G#")
				{
					german_arg.beginSrc = s.Substring(pos + 4);
					GERMAN_REFER_NAME[] refer_table = new GERMAN_REFER_NAME[4]
					{
						new GERMAN_REFER_NAME("ACTOR", null, ref inf.actor_name),
						new GERMAN_REFER_NAME("TAR", null, ref inf.target_name),
						new GERMAN_REFER_NAME("ITEM", null, ref inf.item_name),
						new GERMAN_REFER_NAME(null, null, ref CBtlMessage.CBTLMES_NAMEINFO.empty)
					};
					BtlGermanMacroConvert(german_arg, refer_table);
					replace = german_arg.dstName;
					len += german_arg.codeLength;
				}
				converted += replace;
				pos += len;
				// When "<DEF_ART_ACTOR>" is directly followed by ':' and the actor's unit id is
				// 1002, the message gets a "<se_high>" prefix.
				if (pos < s.Length && s[pos] == ':' && "<DEF_ART_ACTOR>" == replace_table[i].str && inf.actor_name.m_unit_id == 1002)
				{
					high_se = true;
				}
				break;
			}
			if (0 <= hit)
			{
				continue;
			}
			converted += s[pos];
			pos++;
		}
		string message_text = converted;
		if (high_se)
		{
			message_text = "<se_high>" + message_text;
		}
		string result = string.Empty;
		// Up to 12 passes; a pass that handles no block ends the loop. result always holds the
		// last pass's output, whether the loop stopped early or ran all 12 passes.
		for (int j = 0; j < 12; j++)
		{
			result = string.Empty;
			int count = convert_sentence_specialcode(message_text, ref result, inf);
			if (count >= 1)
			{
				message_text = result;
				continue;
			}
			break;
		}
		// Placeholders are replaced only now, after the R_VOWEL handlers have used them to detect
		// sub-id suffixes.
		if (lang_func.GetLanguageCode() == eDQ_LANG_CODE.LANG_KOR)
		{
			ReplaceExKoreaCode(ref result);
		}
		des = result;
		code_tbl = null;
		BattleDebug.Log($"===============[SRC]===========\n{src_text}\n↓\n");
		BattleDebug.Log($"===============[DES]==============\n{des}\n");
	}

	/// <summary>
	/// True only for the four listed enemy ids.
	/// </summary>
	public static bool CheckBossEnemySudden(int enemy_id)
	{
		if (enemy_id != 168 && enemy_id != 456 && enemy_id != 217 && enemy_id != 414)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// inf is initialized first, so a false result leaves it empty. During an event battle the
	/// listed monster groups map to fixed unit ids, and word info is set only when one matched.
	/// </summary>
	public static bool GetEventBattleEnemyName(ref CBtlMessage.CBTLMES_NAMEINFO inf)
	{
		inf.Init();
		if (!dq_ctrl_ext.IsRunEventBattle())
		{
			return false;
		}
		bool result = false;
		EV_BTL eventBattleMonsterGroupID = dq_ctrl_ext.GetEventBattleMonsterGroupID();
		switch (eventBattleMonsterGroupID)
		{
		case EV_BTL.EV_BTL_BOSS_X03_1:
		case EV_BTL.EV_BTL_BOSS_X03_2:
			GetBtlCharaName(267, out inf.m_name, GROUP_ABSID.MONSTER);
			result = true;
			break;
		case EV_BTL.EV_BTL_BOSS_ZESICA:
			GetBtlCharaName(419, out inf.m_name, GROUP_ABSID.MONSTER);
			result = true;
			break;
		case EV_BTL.EV_BTL_BOSS_RAPUSON:
			GetBtlCharaName(430, out inf.m_name, GROUP_ABSID.MONSTER);
			result = true;
			break;
		case EV_BTL.EV_BTL_BOSS_RAPUSON_01:
		case EV_BTL.EV_BTL_BOSS_RAPUSON_02:
			GetBtlCharaName(443, out inf.m_name, GROUP_ABSID.MONSTER);
			result = true;
			break;
		}
		if (result)
		{
			inf.SetWordInfo();
		}
		return result;
	}

	/// <summary>
	/// Three hint words use template 51001 split into 4 parts, and four words use template 51002
	/// split into 5. n "%s" markers split into n+1 parts. Other word counts leave buff as it was.
	/// Returns true whether or not formatting worked.
	/// </summary>
	public static bool GetRecipeHintMessage(ref string buff, int recipe_no)
	{
		string[] words = new string[4];
		int recipeHintTango = dq_renkin.GetRecipeHintTango(recipe_no, ref words);
		if (recipeHintTango == 3)
		{
			string value = btl_msg_act.GetBtlExtMessageText((BTLMES_ID)51001);
			if (!ReplaceSprintf(ref value, ref buff, 4, words))
			{
				BattleDebug.Log($"Cannot make renkin recipe ( 3 items ) msg {value}\n");
			}
		}
		if (recipeHintTango == 4)
		{
			string value = btl_msg_act.GetBtlExtMessageText((BTLMES_ID)51002);
			if (!ReplaceSprintf(ref value, ref buff, 5, words))
			{
				BattleDebug.Log($"Cannot make renkin recipe ( 4 items ) msg {value}\n");
			}
		}
		return true;
	}

	/// <summary>
	/// Picks the message scene for one target. A base is chosen by side: OK, OK_P when the state is
	/// overwritten, DEATH for SOKUSHI, or JIBAKU. Failure overrides it with NG, NG_NOMOVE or
	/// CONTINUE, and zero effect with NOEFFECT unless NG_NOMOVE was chosen. Player NG, NOEFFECT,
	/// CONTINUE and NG_NOMOVE are then split by scene_id 0 to 3.
	/// </summary>
	public static ACTION_MESSAGE_SCENE_TYPE GetMessageSceneType(BTL_ACTION_TARGETINFO pVisTar)
	{
		bool is_state_overwrite = pVisTar.msg_info.is_state_overwrite;
		bool is_state_already = pVisTar.msg_info.is_state_already;
		bool could_not_action = !pVisTar.msg_info.could_action;
		bool is_effect_zero = pVisTar.msg_info.is_effect_zero;
		bool is_sokushi = pVisTar.msg_info.default_effect == ACTION_EFFECT_E.SOKUSHI;
		bool is_jibaku = pVisTar.msg_info.is_jibaku;
		bool no_move = false;
		ACTION_MESSAGE_SCENE_TYPE scene_type = ACTION_MESSAGE_SCENE_TYPE.ACT;
		if (pVisTar.p_chara_info.IsSide() == GROUP_ABSID.PLAYER)
		{
			scene_type = ACTION_MESSAGE_SCENE_TYPE.P_OK;
			if (is_state_overwrite)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_OK_P;
			}
			if (is_sokushi)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_DEATH;
				if (is_jibaku)
				{
					scene_type = ACTION_MESSAGE_SCENE_TYPE.P_JIBAKU;
				}
			}
		}
		else
		{
			scene_type = ACTION_MESSAGE_SCENE_TYPE.M_OK;
			if (is_state_overwrite)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.M_OK_P;
			}
			if (is_sokushi)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.M_DEATH;
				if (is_jibaku)
				{
					scene_type = ACTION_MESSAGE_SCENE_TYPE.M_JIBAKU;
				}
			}
		}
		bool is_success = pVisTar.msg_info.is_success;
		if (!is_success && !no_move)
		{
			if (pVisTar.p_chara_info.IsSide() == GROUP_ABSID.PLAYER)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG;
				if (could_not_action)
				{
					scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE;
					no_move = true;
				}
				// Checked after the no-move case and overrides its scene, yet no_move stays true
				// and still blocks the zero-effect override below. For example, a player who
				// failed, could not act and already had the state ends as P_CONTINUE.
				if (is_state_already)
				{
					scene_type = ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE;
				}
			}
			else
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.M_NG;
				if (could_not_action)
				{
					scene_type = ACTION_MESSAGE_SCENE_TYPE.M_NG_NOMOVE;
					no_move = true;
				}
				if (is_state_already)
				{
					scene_type = ACTION_MESSAGE_SCENE_TYPE.M_CONTINUE;
				}
			}
		}
		if (is_effect_zero && !no_move)
		{
			if (pVisTar.p_chara_info.IsSide() == GROUP_ABSID.PLAYER)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT;
			}
			else
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.M_NOEFFECT;
			}
		}
		// Only scene ids 0 to 3 are specialized; any other id keeps the generic player scene.
		if (scene_type == ACTION_MESSAGE_SCENE_TYPE.P_NG)
		{
			if (pVisTar.p_chara_info.scene_id == 0)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_HERO;
			}
			else if (pVisTar.p_chara_info.scene_id == 1)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_YANGASU;
			}
			else if (pVisTar.p_chara_info.scene_id == 2)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_ZECIKA;
			}
			else if (pVisTar.p_chara_info.scene_id == 3)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_KUKURU;
			}
		}
		else if (scene_type == ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT)
		{
			if (pVisTar.p_chara_info.scene_id == 0)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT_HERO;
			}
			else if (pVisTar.p_chara_info.scene_id == 1)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT_YANGASU;
			}
			else if (pVisTar.p_chara_info.scene_id == 2)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT_ZECIKA;
			}
			else if (pVisTar.p_chara_info.scene_id == 3)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NOEFFECT_KUKURU;
			}
		}
		else if (scene_type == ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE)
		{
			if (pVisTar.p_chara_info.scene_id == 0)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE_HERO;
			}
			else if (pVisTar.p_chara_info.scene_id == 1)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE_YANGASU;
			}
			else if (pVisTar.p_chara_info.scene_id == 2)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE_ZECIKA;
			}
			else if (pVisTar.p_chara_info.scene_id == 3)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_CONTINUE_KUKURU;
			}
		}
		else if (scene_type == ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE)
		{
			if (pVisTar.p_chara_info.scene_id == 0)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE_HERO;
			}
			else if (pVisTar.p_chara_info.scene_id == 1)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE_YANGASU;
			}
			else if (pVisTar.p_chara_info.scene_id == 2)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE_ZECIKA;
			}
			else if (pVisTar.p_chara_info.scene_id == 3)
			{
				scene_type = ACTION_MESSAGE_SCENE_TYPE.P_NG_NOMOVE_KUKURU;
			}
		}
		return scene_type;
	}

	/// <summary>
	/// Returns false with an empty name when unit_id is not positive. HERO units use the player
	/// name at unit_id minus 1000, so 1003 looks up 3. Other units use the haikai name when one
	/// applies, then the monster name, and finally the id as text. Tags in the name are normalized
	/// at the end.
	/// </summary>
	public static bool GetBtlCharaName(int unit_id, out string inName, GROUP_ABSID side)
	{
		inName = string.Empty;
		if (unit_id <= 0)
		{
			return false;
		}
		if (btl_chrinfo.get_unit_category(unit_id) == UNIT_CATEGORY.HERO)
		{
			inName = lang_func.GetSystemWordPlayerName(unit_id - 1000);
		}
		else
		{
			bool use_haikai_name = false;
			// The haikai name applies to MONSTER_EX units on the player side and to any unit while
			// a loaded battle puts them in the player's party.
			if (btl_chrinfo.get_unit_category(unit_id) == UNIT_CATEGORY.MONSTER_EX && side == GROUP_ABSID.PLAYER)
			{
				use_haikai_name = true;
			}
			if (dq_battle_cond.btlConditionMan.IsInBattleLoad() && dq_battle_cond.btlConditionMan.BattleLoadInMyParty())
			{
				use_haikai_name = true;
			}
			if (use_haikai_name)
			{
				place_mons_data.GetHaikaiMonsterName(unit_id, out inName);
			}
			if (string.IsNullOrEmpty(inName))
			{
				int monster_id = unit_id;
				if (lang_func.GetSystemWordMonsterName(out inName, monster_id) == 0 || monster_id <= 0)
				{
					inName = $"{unit_id:d}";
				}
			}
		}
		inName = message.TagUnification(inName);
		inName = message.ReplaceSimpleTag(inName);
		return true;
	}

	/// <summary>
	/// Always passes PLAYER, so MONSTER_EX units get their haikai name.
	/// </summary>
	public static bool GetBtlCharaMonsterName(int unit_id, out string inName)
	{
		return GetBtlCharaName(unit_id, out inName, GROUP_ABSID.PLAYER);
	}

	/// <summary>
	/// Ids of 3000 or more are reduced modulo 3000. Only 0 to 700 have names, so 3705 becomes 705
	/// and returns null.
	/// </summary>
	public static string GetActionName(ACTION_LIST_E action_id)
	{
		if ((int)action_id >= 3000)
		{
			action_id = (ACTION_LIST_E)((int)action_id % 3000);
		}
		if ((int)action_id < 0 || 701 <= (int)action_id)
		{
			return null;
		}
		return lang_func.GetSystemActionWord(action_id);
	}

	/// <summary>
	/// Returns -1 for a non-positive or NOTICE_STATUS action, a negative message_no or missing
	/// action data. Otherwise message_no indexes mess_no directly and must be within its length.
	/// </summary>
	public static int check_normalaction_message_no(ACTION_LIST_E action_id, int message_no)
	{
		if ((int)action_id <= 0 || action_id == ACTION_LIST_E.NOTICE_STATUS)
		{
			return -1;
		}
		if (message_no < 0)
		{
			return -1;
		}
		ACTION_DATA action_data = dq_battle.monsterAI.getActionDataPtr(action_id);
		if (action_data == null)
		{
			return -1;
		}
		return action_data.mess_no[message_no];
	}

	/// <summary>
	/// Picks reaction text for a target, or null. info.visobj must be non-null. Status changes may
	/// pick a per-status message, a no-change message or one of two fixed ids. For a plain or
	/// ABOUT_FAILURE reaction with no action data, the no-change message is used; the NULL action
	/// clears the result unless a target flag keeps it.
	/// </summary>
	public static string get_reaction_str(int reaction, ref CBtlMessage.BTL_MESMAKE_ARGINFO info, BTL_ACTION_TARGETINFO pVisTar)
	{
		if (pVisTar == null)
		{
			return null;
		}
		string result = null;
		ACTION_LIST_E action_tagid = info.visobj.action_tagid;
		if ((int)action_tagid >= 3000)
		{
			action_tagid = (ACTION_LIST_E)((int)action_tagid % 3000);
		}
		if (pVisTar.reaction == BTL_DMG_REACT.STATUS_CHNG)
		{
			// Player targets use 2000 and others 2050, plus the status bit index. For example, bit
			// 5 on a monster gives message 2055.
			int msg_base = 2000;
			if (pVisTar.p_chara_info.IsSide() != GROUP_ABSID.PLAYER)
			{
				msg_base += 50;
			}
			long react_status_before = pVisTar.react_status_before;
			long added = pVisTar.result_status & pVisTar.add_status;
			long already = react_status_before & added;
			// With react_status 1, the lowest bit from 1 to 38 that was both already set and newly
			// added, and that lies inside the mask, chooses the message.
			if (pVisTar.react_status == 1 && (already & 0x3E7E64CFDCL) != 0L)
			{
				for (int i = 1; i < 39; i++)
				{
					long bit = 1L << i;
					if ((already & bit) != 0L)
					{
						result = btl_msg_act.GetBtlExtMessageText((BTLMES_ID)(msg_base + i));
						break;
					}
				}
			}
			if (result == null && (added & 0x1800000L) != 0L && pVisTar.add_point == 0)
			{
				// Targets of a wide-range action that are not alone get the plural variant.
				result = ((!pVisTar.is_wide_range || pVisTar.is_alone) ? btl_msg_act.GetBtlExtMessageText(BTLMES_ID.SP_NOTCHANGE_VALUE_0) : btl_msg_act.GetBtlExtMessageText(BTLMES_ID.SP_NOTCHANGE_VALUE_0_P));
			}
			// With react_status 3 the result is replaced whenever a bit (8 or 0x10) was both
			// already set and added again, even if a message was chosen above.
			if (pVisTar.react_status == 3)
			{
				if ((pVisTar.react_status_before & 8) != 0L && (pVisTar.react_status_before & 0x10) != 0L && (pVisTar.add_status & 8) != 0L && (pVisTar.add_status & 0x10) != 0L)
				{
					result = btl_msg_act.GetBtlExtMessageText((BTLMES_ID)353);
				}
				else if ((pVisTar.react_status_before & 8) != 0L && (pVisTar.add_status & 8) != 0L)
				{
					result = btl_msg_act.GetBtlExtMessageText((BTLMES_ID)353);
				}
				else if ((pVisTar.react_status_before & 0x10) != 0L && (pVisTar.add_status & 0x10) != 0L)
				{
					result = btl_msg_act.GetBtlExtMessageText((BTLMES_ID)354);
				}
			}
		}
		if (pVisTar.reaction == 0 || pVisTar.reaction == BTL_DMG_REACT.ABOUT_FAILURE)
		{
			ACTION_DATA action_data = dq_battle.monsterAI.getActionDataPtr(action_tagid);
			if (action_data != null)
			{
				if (action_data == dq_battle.monsterAI.getActionDataPtr(ACTION_LIST_E.NULL) && !pVisTar.msg_info.is_use_action_id_target && !pVisTar.msg_info.is_use_only_default_effect)
				{
					result = null;
				}
			}
			else
			{
				result = btl_msg_act.GetBtlExtMessageText(BTLMES_ID.SP_NOTCHANGE_VALUE_0);
			}
		}
		return result;
	}

	/// <summary>
	/// Copies pSrc into pDst while copy_flag is true, flips the flag at each else tag and stops
	/// after consuming the end tag. For example, "A&lt;ELSE_X&gt;B&lt;ENDIF_X&gt;C" with true
	/// copies "A" and leaves "C". Without an end tag, all of pSrc is consumed.
	/// </summary>
	public static void ifelse_func(ref string pSrc, ref string pDst, bool copy_flag, string[] p_table)
	{
		string end_tag = p_table[0];
		string else_tag = p_table[1];
		while (!string.IsNullOrEmpty(pSrc))
		{
			bool matched = false;
			if (pSrc[0] == '<')
			{
				if (Conversion.strncmp(pSrc, end_tag, end_tag.Length) == 0)
				{
					pSrc = pSrc.Substring(end_tag.Length);
					break;
				}
				if (Conversion.strncmp(pSrc, else_tag, else_tag.Length) == 0)
				{
					pSrc = pSrc.Substring(else_tag.Length);
					copy_flag = !copy_flag;
					matched = true;
				}
			}
			if (!matched)
			{
				if (copy_flag)
				{
					pDst += pSrc[0];
				}
				pSrc = pSrc.Substring(1);
			}
		}
	}

	/// <summary>
	/// Keeps the first branch when at most one actor is acting.
	/// </summary>
	public static int _BtlIfFunc_ACTOR_SOLO(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = 1 >= pMesInf.action_chara_num;
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_ACTOR_SOLO);
		return 0;
	}

	/// <summary>
	/// Keeps the first branch when target_chara_num is 1 or less.
	/// </summary>
	public static int _BtlIfFunc_TARGET_SOLO(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = 1 >= pMesInf.target_chara_num;
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_TARGET_SOLO);
		return 0;
	}

	/// <summary>
	/// Keeps the first branch when the first value is 1 or less, so 0 and 1 both take it.
	/// </summary>
	public static int _BtlIfFunc_VALUE_SING(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = 1 >= pMesInf.num_values[0];
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_VALUE_SING);
		return 0;
	}

	/// <summary>
	/// Keeps the first branch only when party_chara_num is below 1.
	/// </summary>
	public static int _BtlIfFunc_PARTYSOLO(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = 1 > pMesInf.party_chara_num;
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_PARTYSOLO);
		return 0;
	}

	public static int _BtlIfFunc_ISMIXED(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = pMesInf.mixed_unit;
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_ISMIXED);
		return 0;
	}

	/// <summary>
	/// Compares unit ids, so two monsters of the same unit count as equal.
	/// </summary>
	public static int _BtlIfFunc_ACT_EQUAL_TARGET(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = pMesInf.actor_name.m_unit_id == pMesInf.target_name.m_unit_id;
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_ACT_EQUAL_TARGET);
		return 0;
	}

	public static int _BtlIfFunc_TARGETTOP_SIDE_CHECK(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = pMesInf.target_top.m_side != GROUP_ABSID.MONSTER;
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_TARGETTOP_SIDE_CHECK);
		return 0;
	}

	public static int _BtlIfFunc_IS_TEAM_CAPTION_EXIST(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		bool copy_flag = !string.IsNullOrEmpty(pMesInf.team_caption);
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table_BtlIfFunc_IS_TEAM_CAPTION_EXIST);
		return 0;
	}

	/// <summary>
	/// Appends the bucket chosen by the actor's m_sex_id: 0 for text before any marker, 1 after the
	/// female marker, 2 after the neutral marker. m_sex_id must be 0, 1 or 2.
	/// </summary>
	public static int _BtlIfFunc_ACTOR_SEXCHECK(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		string female_str = "<IF_ACTOR_F>";
		string neutral_str = "<IF_ACTOR_N>";
		string end_str = "<ENDIF_ACTOR_MFN>";
		ifelse_sexstring_pickup_context(ref pSrc, out string[] pickupTbl, female_str, neutral_str, end_str);
		pDst += pickupTbl[pMesInf.actor_name.m_sex_id];
		return 0;
	}

	public static int _BtlIfFunc_TARGET_SEXCHECK(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		string female_str = "<IF_TARGET_F>";
		string neutral_str = "<IF_TARGET_N>";
		string end_str = "<ENDIF_TARGET_MFN>";
		ifelse_sexstring_pickup_context(ref pSrc, out string[] pickupTbl, female_str, neutral_str, end_str);
		pDst += pickupTbl[pMesInf.target_name.m_sex_id];
		return 0;
	}

	/// <summary>
	/// Reads ACTOR or TARGET right after "&lt;IF_PR_", then skips one character, the '&gt;'. The
	/// first branch is kept when that name has no word info or its bit1_def is 0. The matching tags
	/// are built from the keyword, such as "&lt;ENDIF_ACTOR_PR&gt;".
	/// </summary>
	public static int _BtlIfFunc_PR_CHECK(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		PR_CHECK_STRUCT[] checks = new PR_CHECK_STRUCT[2]
		{
			new PR_CHECK_STRUCT("ACTOR", pMesInf.actor_name.pWordInfo),
			new PR_CHECK_STRUCT("TARGET", pMesInf.target_name.pWordInfo)
		};
		string src_copy = string.Copy(pSrc);
		int hit = -1;
		for (int i = 0; i < checks.Length; i++)
		{
			if (Conversion.strncmp(src_copy, checks[i].keyword, checks[i].keyword.Length) == 0)
			{
				hit = i;
				pSrc = pSrc.Substring(checks[i].keyword.Length);
				break;
			}
		}
		// An unknown keyword is logged and pSrc is left untouched, so the text is copied on as
		// ordinary characters.
		if (hit < 0)
		{
			BattleDebug.Log($"[{"_BtlIfFunc_PR_CHECK"}] ERROR!!! STRING {pSrc}\n");
			return 0;
		}
		bool copy_flag = checks[hit].pWordInfo == null || checks[hit].pWordInfo.bit1_def == 0;
		string[] p_table = new string[2]
		{
			$"<ENDIF_{checks[hit].keyword}_PR>",
			$"<ELSE_{checks[hit].keyword}_NOT_PR>"
		};
		pSrc = pSrc.Substring(1);
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table);
		return 0;
	}

	/// <summary>
	/// Same bucket selection as the actor check, using the item name's m_sex_id.
	/// </summary>
	public static int _BtlIfFunc_I_NAME_V_SEX_CHECK(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		string female_str = "<IF_I_NAME_1_F>";
		string neutral_str = "<IF_I_NAME_1_N>";
		string end_str = "<ENDIF_I_NAME_1_SEX>";
		ifelse_sexstring_pickup_context(ref pSrc, out string[] pickupTbl, female_str, neutral_str, end_str);
		pDst += pickupTbl[pMesInf.item_name.m_sex_id];
		return 0;
	}

	/// <summary>
	/// pSrc starts after "&lt;IF_R_VOWEL_". An optional "IN_" is dropped, and the text up to '&gt;'
	/// must equal one of the keywords exactly; a '&gt;' must follow. The matching replace-table
	/// entry is found case-insensitively, so "TARGET" finds "&lt;TARGET&gt;". Its replacement is
	/// the word tested in ReplaceKoreaPhoneme.
	/// </summary>
	public static int _BtlIfFunc_R_VOWEL_CHECK(ref string pSrc, ref string pDst, CBtlMessage.BTL_MESMAKE_INFO pMesInf)
	{
		// Returns 1 without consuming pSrc when called outside make_btl_message.
		if (code_tbl == null)
		{
			return 1;
		}
		string[] keywords = new string[17]
		{
			"ACTION",
			"ACTOR",
			"ALIVE_PLAYER",
			"CAUSE_ITEM",
			"ITEM",
			"NICK_NAME",
			"STEAL_ITEM",
			"TARGET_TOP",
			"TARGET",
			"TARGET1",
			"TARGET2",
			"TEAM_NAME",
			"TEAM",
			"VALUE",
			"VALUE0",
			"VALUE1",
			"ALIVE_PLAYERS"
		};
		RemoveExKoreaMacro(ref pSrc);
		string keyword = string.Empty;
		foreach (string name in keywords)
		{
			if (name == pSrc.Substring(0, pSrc.IndexOf(">")))
			{
				keyword = name;
				break;
			}
		}
		string replace = string.Empty;
		BTLMES_REPLACE[] table = code_tbl;
		for (int j = 0; j < table.Length; j++)
		{
			BTLMES_REPLACE entry = table[j];
			if (entry.str != null && string.Compare(entry.str, "<" + keyword + ">", ignoreCase: true) == 0)
			{
				replace = entry.replace_ptr;
				break;
			}
		}
		string resStr;
		// When GetPartyMemberNameEndWithPartyWord reports a positive result, its output replaces
		// the word to test.
		if (0 < new CMessage().GetPartyMemberNameEndWithPartyWord(get_party_word(), replace, 0, out resStr, CMessage.CAP_FLAG.AUTO))
		{
			replace = resStr;
		}
		// An unmatched keyword leaves macroName empty, so ReplaceKoreaPhoneme warns and returns 1
		// without consuming pSrc.
		int result = ReplaceKoreaPhoneme(ref pSrc, ref pDst, replace, keyword);
		return result;
	}

	/// <summary>
	/// Returns "IN" when pSrc has it at index, otherwise empty; index must leave at least two
	/// characters for Substring.
	/// </summary>
	private static string GetExKoreaMacro(ref string pSrc, int index = 0)
	{
		string[] macros = new string[1]
		{
			"IN"
		};
		foreach (string macro in macros)
		{
			if (pSrc.Substring(index, macro.Length) == macro)
			{
				return macro;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Removes the macro and the one character after it, so "IN_TARGET&gt;" becomes "TARGET&gt;".
	/// </summary>
	private static void RemoveExKoreaMacro(ref string pSrc, int index = 0)
	{
		string exKoreaMacro = GetExKoreaMacro(ref pSrc, index);
		if (!string.IsNullOrEmpty(exKoreaMacro))
		{
			pSrc = pSrc.Remove(index, exKoreaMacro.Length + 1);
		}
	}

	/// <summary>
	/// Finds the first "R_VOWEL" still in pSrc, which after the header was removed is usually the
	/// closing tag, and checks for "IN" after its underscore. The result is "R_VOWEL" or
	/// "R_VOWEL_IN".
	/// </summary>
	private static string GetKoreaMacro(ref string pSrc)
	{
		string macro = "R_VOWEL";
		string exKoreaMacro = GetExKoreaMacro(ref pSrc, pSrc.IndexOf(macro) + macro.Length + 1);
		if (string.IsNullOrEmpty(exKoreaMacro))
		{
			return macro;
		}
		return macro + "_" + exKoreaMacro;
	}

	/// <summary>
	/// Tests the last character of checkTarget, which must be non-empty. A word with the sub-id
	/// placeholder is tested with IsVowelId, because it ends in the suffix letter. Otherwise
	/// R_VOWEL uses IsVowel and R_VOWEL_IN uses IsVowelIn; any other macro gives false.
	/// </summary>
	private static bool GetCopyFlgKoreaPhoneme(string korMacro, string checkTarget)
	{
		char[] chars = checkTarget.Substring(checkTarget.Length - 1).ToCharArray();
		char inChar = chars[0];
		if (checkTarget.Contains(GetExKoreaCode(ExKoreaCode.ReplaceSpace)))
		{
			return lang_func.IsVowelId(inChar);
		}
		switch (korMacro)
		{
		case "R_VOWEL":
			return lang_func.IsVowel(inChar);
		case "R_VOWEL_IN":
			return lang_func.IsVowelIn(inChar);
		default:
			return false;
		}
	}

	/// <summary>
	/// Builds end and else tags by inserting macroName after the macro and its underscore. For
	/// example, "&lt;ENDIF_R_VOWEL_&gt;" with "TARGET" becomes "&lt;ENDIF_R_VOWEL_TARGET&gt;". It
	/// then drops the header through the first '&gt;' and lets ifelse_func keep one branch. An
	/// empty checkTarget keeps the else branch.
	/// </summary>
	private static int ReplaceKoreaPhoneme(ref string pSrc, ref string pDst, string checkTarget, string macroName)
	{
		if (string.IsNullOrEmpty(macroName))
		{
			BattleDebug.LogWarning("[ReplaceKoreaPhoneme] NotFound: macroName");
			return 1;
		}
		string koreaMacro = GetKoreaMacro(ref pSrc);
		bool copy_flag = false;
		if (string.IsNullOrEmpty(checkTarget))
		{
			BattleDebug.LogWarning("[ReplaceKoreaPhoneme] NotFound: checkTarget");
		}
		else
		{
			copy_flag = GetCopyFlgKoreaPhoneme(koreaMacro, checkTarget);
		}
		string[] p_table = new string[2]
		{
			"<ENDIF_" + koreaMacro + "_>",
			"<ELSE_NOT_" + koreaMacro + "_>"
		};
		for (int i = 0; i < p_table.Length; i++)
		{
			p_table[i] = p_table[i].Insert(p_table[i].IndexOf(koreaMacro) + koreaMacro.Length + 1, macroName);
		}
		pSrc = pSrc.Remove(0, pSrc.IndexOf(">") + 1);
		ifelse_func(ref pSrc, ref pDst, copy_flag, p_table);
		return 0;
	}

	/// <summary>
	/// Resolves any "&lt;IF_R_VOWEL_" blocks, using insert[i] as the tested word and "FORMAT_S1",
	/// "FORMAT_S2" and so on as the names. It then splits on "%s" and interleaves the inserts. For
	/// example, "A %s B %s" with two inserts and splitLength 3 gives "A x B y".
	/// </summary>
	public static bool ReplaceSprintf(ref string pSrc, ref string pDst, int splitLength, params string[] insert)
	{
		string work = string.Copy(pSrc);
		string vowel_tag = "<IF_R_VOWEL_";
		string format_prefix = "FORMAT_S";
		if (pSrc.Contains(vowel_tag))
		{
			int index = 0;
			for (int i = 0; i < insert.Length; i++)
			{
				if ((index = work.IndexOf(vowel_tag)) != -1)
				{
					// Text before each tag is appended to pDst, so whatever the caller left in
					// pDst becomes the start of work.
					pDst += work.Substring(0, index);
					work = work.Remove(0, index + vowel_tag.Length);
					ReplaceKoreaPhoneme(ref work, ref pDst, insert[i], format_prefix + (i + 1).ToString());
				}
			}
			pDst += work;
			work = pDst;
		}
		string[] parts = work.Split(new string[1]
		{
			"%s"
		}, StringSplitOptions.None);
		// Returns false when the marker count is wrong; by then pDst may already hold the resolved
		// vowel text.
		if (parts.Length != splitLength)
		{
			return false;
		}
		pDst = string.Empty;
		for (int j = 0; j < parts.Length; j++)
		{
			pDst += parts[j];
			if (j < insert.Length)
			{
				pDst += insert[j];
			}
		}
		return true;
	}

	/// <summary>
	/// ReplaceSpace maps to the placeholder string; any other code gives empty.
	/// </summary>
	private static string GetExKoreaCode(ExKoreaCode code)
	{
		ExKoreaCode exKoreaCode = code;
		if (exKoreaCode == ExKoreaCode.ReplaceSpace)
		{
			return "#NameCatSubID#";
		}
		return string.Empty;
	}

	/// <summary>
	/// Turns every placeholder added by NameCatSubID into a space.
	/// </summary>
	public static void ReplaceExKoreaCode(ref string str)
	{
		str = str.Replace(GetExKoreaCode(ExKoreaCode.ReplaceSpace), " ");
	}

	/// <summary>
	/// Counts how many of the first 10 lines have a positive width; empty lines between filled ones
	/// are not counted.
	/// </summary>
	public static int GetMessageDisplayGyouNum(CMessage mes)
	{
		int count = 0;
		for (int i = 0; i < 10; i++)
		{
			if (0 < mes.GetGyouW(i))
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Takes the widest of the first 100 lines and returns true only when it is strictly wider than
	/// adjust_width. For example, widths 300 and 420 against 400 give true.
	/// </summary>
	public static bool MessageDrawWidthOver(CMessage mes, int adjust_width)
	{
		int max_width = 0;
		for (int i = 0; i < 100; i++)
		{
			if (max_width <= mes.GetGyouW(i))
			{
				max_width = mes.GetGyouW(i);
			}
		}
		if (adjust_width < max_width)
		{
			return true;
		}
		return false;
	}
}
