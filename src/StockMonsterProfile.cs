/*
 * Holds one reserve monster's display stats and sort keys, and makes the monster sortable by
 * List.Sort through IComparable. Each instance carries its own comparer delegate, which
 * TeamInfomation.SortStockMonsterList binds to one of the CompareProfileSortBy methods before
 * sorting. CompareTo calls that delegate and breaks ties with the id sort key. Every comparison
 * goes through CompareValue, which puts larger values first unless ascending order is requested.
 */
using System;
using UnityEngine;

public class StockMonsterProfile : IComparable
{
    public StockMonsterSortData sortData;

    public delegate int ProfileComparer(StockMonsterProfile other);

    /// <summary>
    /// Shared by every instance; it records the category last passed to SortStockMonsterList, which
    /// sets it after sorting.
    /// </summary>
    private static TeamInfomation.SortCategory sortCategory;

    /// <summary>
    /// Must be set through SetCompareValueGetter before the list is sorted, because CompareTo
    /// invokes it without a check.
    /// </summary>
    private ProfileComparer CompareProfile;

    public StockMonsterProfile()
        : base()
    {
    }

    int System.IComparable.CompareTo(object o)
    {
        StockMonsterProfile temp = o as StockMonsterProfile;
        // SortStockMonsterList binds the delegate to this same instance, so it compares this
        // profile with temp by the chosen key.
        int result = CompareProfile.Invoke(temp);
        if (result == 0)
        {
            // Equal primary keys fall back to the id sort key; e.g. two profiles with hp 50 are
            // ordered by sortById, larger first.
            result = CompareProfileSortById(temp);
        }
        return result;
    }

    /// <summary>
    /// モンスターID
    /// </summary>
    public int monsterId
    {
        // The id is stored inside sortData, so replacing sortData as a whole also replaces the id
        // this property returns.
        get { return this.sortData.monsterId; }
        set { this.sortData.monsterId = value; }
    }

    /// <summary>
    /// チームID
    /// </summary>
    public int teamId
    {
        get;
        set;
    }

    /// <summary>
    /// 所属中のチームか
    /// </summary>
    public bool isBelongTeam
    {
        get;
        set;
    }

    /// <summary>
    /// 名前
    /// </summary>
    public string name
    {
        get;
        set;
    }

    /// <summary>
    /// いっぱんめいしょー
    /// </summary>
    public string popularName
    {
        get;
        set;
    }

    /// <summary>
    /// せいぞくめいしょー
    /// </summary>
    public string tribeName
    {
        get;
        set;
    }

    /// <summary>
    /// ぐるーぷめいしょー
    /// </summary>
    public string groupName
    {
        get;
        set;
    }

    /// <summary>
    /// HP
    /// </summary>
    public int hp
    {
        get;
        set;
    }

    /// <summary>
    /// MP
    /// </summary>
    public int mp
    {
        get;
        set;
    }

    /// <summary>
    /// 攻撃力
    /// </summary>
    public int attack
    {
        get;
        set;
    }

    /// <summary>
    /// 防御力
    /// </summary>
    public int defence
    {
        get;
        set;
    }

    /// <summary>
    /// 素早さ
    /// </summary>
    public int speed
    {
        get;
        set;
    }

    public static TeamInfomation.SortCategory sortCategoryProperty
    {
        get { return sortCategory; }
        set { sortCategory = value; }
    }

    public void SetCompareValueGetter(StockMonsterProfile.ProfileComparer compareProfile)
    {
        CompareProfile = compareProfile;
    }
    public int CompareProfileSortByTeamId(StockMonsterProfile other)
    {
        // This is the only comparison that passes is_ascending, so lower team ids come first;
        // unaffiliated monsters get team 2 and land last.
        return CompareValue(this.teamId, other.teamId, true);
    }
    public int CompareProfileSortByHp(StockMonsterProfile other)
    {
        return CompareValue(this.hp, other.hp);
    }
    public int CompareProfileSortByMp(StockMonsterProfile other)
    {
        return CompareValue(this.mp, other.mp);
    }
    public int CompareProfileSortByAttack(StockMonsterProfile other)
    {
        return CompareValue(this.attack, other.attack);
    }
    public int CompareProfileSortByDefence(StockMonsterProfile other)
    {
        return CompareValue(this.defence, other.defence);
    }
    public int CompareProfileSortBySpeed(StockMonsterProfile other)
    {
        return CompareValue(this.speed, other.speed);
    }
    public int CompareProfileSortByName(StockMonsterProfile other)
    {
        return CompareValue(this.sortData.sortByName, other.sortData.sortByName);
    }
    public int CompareProfileSortById(StockMonsterProfile other)
    {
        return CompareValue(this.sortData.sortById, other.sortData.sortById);
    }
    public int CompareProfileSortByGroup(StockMonsterProfile other)
    {
        return CompareValue(this.sortData.sortByGroup, other.sortData.sortByGroup);
    }

    /// <summary>
    /// Returns -1 when val1 is larger, 1 when val2 is larger and 0 when they are equal, so larger
    /// values sort first; e.g. 5 vs 3 gives -1, and with is_ascending the sign flips to 1, which
    /// puts 3 first.
    /// </summary>
    private int CompareValue(int val1, int val2, bool is_ascending = false)
    {
        int result = 0;
        if (val1 > val2)
        {
            result = -1;
        }
        else if (val2 > val1)
        {
            result = 1;
        }
        return is_ascending ? -result : result;
    }
}
