/*
 * Builds paged list data for menu screens. Each Apply method first works out how many entries the
 * list has. It turns that count into a page count with GetNeedPage and creates a ListPageData with
 * a per-row factory. It then hands the structure to a freshly made list-page object, together with
 * one of that object's methods as the getter and the entry count. Where the page object needs data
 * first (items, magic, abilities), it gets that data before SetListPageData is called. Some counts
 * come from shared game state rather than parameters. Methods taking a character index return null
 * when GUIUtility.IsPlayerIndex rejects it.
 */
using UnityEngine;

using System;

/// <summary>
/// リスト処理ユーティリティ
/// </summary>
public class ListUtility
{
    public enum SortType
    {
        NoSort,

        OneBlankSort,

    }


    /// <summary>
    /// リスト位置
    /// </summary>
    public enum CursorPosType
    {
        /// <summary>リスト先頭</summary>
        Top,

        /// <summary>全く関係ないカーソル位置（無効項目も含めた上限）</summary>
        Blank,

        /// <summary>リスト終端</summary>
        Bottom,

        /// <summary>有効な項目の先頭</summary>
        ValidTop,

        /// <summary>有効な項目の終端</summary>
        ValidBottom
    }


    /// <summary>
    /// 必要なページ数を計算
    /// </summary>
    /// <param name="totalDataCount">総データ数</param>
    /// <param name="numPerPage">１ページあたりの数</param>
    /// <returns></returns>
    private int GetNeedPage(int totalDataCount, int numPerPage)
    {
        // 要ページ数
        int pageCount = 0;

        // ページ総数セット
        pageCount = (totalDataCount / numPerPage) + ((totalDataCount % numPerPage != 0) == true ? 1 : 0);

        // ページ総数を返す
        return pageCount;
    }

    /// <summary>
    /// アイテムリスト設定
    /// </summary>
    /// <param name="charIndex">パーティ番号</param>
    /// <param name="numPerPage">１ページあたりの数</param>
    /// <returns>ページ構造体</returns>
    public ListPageData ApplyItemList(int charIndex, int numPerPage)
    {
        // 総アイテム数
        int totalDataCount = 0;

        // アイテムの数分領域確保
        PICKUP_ITEMINFO[] items = ItemUtility.DimCreate<PICKUP_ITEMINFO>(12);

        // ユーザアイテム情報設定
        totalDataCount = ItemUtility.GetUserItemDataForPass(ref items, charIndex, numPerPage);

        // ページ分リストの数確保
        int pageCount = this.GetNeedPage(totalDataCount, numPerPage);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
            pageCount,
            numPerPage,
            ListItemOne.Create);

        // 作成
        ToolItemListPage createList = new ToolItemListPage();
        // Setup runs on the same page object whose GetPickUpItemData method is passed as the
        // getter on the next line, so the item list is handed over before SetListPageData.
        createList.SetUserItemList(charIndex, items); // 全アイテムのセットアップ
        // The count passed here is the value returned by GetUserItemDataForPass, the same number
        // that sized the page count, so the rows and pages agree.
        createList.SetListPageData(pageData, createList.GetPickUpItemData, totalDataCount);

