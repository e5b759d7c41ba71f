/*
 * Evaluates a postfix (reverse Polish) script of tokens against the current battle and yields a
 * single number. Calc resets all state, stores the token array, the characters and an optional
 * action result, then walks the tokens in order. CalcToken pushes literal numbers, applies
 * operators to the top of a fixed 32-slot stack, and fetches game values through GetFunctionData.
 * SentenceCheck rewinds the read cursor so a span of tokens runs once per party member or enemy
 * and collapses into a 1 or 0. Value getters are chosen by token-ID range through delegate tables
 * whose order fixes which getter each ID reaches, and a null from any getter is pushed as int 0.
 */
using System;
using UnityEngine;

/// <summary>
/// Holds the whole evaluation state in instance fields, so one instance runs one Calc at a time,
/// and Calc must run before any getter because it sets the characters and result fields the getters
/// read.
/// </summary>
public class  CCalcStack
{
	
	public const int DQ_PLAYERAI_PROGRESS_ACTION	= 1;							
	public const int DQ_PLAYERAI_PROGRESS_ADDLIST	= 2;							
	public const int DQ_PLAYERAI_PROGRESS_SELECT	= 3;							
	/// <summary>
	/// Capacity of the operand stack; also the buffer size passed to ChooseGroup/ChooseSide and the
	/// length of the character arrays the max-stat getters allocate.
	/// </summary>
	public const int CALC_STACK_SIZE				= 32;							
	/// <summary>
	/// These counts equal the lengths of the delegate tables in CallCalcFunc, CallInfoFunc,
	/// CallParamFunc, CallStateParamFunc and CallResultFunc; the GetValue* range checks compare
	/// against them so a table index stays below its length.
	/// </summary>
	public const int AI_OPERATOR_NUM			= 15;								
	public const int AI_INFO_VALUE_NUM			= 11;								
	public const int AI_PARAM_VALUE_NUM			= 15;								
	public const int AI_PARAM_STATE_NUM			= 31;								
	public const int AI_RESULT_VALUE_NUM			= 35;							

	/// <summary>
	/// Number of occupied stack slots; Push writes at this index and Pop reads the slot just below
	/// it.
	/// </summary>
	public int stack_num;															
	/// <summary>
	/// Token program being evaluated, with calcdata_size giving how many leading entries Calc
	/// reads.
	/// </summary>
	public VARIANT_DATA[] calcdata;													
	public int calcdata_size;														
	/// <summary>
	/// Read cursor into calcdata; Calc's loop increments it after each token, and SentenceCheck
	/// moves it back to repeat a span.
	/// </summary>
	public int calcdata_read;														
	/// <summary>
	/// Action result being scored; null when none is passed or when its before/after info is
	/// missing, which makes every result-value token (IDs 501 and up) yield 0.
	/// </summary>
	public brsCAction result;														
	/// <summary>
	/// Sub-results cached from result by Calc; each is null when the action produced no result of
	/// that kind, and the result getters test them for truthiness before use.
	/// </summary>
	public brsCDamage dmg_rslt;														
	public brsCHeal heal_rslt;														
	public brsCMpDamage mpdmg_rslt;													
	public brsCMpHeal mpheal_rslt;													
	public brsCTame tame_rslt;														
	public brsCStatusOnOff stsonoff_rslt;											
	public brsCDeath death_rslt;													
	public brsCRevival rev_rslt;													
	/// <summary>
	/// Target snapshots taken before (b_info) and after (a_info) the action; result getters take
	/// HP, status and stats from them.
	/// </summary>
	public brsCTargetInfo b_info;													
	public brsCTargetInfo a_info;													
	/// <summary>
	/// Character list the PARTY and ENEMY sentences start their search from.
	/// </summary>
	public ACTION_CHAR_LIST m_action_char_list;										
	/// <summary>
	/// Acting character; values fall back to it when pGetValChar is unset.
	/// </summary>
	public ACTION_CHAR_LIST pActChar;												
	/// <summary>
	/// Target character; pGetValChar is reset to it whenever a sentence ends.
	/// </summary>
	public ACTION_CHAR_LIST pTargetChar;											
	/// <summary>
	/// Character whose values the next value token reads; sentences move it across characters.
	/// </summary>
	public ACTION_CHAR_LIST pGetValChar;											
	/// <summary>
	/// Sentence currently being iterated; NONE means the next SENTENCE token opens one rather than
	/// closes it.
	/// </summary>
	public AI_DATA_SENTENCE sentence_mode;											
	/// <summary>
	/// Index of the opening SENTENCE token, the point the cursor returns to on each repeat.
	/// </summary>
	public int sentence_start;														
	/// <summary>
	/// How many characters so far gave a nonzero condition in the current sentence.
	/// </summary>
	public int sentence_count;														
	/// <summary>
	/// Character info resolved by GetFunctionData for the token being evaluated; the parameter and
	/// state getters read it.
	/// </summary>
	public BTL_CHARA_INFO m_pGetCharInfo;											
	/// <summary>
	/// ID of the token being evaluated; GetValue* routines subtract their range base from it to
	/// index their tables.
	/// </summary>
	public int m_ValueID;															

	//VARIANT_DATA
	public VARIANT_DATA val1 = new VARIANT_DATA();
	/// <summary>
	/// val1 (above) is the left operand and val2 the right one; CalcOperator pops val2 first, and
	/// the unary NOT and PERCENT use only val2.
	/// </summary>
	public VARIANT_DATA val2 = new VARIANT_DATA();
	/// <summary>
	/// Result slot every Calc* routine writes and CalcOperator pushes.
	/// </summary>
	public VARIANT_DATA tmp = new VARIANT_DATA();
	/// <summary>
	/// Fixed-size operand stack; Push copies into these slots and Pop clears them.
	/// </summary>
	public VARIANT_DATA[] stack = mg_memory.NEW_TABLE<VARIANT_DATA>(null,CALC_STACK_SIZE);
	/// <summary>
	/// Action ID treated as the normal attack; the damage, kill and history getters compare
	/// result.GetActionID() against it. It is static and not touched by Init.
	/// </summary>
	public static ACTION_LIST_E normal_action_id;														
	/// <summary>
	/// MP spent on the action being scored, read by the ACTIONMP getters; static and not reset by
	/// Init.
	/// </summary>
	public static int ai_used_mp;																		

	/// <summary>
	/// Index 0 here is info token 11, because GetValueInfo subtracts AI_INFO_VALUE_NUM; token 15
	/// gives index 4, the random value.
	/// </summary>
	public VARIANT_DATA CallInfoFunc(int id)
	{
		// The table is rebuilt on every call and its order defines the token mapping, so inserting
		// an entry shifts every later ID.
		getfunc[] infofunc={_PLAYERAI_VALUE_PLAYER_NUM_DEAD
						,_PLAYERAI_VALUE_PLAYER_NUM_ALIVE
						,_PLAYERAI_VALUE_PLAYER_NUM
						,_PLAYERAI_VALUE_ENEMY_NUM_ALIVE
						,_PLAYERAI_VALUE_RAND
						,_PLAYERAI_VALUE_RAND_ACTION
						,_PLAYERAI_VALUE_PLAYER_MAX_ATTACK
						,_PLAYERAI_VALUE_ACTOR_ATTACK
						,_PLAYERAI_VALUE_ENEMY_MAX_ATTACK
						,_PLAYERAI_VALUE_ENEMY_MAX_DEFFENCE
						,_PLAYERAI_VALUE_EVENT};
		// Only the upper bound is asserted; callers already reject negative indexes.
		Debug.Assert( id < infofunc.Length );
		return infofunc[id]();
	}

	/// <summary>
	/// Index 0 is token 201 (HP) and index 14 is token 215, because GetValueInfoParamater subtracts
	/// 201.
	/// </summary>
	public VARIANT_DATA CallParamFunc(int id)
	{
		getfunc[] paramfunc={
					 _PLAYERAI_VALUE_HP
					,_PLAYERAI_VALUE_MAXHP
					,_PLAYERAI_VALUE_MP
					,_PLAYERAI_VALUE_MAXMP
					,_PLAYERAI_VALUE_ATTACK
					,_PLAYERAI_VALUE_ATTACK_DEF
					,_PLAYERAI_VALUE_DEFFENCE
					,_PLAYERAI_VALUE_DEFFENCE_DEF
					,_PLAYERAI_VALUE_STATE_LOW
					,_PLAYERAI_VALUE_TAME
					,_PLAYERAI_VALUE_UNITID
					,_PLAYERAI_VALUE_KYOUHU
					,_PLAYERAI_VALUE_STAT_REGIST_TENSYON_RATE
					,_PLAYERAI_VALUE_STAT_REGIST_TENSYON
					,_PLAYERAI_VALUE_STAT_REGIST_ACT};
		Debug.Assert( id < paramfunc.Length );
		return paramfunc[id]();
	}

