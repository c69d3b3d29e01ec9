/*
 * Fills one grid cell from an ItemData and forwards clicks to a caller-supplied callback. setItem
 * must run first, because it looks up the child widgets, and refresh and setDisabled read
 * itemData, so they need a non-null item.
 */
using System;
using UnityEngine;
using BookGame;

/// <summary>
/// 用于处理物品界面表格中的逻辑
/// </summary>
public class ItemCell : MonoBehaviour
{
    [HideInInspector]
    public UISprite _icon;
    [HideInInspector]
    public Collider _collider;

    private UILabel _num;		// 物品个数描述图标
    private GameObject _add;	// 购买描述图片

    public ItemData itemData;

    private Action<ItemCell> onClk;

    public void setItem(ItemData data, Action<ItemCell> clkItem = null)
    {
        // Child lookups happen once, on the first setItem call, keyed on whether _icon is still
        // unset.
        if (null == _icon)
        {
            _icon = transform.Find("Icon").GetComponent<UISprite>();
            _num = transform.Find("Num").GetComponent<UILabel>();
            _add = transform.Find("Add").gameObject;
            _collider = GetComponent<Collider>();	// 获取物品碰撞盒
        }

        onClk = clkItem;

        // Null data empties the cell by hiding every widget; a click handler passed with it stays
        // attached.
        if (null == data)
        {
            itemData = null;
            _icon.gameObject.SetActive(false);
            _num.gameObject.SetActive(false);
            _add.SetActive(false);
        }
        else
        {
            _icon.gameObject.SetActive(true);

            itemData = data;

            refresh();
        }
    }
    /// <summary>
    /// 变灰
    /// </summary>
    public void setDisabled()
    {
        // The "_b" sprite is the greyed version; clearing onClk makes further clicks do nothing
        // until setItem is called again.
        _icon.spriteName = itemData.icon + "_b";
        _num.gameObject.SetActive(itemData.count > 0);
        _add.SetActive(false);

        onClk = null;
    }

    public void refresh()
    {
        _num.text = itemData.count.ToString();
        _num.gameObject.SetActive(itemData.count > 0);
        // Zero count shows the greyed icon and the "add" marker instead of a number.
        _add.SetActive(itemData.count == 0);
        _icon.spriteName = itemData.count > 0 ? itemData.icon : itemData.icon + "_b";
    }

    void OnClick()
    {
        if (null != onClk)
        {
            onClk(this);
        }
    }
} 