        // リストのページ構造体を返す
        return pageData;
    }

    /// <summary>
    /// アイテムリストの初期化（道具渡し用）
    /// </summary>
    /// <param name="charIndex">キャラのインデックス</param>
    /// <param name="numPerPage">１ページ分の表示数</param>
    /// <returns></returns>
    public ListPageData ApplyItemListForPass(int charIndex, int numPerPage)
    {
        //// 総アイテム数
        int totalDataCount = 0;

        //// アイテムの数分領域確保
        PICKUP_ITEMINFO[] items = ItemUtility.DimCreate<PICKUP_ITEMINFO>(numPerPage);

        //// ユーザアイテム情報設定
        totalDataCount = ItemUtility.GetUserItemDataForPass(ref items, charIndex, numPerPage);

        //// ページ分リストの数確保
        int pageCount = this.GetNeedPage(totalDataCount, numPerPage);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
            pageCount,
            numPerPage,
            LisItemForPassOne.Create);

        // 作成
        ItemForPassListPage createList = new ItemForPassListPage();
        // Same order as ApplyItemList: the items reach the page object before its getter is passed
        // on. Here the rows are built with LisItemForPassOne.
        createList.SetUserItemList(charIndex, items); // 全アイテムのセットアップ
        createList.SetListPageData(pageData, createList.GetPickUpItemData, totalDataCount);

        //// リストのページ構造体を返す
        return pageData;
    }

    /// <summary>
    /// パーティのふくろ情報を作成（初回のみ使用）
    /// </summary>
    /// <param name="numPerPage">１ページの数</param>
    /// <returns></returns>
    public ListPageData ApplyPartyBagForPass(int numPerPage)
    {

        // 総アイテム数
        int totalDataCount = 0;

        // ページ分リストの数確保
        totalDataCount = 1;
        // totalDataCount is fixed at 1, so any numPerPage of 1 or more gives exactly one page.
        // With 1 per page, 1/1 = 1 with no remainder. With 6 per page, 1/6 = 0 and the remainder
        // adds 1.
        int pageCount = this.GetNeedPage(totalDataCount, numPerPage);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
            pageCount,
            numPerPage,
            LisItemForPassOne.Create);

        // 作成
        ItemForPassToBagListPage createList = new ItemForPassToBagListPage();
        // No item data is set up and the getter is null, so this single-entry list gets no data
        // source from this class.
        createList.SetListPageData(pageData, null, totalDataCount);

        return pageData;
    }



    /// <summary>
    /// アイテムリストの初期化（ふくろ用）
    /// </summary>
    /// <param name="shiborikomiDat">ふくろのアイテムデータ</param>
    /// <param name="numPerPage">１ページ分の表示数</param>
    /// <param name="narrowDownType">絞り込む種類の配列</param>
    /// <returns></returns>
    public ListPageData ApplyItemListForBag(PARTYBAG_USER_ITEM_DATA[] shiborikomiDat, int numPerPage, ITEMTYPE[] narrowDownType)
    {
        //// 総アイテム数
        int totalDataCount = 0;

        //// ユーザアイテム情報設定

        if (narrowDownType[0] != ITEMTYPE.NONE)
        {
            // Only the first element of narrowDownType is tested, so the array must hold at least
            // one element. When that element is ITEMTYPE.NONE, the whole array is ignored and null
            // is passed instead.
            totalDataCount = ItemUtility.HUKURO_SHIBORIKOMI_EXE(shiborikomiDat, narrowDownType);
        }
        else
        {
            totalDataCount = ItemUtility.HUKURO_SHIBORIKOMI_EXE(shiborikomiDat, null);
        }

        //// ページ分リストの数確保
        int pageCount = this.GetNeedPage(totalDataCount, numPerPage);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
            pageCount,
            numPerPage,
            ListPartyBagItemOne.Create);

        // 作成
        PartyBagListPage createList = new PartyBagListPage();
        // The array given to the narrowing call is also the one handed to the page object. The
        // count that call returned sizes both the pages and the list.
        createList.SetNarrowDownItemData(shiborikomiDat);
        createList.SetListPageData(pageData, createList.GetPartyBagNarrowDownItemData, totalDataCount);

        //// リストのページ構造体を返す
        return pageData;
    }

    /// <summary>
    /// 戦術選択リストのページ作成
    /// </summary>
    /// <param name="numPerPage"></param>
    /// <returns></returns>
    public ListPageData ApplyBattleTacticsList(int numPerPage)
    {
        // Enum.GetValues returns one element per declared member, so every PLAYER_AI_TYPE member
        // becomes a row, and adding a member adds a row.
        int totalDataCount = Enum.GetValues(typeof(PLAYER_AI_TYPE)).Length;
        // GetNeedPage rounds up. 13 entries at 6 per page give 13/6 = 2, plus 1 for the remainder,
        // so 3 pages. 12 entries give exactly 2, and 0 entries give 0 pages. A numPerPage of 0
        // throws DivideByZeroException.
        int pageCount = GetNeedPage(totalDataCount, numPerPage);

        ListPageData pageData = ListPageData.Create(
                                                    pageCount,
                                                    numPerPage,
                                                    ListDataOne.Create);
        BattleTacticsListPage listPage = new BattleTacticsListPage();
        listPage.SetListPageData( pageData
                                , listPage.GetAITypeListData
                                , totalDataCount );

        return pageData;
    }

    /// <summary>
    /// 戦術選択リストのページ作成
    /// </summary>
    /// <param name="numPerPage"></param>
    /// <returns></returns>
    public ListPageData ApplyBattleTacticsListForBattle(int numPerPage)
    {
        // One entry fewer than ApplyBattleTacticsList over the same getter. With 6 enum members,
        // this list has 5 rows.
        int totalDataCount = Enum.GetValues(typeof(PLAYER_AI_TYPE)).Length - 1;
        int pageCount      = GetNeedPage(totalDataCount, numPerPage);

        ListPageData pageData = ListPageData.Create(
                                                    pageCount,
                                                    numPerPage,
                                                    ListDataOne.Create);
        BattleTacticsListPage listPage = new BattleTacticsListPage();
        listPage.SetListPageData(pageData
                               , listPage.GetAITypeListData
                               , totalDataCount);

        return pageData;
    }

    /// <summary>
    /// Chooses the ACTION_RADIUS that ApplyMagicSpellList passes to GetUsableMagicList: Default
    /// gives ALL, Field gives FIELD, Battle gives BATTLE.
    /// </summary>
    public enum MagicListType
    {
        Default,
        Field,
        Battle
    }

    /// <summary>
    /// マジックリスト設定（フィールド、戦闘、デフォルトを変えて指定できる）
    /// </summary>
    /// <param name="sortType">セットしたいマジック</param>
    /// <param name="charIndex">パーティ番号</param>
    /// <param name="numPerPage">１ページあたりの数</param>
    /// <returns>ページ構造体</returns>
    public ListPageData ApplyMagicSpellList(MagicListType sortType, int charIndex, int numPerPage)
    {
        // A rejected index yields null instead of a ListPageData, so callers must check the
        // result.
        if (!GUIUtility.IsPlayerIndex(charIndex))
        {
            return null;
        }

        int totalDataCount = 0; // 総データ数

        // Starts as an empty array. A sortType outside the three cases then leaves 0 entries and 0
        // pages instead of a null reference on Length.
        ACTION_LIST_E[] action_id_list = new ACTION_LIST_E[0]; // 使用可能なマジック

        switch (sortType)
        {
            case MagicListType.Default:
                action_id_list = GUIUtility.GetUsableMagicList(
                                                               charIndex,
                                                               ACTION_RADIUS.ALL);
                break;

            case MagicListType.Field:
                action_id_list = GUIUtility.GetUsableMagicList(
                                                               charIndex,
                                                               ACTION_RADIUS.FIELD);
                break;

            case MagicListType.Battle:
                action_id_list = GUIUtility.GetUsableMagicList(
                                                               charIndex,
                                                               ACTION_RADIUS.BATTLE);
                break;
        }

        // マジック数設定
        totalDataCount = action_id_list.Length;

        // ページ分リストの数確保
        int pageCount = this.GetNeedPage(totalDataCount, numPerPage);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
            pageCount,
            numPerPage,
            ListMagicSpellOne.Create);

        // 作成
        MagicSpellNoTouchEmptyListPage createList = new MagicSpellNoTouchEmptyListPage();
        // The magic list is stored on the page object before its GetPlayerMagicListData method is
        // passed as the getter.
        createList.SetPlayerMagicList(charIndex, action_id_list); // 全マジックのセットアップ
        createList.SetListPageData(pageData, createList.GetPlayerMagicListData, totalDataCount);

        // リストのページ構造体を返す
        return pageData;
    }

    /// <summary>
    /// Chooses the ACTION_RADIUS that ApplySkillList passes to GetUsableSkillList, with the same
    /// mapping as MagicListType.
    /// </summary>
    public enum SkillListType
    {
        Default,
        Field,
        Battle
    }

    /// <summary>
    /// スキルリスト設定
    /// </summary>
    /// <param name="sortType">セットしたいスキル</param>
    /// <param name="charIndex">パーティ番号</param>
    /// <param name="numPerPage">１ページあたりの数</param>
    /// <returns>ページ構造体</returns>
    public ListPageData ApplySkillList(SkillListType sortType, int charIndex, int numPerPage)
    {
        if (!GUIUtility.IsPlayerIndex(charIndex)) 
        {
            return null;
        }

        int totalDataCount = 0; // 総データ数

        // As in the magic list, the empty array keeps an unmatched sortType at 0 entries.
        ACTION_LIST_E[] action_id_list = new ACTION_LIST_E[0]; // 使用可能なスキル

        switch (sortType)
        {
            case SkillListType.Default:
                action_id_list = GUIUtility.GetUsableSkillList(
                                                               charIndex,
                                                               ACTION_RADIUS.ALL);
                break;
            case SkillListType.Field:
                action_id_list = GUIUtility.GetUsableSkillList(
                                                               charIndex,
                                                               ACTION_RADIUS.FIELD);
                break;


            case SkillListType.Battle:
                action_id_list = GUIUtility.GetUsableSkillList(
                                                               charIndex,
                                                               ACTION_RADIUS.BATTLE);
                break;
        }

        // スキル数設定
        totalDataCount = action_id_list.Length;

        // ページ分リストの数確保
        int pageCount = this.GetNeedPage(totalDataCount, numPerPage);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
            pageCount,
            numPerPage,
            ListAbilityOne.Create);

        // 作成
        AbilityListPage createList = new AbilityListPage();
        // The abilities are stored on the page object before GetPlayerAbilityListData is passed as
        // the getter.
        createList.SetPlayerAbilityList(charIndex, action_id_list); // 全スキルのセットアップ
        createList.SetListPageData(pageData, createList.GetPlayerAbilityListData, totalDataCount);

        // リストのページ構造体を返す
        return pageData;
    }

    /// <summary>
    /// ルーラ行き先リスト設定
    /// </summary>
    /// <param name="numPerPage">１ページあたりの数</param>
    /// <returns>ページ構造体</returns>
    public ListPageData ApplyRulaDestinationList(int numPerPage)
    {
        // 行き先の総数
        int totalDataCount = 0; 

        // 行き先の取得
        totalDataCount = MagicSpellUtility.CheckRulaDestination(
                                                                (int)ACTION_LIST_E.ACTION_LURA,
                                                                0);
        // ページ分リストの数確保
        int pageCount = GetNeedPage(totalDataCount, numPerPage);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
                                                    pageCount,
                                                    numPerPage,
                                                    ListRulaDestinationOne.Create);
        // 作成
        RulaDestinationListPage createList = new RulaDestinationListPage();

        // No setup call comes first. The count comes from CheckRulaDestination, which returns the
        // shared fldcmd_tactics._rula_map_num whatever its arguments.
        createList.SetListPageData(pageData, createList.GetRulaDestinationData, totalDataCount);

        // リストのページ構造体を返す
        return pageData;
    }

    /// <summary>
    /// キャラクタ装備品で装備できるアイテムリストを作る
    /// </summary>
    /// <returns></returns>
    public ListPageData ApplyCharacterEquipmentList(int charIndex)
    {
        if (!GUIUtility.IsPlayerIndex(charIndex))
        {
            return null;
        }

        // 現在装備しているアイテムを取得
        const int CEQUIP_MAX = 5;
        // Five fixed slots, one per equipment index 0 to 4. Every slot becomes a row whether or
        // not anything is equipped there.
        var cEquipItems = ItemUtility.DimCreate<PICKUP_ITEMINFO>(CEQUIP_MAX);
        // The character index is turned into a party order, and GetNowEquipNo is called with that
        // order.
        int   party_order = dq_main.SaveData.UserData.GetPartyOrder(charIndex);
        CUserData userData = dq_main.SaveData.UserData;

        for (int cEquipIndex = 0; cEquipIndex < CEQUIP_MAX; cEquipIndex++)
        {
            // Each slot is reset with Init before its item number is written. equip and num are
            // set to 1 only when that number is positive, so an empty slot keeps what Init left.
            cEquipItems[cEquipIndex].Init();
            // 各装備インデックスの装備アイテムをPICKUP_ITEM型に格納
            int nowEquipNo = userData.GetNowEquipNo(party_order, cEquipIndex);
            // The equipment number is narrowed to short, so values beyond short's range would
            // wrap.
            cEquipItems[cEquipIndex].item_no = (short)nowEquipNo;

            // 装備しているなら
            bool isNotEquip = (0 < cEquipItems[cEquipIndex].item_no);
            if (isNotEquip)
            {
                // 装備登録を有効にする
                cEquipItems[cEquipIndex].equip = 1;
                cEquipItems[cEquipIndex].num   = 1;
            }
        }

        // アイテムの数
        int totalDataCount = cEquipItems.Length;
        // The row count and the rows per page both equal the slot count. GetNeedPage(5, 5)
        // therefore gives 5/5 = 1 with no remainder, and the five slots always fit on one page.
        int totalPageCount = cEquipItems.Length;

        // ページ分リストの数確保
        int pageCount = GetNeedPage(CEQUIP_MAX, totalPageCount);

        // リストを作るための構造体
        ListPageData pageData = ListPageData.Create(
            pageCount,
            totalPageCount,
            ListItemOne.Create);

        // 作成
        CharacterEquipmentList createList = new CharacterEquipmentList();
        // The slot array goes to the page object before GetPickUpItemData is passed as the getter.
        createList.SetUserItemList(charIndex, cEquipItems);
        createList.SetListPageData(pageData, createList.GetPickUpItemData, totalDataCount);

        return pageData;
    }

    /// <summary>
    /// Pages the current field pick-up list for the given character at six rows per page, returning
    /// null for an index IsPlayerIndex rejects.
    /// </summary>
    public ListPageData ApplyCharacterEquipableItemList(int charIndex, int itemtype)
    {
        if (!GUIUtility.IsPlayerIndex(charIndex))
        {
            return null;
        }

        // Entries come from the shared static fldcmd_item.g_PickUpList, so that list must be
        // filled before this runs. The count g_PickUpListNum, not the array length, decides how
        // many rows appear.
        PICKUP_ITEMINFO[]  pickupItems = fldcmd_item.g_PickUpList;
        int numTotalItems    = fldcmd_item.g_PickUpListNum;
        // Fixed at 6 rows per page. 13 pick-up entries give 2 full pages plus 1 for the remainder,
        // so 3 pages.
        int numItemsInPage   = 6;
        int totalPageCount   = GetNeedPage(numTotalItems
                                         , numItemsInPage);
        ListPageData pageData = ListPageData.Create(
                                                    totalPageCount,
                                                    numItemsInPage,
                                                    ListItemOne.Create);

        CharacterEquipableItemNoTouchEmptyListPage createList = new CharacterEquipableItemNoTouchEmptyListPage();
        createList.SetUserItemList(charIndex, pickupItems);
        createList.SetListPageData( pageData
                                  , createList.GetPickUpItemData
                                  , numTotalItems );

        return pageData;
    }
}