	/// <summary>
	/// Index 0 is token 301; the two STATE_DUMMY entries at indexes 17 and 18 keep tokens 318 and
	/// 319 in place so later entries such as NOT_MOVE stay at 320.
	/// </summary>
	public VARIANT_DATA CallStateParamFunc(int id)
	{
		getfunc[] stateparamfunc={
					 _PLAYERAI_VALUE_MOUDOKU
					,_PLAYERAI_VALUE_MAHI
					,_PLAYERAI_VALUE_NEMURI
					,_PLAYERAI_VALUE_KONRAN
					,_PLAYERAI_VALUE_FUBAHA
					,_PLAYERAI_VALUE_MAHOTON
					,_PLAYERAI_VALUE_MANUSA
					,_PLAYERAI_VALUE_PATH1
					,_PLAYERAI_VALUE_BAIKIRUTO
					,_PLAYERAI_VALUE_SUKARA
					,_PLAYERAI_VALUE_RUKANI
					,_PLAYERAI_VALUE_USE_DANCE
					,_PLAYERAI_VALUE_NOTDANCE
					,_PLAYERAI_VALUE_USE_FIRE_S
					,_PLAYERAI_VALUE_STATE_FIRE_S
					,_PLAYERAI_VALUE_USE_ICE_S
					,_PLAYERAI_VALUE_STATE_ICE_S
					,_PLAYERAI_VALUE_STATE_DUMMY
					,_PLAYERAI_VALUE_STATE_DUMMY
					,_PLAYERAI_VALUE_NOT_MOVE
					,_PLAYERAI_VALUE_USEFIRE
					,_PLAYERAI_VALUE_USEMASIC
					,_PLAYERAI_VALUE_USEATTACK
					,_PLAYERAI_VALUE_USEHEAL 
					,_PLAYERAI_VALUE_USEREVIVE 
					,_PLAYERAI_VALUE_TENSION_MAX
					,_PLAYERAI_VALUE_TENSION_HIGH_IPPO
					,_PLAYERAI_VALUE_TENSION_SUPER
					,_PLAYERAI_VALUE_TENSION_LEVEL 
					,_PLAYERAI_VALUE_POISON
					,_PLAYERAI_VALUE_USE_ITETHUKUHADOU};
		Debug.Assert( id < stateparamfunc.Length );
		return stateparamfunc[id]();
	}

	/// <summary>
	/// Index 0 is token 501; token 505, for example, gives index 4 and reaches RESULT_DEATH.
	/// </summary>
	public VARIANT_DATA CallResultFunc(int id)
	{
		getfunc[] resultfunc={
					 _PLAYERAI_VALUE_HITRATE
					,_PLAYERAI_VALUE_RESULT_DMG
					,_PLAYERAI_VALUE_RESULT_RMG_RATE
					,_PLAYERAI_VALUE_RESULT_KILL
					,_PLAYERAI_VALUE_RESULT_DEATH
					,_PLAYERAI_VALUE_RESULT_HEAL
					,_PLAYERAI_VALUE_RESULT_HEAL_RATE
					,_PLAYERAI_VALUE_RESULT_REVIVE
					,_PLAYERAI_VALUE_RESULT_REVIVE_HP_RATE
					,_PLAYERAI_VALUE_ADDSTATE
					,_PLAYERAI_VALUE_SUBSTATE
					,_PLAYERAI_VALUE_RESULT_MP_DMG
					,_PLAYERAI_VALUE_RESULT_MP_HEAL
					,_PLAYERAI_VALUE_ACTIONMP
					,_PLAYERAI_VALUE_ACTIONMP_S
					,_PLAYERAI_VALUE_RESULT_DEF_HENKA
					,_PLAYERAI_VALUE_RESULT_AGI_HENKA
					,_PLAYERAI_VALUE_RESULT_DEF_HENKA_RATE
					,_PLAYERAI_VALUE_RESULT_AGI_HENKA_RATE
					,_PLAYERAI_VALUE_RESULT_TAME_HENKA
					,_PLAYERAI_VALUE_RESULT_SUPERHIGHTENSION 
					,_PLAYERAI_VALUE_RESULT_HP
					,_PLAYERAI_VALUE_RESULT_HP_RATE
					,_PLAYERAI_VALUE_RESULT_MP
					,_PLAYERAI_VALUE_RESULT_MP_RATE
					,_PLAYERAI_VALUE_RESULT_STATE_LOW
					,_PLAYERAI_VALUE_RESULT_STATE_HIGH
					,_PLAYERAI_VALUE_RESULT_TAME
					,_PLAYERAI_VALUE_RESULT_DEF
					,_PLAYERAI_VALUE_RESULT_AGI
					,_PLAYERAI_VALUE_RESULT_JIBAKU
					,_PLAYERAI_VALUE_ACTION_NORMAL
					,_PLAYERAI_VALUE_ACTION_ID
					,_PLAYERAI_VALUE_ACTION_HISTORY
					,_PLAYERAI_VALUE_RESULT_MAX_KILL};
		Debug.Assert( id < resultfunc.Length );
		return resultfunc[id]();
	}

	/// <summary>
	/// Runs the operator with the given ID; each routine reads val1/val2 and writes tmp, and entry
	/// 0 is never reached through CalcOperator, which accepts 1 to 14.
	/// </summary>
	public void CallCalcFunc(int id)
	{
		calcfunc[] calc ={
				   CalcDummy
				  ,CalcADD
				  ,CalcSUB 
				  ,CalcMUL 
				  ,CalcDIV 
				  ,CalcAND 
				  ,CalcOR  
				  ,CalcXOR 
				  ,CalcLESSEQ 
				  ,CalcLESS
				  ,CalcMOREEQ 
				  ,CalcMORE 
				  ,CalcEQ 
				  ,CalcNOT
				  ,CalcPERCENT
				};
		Debug.Assert( id < calc.Length );
		calc[id]();
	}

	/// <summary>
	/// Resets every per-run field so an instance can be reused; it does not touch the static
	/// normal_action_id and ai_used_mp.
	/// </summary>
	private void Init()
	{
		val1.ZeroClear();
		val2.ZeroClear();
		tmp.ZeroClear();
		stack_num	= 0;
		// Clears all 32 slots, not only the used ones, so Calc's read of stack[0] never sees a
		// value from an earlier run.
		for(int i=0;i<stack.Length;i++)	stack[i].ZeroClear();
		calcdata	= null;						
		calcdata_size	= 0;					
		calcdata_read	= 0;					
		result	= null;
		dmg_rslt	= null;
		heal_rslt	= null;
		mpdmg_rslt	= null;
		mpheal_rslt	= null;
		tame_rslt	= null;
		stsonoff_rslt	= null;
		death_rslt	= null;
		rev_rslt	= null;
		b_info	= null;
		a_info	= null;
		m_action_char_list	= null;
		pActChar	= null;
		pTargetChar	= null;
		pGetValChar	= null;
		sentence_mode	= AI_DATA_SENTENCE.NONE;
		sentence_start	= 0;						
		sentence_count	= 0;
		m_pGetCharInfo	= null;
		m_ValueID	= 0;
	}

	/// <summary>
	/// Copies val into the next free slot and returns false once all 32 slots are full, leaving the
	/// stack unchanged.
	/// </summary>
	public Boolean Push(VARIANT_DATA val)
	{
		if( stack_num >= CALC_STACK_SIZE ) return false;
		// Copy writes into the preallocated slot, so the caller's object is not stored and can be
		// reused.
		stack[stack_num].Copy(val);
		stack_num++;
		return true;
	}

	/// <summary>
	/// Returns a new VARIANT_DATA copied from the top slot and clears that slot; an empty stack
	/// yields an ERROR-typed value instead of throwing.
	/// </summary>
	public VARIANT_DATA Pop()
	{
		if( stack_num <= 0 ) return new VARIANT_DATA(0,VARIANT_DATA.TYPE.ERROR);
		stack_num--;
		VARIANT_DATA val=new VARIANT_DATA();
		val.Copy(stack[stack_num]);
		stack[stack_num].ZeroClear();
		return val;
	}

	/// <summary>
	/// Pops one or two operands, runs the operator and pushes tmp; returns false if an operand is
	/// missing or not a value, if the stack is full, or if tmp is an error.
	/// </summary>
	public Boolean CalcOperator(int op)
	{
		// Rejects 0 (the dummy entry) and anything above 14, the last index of the 15-entry
		// operator table.
		if( op < 1 || 14 < op ) return false;
		// The right operand is popped first because it was pushed last: for tokens 5, 3, SUB, val2
		// becomes 3, val1 becomes 5, and tmp becomes 2.
		val2	= Pop();
		if( !val2.isValue() ) return false;
		switch((AI_DATA_OPERATOR)op)
		{
		// NOT and PERCENT take one operand, so val1 is left as it was.
		case AI_DATA_OPERATOR.NOT:
		case AI_DATA_OPERATOR.PERCENT:
			break;
		default:
			val1	= Pop();
			if( !val1.isValue() ) return false;
			break;
		}

		CallCalcFunc(op);
		// The result is pushed before the error check, so an error result stays on the stack.
		if( !Push(tmp) ) return false;
		if( tmp.isError() ) return false;
		return true;
	}

