/// <summary>
/// Lists title-sequence states with None at -1 and Init at zero; each value is fixed by its
/// position, so inserting a member renumbers every later one. Most groups run Init, Update and Term
/// for one screen: the save-data messages, the logos, the movie, the title, the top menu,
/// adventure, volume settings, communication, license, portal and attention, ending with Fin,
/// Close, Destroy and Term.
/// </summary>
public enum eTitleUIStatus
{
	None				= -1,
	Init,					// 初期化処理？
	Load,					// ロード処理
	Create,					// クリエイト処理
	CheckSaveData,
	InitMsgSaveData,			// tec.bin削除されているよメッセージ初期化
	UpdateMsgSaveData,			// tec.bin削除されているよメッセージ確認中
	TermMsgSaveData,			// tec.bin削除されているよメッセージ終了処理
	CheckSaveDataBroken,
	InitMsgSaveDataBroken,
	UpdateMsgSaveDataBroken,
	TermMsgSaveDataBroken,
	InitDaltalorLogo,				// 起動ロゴ初期化処理
	UpdateDaltalorLogo,				// 起動ロゴ確認中
	TermDaltalorLogo,				// 起動ロゴ終了処理
	InitUnityLogo,				// ＵＮＩＴＹロゴ初期化処理
	UpdateUnityLogo,			// ＵＮＩＴＹロゴ確認中
	TermUnityLogo,				// ＵＮＩＴＹロゴ終了処理
	TermUnityLogo2,				// ＵＮＩＴＹロゴ終了処理
	InitMovie,					// タイトル入る前のムービー初期化処理
	UpdateMovie,				// タイトル入る前のムービー確認中
	TermMovie,					// タイトル入る前のムービー終了処理
	InitTitle,					// タイトル初期化
	WaitCacheTitle,
	UpdateTitle,				// タイトル確認中
	TermTitle,					// タイトル終了処理
	WaitBGMEndFade,
	InitTopMenu,
	UpdateTopMenu,
	TermTopMenu,
	AutoSavedataEraseConfirm,
	InitAdventureCreate,
	InitAdventure,
	UpdateAdventure,
	TermAdventure,
	InitVolumeSettings,
	UpdateVolumeSettings,
	TermVolumeSettings,
	InitCommunication,
	UpdateCommunication,
	TermCommunication,
	InitLicense,
	UpdateLicense,
	TermLicense,
	InitDQPortal,
	UpdateDQPortal,
	TermDQPortal,
	InitAttention,
	UpdateAttention,
	TermAttention,
	InitFin,				// 終了処理
	UpdateFin,
	TermFin,
	Close,					// クローズ処理
	Destroy,
	Term,
};
