/*
 * Colours the labels and sprites of a set of list items by an HP rate. The base class defines the
 * hooks with defaults: one label, one sprite, null accessors and empty setters.
 * UICommonSpecification03 targets the radio-button list items of a UIAreaItemPanelRadioButton
 * through their ListItemTag, and UICommonSpecification03PrefabChild targets a PrefabChildTag
 * array. SetTarget must run before SetFontColorByRate. That method takes the colour from
 * NGUIGlobalSetting.GetFontColorByHpRate and walks each item through GetLabelNum and GetLabel,
 * then GetSpriteNum and GetSprite.
 */
using UnityEngine;

/// <summary>UICommonSpecification02をシンプルにしたもの</summary>
// 番号振りは UICommonSpecification
public class UICommonSpecification03Base
{
    public enum DefaultListItemTagIndex
    {
        /// <summary>
        /// Both values are 0 because they index separate lists, textList and spriteList, each
        /// starting at slot 0.
        /// </summary>
        Text_Name = 0,
        Sprite_Icon = 0,
    }

    /// <summary>対象をセットする</summary>
    public virtual void SetTarget(object target)
    {
    }

    /// <summary>割合に応じて色を変える</summary>
    public virtual void SetFontColorByRate(float rate)
    {
    }

    /// <summary>ラベル数</summary>
    public virtual int GetLabelNum(TagBase tag)
    {
        // The default of 1 means only slot 0 is coloured unless a subclass overrides the count.
        return 1;
    }

    /// <summary>ラベルを取り出す</summary>
    public virtual UILabel GetLabel(TagBase tag, int index)
    {
        return null;
    }

    /// <summary>スプライト数</summary>
    public virtual int GetSpriteNum(TagBase tag)
    {
        return 1;
    }

    /// <summary>スプライトを取り出す</summary>
    public virtual UISprite GetSprite(TagBase tag, int index)
    {
        return null;
    }
}

/// <summary>UICommonSpecification02 CircularListManagerの子供の番号を取る</summary>
public class UICommonSpecification03 : UICommonSpecification03Base
{
    private UIAreaItemPanelRadioButton targetAreaItemPanel;
 
    /// <summary>AreaItemPanelRadioButtonを取り出す</summary>
    public override void SetTarget(object target)
    {
        // A target of the wrong type becomes null through as, and the assertion reports it.
        targetAreaItemPanel = target as UIAreaItemPanelRadioButton;
        Debug.AssertMsg(targetAreaItemPanel != null, "target is not UIAreaItemPanelRadioButton");
    }

    /// <summary>ＨＰ用　グラデーション</summary>
    public override void SetFontColorByRate(float rate)
    {
        Color color = NGUIGlobalSetting.GetFontColorByHpRate(rate);
        // Counts come from the base (1 each), so only the first label and first sprite of each
        // item are coloured. Both are used without null checks, so each item needs a ListItemTag
        // with at least one text and one sprite entry.
        foreach (UIRadioButton radioButon in targetAreaItemPanel.listItems)
        {
            ListItemTag tag = radioButon.gameObject.GetComponent<ListItemTag>();
            int lnum = GetLabelNum(tag);
            int snum = GetSpriteNum(tag);
            for (int i = 0; i < lnum; ++i)
            {
                UILabel label = GetLabel(tag, i);
                label.color = color;
            }

            for (int i = 0; i < snum; ++i)
            {
                UISprite sprite = GetSprite(tag, i);
                sprite.color = color;
            }
        }
    }

    /// <summary>override</summary>
    public override UILabel GetLabel(TagBase tag, int index)
    {
        // Text_Name is 0, so index i maps straight to textList[i].
        return (tag as ListItemTag).textList[(int)DefaultListItemTagIndex.Text_Name + index];
    }

    /// <summary>override</summary>
    public override UISprite GetSprite(TagBase tag, int index)
    {
        return (tag as ListItemTag).spriteList[(int)DefaultListItemTagIndex.Sprite_Icon + index];
    }
}

/// <summary>UICommonSpecification02 PrefabChildの番号を取る</summary>
public class UICommonSpecification03PrefabChild : UICommonSpecification03Base
{
    private PrefabChildTag[] targetPrefabChildList;

    /// <summary>PrefabChildTag[]を取り出す</summary>
    public override void SetTarget(object target)
    {
        // An array of another type becomes null through as, and the assertion reports it.
        targetPrefabChildList = target as PrefabChildTag[];
        Debug.AssertMsg(targetPrefabChildList != null, "target is not PrefabChildTag[] ");
    }

    /// <summary>ＨＰ用　グラデーション</summary>
    public override void SetFontColorByRate(float rate)
    {
        Color color = NGUIGlobalSetting.GetFontColorByHpRate(rate);
        foreach (PrefabChildTag tag in targetPrefabChildList)
        {
            int lnum = GetLabelNum(tag);
            // Labels use the full textList length while sprites use the base count of 1. Example:
            // a tag with 3 texts colours textList[0..2] but only spriteList[0].
            int snum = GetSpriteNum(tag);
            for (int i = 0; i < lnum; ++i)
            {
                UILabel label = GetLabel(tag, i);
                // Null entries in the lists are skipped instead of coloured.
                if (label != null)
                {
                    label.color = color;
                }
            }

            for (int i = 0; i < snum; ++i)
            {
                UISprite sprite = GetSprite(tag, i);
                if (sprite != null)
                {
                    sprite.color = color;
                }
            }
        }
    }

    /// <summary>override</summary>
    public override int GetLabelNum(TagBase tag)
    {
        return (tag as PrefabChildTag).textList.Length;
    }

    /// <summary>override</summary>
    public override UILabel GetLabel(TagBase tag, int index)
    {
        return (tag as PrefabChildTag).textList[(int)DefaultListItemTagIndex.Text_Name + index];
    }

    /// <summary>override</summary>
    public override UISprite GetSprite(TagBase tag, int index)
    {
        return (tag as PrefabChildTag).spriteList[(int)DefaultListItemTagIndex.Sprite_Icon + index];
    }
}