	/// <summary>
	/// Chooses the character to read from and routes the ID to one of four getters: below 100
	/// general info, 100–199 status-bit constants, 200–399 character parameters and states, 400 and
	/// above action results.
	/// </summary>
	public VARIANT_DATA GetFunctionData(int token_id)
	{
		// Values come from the sentence's current character when one is set, otherwise from the
		// actor.
		if(pGetValChar) m_pGetCharInfo = pGetValChar.pCharInfo;
		else m_pGetCharInfo = pActChar.pCharInfo;
		if( token_id < 100 ) return GetValueInfo();
		if( token_id < 200 ) return GetValueInfoStateID();
		if( token_id < 400 ) return GetValueInfoParamater();
		return GetValueInfoActionResult();
	}

	/// <summary>
	/// Dispatches one token by type and returns false when it cannot be applied; m_ValueID is set
	/// first because the getters read it rather than their argument.
	/// </summary>
	public Boolean CalcToken(VARIANT_DATA token)
	{
		m_ValueID	= token.GetID();
		switch((AI_DATA_TYPE)token.GetType())
		{
		case AI_DATA_TYPE.INT:
		case AI_DATA_TYPE.FLOAT:
			// INT and FLOAT tokens are pushed as literals.
			return Push(token);
		case AI_DATA_TYPE.OPERATOR:
			return CalcOperator(token.GetID());
		case AI_DATA_TYPE.FUNCTION:
			VARIANT_DATA result=GetFunctionData(token.GetID());
			// A null from a getter (unknown ID, missing result or an unimplemented value) is
			// pushed as int 0 rather than failing.
			if((object)result==null) result=new VARIANT_DATA(0,VARIANT_DATA.TYPE.INT);
			// An ERROR value, which GetValueInfo returns when a character is missing, stops the
			// token without pushing anything.
			if( result.isError() ) return false;
			return Push(result);
		case AI_DATA_TYPE.SENTENCE:
			// A SENTENCE token's ID only matters when no sentence is active; when one is active
			// the token closes it.
			return SentenceCheck((AI_DATA_SENTENCE)token.GetID());
		default:
			return false;
		}
	}

	/// <summary>
	/// Implements a per-character loop: the first SENTENCE token opens it, and the next SENTENCE
	/// token closes one pass, popping a count threshold and a condition and then either ending the
	/// loop with a 1 or 0 or rewinding for the next character. Because the state is single,
	/// sentences cannot nest.
	/// </summary>
	public Boolean SentenceCheck(AI_DATA_SENTENCE NewSentenceID)
	{
		VARIANT_DATA num,rate;
			
		// A sentence is active, so this token ends one pass over the current character.
		if(sentence_mode>AI_DATA_SENTENCE.NONE)
		{
			int chrnum=0;
			switch(sentence_mode)
			{
			case AI_DATA_SENTENCE.PARTY:
				// Moves to the next living player after the current one; chrnum is the number of
				// living heroes, used for ratio thresholds.
				pGetValChar=dq_player_ai.SearchAlivePlayerCharacter(pGetValChar);
				// Passing null with CALC_STACK_SIZE asks only for the count, with the same flags
				// the living-player getter uses.
				chrnum=dq_battle.btlChrMan.ChooseGroup( GROUP_ID.HEROES
										,null
										,CALC_STACK_SIZE
										,true , false , false , -1, false);
				break;
			case AI_DATA_SENTENCE.ENEMY:
				pGetValChar=dq_player_ai.SearchEnemyCharacter(pGetValChar);
				chrnum=dq_battle.btlChrMan.ChooseSide( GROUP_ABSID.MONSTER
										,null
										,CALC_STACK_SIZE
										,true , false , false , -1 , false);
				break;
			case AI_DATA_SENTENCE.ACTOR:
			// ACTOR and TARGET sentences cover one character, so the closer only restores
			// pGetValChar and ends the sentence; nothing is popped, and whatever the body pushed
			// stays on the stack.
			case AI_DATA_SENTENCE.TARGET:
				pGetValChar=pTargetChar;
				sentence_mode=AI_DATA_SENTENCE.NONE;
				return true;
			}
			// The body must push the threshold first and then the condition, so the condition is
			// on top; both are pushed again on every pass because the body is re-run.
			rate	= Pop();
			num		= Pop();
			// A nonzero condition counts the character that was current during this pass.
			if(rate.GetFloat()!=0.0f) sentence_count++;
			// A non-negative threshold is an absolute count; a negative one is a fraction of
			// chrnum. With 50 PERCENT giving -0.5 and 4 living heroes, the second match gives 2/4
			// = 0.5 ≥ 0.5 and the sentence yields 1. If no match decides, the cursor goes back to
			// sentence_start.
			if((num>=0)&&(sentence_count>=num.GetInt()) || (num<0) && ((float)sentence_count/(float)chrnum)>=-num.GetFloat())
			{
				Push(new VARIANT_DATA(1));
				pGetValChar=pTargetChar;
				sentence_mode=AI_DATA_SENTENCE.NONE;
				return true;
			}
			else if(!pGetValChar)
			{
				// No characters are left and the threshold was never met, so the sentence yields 0
				// and ends.
				Push(new VARIANT_DATA(0));
				pGetValChar=pTargetChar;
				sentence_mode=AI_DATA_SENTENCE.NONE;
				return true;
			}

			//次のキャラクタ
			calcdata_read	= sentence_start;					
		}
		else
		{
			// Opening token: record the mode, zero the count and pick the first character.
			sentence_mode	= NewSentenceID;
			// The index of the opening token is stored, so after a rewind Calc's increment resumes
			// at the first token of the body.
			sentence_start	= calcdata_read;					
			sentence_count	= 0;
			switch(sentence_mode)
			{
			case AI_DATA_SENTENCE.PARTY:	
				// The first living player or enemy is searched from the action list; if none is
				// found, pGetValChar stays unset and values fall back to the actor.
				pGetValChar = dq_player_ai.SearchAlivePlayerCharacter(m_action_char_list);
				break;
			case AI_DATA_SENTENCE.ENEMY:
				pGetValChar = dq_player_ai.SearchEnemyCharacter(m_action_char_list);
				break;
			case AI_DATA_SENTENCE.ACTOR:
				pGetValChar=pActChar;
				break;
			case AI_DATA_SENTENCE.TARGET:
				pGetValChar=pTargetChar;
				break;
			}
		}
		return true;
	}

	/// <summary>
	/// Evaluates tokens until calcdata_size is reached and returns the bottom stack entry.
	/// CalcToken's failures are not checked, so a failed token is skipped and evaluation goes on.
	/// </summary>
	public VARIANT_DATA Calc(VARIANT_DATA[] _calcdata
						, int _calcdata_size
						, ACTION_CHAR_LIST _action_char_list
						, ACTION_CHAR_LIST _pActChar
						, ACTION_CHAR_LIST _pTargetChar
						, brsCAction _result)
	{
		// Init must run first, because every field below assumes a cleared stack and a cursor at
		// 0.
		Init();
		calcdata	= _calcdata;					
		calcdata_size	= _calcdata_size;			
		m_action_char_list	= _action_char_list;
		pActChar	= _pActChar;
		pTargetChar	= _pTargetChar;
		// Values are read from the target until a sentence moves pGetValChar.
		pGetValChar	= pTargetChar;
		result	= _result;
		// Without a result, all sub-result fields stay null and the result getters return null or
		// zero.
		if(result)
		{
			b_info	= result.GetBeforeInfo();
			a_info	= result.GetAfterInfo();	
			dmg_rslt	= result.GetDamageResult();
			heal_rslt	= result.GetHealResult();
			mpdmg_rslt	= result.GetMpDamageResult();
			mpheal_rslt	= result.GetMpHealResult();
			tame_rslt	= result.GetTameResult();
			stsonoff_rslt	= result.GetStatusOnOffResult();
			death_rslt	= result.GetDeathResult();
			rev_rslt	= result.GetRevivalResult();
			// If either snapshot is missing, result is dropped so the getters that use b_info or
			// a_info are not reached through GetValueInfoActionResult; the sub-result fields keep
			// their values.
			if(!b_info||!a_info) { Debug.Assert(false); result=null; }
		}

		// SentenceCheck may lower calcdata_read inside CalcToken, so this loop runs until the
		// sentences inside the program end.
		while( calcdata_read < calcdata_size ) { 	CalcToken( calcdata[calcdata_read] ); calcdata_read++;  }
		// A well-formed program leaves exactly one value, which sits in slot 0; an empty stack
		// returns the cleared slot.
		return stack[0];
	}

	/// <summary>
	/// Maps tokens 501–535 to the result table; anything outside that range or any call without a
	/// result gives null, which CalcToken pushes as 0.
	/// </summary>
	public VARIANT_DATA GetValueInfoActionResult()
	{
		if( !result ) return null;
		var id=m_ValueID-501;
		if(id<0 || AI_RESULT_VALUE_NUM<=id) return null;

		return CallResultFunc(id);
	}

