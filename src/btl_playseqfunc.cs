/*
 * Shared constants and static state for battle play sequences: return codes, impact flags, effect
 * position and rotation modes, handler tables for the preload, postload, start and run stages, and
 * lookup data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FF9;
using Object = UnityEngine.Object;
using Assets.Scripts.Common;

public static partial class btl_playseqfunc
{
    /// <summary>
    /// Return codes for sequence handlers; BPS_RET_true is 0 and BPS_RET_false is 1, so they cannot
    /// be read as booleans.
    /// </summary>
    public const Int32 BPS_RET_true = 0;
    public const Int32 BPS_RET_false = 1;
    public const Int32 BPS_RET_WAIT = 2;
    public const Int32 BPS_RET_EXIT = 3;

    public const Int32 IMPACT_false = 0;
    public const Int32 IMPACT_true = 1;
    public const Int32 IMPACT_SUICIDE = 2;

    public const Int32 EFF_POS_TGT = 0;
    public const Int32 EFF_POS_TGT_F = 1;
    public const Int32 EFF_POS_TGT_CTR = 2;
    public const Int32 EFF_POS_TGT_CTR_F = 3;
    /// <summary>
    /// Rotation modes start again at 0, overlapping the position mode values, so the two sets must
    /// not be mixed.
    /// </summary>
    public const Int32 EFF_ROT_TGT = 0;
    public const Int32 EFF_ROT_TGT_R = 1;

    private static Boolean bUsePreload;
    private static Boolean bPreload;
    private static BIC_COMMAND play_bic_com;

    /// <summary>
    /// Nine entries; the last is the literal string "None".
    /// </summary>
    private static readonly String[] def_name = new String[] {
        "Qdefend",
        "Qcross_A",
        "Qdefend",
        "Qbehind",
        "Qinherit_R",
        "Qdefend",
        "Qdefend",
        "Qdefend",
        "None"
    };
    private static ACTION_LIST_E[] usePreloadActions;

    public static btl_playseqfunc.BTL_PLAY_SEQ_FUNC[] btl_preload_seq_start;

    public static btl_playseqfunc.BTL_PLAY_SEQ_FUNC[] btl_postload_seq_start;

    public static btl_playseqfunc.BTL_PLAY_SEQ_FUNC[] btl_play_seq_start;

    public static btl_playseqfunc.BTL_PLAY_SEQ_RUN[] btl_play_seq_run;

    public static sbyte gImpactCounter;

    /// <summary>
    /// Fixed at 256 slots, so indexes must stay within 0 to 255.
    /// </summary>
    public static String[] g_chr_mot = new String[256];

    /// <summary>
    /// Each index here is 1 to 3, inside the four-entry position list below.
    /// </summary>
    private static readonly int[] idx_lst_BPS_SLIME_COMBINE_RUN = new int[3] { 2, 3, 1 };

    private static readonly Vector3[] pos_lst_BPS_SLIME_COMBINE_RUN = new Vector3[4]
    {
        new Vector3(-100f, 0.0f, 0.0f),
        new Vector3(300f, 0.0f, 0.0f),
        new Vector3(0.0f, 0.0f, 0.0f),
        new Vector3(0.0f, 0.0f, 0.0f)
    };

    // Dictionary LUT
    private static Dictionary<String, Int32> tq = new Dictionary<String, Int32>();
    private static Dictionary<String, Int32> tr = new Dictionary<String, Int32>();
    private static Dictionary<String, Int32> ts = new Dictionary<String, Int32>();
}
