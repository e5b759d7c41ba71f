/// <summary>
/// Picks the action for a party member whose turn is driven by player-side AI tactics in battle.
/// SetArgs must run first: it stores the turn's action queue head and the loaded AI parameters,
/// reseeds the AI random source and wires the damage simulator. CalcBestAct2 then surveys the queue
/// in CalcSituationTurn and walks the tactic's flow graph in ActFlow, while CalcReserveAct is a
/// separate short path that may choose a guard for a badly hurt actor. Each flow step runs judge
/// and score scripts from playerai_data. It builds one candidate per eligible target, simulates
/// each through GetActionResult, scores every hit with CalcScoreInternal_TOUCH and keeps the winner
/// in best_act. Both public methods back up the actor's ai_params on entry and copy the backup back
/// on their normal path.
/// </summary>
public class CPlayerAI2 {
    // -------------------------------------------------------
    // AIで行動するキャラクター
    // -------------------------------------------------------
    public const int AI_CHARA_NUM = 32;
    // -------------------------------------------------------
    // 外からセットする
    // -------------------------------------------------------
    protected user_param.DQ_AI_PARAM p_ai_param;
    /// <summary>
    /// Head node of the turn's action queue, set by SetArgs. Every walk over the queue starts here
    /// and moves along nextQueue, and the survey and target loops step past this head before they
    /// read any character from it.
    /// </summary>
    protected ACTION_CHAR_LIST m_action_char_list;
    /// <summary>
    /// Queue node of the character now acting, found by CalcBestAct2 from the queue head. The judge
    /// and score scripts receive it as the actor, and CalcScoreInternal_TOUCH reads the actor's
    /// weapon and HP/MP through it.
    /// </summary>
    protected ACTION_CHAR_LIST m_act_char;
    /// <summary>
    /// Character being planned for in the current CalcBestAct2 call. Its scene_id tells "self"
    /// apart from other targets, and its ai_params are the block the simulation temporarily
    /// rewrites.
    /// </summary>
    protected BTL_CHARA_INFO pActCharInfo;

    // -------------------------------------------------------
    // 計算したデータを格納しておくワーク
    // -------------------------------------------------------
    protected int party_num;  // 味方の数
    protected int enemy_num;  // 敵の数
    /// <summary>
    /// Count of table rows filled in ai_char_info this turn, always party_num + enemy_num after
    /// CalcSituationTurn.
    /// </summary>
    protected int ai_char_num; // AIで動いているキャラ数
    /// <summary>
    /// Row index in ai_char_info where the acting character was stored. It is set only when the
    /// actor is met among the party entries.
    /// </summary>
    protected int actor_no;  // 今行動するキャラの場所
    /// <summary>
    /// Lowest positive current HP among party members this turn, starting from 65535. ActFlow marks
    /// a single-target heal as rescuing a dying ally when its target's HP equals this value, so
    /// ties at the minimum all qualify.
    /// </summary>
    protected int min_hp;
    /// <summary>
    /// True when every counted enemy has the metal series bit in its monster parameters; recomputed
    /// by CalcSituationTurn each turn.
    /// </summary>
    protected bool is_only_metal;

    // -------------------------------------------------------
    // 計算した結果、一番良い結果を格納しておくワーク
    // -------------------------------------------------------
    protected DQ_AI_THINK_PARAM best_act = new DQ_AI_THINK_PARAM();
    /// <summary>
    /// Initialised by SetArgs and again at each CalcBestAct2 call.
    /// </summary>
    protected DQ_AI_THINK_LIST think_list = new DQ_AI_THINK_LIST();
    // -------------------------------------------------------
    // 外で読み込んだプレイヤーのAIデータから生成したフローで直接使うリスト
    // -------------------------------------------------------
    protected user_param.DQ_AI_PARAM m_nowflow_action_list = new user_param.DQ_AI_PARAM();

    // -------------------------------------------------------
    // ダメージ計算用
    // -------------------------------------------------------
    protected CBtlActionAnalyze ActAna = new CBtlActionAnalyze();
    /// <summary>
    /// Receives the simulated outcome of one candidate from ActionAnalyze. ActFlow iterates its
    /// entries between GetStart and GetEnd and clears it through ActAna.ClearResult before the next
    /// candidate, so results never pile up across candidates.
    /// </summary>
    protected brsCActionResult ActRslt = new brsCActionResult();
    /// <summary>
    /// Extra outcome data that ActionAnalyze fills next to ActRslt; it is reused for every
    /// candidate.
    /// </summary>
    protected ActionEtcResult etc_rslt = new ActionEtcResult();
    /// <summary>
    /// Random source handed to ActAna in SetArgs for damage simulation.
    /// </summary>
    protected bcalcRandAvg rndavg = new bcalcRandAvg(0);
    /// <summary>
    /// Turn order data that GetOrderAI fills for the actor before each ActionAnalyze call.
    /// </summary>
    protected BTL_ORDER_INFO order_info = new BTL_ORDER_INFO();

    /// <summary>
    /// One row per surveyed character, sized by AI_CHARA_NUM. CalcSituationTurn fills rows
    /// 0..ai_char_num-1 in queue order, with party members and enemies mixed in the order they
    /// appear.
    /// </summary>
    protected AI_CHAR_INFO[] ai_char_info = mg_memory.NEW_TABLE<AI_CHAR_INFO>(null, AI_CHARA_NUM);

    /// <summary>
    /// Must be called before CalcBestAct2 or CalcReserveAct, because both read p_ai_param and the
    /// queue head stored here. It also reinitialises think_list, reseeds the shared AI random
    /// generator from Conversion.rand(), and points the damage analyser at the battle's random
    /// averager, character manager and monster AI action data.
    /// </summary>
    public void SetArgs(mgCStack stack, ACTION_CHAR_LIST action_char_list_head, user_param.DQ_AI_PARAM p_got_ai_param) {
        // -------------------------------------------------------
        // 引数の情報を入力
        // -------------------------------------------------------
        m_action_char_list = action_char_list_head;
        p_ai_param = p_got_ai_param;
        think_list.Init();

        // Reseeds the static generator whose fGet() drives the flow random checks and the guard
        // chance, so every call to SetArgs restarts that sequence.
        dq_player_ai.s_AIRnd.Init((uint)Conversion.rand());
        // -------------------------------------------------------
        // ダメージ計算用
        // -------------------------------------------------------
        ActAna.SetRand(rndavg);
        ActAna.SetBattleCharaMan(dq_battle.btlChrMan);
        ActAna.SetActionParamMan(dq_battle.monsterAI);
    }

    /// <summary>
    /// Decides whether one unit counts toward the forced action in the event battle. A unit that
    /// has no action chosen yet (id 0 or NONE) counts while its HP is above zero. A unit that
    /// already has an action counts only when that action is SINCHOU_TSUE. For example, a living
    /// unit with no choice passes, but a unit that chose an attack fails.
    /// </summary>
    private bool is_pray_godbird_sceptre(int unit_id) {
        BTL_CHARA_INFO p_char_info = dq_battle.btlChrMan.SearchFirstUnit(unit_id);
        ACTION_LIST_E action_id = p_char_info.ai_params.action_id;
        // Both 0 and NONE are treated as "nothing chosen", so either representation gives the
        // HP-based answer.
        if (action_id == 0 || action_id == ACTION_LIST_E.NONE) {
            return p_char_info.GetHp() > 0;
        } else {
            return action_id == ACTION_LIST_E.SINCHOU_TSUE;
        }
    }

    /// <summary>
    /// Returns the best action for pCharInfo this turn, or an initialised best_act when nothing
    /// qualifies. The order matters: survey the queue, fix the normal attack id from
    /// p_ai_param.action_id[0] into the static CCalcStack.normal_action_id that scoring and the
    /// second check compare against, locate the actor's queue node, then run the flow. In the
    /// special event battle the flow is replaced by a fixed answer or forced to the LIFE tactic.
    /// </summary>
    public DQ_AI_THINK_PARAM CalcBestAct2(BTL_CHARA_INFO pCharInfo) {
        // とりあえず、戦術をバックアップする
        BTL_AI_PARAM save_ai = new BTL_AI_PARAM();
        // Backup of the tactic parameters; the flow rewrites action, direction, range and target
        // in them while simulating, and this copy is written back before the normal return.
        save_ai.Copy(pCharInfo.ai_params);

        // Clears the previous call's result, so an early return below yields an empty action
        // rather than a stale one.
        best_act.Init();

        // Without loaded player AI data there are no flows or scripts to run, so the method stops
        // with the cleared result after the assert.
        if (playerai_data.PlayerAIFile.file == null) {
            Debug.AssertMsg(false, "AIのデータが正しく読み込まれていません！！！\n");
            return best_act;
        }

        // -------------------------------------------------------
        // 初期化処理。登録＜キャラクター＞分の情報を作成
        // -------------------------------------------------------
        // 現在の状況を調べる
        pActCharInfo = pCharInfo;
        // Must run before anything reads party_num, enemy_num, min_hp or ai_char_info, and after
        // pActCharInfo is set because it looks for the actor in the queue.
        CalcSituationTurn();

        // 通常攻撃IDをプレイヤーAIデータからひっぱる
        CCalcStack.normal_action_id = (ACTION_LIST_E)p_ai_param.action_id[0];
 

        // Finds the actor's node in the queue; judge and score scripts take it as their actor
        // argument.
        m_act_char = dq_player_ai.SearchActionCharList(m_action_char_list, pActCharInfo);

        think_list.Init();

        // In this one event battle, when all four listed units pass is_pray_godbird_sceptre, the
        // AI skips evaluation and returns the fixed action with item 373 and a score of 10000.
        // Otherwise it plans with the LIFE tactic whatever tactic the character has set.
        if (dq_ctrl_ext.GetEventBattleMonsterGroupID() == EV_BTL.EV_BTL_BOSS_RAPUSON_01) {
            if (is_pray_godbird_sceptre(1000) &&
                is_pray_godbird_sceptre(1001) &&
                is_pray_godbird_sceptre(1002) &&
                is_pray_godbird_sceptre(1003)) {
                best_act.action_id = ACTION_LIST_E.SINCHOU_TSUE;
                best_act.score = 10000.0f;
                best_act.use_have_item_id = 373;
                best_act.use_item_id = 373;
                return best_act;
            }
            // Uses the LIFE flow here instead of pCharInfo.ai_params.playerAIType.
            ActFlow(PLAYER_AI_TYPE.LIFE);
        } else {
            // フローに沿って行動を作成?
            ActFlow(pCharInfo.ai_params.playerAIType);
        }

        // Puts back the backup taken on entry, undoing the per-candidate values assigned during
        // ActFlow.
        pCharInfo.ai_params.Copy(save_ai);
        return best_act;
    }