	/// <summary>
	/// Splits the 200–399 range into three sub-ranges, all read from m_pGetCharInfo, and returns
	/// null when no character is resolved.
	/// </summary>
	public VARIANT_DATA GetValueInfoParamater()
	{
		var val_id	= m_ValueID;
		BTL_CHARA_INFO pInfo	= m_pGetCharInfo;
		if( pInfo==null ) return null;
		// Tokens 251–275 read a spell defence value, with 251 giving SPELL_DEFENCE index 0.
		if(251<=val_id && val_id<=275)
		{
			var data_id=(SPELL_DEFENCE)(val_id-251);
			return new VARIANT_DATA(pInfo.GetSpellDefence(data_id));
		}
		// Tokens below 250 are parameters: 201–215 map to indexes 0–14, and 200 or 216–249 fail
		// the range check and give null.
		if(val_id<250)
		{
			var id=m_ValueID-201;
			if(id<0 || AI_PARAM_VALUE_NUM<=id) return null;
			return CallParamFunc(id);
		}
		else
		{
			// This branch also receives 250 and 276–399; only 301–331 fall inside the state table,
			// so 250 and 276–300 give null.
			var id=m_ValueID-301;
			if(id<0 || AI_PARAM_STATE_NUM<=id) return null;
			return CallStateParamFunc(id);
		}
	}

