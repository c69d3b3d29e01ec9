/*
 * Runs the shop screen. The first open asks the server for the item IDs on sale and waits for
 * reply 22120; later opens reuse the cached listMall until clear empties it. refresh keeps the
 * items whose type matches the tab (1 clothes, 2 pets) in listTab and pages them over the fixed
 * mallCell slots. Clicking a cell selects an item, and reqBuy sends it; reply 22121 updates gold
 * and the bag and redraws the selected item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 商城面板
    /// </summary>
    public class MallPanel : MonoBehaviour
    {
        /// <summary>
        /// 实例
        /// </summary>
        public static MallPanel instance;

        /// <summary>
        /// 窗口
        /// </summary>
        private GameObject window;

        /// <summary>
        /// Inspector-assigned widgets; each mallCell needs children named "Icon" and "Sel", which
        /// refresh and clkCell look up by name.
        /// </summary>
        public UIToggle toggleClothes;
        public UIToggle togglePet;
        public GameObject btnBack;
        public UILabel labelGold;
        public UILabel labelPrice;
        public UILabel labelName;
        public UISprite spriteIcon;
        public UILabel labelDesc;
        public GameObject btnBuy;
        /// <summary>
        /// 已购买标记
        /// </summary>
        public GameObject goHasbuy;
        public UILabel labelPage;
        public GameObject btnLastPage;
        public GameObject btnNextPage;
        /// <summary>
        /// 商品格子 (子节点 Icon, Sel)
        /// </summary>
        public GameObject[] mallCell;
        /// <summary>
        /// 人物位置
        /// </summary>
        public Transform childPoint;

        /// <summary>
        /// 当前分类 1-服装 2-宠物
        /// </summary>
        int tab = 1;
        /// <summary>
        /// 1-based page number. refresh clamps it to 1..pageCount, so the page buttons can step it
        /// without checks.
        /// </summary>
        int page = 1;
        /// <summary>
        /// 商城出售的道具
        /// </summary>
        List<ItemData> listMall = new List<ItemData>();
        /// <summary>
        /// 当前分类的道具
        /// </summary>
        List<ItemData> listTab = new List<ItemData>();
        /// <summary>
        /// 当前选中的道具
        /// </summary>
        ItemData selItem;

        private void Awake()
        {
            instance = this;
            // Only this child is toggled by showPanel, so this object stays active and can still
            // receive Global.hidePanels' SendMessage.
            window = transform.Find("Window").gameObject;
        }

        private void Start()
        {
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                showPanel(false);
                MainPanel.instance.showPanel(true);
            };
            UIEventListener.Get(btnBuy).onClick = (GameObject go) =>
            {
                reqBuy();
            };
            UIEventListener.Get(btnLastPage).onClick = (GameObject go) =>
            {
                page--;
                refresh();
            };
            UIEventListener.Get(btnNextPage).onClick = (GameObject go) =>
            {
                page++;
                refresh();
            };
            for (int i = 0; i < mallCell.Length; i++)
            {
                // Copies the loop variable so each handler captures its own cell index rather than
                // the final value of i.
                int index = i;
                UIEventListener.Get(mallCell[i]).onClick = (GameObject go) =>
                {
                    clkCell(index);
                };
            }

            //分类切换
            EventDelegate.Add(toggleClothes.onChange, () =>
            {
                // onChange also fires on the toggle being switched off; only the one switched on
                // acts, so a tab change refreshes once and returns to page 1.
                if (toggleClothes.value)
                {
                    tab = 1;
                    page = 1;
                    refresh();
                }
            });
            EventDelegate.Add(togglePet.onChange, () =>
            {
                if (togglePet.value)
                {
                    tab = 2;
                    page = 1;
                    refresh();
                }
            });

            // Replies to the mall list and buy requests are dispatched to these handlers by
            // message ID.
            MessageManager.register(22120, recMall);
            MessageManager.register(22121, recBuy);
        }

        public void showPanel(bool isShow)
        {
            window.SetActive(isShow);
            if (isShow)
            {
                // Recording this panel lets Global.hidePanels close it later, for example on
                // logout.
                Global.curPanel = this.gameObject;
                BgManager.instance.show(BgManager.BgTex.Answer);
                ChildMgr.instance.show(this.name);
            }
            else
            {
                ChildMgr.instance.hide();
            }
        }

        public void open()
        {
            // An empty cache means the panel only appears once recMall receives the list.
            // Otherwise it shows at once, keeping the previous tab and page.
            if (listMall.Count == 0)
            {
                reqMall();
            }
            else
            {
                MainPanel.instance.showPanel(false);
                showPanel(true);
                refresh();
            }
        }

        public void clear()
        {
            // Emptying the cache makes the next open ask the server again; the toggles are reset
            // to the clothes tab.
            listMall.Clear();
            tab = 1;
            page = 1;
            toggleClothes.Set(true, false);
            togglePet.Set(false, false);
        }

        /// <summary>
        /// 请求商品列表
        /// </summary>
        public void reqMall()
        {
            BookMsg.ReqMallInfo req = new BookMsg.ReqMallInfo();
            req.userID = (uint)Global.userData.userID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recMall(int id, byte[] data)
        {
            BookMsg.RecMallInfo rec = new BookMsg.RecMallInfo(data);
            listMall.Clear();
            // Item IDs missing from the item table are skipped silently; the server's order is
            // kept.
            foreach (uint itemID in rec.listMall)
            {
                ItemData itemData = DataManager.instance.getItemData((int)itemID);
                if (itemData != null)
                {
                    listMall.Add(itemData);
                }
            }
            MainPanel.instance.showPanel(false);
            showPanel(true);
            refresh();
        }

        /// <summary>
        /// 刷新当前分类当前页
        /// </summary>
        private void refresh()
        {
            labelGold.text = Global.userData.gold.ToString();

            listTab.Clear();
            foreach (ItemData data in listMall)
            {
                if (data.type == tab)
                {
                    listTab.Add(data);
                }
            }
            // Ceiling division: 17 items over 8 cells give 3 pages. 0 items still give 1 page,
            // with every cell hidden.
            int pageCount = Math.Max(1, (listTab.Count + mallCell.Length - 1) / mallCell.Length);
            page = Math.Min(Math.Max(page, 1), pageCount);
            labelPage.text = page + "/" + pageCount;
            btnLastPage.SetActive(page > 1);
            btnNextPage.SetActive(page < pageCount);

            for (int i = 0; i < mallCell.Length; i++)
            {
                // Example: page 2, cell 3, 8 cells gives listTab index 11.
                int index = (page - 1) * mallCell.Length + i;
                mallCell[i].SetActive(index < listTab.Count);
                mallCell[i].transform.Find("Sel").gameObject.SetActive(false);
                if (index < listTab.Count)
                {
                    mallCell[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = listTab[index].icon;
                }
            }
            // Clears the selection, so a tab or page change never leaves a stale selItem for
            // reqBuy.
            showItem(null);
        }

        private void clkCell(int i)
        {
            for (int j = 0; j < mallCell.Length; j++)
            {
                mallCell[j].transform.Find("Sel").gameObject.SetActive(j == i);
            }
            // Uses the same index formula as refresh. Only visible cells hold items, so the index
            // is within listTab.
            showItem(listTab[(page - 1) * mallCell.Length + i]);
        }

        /// <summary>
        /// 显示选中道具的名称、价格、描述
        /// </summary>
        private void showItem(ItemData data)
        {
            selItem = data;
            spriteIcon.gameObject.SetActive(data != null);
            labelName.text = data == null ? string.Empty : data.name;
            labelPrice.text = data == null ? string.Empty : data.price.ToString();
            labelDesc.text = data == null ? string.Empty : data.desc;
            if (data != null)
            {
                spriteIcon.spriteName = data.icon;
            }
            // An owned item shows the bought marker instead of the buy button; with no selection
            // the icon, the marker and the button are all hidden.
            bool hasBuy = data != null && Global.userData.bag.Contains(data);
            goHasbuy.SetActive(hasBuy);
            btnBuy.SetActive(data != null && !hasBuy);
        }

        /// <summary>
        /// 购买选中的道具
        /// </summary>
        public void reqBuy()
        {
            if (selItem == null)
            {
                // Without a selection, the prompt names the current tab's category instead of
                // sending a request.
                ConfirmPanel.instance.show(tab == 1 ? "请选择服装" : "请选择宠物");
                return;
            }

            BookMsg.ReqBuyItem req = new BookMsg.ReqBuyItem();
            req.userID = (uint)Global.userData.userID;
            req.itemID = (uint)selItem.itemID;
            req.itemNum = 1;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recBuy(int id, byte[] data)
        {
            BookMsg.RecBuyItem rec = new BookMsg.RecBuyItem(data);
            if (rec.result == 0)
            {
                // Gold and the item count are taken from the server's reply rather than worked out
                // locally.
                Global.userData.gold = (int)rec.gold;
                Global.userData.addItem((int)rec.itemID, (int)rec.itemCount, true);
                labelGold.text = Global.userData.gold.ToString();
                // Redraws the selection so the now-owned item hides its buy button.
                showItem(selItem);
            }
            else if (rec.result > 0)
            {
                ConfirmPanel.instance.show("金币不足");
            }
            else
            {
                ConfirmPanel.instance.show("购买失败");
            }
        }
    }
}