    /// <summary>
    /// Short path that may choose a guard action without running any flow. It acts only under the
    /// LIFE tactic when the actor is below half HP, cannot heal, and either cannot revive or has no
    /// fallen ally. Even then, a roll of the AI generator decides it. When nothing is picked, the
    /// returned best_act stays as Init left it.
    /// </summary>
    public DQ_AI_THINK_PARAM CalcReserveAct(BTL_CHARA_INFO pCharInfo) {
        // とりあえず、戦術をバックアップする
        BTL_AI_PARAM save_ai = new BTL_AI_PARAM();
        save_ai.Copy(pCharInfo.ai_params);

        best_act.Init();

        PLAYER_AI_TYPE Tactics = pCharInfo.ai_params.playerAIType;

        if (Tactics == PLAYER_AI_TYPE.LIFE) {
            // Current HP as a fraction of max HP, for example 30 / 120 = 0.25.
            float hp_per = (float)dq_monster_ai._g_getCurrentHP(pCharInfo) / (float)dq_monster_ai._g_getMaxHP(pCharInfo);

            // The test is strict, so exactly half HP does not qualify.
            if (hp_per < 0.5f) {
                if (!dq_player_ai.CanUseHeal(pCharInfo, p_ai_param, true)) {
                    // A usable revive stops the guard only while some party member is down; with
                    // everyone alive the revive option is ignored.
                    if (!dq_player_ai.CanUseRevive(pCharInfo, p_ai_param, true) || dq_player_ai.GetAlivePartyCharaNum() >= dq_player_ai.GetPartyCharaNum()) {
                        // Guard chance is 0 unless HP is below 10%, where it becomes 0.1. For
                        // example, 8 / 100 HP gives 0.08, so per = 0.1 and the roll passes when
                        // fGet() is at most 0.1.
                        float per = 0;
                        if (hp_per < 0.1f) {
                            per = 0.1f;
                        }

                        // With per = 0, the guard is chosen only if the draw is exactly 0 or
                        // below.
                        if (dq_player_ai.s_AIRnd.fGet() <= per) {
                            // Prefers GUARD_3 when the actor may use it, falling back to plain
                            // GUARD.
                            if (dq_player_ai.CanUseAction(pCharInfo, ACTION_LIST_E.GUARD_3, p_ai_param, true)) {
                                best_act.action_id = ACTION_LIST_E.GUARD_3;
                            } else {
                                best_act.action_id = ACTION_LIST_E.GUARD;
                            }
                            // The guard targets the actor's own group and slot.
                            best_act.target_group_id = pCharInfo.group_id;
                            best_act.target_group_list_id = pCharInfo.group_list_id;
                        }
                    }
                }
            }
        }

        // Restores the backed-up tactic parameters on every path through this method.
        pCharInfo.ai_params.Copy(save_ai);

        return best_act;
    }

    /// <summary>
    /// Runs one damage simulation for action_chara and leaves its outcome in ActRslt. ActFlow calls
    /// it right after assigning the candidate's action and target into the AI parameters. The
    /// Start/End pairs are nested in this fixed order around GetOrderAI and ActionAnalyze, and the
    /// caller must clear ActRslt afterwards.
    /// </summary>
    protected void GetActionResult(BTL_CHARA_INFO action_chara) {
        // AI開始
        ActAna.StartAI();

        // 行動順開始
        ActAna.StartOrder(dq_battle.monsterAI);

        // 行動順を得る
            ActAna.GetOrderAI(order_info, action_chara);

        // Fills ActRslt with one entry per affected target or hit, together with etc_rslt, using
        // the order data built just above.
        ActAna.ActionAnalyze(ActRslt, order_info, etc_rslt);

        // 行動順終了
        ActAna.EndOrder();

        // AI終了
        ActAna.EndAI();

    }

    // -------------------------------------------------------
    // プレイヤーAIの状況解析
    // -------------------------------------------------------
    protected void CalcSituationTurn() {
        // 前のターンのデータを初期化
        dq_player_ai.PlayerAIParam.InitTurn(m_action_char_list);

        // AI対象のターンにあるキャラデータを初期化
        for (int i = 0; i < ai_char_info.Length; ++i) {
            // Clears every row, not just the rows used last turn, so stale character pointers
            // never survive into a shorter queue.
            ai_char_info[i].Init();
        }

        party_num = 0;
        enemy_num = 0;

        // The cursor starts at the head, but the loop advances before reading, so the head node
        // itself is never surveyed.
        ACTION_CHAR_LIST pChar = m_action_char_list;

        // Per-group population count indexed by group_id. It has six slots, so every group_id met
        // in the queue must cast to 0..5.
        int[] charagrouppnum = new int[6];
        for (int i = 0; i < charagrouppnum.Length; ++i) {
            charagrouppnum[i] = 0;
        }

        // Starting value above any real HP, so the first positive party HP replaces it. If no
        // party member has positive HP, it stays 65535.
        min_hp = 65535;
        // Stops at the end of the queue or at the first node without character data.
        while (pChar != null) {
            pChar = pChar.nextQueue;
            if (pChar == null) break;

            BTL_CHARA_INFO pCharInfo = pChar.pCharInfo;
            if (pCharInfo == null) break;

            // Dead or zero-HP monsters are left out of the table and all counts. NPC-group
            // characters are left out too, while other non-monster characters are counted as
            // party.
            if (pCharInfo.IsSide() == GROUP_ABSID.MONSTER) {
                if (!pCharInfo.IsAlive() || dq_monster_ai._g_getCurrentHP(pCharInfo) <= 0) {
                    continue;
                }
                is_only_metal = true;
            } else if (pCharInfo.group_id == GROUP_ID.NPC) {
                continue;
            }

            // Next free row, because the counters are bumped only after this. For example, two
            // allies followed by three monsters fill rows 0, 1, 2, 3, 4.
            int loc = party_num + enemy_num;
            if (pCharInfo.IsSide() == GROUP_ABSID.PARTY_CHARA) {
                int b_no = dq_monster_ai._g_getCurrentHP(pCharInfo);
                // Only positive HP can lower min_hp. Using <= means equal values keep the same
                // minimum.
                if (0 < b_no && b_no <= min_hp) {
                    min_hp = b_no;
                }
                // Records the actor's row by comparing character references.
                if (pCharInfo == pActCharInfo) {
                    actor_no = loc;
                }
                party_num++;
            } else {
                enemy_num++;
            }

            // Each row points back at the queue node and the character, so later steps can reach
            // either.
            AI_CHAR_INFO ai_info = GetAICharInfo(loc);
            ai_info.pCharList = pChar;
            ai_info.pCharInfo = pCharInfo;
            ai_info.scene_id = pCharInfo.scene_id;
            // Counted per group_id across allies and enemies alike; the second pass copies these
            // totals into each row.
            charagrouppnum[(int)pCharInfo.group_id]++;
        }
        // Total rows in use; both loops below and the comparisons later in the turn stop at this
        // count.
        ai_char_num = party_num + enemy_num;
        dq_player_ai.AI_PRINTF(string.Format("調査：味方の数{0}, 敵の数{1}\n", party_num, enemy_num));

        // 行動する順番を調査
        for (int i = 0; i < ai_char_num; ++i) {
            AI_CHAR_INFO ai_info = GetAICharInfo(i);
            BTL_CHARA_INFO pCharInfo = ai_info.pCharInfo;
            // Number of surveyed characters sharing this row's group. For example, three live
            // slimes in group 2 give 3 on each of their rows.
            ai_info.same_group_num = charagrouppnum[(int)pCharInfo.group_id];
            // Whether the character can act this turn, with the two fixed flag arguments.
            ai_info.can_action = pCharInfo.CanAction(false, true);
        }

        // This recomputes the flag over the enemy entries of the table. It stays true when no
        // entry is checked, for example when there are no enemies. A monster without a parameter
        // entry counts as not metal.
        is_only_metal = true;
        for (int i = 0; i < ai_char_num; ++i) {
            AI_CHAR_INFO ai_info = GetAICharInfo(i);
            BTL_CHARA_INFO pCharInfo = ai_info.pCharInfo;
            if (pCharInfo.IsSide() == GROUP_ABSID.PARTY_CHARA) {
                continue;
            }
            // Reads the monster's parameter entry by unit_id; bit 2 of its series marks the metal
            // kind.
            int id = pCharInfo.unit_id;
            BTL_MONSTER_PARAM monster_param = btl_act.bactGetMonsterParam(id);
            bool metal = false;
            if (monster_param != null) {
                if ((monster_param.series & 2) != 0) {  // メタルっぽさがある
                    metal = true;
                }
            }

            if (!metal) {
                is_only_metal = false;
                break;
            }
        }

    }

    /// <summary>
    /// Evaluates judge script CalcID and reports true when its result is nonzero. The script gets
    /// the whole queue and the actor's node as both actor and target, with no action result.
    /// Missing data asserts and returns false, so the flow follows the step's false branch.
    /// </summary>
    protected bool Judge(int CalcID) {
        CPlayerAICalcList PlayerAICalcList = playerai_data.PlayerAIFile.file.GetCalcListHead();
        if (PlayerAICalcList == null) {
            Debug.Assert(false);
            return false;
        }

        // Looks up the script by id in the file's calc list; an unknown id is the null case above.
        CPlayerAICalc PlayerAICalc = PlayerAICalcList.GetCalc(CalcID);
        if (PlayerAICalc == null) {
            Debug.Assert(false);
            return false;
        }

        CCalcStack stack = new CCalcStack();
        // A fresh stack per call, so no value carries over from one judge to the next. Any nonzero
        // float, including negatives, counts as true.
        bool bJudge = 0.0f != stack.Calc(PlayerAICalc.data, PlayerAICalc.length, m_action_char_list, m_act_char, m_act_char, null).GetFloat();

        return bJudge;
    }