	/// <summary>
	/// Returns a fixed status-bit constant as a float for each status ID, so scripts can compare it
	/// with status words read elsewhere; unknown IDs give null.
	/// </summary>
	public VARIANT_DATA GetValueInfoStateID()
	{
		// mask has every bit set, so each AND below leaves the constant unchanged.
		var id=m_ValueID; uint mask=unchecked((uint)-1);
		switch((DQ_PLAYERAI_VALUE)id)
		{
		case DQ_PLAYERAI_VALUE.STAT_DEATH:		 return new VARIANT_DATA((float)(2u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_ASTRON:		 return new VARIANT_DATA((float)(4u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_PARALYSIS:	 return new VARIANT_DATA((float)(8u & mask		));
		case DQ_PLAYERAI_VALUE.STAT_SLEEP:		 return new VARIANT_DATA((float)(16u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_SPIRITUALS:	 return new VARIANT_DATA((float)(32u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MANUSA:		 return new VARIANT_DATA((float)(64u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_CLOUD_DUST:	 return new VARIANT_DATA((float)(128u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_GLARE:		 return new VARIANT_DATA((float)(256u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_BIKILT:		 return new VARIANT_DATA((float)(512u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_FUBAHA:		 return new VARIANT_DATA((float)(1024u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MAHOKANTA:	 return new VARIANT_DATA((float)(2048u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_ACCUMULATE:	 return new VARIANT_DATA((float)(4096u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_GUARD:		 return new VARIANT_DATA((float)(8192u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_ODORIFUUJI:	 return new VARIANT_DATA((float)(16384u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MAHOTON:		 return new VARIANT_DATA((float)(32768u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_DRAGORAM:		 return new VARIANT_DATA((float)(65536u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MOSYASU:		 return new VARIANT_DATA((float)(131072u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_CONFUSE:		 return new VARIANT_DATA((float)(262144u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_SKIPTURN:		 return new VARIANT_DATA((float)(524288u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MAGICBARRIER:	 return new VARIANT_DATA((float)(1048576u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_POISON_HIGH:	 return new VARIANT_DATA((float)(2097152u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_POISON:		 return new VARIANT_DATA((float)(4194304u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_CHG_DEFENCE:	 return new VARIANT_DATA((float)(8388608u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_CHG_AGILITY:	 return new VARIANT_DATA((float)(16777216u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_CURSE:		 return new VARIANT_DATA((float)(33554432u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_FIRESHIELD:	 return new VARIANT_DATA((float)(67108864u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_ICESHIELD:	 return new VARIANT_DATA((float)(134217728u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_BUKIMI_HIKARI: return new VARIANT_DATA((float)(268435456u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_KOORITSUKI:	 return new VARIANT_DATA((float)(536870912u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_HANKILT:		 return new VARIANT_DATA((float)(1073741824u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MIGAWARI:		 return new VARIANT_DATA((float)(2147483648u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_TENCHI_KAMAE:	 return new VARIANT_DATA((float)(1u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_CHG_FOOL:		 return new VARIANT_DATA((float)(2u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_DODESUGATEN:	 return new VARIANT_DATA((float)(4u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_PESUKATORE:	 return new VARIANT_DATA((float)(8u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_DIVINE_SPELL:	 return new VARIANT_DATA((float)(16u & mask	));
		// Several IDs return the same value, such as 2 for STAT_DEATH, STAT_CHG_FOOL and all four
		// STAT_MASK_ entries.
		case DQ_PLAYERAI_VALUE.STAT_MASK_DONTACT:	 return new VARIANT_DATA((float)(2u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MASK_MANUSA:	 return new VARIANT_DATA((float)(2u & mask	));
		case DQ_PLAYERAI_VALUE.STAT_MASK_BAD:		 return new VARIANT_DATA((float)(2u & mask		));
		case DQ_PLAYERAI_VALUE.STAT_MASK_GOOD:	 return new VARIANT_DATA((float)(2u & mask	));
		default:									return null;
		}
	}

	// 状態値取得
	public VARIANT_DATA GetValueInfo()
	{
		// Unlike the other getters, a missing reading character or actor gives an ERROR value,
		// which makes CalcToken fail the token instead of pushing 0.
		BTL_CHARA_INFO pGetInfo	= m_pGetCharInfo;
		if( pGetInfo==null || pActChar.pCharInfo==null ) return new VARIANT_DATA(0,VARIANT_DATA.TYPE.ERROR);
		// Info tokens start at 11: token 11 gives index 0 and token 21 gives index 10; tokens 0–10
		// and 22–99 give null.
		var id=m_ValueID-AI_INFO_VALUE_NUM;
		if(id<0 || AI_INFO_VALUE_NUM<=id) return null;
		return CallInfoFunc(id);
	}

	/// <summary>
	/// Pushes both operands back and sets tmp to 0; CalcOperator then pushes tmp as well.
	/// </summary>
	public void CalcDummy()
	{ 
		Push(val1);
		Push(val2);
		tmp.as_int=0; 
	}
	public void CalcADD()
	{ 
		tmp=val1+val2;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} + ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcSUB()
	{ 
		tmp=val1-val2;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} - ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcMUL()
	{ 
		tmp=val1*val2;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} * ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcDIV()
	{ 
		tmp=val1/val2;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} / ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	/// <summary>
	/// Logical operators treat any nonzero operand as true and write 1 or 0 into tmp.as_int.
	/// </summary>
	public void CalcAND()
	{ 
		if( val1!=0 && val2!=0 ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} && ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcOR()
	{ 
		if( val1!=0 || val2!=0 ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} || ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	/// <summary>
	/// Gives 1 when exactly one operand is nonzero.
	/// </summary>
	public void CalcXOR()
	{ 
		if( ( val1!=0 && val2==0 ) || ( val1==0 && val2!=0 ) ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} XOR ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	/// <summary>
	/// Comparisons use VARIANT_DATA's relational operators and write 1 or 0.
	/// </summary>
	public void CalcLESSEQ()
	{ 
		if( val1<=val2 ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} <= ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcLESS()
	{ 
		if( val1<val2 ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} < ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcMOREEQ()
	{ 
		if( val1>=val2 ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} >= ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcMORE()
	{ 
		if( val1>val2 ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} > ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	public void CalcEQ()
	{ 
		if( val1==val2 ) tmp.as_int=1;
		else tmp.as_int=0;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} == ({4}){5}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val1.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val1.GetType()==VARIANT_DATA.TYPE.INT?(object)val1.as_int:val1.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	/// <summary>
	/// Unary: reads only val2, so val1 keeps the value from an earlier operator.
	/// </summary>
	public void CalcNOT()
	{ 
		if( val2!=0 ) tmp.as_int=0;
		else tmp.as_int=1;
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = !({2}){3}\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float));
	}
	/// <summary>
	/// Unary: divides by -100, so 50 becomes -0.5. That negative value is what SentenceCheck's
	/// ratio branch expects as a threshold.
	/// </summary>
	public void CalcPERCENT()
	{ 
		tmp=val2/-100.0F; 
		dq_player_ai.AI_PRINTF(string.Format("AI: CALC ({0}){1} = ({2}){3} / 100\n",tmp.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",tmp.GetType()==VARIANT_DATA.TYPE.INT?(object)tmp.as_int:tmp.as_float,val2.GetType()==VARIANT_DATA.TYPE.INT?"I":"F",val2.GetType()==VARIANT_DATA.TYPE.INT?(object)val2.as_int:val2.as_float)); 
	}

	//ダミー
	public VARIANT_DATA _PLAYERAI_VALUE_DUMMY()
	{
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_DUMMY {0}\n",m_ValueID));
		// null reaches CalcToken and is pushed as 0.
		return null;
	}

	//戦闘中の行動不能プレイヤー数
	public VARIANT_DATA _PLAYERAI_VALUE_PLAYER_NUM_DEAD()
	{ 
		// Counts heroes only (no output array) with the alive flag off and the second flag on, the
		// reverse of the living-hero count.
		var ret=dq_battle.btlChrMan.ChooseGroup( GROUP_ID.HEROES
										,null
										,CALC_STACK_SIZE
										,false , true , false , -1, false);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_PLAYER_NUM_DEAD {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//戦闘中の行動可能プレイヤー数
	public VARIANT_DATA _PLAYERAI_VALUE_PLAYER_NUM_ALIVE()
	{ 
		// Same call as the living-hero count in SentenceCheck's PARTY branch.
		var ret=dq_battle.btlChrMan.ChooseGroup( GROUP_ID.HEROES
										,null
										,CALC_STACK_SIZE
										,true , false , false , -1, false);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_PLAYER_NUM_ALIVE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//戦闘中の全プレイヤー数
	public VARIANT_DATA _PLAYERAI_VALUE_PLAYER_NUM()
	{ 
		// Both state flags are on, so heroes in either state are counted.
		var ret=dq_battle.btlChrMan.ChooseGroup( GROUP_ID.HEROES
										,null
										,CALC_STACK_SIZE
										,true , true , false , -1, false);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_PLAYER_NUM {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//戦闘中の行動可能モンスター数
	public VARIANT_DATA _PLAYERAI_VALUE_ENEMY_NUM_ALIVE()
	{
		// Counts living monsters with the same flags as SentenceCheck's ENEMY branch.
		var ret=dq_battle.btlChrMan.ChooseSide( GROUP_ABSID.MONSTER
										,null
										,CALC_STACK_SIZE
										,true , false , false , -1 , false);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ENEMY_NUM_ALIVE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//乱数
	public VARIANT_DATA _PLAYERAI_VALUE_RAND()
	{ 
		// The random source is shared with the rest of the AI, so each evaluation of this token
		// draws a new number.
		var ret=dq_player_ai.s_AIRnd.fGet();	//0~1.0
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RAND {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//乱数使用AI
	public VARIANT_DATA _PLAYERAI_VALUE_RAND_ACTION()
	{ 
		var ret=dq_player_ai.s_AIRnd.fGet();	//0~1.0
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RAND_ACTION {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//戦闘中のプレイヤーの最大攻撃力
	public VARIANT_DATA _PLAYERAI_VALUE_PLAYER_MAX_ATTACK()
	{ 
		// max starts at 0, so an empty or all-null group gives 0.
		var max= 0;
		var chr=new BTL_CHARA_INFO[CALC_STACK_SIZE];
		// Fills chr with up to CALC_STACK_SIZE living heroes and returns how many were written;
		// only those entries are scanned.
		var num=dq_battle.btlChrMan.ChooseGroup( GROUP_ID.HEROES
										,chr
										,CALC_STACK_SIZE
										,true , false , false , -1, false);
		for( int i=0 ; i < num ; i++ ) 
		{
			// Null entries are skipped rather than stopping the scan.
			if( !chr[i] ) continue;								
			var strength = dq_monster_ai._g_getCurrentPower(chr[i]);
			if( strength > max ) max = strength;
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_PLAYER_MAX_ATTACK {0} = {1}\n",m_ValueID,max));
		return (int)max; 
	}
	//戦闘中の選択したキャラの攻撃力
	public VARIANT_DATA _PLAYERAI_VALUE_ACTOR_ATTACK()
	{ 
		var chrInfo=pActChar.pCharInfo;
		// A missing actor info gives 0 instead of throwing.
		var max=(!chrInfo)?0:dq_monster_ai._g_getCurrentPower(chrInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ACTOR_ATTACK {0} = {1}\n",m_ValueID,max));
		return (int)max; 
	}
	//戦闘中のモンスターの最大攻撃力
	public VARIANT_DATA _PLAYERAI_VALUE_ENEMY_MAX_ATTACK()
	{ 
		// Same max scan as the player version, over living monsters.
		var max= 0;
		var chr=new BTL_CHARA_INFO[CALC_STACK_SIZE];
		var num=dq_battle.btlChrMan.ChooseSide( GROUP_ABSID.MONSTER
										,chr
										,CALC_STACK_SIZE
										,true , false , false , -1, false);
		for( int i=0 ; i < num ; i++ ) 
		{
			if( !chr[i] ) continue;								
			var strength = dq_monster_ai._g_getCurrentPower(chr[i]);
			if( strength > max ) max = strength;
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ENEMY_MAX_ATTACK {0} = {1}\n",m_ValueID,max));
		return (int)max; 
	}
	//戦闘中のモンスターの最大守備力
	public VARIANT_DATA _PLAYERAI_VALUE_ENEMY_MAX_DEFFENCE()
	{ 
		// Same scan, but over current defence.
		var max= 0;
		var chr=new BTL_CHARA_INFO[CALC_STACK_SIZE];
		var num=dq_battle.btlChrMan.ChooseSide( GROUP_ABSID.MONSTER
										,chr
										,CALC_STACK_SIZE
										,true , false , false , -1, false);
		for( int i=0 ; i < num ; i++ ) 
		{
			if( !chr[i] ) continue;
			var stamina = dq_monster_ai._g_getCurrentDefence(chr[i]);
			if( stamina > max ) max = stamina;
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ENEMY_MAX_DEFFENCE {0} = {1}\n",m_ValueID,max));
		return (int)max; 
	}

	//戦闘中のイベント状態
	public VARIANT_DATA _PLAYERAI_VALUE_EVENT()
	{ 
		// 1 while an event battle is running, otherwise 0.
		var ret=dq_ctrl_ext.IsRunEventBattle()?1:0; 
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_EVENT {0} = {1}\n",m_ValueID,ret));
		return ret;
	}

	//★　パラメータ関数　★
	//行動キャラHP
	public VARIANT_DATA _PLAYERAI_VALUE_HP()
	{ 
		// The parameter getters read m_pGetCharInfo without a null check; GetValueInfoParamater
		// returns before calling them when it is null.
		var ret=dq_monster_ai._g_getCurrentHP(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_HP {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラMAXHP
	public VARIANT_DATA _PLAYERAI_VALUE_MAXHP() 
	{ 
		var ret=dq_monster_ai._g_getMaxHP(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_MAXHP {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラMP
	public VARIANT_DATA _PLAYERAI_VALUE_MP() 
	{ 
		var ret=dq_monster_ai._g_getCurrentMP(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_MP {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラMAXMP
	public VARIANT_DATA _PLAYERAI_VALUE_MAXMP() 
	{ 
		var ret=dq_monster_ai._g_getMaxMP(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_MAXMP {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ攻撃力
	public VARIANT_DATA _PLAYERAI_VALUE_ATTACK() 
	{ 
		var ret=dq_monster_ai._g_getCurrentStrength(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ATTACK {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ素の攻撃力
	public VARIANT_DATA _PLAYERAI_VALUE_ATTACK_DEF() 
	{ 
		var ret=dq_monster_ai._g_getStrength(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ATTACK_DEF {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ守備力
	public VARIANT_DATA _PLAYERAI_VALUE_DEFFENCE()
	{ 
		var ret=dq_monster_ai._g_getCurrentStamina(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_DEFFENCE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ素の守備力
	public VARIANT_DATA _PLAYERAI_VALUE_DEFFENCE_DEF()
	{ 
		var ret=dq_monster_ai._g_getStamina(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_DEFFENCE_DEF {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ下位状態異常
	public VARIANT_DATA _PLAYERAI_VALUE_STATE_LOW() 
	{ 
		// The status word is cast to int, so only its low 32 bits are returned.
		var ret=(int)dq_monster_ai._g_getCurrentStatus(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_STATE_LOW {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ緊張度
	public VARIANT_DATA _PLAYERAI_VALUE_TAME() 
	{ 
		var ret=dq_monster_ai._g_getTameLevel(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_TAME {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ　ユニットID
	public VARIANT_DATA _PLAYERAI_VALUE_UNITID() 
	{ 
		var ret=m_pGetCharInfo.unit_id;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_UNITID {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動キャラ 攻撃力状態
	public VARIANT_DATA _PLAYERAI_VALUE_KYOUHU() 
	{ 
		// Logs 0 but returns null, which CalcToken then pushes as 0.
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_KYOUHU {0} = {1}\n",m_ValueID,0));
		return null;
	}
	//耐性緊張度げんしょうりつ
	public VARIANT_DATA _PLAYERAI_VALUE_STAT_REGIST_TENSYON_RATE()
	{ 
		// Rebuilds a target info from the character so the tame-defence value can feed the damage
		// multiplier together with the effective tame level.
		var tame_level=m_pGetCharInfo.GetEffectiveTameLevel();
		var info=new BTL_TARGET_INFO();
		info.SetCharaInfo(m_pGetCharInfo);
		var temp=btl_calc.baclMonsterTameMulDamage(tame_level,info.GetTameDefense());
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_STAT_REGIST_TENSYON_RATE {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//耐性緊張度効果値
	public VARIANT_DATA _PLAYERAI_VALUE_STAT_REGIST_TENSYON() 
	{ 
		var info=new BTL_TARGET_INFO();
		info.SetCharaInfo(m_pGetCharInfo);
		var ret=info.GetTameDefense();
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_STAT_REGIST_TENSYON {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//耐性行動停止確立
	public VARIANT_DATA _PLAYERAI_VALUE_STAT_REGIST_ACT()
	{ 
		// Returns null, so the token evaluates to 0.
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_STAT_REGIST_ACT {0} = {1}\n",m_ValueID,0));
		return null;
	}


	/////////////////// 状態参照 //////////////////////////////

	//猛毒状態
	public VARIANT_DATA _PLAYERAI_VALUE_MOUDOKU()
	{ 
		// Each state getter returns 1 when CheckState matches the given mask on the reading
		// character, otherwise 0.
		var ret=m_pGetCharInfo.CheckState(2097152L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_MOUDOKU {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//マヒ状態
	public VARIANT_DATA _PLAYERAI_VALUE_MAHI()
	{ 
		var ret=m_pGetCharInfo.CheckState(8L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_MAHI {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//眠り状態
	public VARIANT_DATA _PLAYERAI_VALUE_NEMURI()
	{ 
		var ret=m_pGetCharInfo.CheckState(16L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_NEMURI {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//混乱状態
	public VARIANT_DATA _PLAYERAI_VALUE_KONRAN()
	{ 
		var ret=m_pGetCharInfo.CheckState(262144L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_KONRAN {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//全防御
	public VARIANT_DATA _PLAYERAI_VALUE_FUBAHA()
	{ 
		// A mask with more than one bit; the result depends on how CheckState treats multiple
		// bits.
		var ret=m_pGetCharInfo.CheckState(201327616L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_FUBAHA {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//魔封じ状態
	public VARIANT_DATA _PLAYERAI_VALUE_MAHOTON()
	{ 
		var ret=m_pGetCharInfo.CheckState(32768L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_MAHOTON {0} = {1}\n",m_ValueID,ret));
		return ret;
	}

	//マヌーサ(全ブロック)
	public VARIANT_DATA _PLAYERAI_VALUE_MANUSA()
	{ 
		var ret=m_pGetCharInfo.CheckState(448L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_MANUSA {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//パーティ(パッパラー)
	public VARIANT_DATA _PLAYERAI_VALUE_PATH1()
	{ 
		var ret=m_pGetCharInfo.CheckState(524288L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_PATH1 {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//バイキルト
	public VARIANT_DATA _PLAYERAI_VALUE_BAIKIRUTO()
	{ 
		var ret=m_pGetCharInfo.CheckState(512L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_BAIKIRUTO {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//スカラ
	public VARIANT_DATA _PLAYERAI_VALUE_SUKARA()
	{ 
		// Compares current defence with base defence: 1 only when current is higher. RUKANI below
		// is the mirror test, so both are 0 at base.
		var ret=(dq_monster_ai._g_getCurrentStamina(m_pGetCharInfo)>dq_monster_ai._g_getStamina(m_pGetCharInfo))?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_SUKARA {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//ルカニ
	public VARIANT_DATA _PLAYERAI_VALUE_RUKANI()
	{ 
		var ret=(dq_monster_ai._g_getCurrentStamina(m_pGetCharInfo)<dq_monster_ai._g_getStamina(m_pGetCharInfo))?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RUKANI {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//ダンスを使うか
	public VARIANT_DATA _PLAYERAI_VALUE_USE_DANCE()
	{ 
		// Asks whether the character can use an action carrying the given flag; the last argument
		// differs between these getters (false here, true for the USEFIRE, USEMASIC and USEATTACK
		// checks).
		var ret=dq_player_ai.CanUseFlagAction(m_pGetCharInfo,4u,null,false)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USE_DANCE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//ダンスを使っていないか
	public VARIANT_DATA _PLAYERAI_VALUE_NOTDANCE()
	{ 
		var ret=m_pGetCharInfo.CheckState(34359754752L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_NOTDANCE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//炎攻撃を使うか
	public VARIANT_DATA _PLAYERAI_VALUE_USE_FIRE_S()
	{ 
		var ret=dq_player_ai.CanUseFlagAction(m_pGetCharInfo,2048u,null,false)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USE_FIRE_S {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//炎耐性あれへの攻撃
	public VARIANT_DATA _PLAYERAI_VALUE_STATE_FIRE_S()
	{ 
		var ret=m_pGetCharInfo.CheckState(67109888L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_STATE_FIRE_S {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//氷攻撃を使うか
	public VARIANT_DATA _PLAYERAI_VALUE_USE_ICE_S()
	{ 
		var ret=dq_player_ai.CanUseFlagAction(m_pGetCharInfo,32768u,null,false)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USE_ICE_S {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//氷耐性あれへの攻撃
	public VARIANT_DATA _PLAYERAI_VALUE_STATE_ICE_S()
	{ 
		var ret=m_pGetCharInfo.CheckState(134218752L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_STATE_ICE_S {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//未使用
	public VARIANT_DATA _PLAYERAI_VALUE_STATE_DUMMY()
	{
		// Returns null for both dummy table slots, so they evaluate to 0.
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_STATE_DUMMY {0} = {1}\n",m_ValueID,0));
		return null;
	}
	//実際にどのような行動をしようが動けない状態か
	public VARIANT_DATA _PLAYERAI_VALUE_NOT_MOVE()
	{ 
		// Inverted: 1 when CanAction reports the character cannot act.
		var ret=m_pGetCharInfo.CanAction(false ,true)?0:1;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_NOT_MOVE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//魔法を使えるかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_USEFIRE()
	{ 
		var ret=dq_player_ai.CanUseFlagAction(m_pGetCharInfo,8u,null,true)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USEFIRE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//特技を使えるかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_USEMASIC()
	{ 
		var ret=dq_player_ai.CanUseFlagAction(m_pGetCharInfo,2u,null,true)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USEMASIC {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//攻撃を使えるかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_USEATTACK()
	{ 
		var ret=dq_player_ai.CanUseFlagAction(m_pGetCharInfo,16u,null,true)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USEATTACK {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//回復を使えるかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_USEHEAL()
	{ 
		var ret=dq_player_ai.CanUseHeal(m_pGetCharInfo,null,false)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USEHEAL {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//死亡復活を使えるかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_USEREVIVE()
	{ 
		var ret=dq_player_ai.CanUseRevive(m_pGetCharInfo,null,false)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USEREVIVE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//緊張度の最大行動をしたかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_TENSION_MAX()
	{ 
		// Compares with the character's own tame limit, so reaching any limit counts as maximum.
		var ret=((m_pGetCharInfo.GetTameLevel()>=m_pGetCharInfo.GetTameLevelLimit())?1:0);	//キャラ毎のリミットを使用するように
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_TENSION_MAX {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//緊張度一歩行動上限判定
	public VARIANT_DATA _PLAYERAI_VALUE_TENSION_HIGH_IPPO()
	{ 
		// 1 only when the effective level is exactly 3 and the limit is exactly 4.
		var ret = ((m_pGetCharInfo.GetEffectiveTameLevel()==3)&&(m_pGetCharInfo.GetTameLevelLimit()==4))?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_TENSION_HIGH_IPPO {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//超緊張+行動中かいなか
	public VARIANT_DATA _PLAYERAI_VALUE_TENSION_SUPER()
	{ 
		// Uses the raw tame level, not the effective one, and accepts levels 4 or 6.
		var ret=((m_pGetCharInfo.GetTameLevel()==4)
				|| (m_pGetCharInfo.GetTameLevel()==6))?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_TENSION_SUPER {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//緊張度レベル
	public VARIANT_DATA _PLAYERAI_VALUE_TENSION_LEVEL()
	{ 
		var ret=dq_monster_ai._g_getTameLevel(m_pGetCharInfo);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_TENSION_LEVEL {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//毒状態かいなか
	public VARIANT_DATA _PLAYERAI_VALUE_POISON()
	{ 
		var ret=m_pGetCharInfo.CheckState(4194304L)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_POISON {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//凍てつく波動を使うか
	public VARIANT_DATA _PLAYERAI_VALUE_USE_ITETHUKUHADOU()
	{ 
		var ret=dq_player_ai.CanUseTypeAction(m_pGetCharInfo,ACTION_EFFECT_E.ITETSUKU_HADOU,null,false)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_USE_ITETHUKUHADOU {0} = {1}\n",m_ValueID,ret));
		return ret;
	}

	//////////////// RESULT //////////////////////////

	//命中率
	public VARIANT_DATA _PLAYERAI_VALUE_HITRATE()
	{ 
		// Damage, heal, MP and tame results always count as a sure hit (1.0); otherwise the
		// status, death, then revive result supplies the rate in that priority order, and 0 is
		// returned when none exists.
		float temp=0f;
		if(dmg_rslt||heal_rslt||mpheal_rslt||tame_rslt||mpdmg_rslt) temp=1.0f;
		else if(stsonoff_rslt) temp=stsonoff_rslt.GetProb();		
		else if(death_rslt) temp=death_rslt.GetProb();
		else if(rev_rslt) temp=rev_rslt.GetHealHpRate();

		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_HITRATE {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//生の与ダメ
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_DMG()
	{ 
		// Raw damage, with results of 1 or less adjusted so a minimum-damage hit is not scored as
		// nothing.
		int temp=0;
		if(dmg_rslt)
		{
			temp=dmg_rslt.GetResultValue();
			if(temp<=1) 
			{
				var id=result.GetActionID();
				// A normal attack dealing 0 or 1 is scored as 1.
				if( id == normal_action_id )
				{
					temp=1;
				}
				else if( id == ACTION_LIST_E.METAL_GIRI )
				{
					// For METAL_GIRI, the target's monster data decides: no data gives 0, series
					// bit 2 gives 2, and otherwise the raw value stays.
					var pTarget=dq_battle.btlChrMan.GetCharaInfoPtrScene(result.GetTargetInfoID());
					if( pTarget )
					{
						var target_unit_id=result.GetTargetUnitID();
						var pMonsterParam=btl_act.bactGetMonsterParam(target_unit_id);
						if( !pMonsterParam )
						{
							temp=0;
						}
						else if((pMonsterParam.series&2)!=0)
						{
							temp = 2;
						}
					}
				}
			} 
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_DMG {0} = {1}\n",m_ValueID,temp));

		return temp;
	}
	//与ダメのHP割合
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_RMG_RATE()
	{ 
		// Same damage adjustment as RESULT_DMG, then divided by the target's HP before the action.
		int temp=0;
		if(dmg_rslt)
		{
			temp=dmg_rslt.GetResultValue();
			var id=result.GetActionID();
			if(temp<=1) 
			{
				if( id == normal_action_id )
				{
					temp=1;
				}
				else if( id == ACTION_LIST_E.METAL_GIRI )
				{
					var pTarget=dq_battle.btlChrMan.GetCharaInfoPtrScene(result.GetTargetInfoID());
					if( pTarget )
					{
						var target_unit_id=result.GetTargetUnitID();
						var pMonsterParam=btl_act.bactGetMonsterParam(target_unit_id);
						if( !pMonsterParam )
						{
							temp=0;
						}
						else if((pMonsterParam.series&2)!=0)
						{
							temp = 2;
						}
					}
				}
			} 
		}
		// Example: 30 damage against 120 HP before the action gives 0.25; without a damage result
		// temp is 0, so the rate is 0.
		float rate = (float)temp/(float)b_info.GetHP();
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_RMG_RATE {0} = {1}\n",m_ValueID,rate));
		return rate;
	}
	//キルしたかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_KILL()
	{ 
		// Returns 1 when the action is judged to kill the target; only a damage result with a
		// found actor can give 1.
		var id=result.GetActionID();
		int temp=0;
		string addtxt=string.Empty;
		if(dmg_rslt)
		{
			var pActor=dq_battle.btlChrMan.GetCharaInfoPtrScene(result.GetActorInfoID());
			var damage=dmg_rslt.GetResultValue();
			if(pActor)
			{
				switch(id)
				{
				case ACTION_LIST_E.ISSEN_DUKI:
				case ACTION_LIST_E.MAJINGIRI:
					// For these two actions, damage is re-estimated from the larger of 1.2 times
					// the original value and the actor's current power.
					var weak=dmg_rslt.GetOrignValue()*1.2f;
					var strength=(float)dq_monster_ai._g_getCurrentPower(pActor);
					var maxpow=(weak>strength)?weak:strength;
					var d=(float)damage;
					// Example: damage 40, original 50 (×1.2 = 60), power 80: max is 80, so (40 +
					// 80) / 4 = 30, and the kill holds if HP before was 30 or less.
					damage=(int)((d+maxpow)/4);
					addtxt=string.Format("D {0} = {1} + {2} / 4",damage,d,maxpow);
					if(b_info.GetHP()<=damage) temp=1;
					break;
				case ACTION_LIST_E.RAIKOU_ISSEN_DUKI:
				case ACTION_LIST_E.DAI_MAJIN_GIRI:
					var weak2=dmg_rslt.GetOrignValue()*1.2f;
					var strength2=(float)dq_monster_ai._g_getCurrentPower(pActor);
					var maxpow2=(weak2>strength2)?weak2:strength2;
					var d2=(float)damage;
					// Same estimate divided by 2 instead of 4, so 40 and 80 give 60.
					damage=(int)((d2+maxpow2)/2);
					addtxt=string.Format("D {0} = {1} + {2} / 2",damage,d2,maxpow2);
					if(b_info.GetHP()<=damage) temp=1;
					break;
				default:
					// Other actions use the after-snapshot's death flag.
					if(a_info.IsDead())	temp=1;
					break;
				}
			}
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_KILL {0} = {1} {2}\n",m_ValueID,temp,addtxt));
		return temp;
	}
	//死亡かいなか
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_DEATH()
	{ 
		// 1 whenever a death result exists, whatever its probability.
		var temp=(death_rslt)?1:0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_DEATH {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//生の回復
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_HEAL()
	{ 
		var temp = (heal_rslt)?heal_rslt.GetResultValue():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_HEAL {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//回復率
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_HEAL_RATE()
	{ 
		// Heal as a fraction of max HP before the action: 50 healed with max HP 200 gives 0.25.
		var rate = (heal_rslt)?(float)heal_rslt.GetResultValue() / (float)b_info.GetMaxHP():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_HEAL_RATE {0} = {1}\n",m_ValueID,rate));
		return rate;
	}
	//生き返ったかいなか
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_REVIVE()
	{ 
		float temp=0f;
		// Only scores a revive of a target that is not alive yet.
		if( rev_rslt && (rev_rslt.TargetIsAlive()==false) )
		{
			var param=new user_param.DQ_AI_PARAM();
			// Loads the reading character's AI parameters so the CanUseAction checks below apply
			// them.
			user_param.GetPlayerAiActionParam(m_pGetCharInfo.scene_id,param,-1,true);
			// The first action in this list the character can use sets the score, from 3.3 down in
			// steps of 0.2 to 0.7, or 0.5 when none fits; the order of the checks is the ranking.
			if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.ZAORIKU,param,false) ) temp=3.3f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.FUKKATSU_STAFF,param,false) ) temp=3.1f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.ZAORAL,param,false) ) temp=2.9f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.MEGAZARU,param,false) ) temp=2.7f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.BEHOMAZUN,param,false) ) temp=2.5f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.KENJA_STONE,param,false) ) temp=2.3f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.BEHOMARA,param,false) ) temp=2.1f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.HASSLE_DANCE,param,false) ) temp=1.9f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.BEHOMA,param,false) ) temp=1.7f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.KEIRON_BOW,param,false) ) temp=1.5f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.SYUKUHUKU_TUE,param,false) ) temp=1.3f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.BEHOIMI,param,false) ) temp=1.1f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.CHIKARA_SHIELD,param,false) ) temp=0.9f;
			else if( dq_player_ai.CanUseAction(m_pGetCharInfo,ACTION_LIST_E.HOIMI,param,false) ) temp=0.7f;
			else temp=0.5f;
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_REVIVE {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//生き返った場合の割合
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_REVIVE_HP_RATE()
	{ 
		float temp=0f;
		// The HP rate is only given when the revive target is not alive; otherwise 0.
		if( rev_rslt && (rev_rslt.TargetIsAlive()==false) )
		{
			temp=rev_rslt.GetHealHpRate();
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_REVIVE_HP_RATE {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//状態異常付加に成功かいなか
	public VARIANT_DATA _PLAYERAI_VALUE_ADDSTATE()
	{ 
		// 1 when the action adds some status, but 0 if any of those status bits were already set
		// before the action.
		int temp=0;
		if( stsonoff_rslt && (stsonoff_rslt.GetStatusOnFlag()!=0) )
		{
			temp=1;
			// Example: an on-flag of 8 against a status before the action that already has bit 8
			// gives 0.
			if( (stsonoff_rslt.GetStatusOnFlag() & (long)b_info.GetStatus())!=0 ) temp = 0;	//付加しようとしたステータスに既になっていたら0を返す
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ADDSTATE {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//状態異常解除に成功かいなか
	public VARIANT_DATA _PLAYERAI_VALUE_SUBSTATE()
	{ 
		int temp=0;
		// 1 when the action removes at least one status the target had before the action.
		if( stsonoff_rslt && ((stsonoff_rslt.GetStatusOffFlag() & (long)b_info.GetStatus())!=0) ) temp=1;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_SUBSTATE {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//生のMP増減値
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_MP_DMG()
	{ 
		// Without the matching result, 0 is returned.
		var ret=(mpdmg_rslt)?mpdmg_rslt.GetResultValue():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_MP_DMG {0} = {1}\n",m_ValueID,ret));
		return ret;
	}	
	//生のMP増減値
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_MP_HEAL()
	{ 
		var ret=(mpheal_rslt)?mpheal_rslt.GetResultValue():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_MP_HEAL {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//使用MP
	public VARIANT_DATA _PLAYERAI_VALUE_ACTIONMP()
	{ 
		// Reads the static MP cost set outside this class.
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ACTIONMP {0} = {1}\n",m_ValueID,ai_used_mp));
		return ai_used_mp;
	}
	//使用MP
	public VARIANT_DATA _PLAYERAI_VALUE_ACTIONMP_S()
	{ 
		// Scales the MP cost down by 100: 12 MP gives 0.12.
		var temp=ai_used_mp/100.0f;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ACTIONMP_S {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//防御の効果値
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_DEF_HENKA()
	{ 
		// The stat-change getters read stsonoff_rslt and give 0 when it is absent.
		var ret=(stsonoff_rslt)?stsonoff_rslt.GetChgDef():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_DEF_HENKA {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//素早さの効果値
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_AGI_HENKA()
	{ 
		var ret=(stsonoff_rslt)?stsonoff_rslt.GetChgAgi():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_AGI_HENKA {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//防御の効果値割合
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_DEF_HENKA_RATE()
	{ 
		var ret=(stsonoff_rslt)?stsonoff_rslt.GetChgDefPer():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_DEF_HENKA_RATE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//素早さの効果値割合
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_AGI_HENKA_RATE()
	{ 
		var ret=(stsonoff_rslt)?stsonoff_rslt.GetChgAgiPer():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_AGI_HENKA_RATE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//緊張度の効果値
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_TAME_HENKA()
	{ 
		// Without a tame result, 0.
		var ret=(tame_rslt)?tame_rslt.GetEffectiveTame():0;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_TAME_HENKA {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//超緊張状態になっているか
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_SUPERHIGHTENSION()
	{ 
		var ret=0;
		// 1 only when the tame result reports super-high tension ON; the log line uses the
		// TAME_HENKA label.
		if(tame_rslt && tame_rslt.GetSHTensionStatus()==brsCTame.SUPER_HIGH_TENSION.ON) ret=1;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_TAME_HENKA {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果のHP
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_HP()
	{ 
		// The after-snapshot getters read a_info directly.
		var ret=a_info.GetHP();
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_HP {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果のHP割合
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_HP_RATE()
	{ 
		// HP after the action as a fraction of max HP: 30 of 120 gives 0.25.
		var ret=(float)a_info.GetHP()/(float)a_info.GetMaxHP();
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_HP_RATE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果のMP
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_MP()
	{ 
		var ret=a_info.GetMP();
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_MP {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果のMP割合
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_MP_RATE()
	{ 
		var ret=(float)a_info.GetMP()/(float)a_info.GetMaxMP();
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_MP_RATE {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果の低位下位状態異常状態
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_STATE_LOW()
	{ 
		// The int cast keeps the low 32 bits of the status word, while STATE_HIGH below shifts by
		// 32 to return the upper half.
		var ret=(int)a_info.GetStatus();
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_STATE_LOW {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果の上位下位状態異常状態
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_STATE_HIGH()
	{ 
		var ret=(int)(a_info.GetStatus()>>32);
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_STATE_HIGH {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果の緊張状態
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_TAME()
	{ 
		var ret=(int)(a_info.GetTame());
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_TAME {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果の守備力
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_DEF()
	{ 
		var ret=(int)(a_info.GetDefensePts());
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_DEF {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果の素早さ
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_AGI()
	{ 
		var ret=(int)(a_info.GetAgilityPts());
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_AGI {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果の自爆使用
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_JIBAKU()
	{ 
		var ret=0;
		// 1 only when there is a death result whose self-destruct flag is set.
		if(death_rslt && death_rslt.GetZibakuFlag()) ret=1;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_JIBAKU {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動結果の通常打撃か否か
	public VARIANT_DATA _PLAYERAI_VALUE_ACTION_NORMAL()
	{ 
		// 1 when the scored action is the configured normal attack.
		var ret=(normal_action_id==result.GetActionID()) ? 1 : 0 ;
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ACTION_NORMAL {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//アクションID
	public VARIANT_DATA _PLAYERAI_VALUE_ACTION_ID()
	{ 
		var ret=(int)(result.GetActionID() );
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ACTION_ID {0} = {1}\n",m_ValueID,ret));
		return ret;
	}
	//行動履歴により割合を変更する
	public VARIANT_DATA _PLAYERAI_VALUE_ACTION_HISTORY()
	{ 
		// The actor's unit ID minus 1000 selects the per-character counters and history below.
		var act_id=result.GetActorUnitID()-1000;
		var action=result.GetActionID();
		// Action data decides the buff category; a missing entry or the normal attack keeps the
		// multiplier at 1.0.
		ACTION_DATA action_data=dq_battle.monsterAI.getActionDataPtr(action);
		float temp=1.0f;
		// Repeated buffs are scaled by how often they are already in effect, with the count
		// clamped to the last table entry.
		if( (action!=normal_action_id) && (action_data!=null) )
		{
			switch(action_data.effectType)
			{
			case ACTION_EFFECT_E.DEFENCE_UP:
				// Example: a defence-up count of 1 gives 1.5, and any count of 4 or more gives
				// 0.1.
				var sukara_table=new float[]{1.2f,1.5f,0.5f,0.2f,0.1f};
				var sukara_count=dq_player_ai.PlayerAIParam.GetEffectiveSukaraCount(act_id);
				if(sukara_count>=sukara_table.Length) sukara_count=sukara_table.Length-1;
				temp=sukara_table[sukara_count];
				break;
			case ACTION_EFFECT_E.DEFENCE_DOWN:
				var rukani_table=new float[]{1.0f,0.8f,0.5f,0.2f,0.1f};
				var rukani_count=dq_player_ai.PlayerAIParam.GetEffectiveRukaniCount(act_id);
				if(rukani_count>=rukani_table.Length) rukani_count=rukani_table.Length-1;
				temp=rukani_table[rukani_count];
				break;
			case ACTION_EFFECT_E.BAIKIRUTO:
				// This table has four entries, so counts of 3 or more give 0.5.
				var bikiru_table=new float[]{1.0f,0.95f,0.8f,0.5f};
				var bikiru_count=dq_player_ai.PlayerAIParam.GetEffectiveBikiruCount(act_id);
				if(bikiru_count>=bikiru_table.Length) bikiru_count=bikiru_table.Length-1;
				temp=bikiru_table[bikiru_count];
				break;
			default:
				break;
			}
		}
		// If the action is found in the last three history slots, the slot's value replaces any
		// buff multiplier: slot 0 gives 0.8, slot 1 0.9, slot 2 0.95.
		var random_table=new float[]{0.8f,0.9f,0.95f};
		for(int i=0;i<random_table.Length;i++)
		{
			// Later slots overwrite earlier ones, so an action found in slots 0 and 2 ends at
			// 0.95.
			if( action==dq_player_ai.PlayerAIParam.GetAICommandHistory(act_id,i) )
			{
				temp=random_table[i];
			}
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_ACTION_HISTORY {0} = {1}\n",m_ValueID,temp));
		return temp;
	}
	//行動結果が敵全体をkillできる量か否か
	public VARIANT_DATA _PLAYERAI_VALUE_RESULT_MAX_KILL()
	{ 
		// 1 when the action kills its target and the damage is at least as large as the highest
		// current HP among living monsters.
		var temp=0;
		// The kill itself is taken from the after-snapshot; the check only runs with a damage
		// result.
		if(dmg_rslt && a_info.IsDead())
		{
			var chr=new BTL_CHARA_INFO[CALC_STACK_SIZE];
			// The final argument is true here, unlike the other monster queries in this class.
			var num=dq_battle.btlChrMan.ChooseSide( GROUP_ABSID.MONSTER
										,chr
										,CALC_STACK_SIZE
										,true , false , false , -1,true);
			var max = 0;
			for( int i=0 ; i < num ; i++ ) 
			{
				if( !chr[i] ) continue;								
				var strength = dq_monster_ai._g_getCurrentHP(chr[i]);
				if( strength > max ) max = strength;
			}

			// HP before the action serves as the damage dealt: if the target had 80 HP and the
			// strongest living monster has 70, the result is 1.
			if(b_info.GetHP()>=max)
			{
				temp=1;
			}
		}
		dq_player_ai.AI_PRINTF(string.Format("AI: _PLAYERAI_VALUE_RESULT_MAX_KILL {0} = {1}\n",m_ValueID,temp));
		return temp;
	}

	/// <summary>
	/// Signature of the operator routines, which communicate through val1, val2 and tmp rather than
	/// through arguments.
	/// </summary>
	public delegate void calcfunc();
	/// <summary>
	/// Signature of the value getters; a null return is pushed as int 0 by CalcToken.
	/// </summary>
	public delegate VARIANT_DATA getfunc();
}
