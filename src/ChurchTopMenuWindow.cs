/*
 * Each button handler records which of the four top-menu buttons was pressed, and callers poll
 * PressBtn to read the latest press. Open and Close clear the value to None before delegating to
 * the base with 0, so stale input never carries over between openings.
 */
using UnityEngine;

using nsChurch;

public class ChurchTopMenuWindow : ChurchDelayWindow {

	private TopMenuPressBtnc pressBtn;

	/**
	 * [祈る]ボタンが押された
	 */
	public void PressPrayBtn()
	{
		pressBtn = TopMenuPressBtnc.Pray;
	}


	/**
	 * [どくけし]ボタンが押された
	 */
	public void PressPoisonBtn()
	{
		pressBtn = TopMenuPressBtnc.Poison;
	}

	/**
	 * [しをあつめる]ボタンが押された
	 */
	public void PressDeathBtn()
	{
		pressBtn = TopMenuPressBtnc.Death;
	}

	/**
	 * [のろいをとく]ボタンが押された
	 */
	public void PressCurseBtn()
	{
		pressBtn = TopMenuPressBtnc.Curse;
	}

	/**
	 * 開く処理
	 */
	public bool Open()
	{
		pressBtn = TopMenuPressBtnc.None;
		return base.Open(0);
	}

	/**
	 * 閉じる処理
	 */
	public bool Close()
	{
		pressBtn = TopMenuPressBtnc.None;
		return base.Close(0);
	}

	/**
	 * 現在のボタンの入力状態を返します
	 * TopMenuPressBtnc.Noneなら未入力状態
	 */
	public TopMenuPressBtnc PressBtn
	{
		get{
			return pressBtn;
		}
	}
}