    // -------------------------------------------------------
    // プレイヤーAIのフロー処理
    // -------------------------------------------------------
    protected void ActFlow(PLAYER_AI_TYPE Tactics) {
        // Interprets the tactic's flow graph and leaves the winning candidate in best_act. Each
        // step may be gated by a judge script and a random rate. Progress 1 and 2 steps score
        // actions, and progress 3 ends the flow once best_act beats the step's allow_score. The
        // loop stops when it reaches a step with progress 0 or below, or when a progress 1 step
        // has produced an action. Branches go to next_true or next_false, or to the next index
        // when that field is 0 or less.
        CPlayerAIFlow[] FlowTop = playerai_data.PlayerAIFile.file.GetFlowTop();
        if (FlowTop == null) {
            return;
        }

        // flow and numFlow must describe the same step: later steps are reached by indexing
        // FlowTop with numFlow, so this offset is the tactic's first step's position in that
        // array.
        CPlayerAIFlow flow = playerai_data.PlayerAIFile.file.GetFlow(Tactics);
        int numFlow = playerai_data.PlayerAIFile.file.GetFlowOffset(Tactics);

        // 現在の思考データを保存しておく
        BTL_AI_PARAM SavePlayerAIParam = pActCharInfo.ai_params;


        // 行動初期化
        best_act.Init();
        // One stack shared by every score evaluation in this call.
        CCalcStack stack = new CCalcStack();

        // Steps with progress 0 or below mark the end of the graph.
        while (flow.progress > 0) {
            // 計算
            bool bJudge = true;
            // A step with no judge id counts as passed.
            if (flow.calc_judge > 0) {
                bJudge = Judge(flow.calc_judge);
                if (bJudge) {
                    dq_player_ai.AI_PRINTF(string.Format("Flow:{0:D3} JudgeID:{1:D3} true\n", flow.ID, flow.calc_judge));
                } else {
                    dq_player_ai.AI_PRINTF(string.Format("Flow:{0:D3} JudgeID:{1:D3} false\n", flow.ID, flow.calc_judge));
                }
            } else {
                dq_player_ai.AI_PRINTF(string.Format("Flow ID:{0:D3}\n", flow.ID));
            }

            // RND判定
            float per = (float)flow.rnd_rate / 10000.0f;
            // rnd_rate is in hundredths of a percent: 2500 gives per = 0.25, and any draw above
            // 0.25 skips the step's work. A skipped step still branches by its judge result.
            float rnd = dq_player_ai.s_AIRnd.fGet();
            if (rnd > per) {
                dq_player_ai.AI_PRINTF(string.Format("Flow ID:{0:D3} Random Skipped\n", flow.ID));
                if (bJudge) {
                    // Branch target for a passed judge; 0 or a negative value means fall through
                    // to the next step index.
                    numFlow = flow.next_true > 0 ? flow.next_true : numFlow + 1;
                } else {
                    numFlow = flow.next_false > 0 ? flow.next_false : numFlow + 1;
                }

                // Follows the chosen branch without evaluating the step, so a skipped progress 3
                // step cannot end the flow.
                flow = FlowTop[numFlow];
                continue;
            }

            if (bJudge) {
                // Progress 1 and 2 steps evaluate actions; they differ only in the check after the
                // block, where progress 1 ends the flow once any action has been chosen.
                if (flow.progress == 1 || flow.progress == 2) {
                    // Looks up the player action set named by the step; if it is missing, the
                    // assert fires and the flow stops with whatever best_act holds.
                    CPlayerAIAction player_action = playerai_data.PlayerAIFile.file.GetPlayerAIAction(flow.action);
                    if (player_action == null) {
                        Debug.Assert(false);
                        break;
                    }

                    // 行動把握リスト作成
                    dq_player_ai.ListAction(pActCharInfo, m_nowflow_action_list, p_ai_param, player_action, Tactics);

                    // m_nowflow_action_list, filled by ListAction just above, holds parallel
                    // arrays of action ids and item slots; action_num of them are tried in order.
                    for (int num = 0; num < m_nowflow_action_list.action_num; ++num) {

                        ACTION_LIST_E actID = (ACTION_LIST_E)m_nowflow_action_list.action_id[num];
                        // An id with no action data is skipped after the assert, so the remaining
                        // actions are still tried.
                        ACTION_DATA action_data = dq_battle.monsterAI.getActionDataPtr(actID);
                        if (action_data == null) {
                            Debug.Assert(false);
                            continue;
                        }

                        // 倍率計算に使う、行動時に消費するMPを計测
                        int UseMp = pActCharInfo.GetUseMp(action_data.usedMP);
                        CCalcStack.ai_used_mp = UseMp;

                        // 行動手順を構成し、スコアを図る
                        DQ_AI_THINK_PARAM[] AI_LIST = mg_memory.NEW_TABLE<DQ_AI_THINK_PARAM>(null, AI_CHARA_NUM);
                        // Number of candidates built for this action, one per eligible target, or
                        // one in total for all-range and self actions.
                        int ai_num = 0;
                        ACTION_CHAR_LIST pActCharList = m_action_char_list;
                        bool dir_both = false;
                        bool dir_club = false;
                        bool dir_enemy = false;
                        bool dir_mine = false;
                        bool range_omit = false;
                        bool range_group = false;
                        bool range_all = false;
                        bool can_regi_enemy_record = false;
                        // The direction and range of the action data decide which queue entries
                        // become candidates. Single-target enemy actions with bit 14 of
                        // effect_flags also take the special target choice further down.
                        if (action_data.direction == TARGET_DIR.ENEMY) // 敵
                        {
                            dir_enemy = true;
                            if (action_data.range == TARGET_RANGE.ONE && (action_data.effect_flags & 1 << 14) != 0) {
                                can_regi_enemy_record = true;
                            }
                        } else if (action_data.direction == TARGET_DIR.SIDE) // 味方
                          {
                            dir_club = true;
                        } else if (action_data.direction == TARGET_DIR.ME) // 自分
                          {
                            dir_mine = true;
                        } else if (action_data.direction == TARGET_DIR.BOTH) // 双方
                          {
                            dir_both = true;
                        }

                        // A single target sets no range flag; group and all ranges, including
                        // their omit-self forms, set one each.
                        if (action_data.range == TARGET_RANGE.ONE) // 個人
                          {
                        } else if (action_data.range == TARGET_RANGE.GROUP || action_data.range == TARGET_RANGE.GROUP_OMIT_SELF) // グループ
                          {
                            range_group = true;
                        } else if (action_data.range == TARGET_RANGE.ALL || action_data.range == TARGET_RANGE.ALL_OMIT_SELF) // 全員
                          {
                            range_all = true;
                        }

                        // The omit-self ranges additionally exclude candidates in the actor's
                        // scene.
                        if (action_data.range == TARGET_RANGE.GROUP_OMIT_SELF || action_data.range == TARGET_RANGE.ALL_OMIT_SELF) // 省略
                          {
                            range_omit = true;
                        }

                        // 全員の対象リストを生成
                        while (pActCharList.nextQueue != null) {
                            // Group of the node before the cursor advances. With range_group, a
                            // node of the same group as the previous node is skipped, so only the
                            // first node of each run of same-group nodes becomes a candidate.
                            GROUP_ID NowGroup = GROUP_ID.NONE;
                            if (pActCharList.pCharInfo != null) {
                                NowGroup = pActCharList.pCharInfo.group_id;
                            }

                            // Like the survey, the head node is never a candidate because the
                            // cursor moves before any check.
                            pActCharList = pActCharList.nextQueue;
                            // 65535 in priorityQueue ends the candidate scan, as does a node
                            // without character data.
                            if (pActCharList.priorityQueue == 65535) {
                                break;
                            }

                            if (pActCharList.pCharInfo == null) {
                                break;
                            }

                            // グループ攻撃の場合同一グループは攻撃できない
                            if (range_group && pActCharList.pCharInfo.group_id == NowGroup) {
                                // Same-group follower in a group attack: the group is already
                                // represented by its first node.
                                continue;
                            }

                            // 自分自身に作用する場合のグループ攻撃では、自分と同じシーンにいるキャラクターを攻撃できない
                            if (range_omit
                                    && pActCharList.pCharInfo.scene_id == pActCharInfo.scene_id) {
                                // Omit-self ranges skip anything in the actor's scene.
                                continue;
                            }

                            // can is turned on independently by each direction rule. An enemy
                            // action needs a monster with HP above zero, a side action needs a
                            // party character, BOTH accepts anyone, and ME accepts only the
                            // actor's scene.
                            bool can = false;
                            if (dir_enemy
                                    && pActCharList.pCharInfo.IsSide() == GROUP_ABSID.MONSTER) // 敵
                              {
                                can = true;
                                if (dq_monster_ai._g_getCurrentHP(pActCharList.pCharInfo) <= 0) // ＨＰが効果対象がいなくなったら終了
                                  {
                                    can = false;
                                }
                            }

                            if (dir_club
                                    && pActCharList.pCharInfo.IsSide() == GROUP_ABSID.PARTY_CHARA) // 味方
                              {
                                can = true;
                            }

                            if (dir_both) {
                                can = true;
                            }

                            if (dir_mine
                                    && pActCharList.pCharInfo.scene_id == pActCharInfo.scene_id) // 自分
                              {
                                can = true;
                            }

                            // 判定に引っ掛かれば、対象に入れる
                            if (can) {
                                // Rows are reused from the freshly allocated table and reset with
                                // Init before the candidate's action, target and item slots are
                                // filled in.
                                DQ_AI_THINK_PARAM new_act = AI_LIST[ai_num];
                                new_act.Init();

                                // 初期設定
                                new_act.action_id = actID; // 行動ＩＤ
                                new_act.scene_id = pActCharList.pCharInfo.scene_id; // 攻撃位置
                                new_act.target_group_id = pActCharList.pCharInfo.group_id; // 攻撃目標のグループ
                                new_act.target_group_list_id = pActCharList.pCharInfo.group_list_id; // 攻撃目標グループ内位置
                                new_act.pTarCharInfo = pActCharList; // 攻撃目標データ
                                // Item slot numbers come from the same index of the action list,
                                // so item-based actions carry their item through to the result.
                                new_act.use_item_id = m_nowflow_action_list.use_item_no[num];
                                new_act.use_have_item_id = m_nowflow_action_list.use_have_item_no[num];
                                ai_num++;
                            }

                            // All-range and self actions need only one candidate, because the
                            // simulation covers every affected target anyway; the scan stops after
                            // the first.
                            if ((range_all || dir_mine) && ai_num > 0) {
                                break;
                            }
                        }

                        // No eligible target for this action, so it is skipped and the next listed
                        // action is tried.
                        if (ai_num <= 0) {
                            continue;
                        }

                        // Snapshot of the tactic parameters taken before any candidate rewrites
                        // them; each scored candidate is followed by copying it back.
                        BTL_AI_PARAM save_ai = new BTL_AI_PARAM();
                        save_ai.Copy(SavePlayerAIParam);

                        // 各敵にアクションをかける場合のシミュレーション
                        for (int n = 0; n < ai_num; ++n) {
                            // Each candidate is simulated and scored in turn, and its score field
                            // accumulates the per-hit scores.
                            DQ_AI_THINK_PARAM now_act = AI_LIST[n];

                            // パラメータテストのためバトルＡＩの情報を書き換える
                            SavePlayerAIParam.action_id = actID;  // 戦術に記述されている行動を登録
                            // Assigns the candidate's action, action data, direction, range and
                            // target into the parameter block taken from the actor at the start of
                            // this method, so the simulation below evaluates this candidate.
                            SavePlayerAIParam.p_action_data = action_data;
                            SavePlayerAIParam.direction = action_data.direction;
                            SavePlayerAIParam.range = action_data.range;
                            SavePlayerAIParam.target_group_id = now_act.target_group_id;
                            SavePlayerAIParam.target_group_list_id = now_act.target_group_list_id;

                            // HPピンチのチェック
                            if (action_data.effectType == ACTION_EFFECT_E.KAIFUKU || action_data.effectType == ACTION_EFFECT_E.ZENKAIFUKU) {
                                // A single-target heal counts as rescuing when its target's HP
                                // equals min_hp. For example, with allies at 40 and 90 HP, only
                                // healing the 40 HP ally sets it. Group and all-range heals set
                                // the flag always.
                                if (action_data.range == TARGET_RANGE.ONE) {
                                    if (dq_monster_ai._g_getCurrentHP(now_act.pTarCharInfo.pCharInfo) == min_hp) {
                                        now_act.heal_dying_chara = true;
                                    }
                                } else {
                                    now_act.heal_dying_chara = true;
                                }
                            }

                            // セカンドチェック
                            BTL_AI_PARAM player = pActCharInfo.ai_params;
                            // The same action fields are assigned through the actor's ai_params
                            // for the second check, with a copy taken right after and written back
                            // once the check returns.
                            player.action_id = actID;  // 戦術に記述されている行動を登録
                            player.p_action_data = action_data;
                            player.direction = action_data.direction;
                            player.range = action_data.range;

                            // スクリプトの中で「普通気分」なんかをチェックして条件分岐をするので、いじっておかなければならない
                            BTL_AI_PARAM save_player = new BTL_AI_PARAM();
                            save_player.Copy(player);

                            // Runs the monster AI's second check with the GOD intelligence level
                            // against the actor; a false result marks the candidate as failing.
                            bool second_check = dq_battle.monsterAI.SecondCheck(pActCharInfo, INTELLIGENCE.GOD);

                            // 元に戻す
                            player.Copy(save_player);

                            // A single-target candidate is a main target when its node carries
                            // mark. A group or all-range candidate is one when any marked node
                            // lies in the target group (for group range) and is not the actor (for
                            // omit ranges).
                            bool is_main_target = false;
                            // 単体行動の場合は全体を見て選択する
                            if (action_data.range == TARGET_RANGE.ONE) {
                                is_main_target |= now_act.pTarCharInfo.mark;
                            } else {
                                // This rescan also starts at the head and advances before reading,
                                // but tests the 65535 sentinel on the node it is leaving.
                                pActCharList = m_action_char_list;
                                while (pActCharList.nextQueue != null) {
                                    if (pActCharList.priorityQueue == 65535) {
                                        break;
                                    }

                                    pActCharList = pActCharList.nextQueue;
                                    if (pActCharList.pCharInfo == null) {
                                        break;
                                    }

                                    // Unmarked nodes never make the action count as aimed at a
                                    // main target.
                                    if (!pActCharList.mark) {
                                        continue;
                                    }

                                    // グループ攻撃の場合同一グループだと行動対象になっていない
                                    if (range_group && pActCharList.pCharInfo.group_id != now_act.target_group_id) {
                                        continue;
                                    }

                                    // 自分自身に作用する場合のグループ攻撃では、自分と同じシーンにいるキャラクターを攻撃できない
                                    if (range_omit
                                            && pActCharList.pCharInfo == pActCharInfo) {
                                        continue;
                                    }

                                    is_main_target = true;
                                    break;
                                }
                            }

                            // Failing either test flags the candidate. If the action set demands
                            // the second check and this is not the normal attack, the candidate is
                            // not simulated; it keeps the score Init gave it and stays in the list
                            // compared below.
                            if (!second_check || !is_main_target) {
                                if (DebugDefs.BATTLE_AI_LOG_OUT) {
                                    string ActName = btl_mess.GetActionName(now_act.action_id);
                                    if (ActName == null) {
                                        ActName = "undefined.";
                                    }
                                    dq_player_ai.AI_PRINTF(string.Format("act:{0}[{1}] target:{2}-{3} 全{4}対{5}セカンドチェック失敗\n",
                                        now_act.action_id, ActName, now_act.target_group_id,
                                        now_act.target_group_list_id,
                                        second_check, now_act.pTarCharInfo.mark
                                        ));
                                }
                                now_act.fail_second_check = true;
                                // The normal attack is exempt, so it can still be scored as a
                                // fallback when the second check rejects it.
                                if (player_action.second_check != 0 && actID != CCalcStack.normal_action_id) {
                                    dq_player_ai.AI_PRINTF("セカンドチェック失敗につき省略\n");
                                    continue;
                                }
                            }

                            // One flag per target offset, so a damage action that hits the same
                            // target several times scores that target only once.
                            bool[] dip_cnt = new bool[AI_CHARA_NUM];
                            for (int i = 0; i < dip_cnt.Length; ++i) {
                                dip_cnt[i] = false;
                            }

                            // 行動の結果を調べる
                            GetActionResult(pActCharInfo);

                            // スコアの識別
                            CPlayerAICalc score_calc = playerai_data.PlayerAIFile.file.GetCalc(flow.calc_score);
                            if (score_calc == null) {
                                Debug.Assert(false);
                                dq_player_ai.AI_PRINTF(string.Format("CPlayerAIFileHeader.GetCalc() Error!\n"));
                                break;
                            }

                            // ダメージ計算
                            ActRslt.GetStart();
                            // Walks every simulated entry. Each kept entry is scored with the
                            // step's score script plus the action-specific adjustment, and the
                            // results are summed into now_act.score.
                            brsCAction DmgRslt;
                            // Only the first entry supplies now_act.dmg, which the special target
                            // choice later compares with target HP.
                            bool get_damage = true;
                            while ((DmgRslt = ActRslt.Get()) != null)
                            {
                                // 重複チェック
                                int Offset = DmgRslt.GetTargetGroupOffset();
                                dq_player_ai.AI_PRINTF(string.Format("{0}   ", Offset));
                                // A repeated offset is skipped only for DAMAGE effects; other
                                // effect types score every entry.
                                if (action_data.effectType == ACTION_EFFECT_E.DAMAGE && dip_cnt[Offset]) {
                                    dq_player_ai.AI_PRINTF("重複");
                                    continue;
                                }
                                // Offsets index a table of AI_CHARA_NUM flags, so they must stay
                                // below 32.
                                dip_cnt[Offset] = true;

                                // Per-entry score from the score script, adjusted for the specific
                                // action or weapon.
                                float _score = CalcScoreInternal_TOUCH(stack, score_calc, now_act, DmgRslt);

                                // もしスコアが消えちゃっていたらそのまま足す
                                if (_score != 0.0f) {
                                    now_act.score += _score;
                                }

                                if (get_damage) {
                                    brsCDamage rslt_dmg = DmgRslt.GetDamageResult();
                                    if (rslt_dmg != null) {
                                        int dmg = rslt_dmg.GetResultValue();
                                        dq_player_ai.AI_PRINTF(string.Format("GET_DMG: {0:D3}\n", dmg));
                                        // Damage of 0 or 1 is adjusted. The normal attack is
                                        // raised or held at 1, and METAL_GIRI against a target
                                        // with the metal series bit becomes 2. For example,
                                        // METAL_GIRI simulated at 0 against a metal target records
                                        // 2.
                                        if (dmg <= 1) {
                                            // メタルか判定
                                            bool metal = false;
                                            BTL_CHARA_INFO targetInfo = dq_battle.btlChrMan.GetCharaInfoPtrScene(DmgRslt.GetTargetInfoID());
                                            if (targetInfo != null) {
                                                int id = DmgRslt.GetTargetUnitID();
                                                BTL_MONSTER_PARAM monster_param = btl_act.bactGetMonsterParam(id);
                                                if (monster_param != null) {
                                                    if ((monster_param.series & 2) != 0) {  // メタルっぽさがある
                                                        metal = true;
                                                    }
                                                }
                                            }

                                            // Checked before the metal case, so a normal attack
                                            // never gets the 2.
                                            if (actID == CCalcStack.normal_action_id) {
                                                dmg = 1;
                                            } else if (actID == ACTION_LIST_E.METAL_GIRI && metal) {
                                                dmg = 2;
                                            }
                                        }
                                        // Larger damage values are stored unchanged.
                                        now_act.dmg = dmg;
                                    }
                                    // Cleared after the first entry, even when it had no damage
                                    // result.
                                    get_damage = false;
                                }
                            }
                            // Closes the iteration opened by GetStart before the result is
                            // cleared.
                            ActRslt.GetEnd();

                            // 状態を戻す
                            SavePlayerAIParam.Copy(save_ai);

                            // ダメージ計算が終わったら結果をクリア
                            ActAna.ClearResult(ActRslt);

                            // Debug output only; it has no effect on the choice.
                            if (DebugDefs.BATTLE_AI_LOG_OUT) {
                                string ActName = btl_mess.GetActionName(now_act.action_id);
                                if (ActName == null) {
                                    ActName = "undefined.";
                                }
                                dq_player_ai.AI_PRINTF(string.Format("act:{0}[{1}] target:{2}-{3} score:{4:F2}\n",
                                    now_act.action_id, ActName, now_act.target_group_id,
                                    now_act.target_group_list_id,
                                    now_act.score
                                    ));
                            }
                        } // 依頼戦術する行動の数

                        // 特殊通知用の処理
                        if (can_regi_enemy_record) {
                            // Special target choice for single-target enemy actions with effect
                            // bit 14. Each candidate gets a select_priority built from weighted
                            // terms, and only the top candidate competes with best_act. Index 0 is
                            // the starting leader, and a later candidate replaces the leader only
                            // with strictly greater priority, so ties keep the earlier target.
                            int MobID = 0;
                            for (int n = 0; n < ai_num; ++n) {
                                DQ_AI_THINK_PARAM now_act = AI_LIST[n];
                                BTL_CHARA_INFO pTmpCharInfo = now_act.pTarCharInfo.pCharInfo;

                                // Passing the second check outweighs every other term: 1 << 20 is
                                // 1048576, more than the sum of all lower terms.
                                if (now_act.fail_second_check == false) {
                                    now_act.select_priority += 1 << 20;
                                }

                                // A target without state bit 3 adds 1 << 19 = 524288, and one
                                // without state bit 18 adds 1 << 18.
                                if (pTmpCharInfo.CheckState(1 << 3) == false) {
                                    now_act.select_priority += 1 << 19;
                                }

                                if (pTmpCharInfo.CheckState(1 << 18) == false) {
                                    now_act.select_priority += 1 << 18;
                                }

                                dq_player_ai.AI_PRINTF(string.Format("{0} HP:{1:D3} dmg:{2:D3}\n ", n, pTmpCharInfo.GetHp(), now_act.dmg));

                                bool one_kill_enemy = false;
                                // The expected damage reaching the target's HP adds 1 << 17 and
                                // switches the low term to favour higher damage.
                                if (pTmpCharInfo.GetHp() <= now_act.dmg) {
                                    now_act.select_priority += 1 << 17;
                                    one_kill_enemy = true;
                                }
                                dq_player_ai.AI_PRINTF(string.Format("no:{0}  priority:{1:X}\n", n, now_act.select_priority));

                                // The low term stays below 1 << 16 for ordinary values. A kill
                                // adds the damage, so 45 damage on a 40 HP target adds 45.
                                // Otherwise it adds 65535 minus the HP left, so 30 damage on 100
                                // HP adds 65535 - 70 = 65465, ranking targets left with less HP
                                // higher.
                                if (one_kill_enemy) {
                                    now_act.select_priority += now_act.dmg;
                                } else {
                                    now_act.select_priority += 0xffff - (pTmpCharInfo.GetHp() - now_act.dmg);
                                }

                                // Index 0 is only scored here; comparisons start from the second
                                // candidate.
                                if (n == 0) continue;

                                if (now_act.select_priority > AI_LIST[MobID].select_priority) {
                                    MobID = n;
                                    dq_player_ai.AI_PRINTF(string.Format("更新：target = {0}\n", MobID));
                                }
                            }
                            // The winner must beat best_act by the type's > operator and exceed
                            // the step's allow_score; the other candidates of this action are
                            // never compared with best_act.
                            if (AI_LIST[MobID] > best_act && AI_LIST[MobID].score > flow.allow_score) {
                                best_act = AI_LIST[MobID];
                                dq_player_ai.AI_PRINTF(string.Format("特殊対象：{0} score={1:F4} ", MobID, best_act.score));
                            }
                            dq_player_ai.AI_PRINTF("特殊対象終わり\n");
                        } else {
                            // 今回の計算結果を比較
                            for (int n = 0; n < ai_num; ++n) {
                                // Normal case: every candidate is compared in order, and each one
                                // that beats the current best_act and exceeds allow_score replaces
                                // it. Later equal candidates do not replace an earlier one unless
                                // the > operator says so.
                                DQ_AI_THINK_PARAM now_act = AI_LIST[n];
                                dq_player_ai.AI_PRINTF(string.Format("旧{0:F}, 新{1:F}   ", best_act.score, now_act.score));
                                if (now_act > best_act && now_act.score > flow.allow_score)    // 今回の値がいいとき
                                  {
                                    best_act = now_act;
                                    dq_player_ai.AI_PRINTF(string.Format("スコア更新：普通：score={0:F4} \n", best_act.score));
                                }
                                dq_player_ai.AI_PRINTF("普通終わり\n");
                            }

                        }
                    } // 使用重複数

                    // progress確認
                } else if (flow.progress == 3 && best_act.score > flow.allow_score) // 戦術終了
                  {
                    // A progress 3 step ends the flow only when best_act already scores above the
                    // step's allow_score; otherwise it falls through to the normal advance below.
                    break;
                }
            } else {
                // Failed judge: go to next_false, or the next step when that is 0 or below,
                // without evaluating anything.
                numFlow = flow.next_false > 0 ? flow.next_false : numFlow + 1;
                flow = FlowTop[numFlow];
                continue;
            }

            // A progress 1 step that yielded any action ends the flow at once. Progress 2 steps
            // keep going, so later steps can still raise best_act.
            if (flow.progress == 1 && best_act.action_id > 0) {
                break;
            }

            // Default advance after a handled step: next_true when positive, else the following
            // index.
            numFlow = flow.next_true > 0 ? flow.next_true : numFlow + 1;
            flow = FlowTop[numFlow];
        }
    }


    /// <summary>
    /// Returns the row object itself, so callers fill fields directly. id must be below
    /// AI_CHARA_NUM.
    /// </summary>
    protected AI_CHAR_INFO GetAICharInfo(int id) {
        return ai_char_info[id];
    }

    // -----------------------------------------------------------
    // アクション個別によるスコア調整処理内部
    // -----------------------------------------------------------
    private float CalcScoreInternal_TOUCH(CCalcStack cstk, CPlayerAICalc calc, DQ_AI_THINK_PARAM nowa, brsCAction rslt) {
        // Runs score script calc for one simulated entry, then applies an action- or
        // weapon-specific adjustment. A skill whose required weapon type the actor lacks scores -1
        // per entry. When a branch's required damage or character data is missing, the script
        // score is returned unchanged. The adjustments read the actor's HP/MP, the target's
        // defence counts and tension, and group-wide state counts.
        float scoreWork = (float)cstk.Calc(calc.data, calc.length, m_action_char_list, m_act_char, nowa.pTarCharInfo, rslt);
        // The entry's damage record; most branches adjust only when it exists.
        brsCDamage damage = rslt.GetDamageResult();
        // Actor and target characters; the target is null when the candidate has no target node.
        BTL_CHARA_INFO touchActChara = m_act_char.pCharInfo;
        BTL_CHARA_INFO touchTargChara = nowa.pTarCharInfo != null ? nowa.pTarCharInfo.pCharInfo : null;

        // Weapon type the actor has equipped, looked up by scene_id in the save data; the skill
        // branches compare it against their allowed types.
        EQUIPTYPE touchActChara_swrd = (EQUIPTYPE)dq_main.SaveData.UserData.CheckSwordType(touchActChara.scene_id);

        // Actions without a case, and normal attacks without a listed weapon, fall to the default
        // and return the script score.
        switch (nowa.action_id) {
            case ACTION_LIST_E.MIRACLE_SWORD:
                           {
                    // Sword or rapier is required, otherwise -1.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SWORD && touchActChara_swrd != EQUIPTYPE.WTYPE_RAYPIA) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ミラクルソード]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchActChara != null) {
                        int bHp = touchActChara.GetHp();  // 行動開始前のHP
                        int cHp = touchActChara.GetHpMax();  // 最大HP

                        // HP割合に応じて[0.8, 1.0, 1.2]倍
                        float hpRatio = (float)bHp / cHp;

                        // MP cost after the actor's modifiers, or 0 when the action data is
                        // missing.
                        ACTION_DATA useActData = dq_battle.monsterAI.getActionDataPtr(nowa.action_id);
                        float useMp = useActData != null ? touchActChara.GetUseMp(useActData.usedMP) : 0.0f;

                        // Lower HP gives a larger weight: ratio 0.8 or more gives 0.8, 0.6 up to
                        // 0.8 gives 1.0, and below 0.6 gives 1.2.
                        float hpMagnification = hpRatio >= 0.8f ? 0.8f : hpRatio >= 0.6f ? 1.0f : 1.2f;

                        float damageResult = scoreWork;

                        // Half of the script score stands for HP regained, capped at the actor's
                        // missing HP.
                        float aijou_calc = damageResult / 2;

                        float santai_aijou = aijou_calc >= (cHp - bHp)
                                ? (cHp - bHp) : aijou_calc;

                        // Example: script score 100 and HP 50/100, so the weight is 1.2 and the
                        // bonus min(50, 50) = 50. With MP cost 4 the result is 100 + 60 - 8 = 152.
                        // At full HP the cap is 0, leaving only the MP penalty.
                        float ret = scoreWork + (float)((santai_aijou * hpMagnification) - (useMp * 2));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ミラクルソード]: {0} = {1} + (({2} * {3}) - ({4} * 2))\n", ret, scoreWork, santai_aijou, hpMagnification,
                                useMp));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.KABUTOWARI:
                           {
                    // Requires the TOMAHOKE weapon type.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_TOMAHOKE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [かぶとわり]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float scoreWork2 = scoreWork;
                        // Weight from the target's RUKANI defence count: 0 gives 1.0, 1 gives
                        // 0.85, 2 gives 0.5, and 3 or more gives 0.
                        int rukanichiCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.RUKANI);
                        float rukanichiMag = rukanichiCnt <= 0 ? 1.00f : rukanichiCnt <= 1 ? 0.85f
                                : rukanichiCnt <= 2 ? 0.50f : 0.00f;
                        // Up to 25% bonus. For example, 80 with count 1 gives 80 × 1.2125 = 97.
                        float ret = (scoreWork2 * (1.0f + (0.25f * rukanichiMag)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [かぶとわり]: {0} = {1} * ( 1.0 + ( 0.25 * {2} ))\n",
                                ret, scoreWork2, rukanichiMag));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.SOUTENMAZAN:
                           {
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_TOMAHOKE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [蒼天魔斬]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        // The base here is the raw damage value, not the script score as in the
                        // other branches.
                        float score = damage.GetResultValue();
                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        // Counts monsters in the whole queue that are not in the 0xC001A state
                        // mask.
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.PARALYSIS);
                        // A PARALYSIS defence count of 2 or less gives 0.125, anything higher
                        // gives 0.
                        float massaraMag = massaraCnt <= 2 ? 0.125f : 0.0f;
                        // Example: damage 60, tension 2, three counted monsters: 60 × (1 + 0.0625
                        // × 2 × 3) = 82.5. Zero tension or zero counted monsters leaves the base
                        // unchanged.
                        float ret = score * (1.0f + (0.5f * massaraMag) * tensionCnt * hebBreakNum);

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [蒼天魔斬]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                                ret, score, massaraMag, tensionCnt, hebBreakNum));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.HEARTBREAK:
                           {
                    // Requires the KNOCK weapon type; the formula matches the tension pattern
                    // above with the SKIPTURN count and the script score as base.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_KNOCK) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ハートブレイク]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.SKIPTURN);
                        float massaraMag = massaraCnt <= 2 ? 0.125f : 0.0f;
                        // Example: 100 × (1 + 0.0625 × tension 1 × 4 monsters) = 125.
                        float ret = (score * (1.0f + (0.5f * massaraMag) * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ハートブレイク]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                                ret, score, massaraMag, tensionCnt, hebBreakNum));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.MIND_BREAK:
                           {
                    // Same shape as HEARTBREAK but with weight 0.25 instead of 0.125, so each
                    // tension level and monster counts twice as much.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_KNOCK) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [マインドブレイク]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.SKIPTURN);
                        float massaraMag = massaraCnt <= 2 ? 0.25f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * massaraMag) * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [マインドブレイク]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                                ret, score, massaraMag, tensionCnt, hebBreakNum));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.GOLD_HAMMER:
                           {
                    // Requires KNOCK; the bonus is a fixed 5%.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_KNOCK) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ゴールドハンマー]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null) {
                        float score = scoreWork;

                        // Example: 200 becomes 210.
                        float ret = (score * (1.0f + (0.1f * 0.5f)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ゴールドハンマー]: {0} = {1} * ( 1.0 + ( 0.1 * 0.5 ))\n",
                                ret, score));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.GOLD_RUSH:
                           {
                    // Requires KNOCK; the bonus is a fixed 10%.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_KNOCK) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ゴールドラッシュ]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null) {
                        float score = scoreWork;

                        float ret = (score * (1.0f + (0.2f * 0.5f)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ゴールドラッシュ]: {0} = {1} * ( 1.0 + ( 0.2 * 0.5 ))\n",
                                ret, score));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.NUSUTTO_GARI:
                           {
                    // Requires SICKLE; the bonus is a fixed 5% (0.2 / 4).
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SICKLE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ぬすっと刈り]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null) {
                        float score = scoreWork;

                        float ret = (score * (1.0f + (0.2f / 4)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ぬすっと刈り]: {0} = {1} * ( 1.0 + ( 0.2 / 4 ))\n",
                                ret, score));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.OO_DOROBOU_KAMA:
                           {
                    // Requires SICKLE; the bonus is a fixed 10% (0.2 / 2).
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SICKLE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [大どろぼうのかま]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null) {
                        float score = scoreWork;

                        float ret = (score * (1.0f + (0.2f / 2)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [大どろぼうのかま]: {0} = {1} * ( 1.0 + ( 0.2 / 2 ))\n",
                                ret, score));

                        return ret;

                    }
                    break;
                }
            // Two actions share this branch and its SICKLE requirement.
            case ACTION_LIST_E.SHINIGAMI_KAMA:
            case ACTION_LIST_E.JIGOKU_KAMA:
                                   {
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SICKLE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [死神のかま]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        // Uses the target's ZAKI defence count, and counts monsters lacking the
                        // 0x2 state rather than the wider mask used elsewhere.
                        int tensionCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.ZAKI);
                        int hebBreakNum = GetNotStatusNumInGroup(0x2);
                        // Count 0 gives 0.5, 1 gives 0.2, 2 gives 0.1, and 3 or more gives 0.
                        float tensionMag = tensionCnt <= 0 ? 0.5f : tensionCnt <= 1 ? 0.2f : tensionCnt <= 2 ? 0.1f : 0.0f;
                        // Example: 100 with count 0 and two counted monsters gives 100 × (1 + 0.3
                        // × 2) = 160.
                        float ret = (score * (1.0f + (0.6f * tensionMag) * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [死神のかま]: {0} = {1} * ( 1.0 + ( 0.6 * {2} * {3} ))\n",
                                ret, score, tensionMag, hebBreakNum));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.POISON_DAGGER:
                           {
                    // Accepts sword or SHOWTSW.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SWORD && touchActChara_swrd != EQUIPTYPE.WTYPE_SHOWTSW) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ポイズンダガー]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.POISON);
                        // The POISON defence weight steps 0.5, 0.2, 0.1, 0 for counts 0, 1, 2 and
                        // above.
                        float hebBreakMag = tensionCnt <= 0 ? 0.5f : tensionCnt <= 1 ? 0.2f : tensionCnt <= 2 ? 0.1f : 0.0f;
                        // Up to 15%. For example, 100 against count 0 gives 115.
                        float ret = (score * (1.0f + (0.3f * hebBreakMag)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ポイズンダガー]: {0} = {1} * ( 1.0 + ( 0.3 * {2} ))\n",
                                ret, score, hebBreakMag));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.POISON_SWORD:
                           {
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SWORD && touchActChara_swrd != EQUIPTYPE.WTYPE_SHOWTSW) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ポイズンソード]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.POISON);
                        // Same as the dagger but with the larger steps 1.0, 0.85, 0.5, 0, so up to
                        // 30%: 100 gives 130 at count 0.
                        float hebBreakMag = tensionCnt <= 0 ? 1.0f : tensionCnt <= 1 ? 0.85f : tensionCnt <= 2 ? 0.5f : 0.0f;
                        float ret = (score * (1.0f + (0.3f * hebBreakMag)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ポイズンソード]: {0} = {1} * ( 1.0 + ( 0.3 * {2} ))\n",
                                ret, score, hebBreakMag));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.ASASHIN_ATTACK:
                           {
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SWORD && touchActChara_swrd != EQUIPTYPE.WTYPE_SHOWTSW) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [アサシンアタック]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.ZAKI);
                        // A flat weight while the ZAKI count is 2 or less, so the result is
                        // ×1.0625 or unchanged.
                        float hebBreakMag = tensionCnt <= 2 ? 0.125f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * hebBreakMag)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [アサシンアタック]: {0} = {1} * ( 1.0 + ( 0.5 * {2} ))\n",
                                ret, score, hebBreakMag));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.LIHGTNING_DEATH:
                           {
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_SWORD && touchActChara_swrd != EQUIPTYPE.WTYPE_SHOWTSW) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ライトニングデス]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.ZAKI);
                        // Same as the branch above with weight 0.25, so ×1.125 or unchanged.
                        float hebBreakMag = tensionCnt <= 2 ? 0.25f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * hebBreakMag)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ライトニングデス]: {0} = {1} * ( 1.0 + ( 0.5 * {2} ))\n",
                                ret, score, hebBreakMag));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.SIBIRE_UCHI:
                           {
                    // Requires WHIPE; uses the paralysis-and-tension pattern with weight 0.125.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_WHIPE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [しびれ打ち]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.PARALYSIS);
                        float massaraMag = massaraCnt <= 2 ? 0.125f : 0.0f;
                        // Example: 100 × (1 + 0.0625 × tension 2 × 2 monsters) = 125.
                        float ret = (score * (1.0f + (0.5f * massaraMag) * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [しびれ打ち]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                                ret, score, massaraMag, tensionCnt, hebBreakNum));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.AI_MUCHI:
                           {
                    // Requires WHIPE; same formula as the branch above with weight 0.25.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_WHIPE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [愛のムチ]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.PARALYSIS);
                        float massaraMag = massaraCnt <= 2 ? 0.25f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * massaraMag) * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [愛のムチ]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                                ret, score, massaraMag, tensionCnt, hebBreakNum));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.LADY_WHIP:
                           {
                    // Requires WHIPE; uses the HP-regain pattern with an eighth of the script
                    // score.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_WHIPE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [レディウィップ]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchActChara != null) {
                        int bHp = touchActChara.GetHp();  // 行動開始前のHP
                        int cHp = touchActChara.GetHpMax();  // 最大HP

                        // HP割合に応じて[0.8, 1.0, 1.2]倍
                        float hpRatio = (float)bHp / cHp;

                        ACTION_DATA useActData = dq_battle.monsterAI.getActionDataPtr(nowa.action_id);
                        float useMp = useActData != null ? touchActChara.GetUseMp(useActData.usedMP) : 0.0f;

                        float hpMagnification = hpRatio >= 0.8f ? 0.8f : hpRatio >= 0.6f ? 1.0f : 1.2f;

                        float damageResult = scoreWork;

                        // Example: script score 80 gives 10, capped at missing HP. At HP 30/100
                        // the weight is 1.2, so with MP cost 3 the result is 80 + 12 - 6 = 86.
                        float aijou_calc = damageResult / 8;

                        float santai_aijou = aijou_calc >= (cHp - bHp)
                            ? (cHp - bHp) : aijou_calc;

                        float ret = scoreWork
                            + (float)((santai_aijou * hpMagnification) - (useMp * 2));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [レディウィップ]: {0} = {1} + (({2} * {3}) - ({4} * 2))\n", ret, scoreWork, santai_aijou, hpMagnification,
                                useMp));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.QUEEN_WHIP:
                           {
                    // Requires WHIPE; uses the HP-regain pattern with a quarter of the script
                    // score.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_WHIPE) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [クィーンウィップ]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchActChara != null) {
                        int bHp = touchActChara.GetHp();  // 行動開始前のHP
                        int cHp = touchActChara.GetHpMax();  // 最大HP

                        // HP割合に応じて[0.8, 1.0, 1.2]倍
                        float hpRatio = (float)bHp / cHp;

                        ACTION_DATA useActData = dq_battle.monsterAI.getActionDataPtr(nowa.action_id);
                        float useMp = useActData != null ? touchActChara.GetUseMp(useActData.usedMP) : 0.0f;

                        float hpMagnification = hpRatio >= 0.8f ? 0.8f : hpRatio >= 0.6f ? 1.0f : 1.2f;

                        float damageResult = scoreWork;

                        // Example: 120 gives 30. At HP 90/100 the cap is 10 and the weight 0.8, so
                        // with MP cost 5: 120 + 8 - 10 = 118.
                        float aijou_calc = damageResult / 4;

                        float santai_aijou = aijou_calc >= (cHp - bHp)
                            ? (cHp - bHp) : aijou_calc;

                        float ret = scoreWork
                            + (float)((santai_aijou * hpMagnification) - (useMp * 2));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [クィーンウィップ]: {0} = {1} + (({2} * {3}) - ({4} * 2))\n", ret, scoreWork, santai_aijou, hpMagnification,
                                useMp));

                        return ret;
                    }
                    break;
                }
            // No weapon requirement; uses the tension pattern with SKIPTURN and weight 0.125.
            case ACTION_LIST_E.NAGE_KISS:
                           {
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.SKIPTURN);
                        float massaraMag = massaraCnt <= 2 ? 0.125f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * massaraMag) * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [投げキッス]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                                ret, score, massaraMag, tensionCnt, hebBreakNum));

                        return ret;
                    }
                    break;
                }
            // No weapon requirement and no group count: the MEDAPANI weight times tension, at 40%.
            case ACTION_LIST_E.SEXY_BEAM:
                           {
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.MEDAPANI);
                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        // Count 0 gives 1.0, 1 gives 0.85, 2 gives 0.5, and 3 or more gives 0.
                        float mahojinkaiCnt = massaraCnt <= 0 ? 1.00f : massaraCnt <= 1 ? 0.85f
                            : massaraCnt <= 2 ? 0.50f : 0.00f;
                        // Example: 100 with count 1 and tension 2 gives 100 × (1 + 0.4 × 0.85 × 2)
                        // = 168.
                        float ret = (score * (1.0f + (0.4f * mahojinkaiCnt) * tensionCnt));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [セクシービーム]: {0} = {1} * ( 1.0 + ( 0.4 * {2} * {3} ))\n",
                            ret, score, mahojinkaiCnt, tensionCnt));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.RARIHO_ARROW:
                           {
                    // Accepts any of the three bow weapon types.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_BOWGAN && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_BIG && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_SMALL) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ラリホーアロー]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.RARIHO);
                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        float mahoArcheryMag = massaraCnt <= 0 ? 1.00f : massaraCnt <= 1 ? 0.85f
                            : massaraCnt <= 2 ? 0.50f : 0.00f;
                        // Example: 100 with RARIHO count 0, tension 1 and three counted monsters
                        // gives 100 × (1 + 1.5) = 250.
                        float ret = (score * (1.0f + 0.5f * mahoArcheryMag * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ラリホーアロー]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                            ret, score, mahoArcheryMag, tensionCnt, hebBreakNum));


                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.FAIRY_ARROW:
                           {
                    // Any bow; the bonus models MP regained, capped at the actor's missing MP.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_BOWGAN && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_BIG && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_SMALL) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [妖精の矢]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchActChara != null) {
                        float score = scoreWork;

                        int nowMp = touchActChara.GetMp();
                        int maxMp = touchActChara.GetMpMax();
                        // A sixteenth of the script score is the MP gain.
                        float tmpMp = (score / 16);
                        // Capped at maxMp - nowMp. For example, score 160 gives 10, but with MP
                        // 20/25 the gain is 5.
                        float hojo = ((maxMp - nowMp) < tmpMp) ? (maxMp - nowMp) : tmpMp;
                        // Twice the MP gain is added: 160 + 10 = 170 in that example.
                        float ret = (score + (float)((hojo * 2) - 0));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [妖精の矢]: {0} = {1} + ( {2} * 2 )\n",
                                ret, score, hojo));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.SERIREI_YA:
                           {
                    // Same as the branch above with an eighth of the script score.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_BOWGAN && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_BIG && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_SMALL) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [精霊の矢]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchActChara != null) {
                        float score = scoreWork;

                        int nowMp = touchActChara.GetMp();
                        int maxMp = touchActChara.GetMpMax();
                        // Example: 80 gives 10, so with 10 or more MP missing the result is 80 +
                        // 20 = 100.
                        float tmpMp = (score / 8);
                        float hojo = ((maxMp - nowMp) < tmpMp) ? (maxMp - nowMp) : tmpMp;
                        float ret = (score + (float)((hojo * 2) - 0));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [精霊の矢]: {0} = {1} + ( {2} * 2 )\n",
                                ret, score, hojo));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.NEEDLE_SHOT:
                           {
                    // Any bow; a small flat bonus while the ZAKI count is 2 or less.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_BOWGAN && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_BIG && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_SMALL) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ニードルショット]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int bashakuMinusTai = touchTargChara.GetSpellDefence(SPELL_DEFENCE.ZAKI);
                        float bashakuMag = bashakuMinusTai <= 2 ? 0.0625f : 0.0f;
                        // 1 + 0.5 × 0.0625 = 1.03125, so 100 becomes 103.125.
                        float ret = (score * (1.0f + (0.5f * bashakuMag)));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ニードルショット]: {0} = {1} * ( 1.0 + ( 0.5 * {2} ))\n",
                                ret, score, bashakuMag));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.NEEDLE_RUSH:
                           {
                    // The same bonus scaled by 3.5: 1 + 0.03125 × 3.5 = 1.109375.
                    if (touchActChara_swrd != EQUIPTYPE.WTYPE_BOWGAN && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_BIG && touchActChara_swrd != EQUIPTYPE.WTYPE_BOW_SMALL) {
                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ニードルラッシュ]: 武器違い {0} = {1}\n", touchActChara_swrd, -1.0f));
                        return -1.0f;
                    }
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int bashakuMinusTai = touchTargChara.GetSpellDefence(SPELL_DEFENCE.ZAKI);
                        float bashakuMag = bashakuMinusTai <= 2 ? 0.0625f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * bashakuMag) * 3.5f));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ニードルラッシュ]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * 3.5 ))\n",
                                ret, score, bashakuMag));

                        return ret;
                    }
                    break;
                }
            // Uses the HP-regain pattern with a quarter of the script score, with no weapon
            // requirement.
            case ACTION_LIST_E.MIRACLE_MOON:
                           {
                    if (damage != null && touchActChara != null) {
                        int bHp = touchActChara.GetHp();  // 行動開始前のHP
                        int cHp = touchActChara.GetHpMax();  // 最大HP

                        // HP割合に応じて[0.8, 1.0, 1.2]倍
                        float hpRatio = (float)bHp / cHp;

                        ACTION_DATA useActData = dq_battle.monsterAI.getActionDataPtr(nowa.action_id);
                        float useMp = useActData != null ? touchActChara.GetUseMp(useActData.usedMP) : 0.0f;

                        float hpMagnification = hpRatio >= 0.8f ? 0.8f : hpRatio >= 0.6f ? 1.0f : 1.2f;

                        float damageResult = scoreWork;

                        float aijou_calc = damageResult / 4;

                        float santai_aijou = aijou_calc >= (cHp - bHp)
                            ? (cHp - bHp) : aijou_calc;

                        float ret = scoreWork
                            + (float)((santai_aijou * hpMagnification) - (useMp * 2));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [ミラクルムーン]: {0} = {1} + (({2} * {3}) - ({4} * 2))\n", ret, scoreWork, santai_aijou, hpMagnification,
                                useMp));

                        return ret;
                    }
                    break;
                }
            case ACTION_LIST_E.ANGEL_EYE:
                           {
                    // No weapon requirement; the tension pattern with the PARALYSIS count and
                    // weight 0.125.
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.PARALYSIS);
                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        float mahoUruCnt = massaraCnt <= 2 ? 0.125f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * mahoUruCnt) * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [天使の眼差し]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                            ret, score, mahoUruCnt, tensionCnt, hebBreakNum));

                        return ret;

                    }
                    break;
                }
            case ACTION_LIST_E.MIWAKU_NO_MANAZASHI:
                           {
                    // Same as the branch above with weight 0.25.
                    if (damage != null && touchTargChara != null) {
                        float score = scoreWork;

                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.PARALYSIS);
                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                        float mahoUruCnt = massaraCnt <= 2 ? 0.25f : 0.0f;
                        float ret = (score * (1.0f + (0.5f * mahoUruCnt) * tensionCnt * hebBreakNum));

                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [天使の眼差し]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} * {4} ))\n",
                            ret, score, mahoUruCnt, tensionCnt, hebBreakNum));

                        return ret;

                    }
                    break;
                }
            // Only the normal attack is adjusted here, by the equipped weapon's item number; other
            // actions and unlisted weapons keep the script score.
            default:
                                                   {

                    // 通常攻撃ならチェック
                    if (CCalcStack.normal_action_id == nowa.action_id) {
                        // Item number of the actor's weapon slot. The cases below match fixed
                        // numbers, and their names appear only in the existing comment and the log
                        // text.
                        int touchActChara_bukiNo = m_act_char.pCharInfo.GetEquipItemNo(EQUIP_ITEM.EQUIP_ITEM_WEAPON);
                        switch (touchActChara_bukiNo) {
                            // Three item numbers share the HP-regain pattern with a quarter of the
                            // script score and no MP penalty.
                            case 14:
                            case 15:
                            case 47:
                                            {
                                    // きせきのつるぎ
                                    if (damage != null && touchActChara != null) {
                                        int bHp = touchActChara.GetHp();  // 行動開始前のHP
                                        int cHp = touchActChara.GetHpMax();  // 最大HP

                                        // HP割合に応じて[0.8, 1.0, 1.2]倍
                                        float hpRatio = (float)bHp / cHp;

                                        float hpMagnification = hpRatio >= 0.8f ? 0.8f : hpRatio >= 0.6f ? 1.0f : 1.2f;

                                        float damageResult = scoreWork;

                                        float aijou_calc = damageResult / 4;

                                        float santai_aijou = aijou_calc >= (cHp - bHp)
                                        ? (cHp - bHp) : aijou_calc;

                                        // Example: 100 at HP 40/100 gives 100 + 25 × 1.2 = 130.
                                        float ret = (float)(scoreWork
                                        + (santai_aijou * hpMagnification));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [きせきのつるぎ]: {0} = {1} + ( {2} * {3} )\n", ret, scoreWork, santai_aijou, hpMagnification));

                                        return ret;
                                    }
                                    break;

                                }
                            // A flat 25% bonus whenever a damage record exists.
                            case 19:
                                            {
                                    if (damage != null) {
                                        float score = scoreWork;

                                        float ret = (score * (1.0f + (0.25f)));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [もろはのつるぎ改]: {0} = {1} * 1.25\n",
                                                ret, score));

                                        return ret;
                                    }
                                    break;
                                }
                            // RARIHO weight times tension over 6, times counted monsters. For
                            // example, 120 × (1 + 0.5 × 1 × 3 / 6 × 2) = 180.
                            case 6:
                                            {
                                    if (damage != null && touchTargChara != null) {
                                        float score = scoreWork;

                                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.RARIHO);
                                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                                        float mahoSemariCnt = massaraCnt <= 0 ? 1.00f : massaraCnt <= 1 ? 0.85f
                                            : massaraCnt <= 2 ? 0.50f : 0.00f;

                                        float ret = (score * (1.0f + 0.50f * mahoSemariCnt * tensionCnt / 6.0f * hebBreakNum));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [まどろみの剣]: {0} = {1} * ( 1.0 + ( 0.5 * {2} * {3} / 6 * {4} ))\n",
                                            ret, score, mahoSemariCnt, tensionCnt, hebBreakNum));

                                        return ret;
                                    }
                                    break;
                                }
                            // MEDAPANI weight times tension over 4, times counted monsters, at
                            // 40%.
                            case 27:
                                            {
                                    if (damage != null && touchTargChara != null) {
                                        float score = scoreWork;

                                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.MEDAPANI);
                                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                                        float mahoujinkaiCnt = massaraCnt <= 0 ? 1.00f : massaraCnt <= 1 ? 0.85f
                                            : massaraCnt <= 2 ? 0.50f : 0.00f;

                                        // Example: 100 × (1 + 0.4 × 0.85 × 2 / 4 × 1) = 117.
                                        float ret = (score * (1.0f + 0.4f * mahoujinkaiCnt * tensionCnt / 4.0f * hebBreakNum));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [堕天使のレイピア]: {0} = {1} * ( 1.0 + ( 0.4 * {2} * {3} / 4 * {4} ))\n",
                                            ret, score, mahoujinkaiCnt, tensionCnt, hebBreakNum));

                                        return ret;
                                    }
                                    break;
                                }
                            // Same as the branch above but with tension over 8, so the bonus is
                            // half as large.
                            case 103:
                                            {
                                    if (damage != null && touchTargChara != null) {
                                        float score = scoreWork;

                                        int massaraCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.MEDAPANI);
                                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                                        float mahoujinkaiCnt = massaraCnt <= 0 ? 1.00f : massaraCnt <= 1 ? 0.85f
                                            : massaraCnt <= 2 ? 0.50f : 0.00f;

                                        float ret = (score * (1.0f + 0.4f * mahoujinkaiCnt * tensionCnt / 8.0f * hebBreakNum));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [エロスの弓]: {0} = {1} * ( 1.0 + ( 0.4 * {2} * {3} / 8 * {4} ))\n",
                                            ret, score, mahoujinkaiCnt, tensionCnt, hebBreakNum));

                                        return ret;
                                    }
                                    break;
                                }
                            // Tiny fixed bonus while the ZAKI count is 2 or less.
                            case 46:
                                            {
                                    if (damage != null && touchTargChara != null) {
                                        float score = scoreWork;

                                        int bashakuMinusTai = touchTargChara.GetSpellDefence(SPELL_DEFENCE.ZAKI);
                                        float bashakuMag = bashakuMinusTai <= 2 ? 0.125f : 0.0f;
                                        // 1 + 0.6 × 0.125 / 8 = 1.009375, so 100 becomes about
                                        // 100.94.
                                        float ret = (score * (1.0f + (0.6f * bashakuMag) / 8));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [デーモンスピア]: {0} = {1} * ( 1.0 + ( 0.6 * {2} / 8 ))\n",
                                            ret, score, bashakuMag));

                                        return ret;
                                    }
                                    break;
                                }
                            // POISON weight at 40%, times tension over 8, times counted monsters.
                            case 32:
                                            {
                                    if (damage != null && touchTargChara != null) {
                                        float score = scoreWork;

                                        int tensionCnt = (int)touchTargChara.GetTensionLevel();
                                        int hebBreakNum = GetNotStatusNumInGroup(0xC001A);
                                        int dokuCnt = touchTargChara.GetSpellDefence(SPELL_DEFENCE.POISON);
                                        float dokuMag = dokuCnt <= 2 ? 0.125f : 0.0f;
                                        // Example: 100 × (1 + 0.05 × 4 / 8 × 3) = 107.5.
                                        float ret = (score * (1.0f + (0.4f * dokuMag) * tensionCnt / 8.0f * hebBreakNum));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [どくがのナイフ]: {0} = {1} * ( 1.0 + ( 0.4 * {2} * {3} / 8 * {4} ))\n",
                                            ret, score, dokuMag, tensionCnt, hebBreakNum));

                                        return ret;
                                    }
                                    break;
                                }
                            // Two item numbers share this MP-drain bonus, which needs the damage
                            // record, the target and the actor.
                            case 37:
                            case 96:
                                                   {
                                    if (damage != null && touchTargChara != null && touchActChara != null) {
                                        float score = scoreWork;

                                        int Massara = touchTargChara.GetSpellDefence(SPELL_DEFENCE.MAHOTORA);
                                        int nowMp = touchActChara.GetMp();
                                        int maxMp = touchActChara.GetMpMax();
                                        // The MP gain is a fixed 8, capped at the actor's missing
                                        // MP.
                                        float tmpMp = 8;
                                        // Example: MP 27/30 gives 3; with 8 or more missing it
                                        // stays 8.
                                        float Hojo = ((maxMp - nowMp) < tmpMp) ? (maxMp - nowMp) : tmpMp;
                                        float Mag = Massara <= 0 ? 1.00f : Massara <= 1 ? 0.85f
                                            : Massara <= 2 ? 0.50f : 0.00f;

                                        // Adds twice the gain, scaled by the MAHOTORA weight and
                                        // divided by 4. For example, 100 with gain 3 and weight
                                        // 1.0 gives 101.5.
                                        float ret = (score + (Hojo * 2) * Mag / 4);

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [こあくまのナイフ]: {0} = {1} + ( {2} * 2 * {3} / 4 )\n", ret, score, Hojo, Mag));

                                        return ret;
                                    }

                                    break;
                                }
                            // Counts monsters lacking the 1 << 15 state and uses the MAHOTON
                            // defence count.
                            case 85:
                                            {
                                    if (damage != null && touchTargChara != null) {
                                        float score = scoreWork;

                                        int hebBreakNum = GetNotStatusNumInGroup(0x1 << 15);
                                        int hebBreakCSBK = touchTargChara.GetSpellDefence(SPELL_DEFENCE.MAHOTON);
                                        float hebBreakMag = hebBreakCSBK <= 2 ? 0.125f : 0.0f;
                                        // Example: 100 with the 0.125 weight and four counted
                                        // monsters gives 100 × (1 + 0.025 / 8 × 4) = 101.25.
                                        float ret = (score * (1.0f + (0.2f * hebBreakMag) / 8 * hebBreakNum));

                                        dq_player_ai.AI_PRINTF(string.Format("TOUCH スコア計算 [斬魔刀]: {0} = {1} * ( 1.0 + ( 0.2 * {2} / 8 * {3} ))\n",
                                            ret, score, hebBreakMag, hebBreakNum));

                                        return ret;
                                    }
                                    break;
                                }
                        }
                    }
                    // Reached for normal attacks with unlisted weapons and for every other action
                    // without a case.
                    break;
                }
        }

        // Also returned by any branch whose required damage or character data was missing.
        return scoreWork;
    }

    // -----------------------------------------------------------
    // 指定の状態になっていない敵の数を取得
    // -----------------------------------------------------------
    private int GetNotStatusNumInGroup(long nst) {
        // Counts monsters anywhere in the queue, the head node included, for which CheckState(nst)
        // is false. Being alive is not checked, so fallen monsters lacking the state are counted
        // too. An empty queue gives 0, which removes the group term from the formulas above.
        ACTION_CHAR_LIST pActCharList = m_action_char_list;
        int count = 0;
        // Unlike the survey and target scans, this walk reads the head before advancing and runs
        // to the end of the queue without stopping at the 65535 sentinel.
        while (pActCharList != null) {
            BTL_CHARA_INFO pCharInfo = pActCharList.pCharInfo;
            if (pCharInfo != null) {
                // Party characters never count, whatever their state.
                if (pCharInfo.IsSide() == GROUP_ABSID.MONSTER && (!pCharInfo.CheckState(nst))) {
                    count++;
                }
            }
            pActCharList = pActCharList.nextQueue;
        }
        return count;
    }
}
