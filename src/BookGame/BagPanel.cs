/*
 * Shows the player's bag as a panel with clothing and pet tabs, fills a fixed set of cells with
 * the items of the chosen kind, and lets the player pick one and ask the game server to equip it.
 * open() shows the panel straight away when the local bag already holds items; otherwise it sends
 * reqBag, and the recBagInfo reply fills the bag and then shows and refreshes the panel. Tab
 * toggles, selection and the use button all share the tab and selCell fields. Every refresh clears
 * the current selection. Replies to the pet and clothing requests store the new choice on the user
 * data and rebuild the child display.
 */
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 背包面板
    /// </summary>
    public class BagPanel : MonoBehaviour
    {
        /// <summary>
        /// 实例
        /// </summary>
        public static BagPanel instance;

        /// <summary>
        /// 窗口
        /// </summary>
        private GameObject window;

        /// <summary>
        /// 切换
        /// </summary>
        public UIToggle toggleClothes;
        /// <summary>
        /// 切换
        /// </summary>
        public UIToggle togglePet;
        /// <summary>
        /// 返回按钮
        /// </summary>
        public GameObject btnBack;
        /// <summary>
        /// 标签
        /// </summary>
        public UILabel labelGold;
        /// <summary>
        /// 标签
        /// </summary>
        public UILabel labelDesc;
        /// <summary>
        /// 使用按钮
        /// </summary>
        public GameObject btnUse;
        /// <summary>
        /// 背包中存储的道具
        /// </summary>
        public BagCell[] bagCell;

        /// <summary>
        /// 当前分类 1-道具 2-服装 3-宠物
        /// </summary>
        int tab = 2;
        /// <summary>
        /// 当前选中的对象
        /// </summary>
        BagCell selCell;


        /// <summary>
        /// Sets the static instance before Start runs elsewhere, and caches the child named
        /// "Window", which showPanel switches on and off.
        /// </summary>
        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
        }

        private void Start()
        {
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                clkBack();
            };

            UIEventListener.Get(btnUse).onClick = (GameObject go) =>
            {
                clkUse();
            };

            //分类切换
            EventDelegate.Add(toggleClothes.onChange, () =>
            {
                // onChange fires when a toggle turns off as well as on, so only the toggle that
                // turns on acts, giving one refresh per switch.
                if (toggleClothes.value)
                {
                    tab = 2;
                    refresh();
                    // The use button is hidden because refresh has just dropped the selected cell;
                    // selItem shows it again.
                    btnUse.SetActive(false);
                }
            });
            EventDelegate.Add(togglePet.onChange, () =>
            {
                if (togglePet.value)
                {
                    tab = 3;
                    refresh();
                    btnUse.SetActive(false);
                }
            });

            // Server replies reach the panel only through these handlers, which are registered in
            // Start.
            MessageManager.register((int)MESSAGE_ID.REC_BAG_INFO, recBagInfo);
            MessageManager.register((int)MESSAGE_ID.REC_USE_PET, recUsePet);
            MessageManager.register((int)MESSAGE_ID.REC_USE_CLOTH, recUseCloth);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                // Marks this panel as the current one and shows the shared background and the
                // child figure for this panel's name.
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
            // An empty bag is taken to mean the data has not been loaded yet, so a server request
            // is sent and recBagInfo opens the panel later. A player who truly owns nothing
            // therefore triggers a new request on every open.
            if (Global.userData.bag.Count == 0)
            {
                reqBag();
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
            foreach (ItemData data in Global.userData.bag)
            {
                // ItemData is a reference type (the loop writes to its field), so zeroing count
                // reaches every holder of these objects before the list is emptied.
                data.count = 0;
            }
            Global.userData.bag.Clear();
            // Restores the clothing tab and toggle states together so tab and the visible toggle
            // agree, and hides the use button since nothing is selected.
            tab = 2;
            toggleClothes.Set(true, false);
            togglePet.Set(false, false);
            btnUse.SetActive(false);
        }

        /// <summary>
        /// 请求 
        /// </summary>
        public void reqBag()
        {
            BookMsg.ReqBagInfo req = new BookMsg.ReqBagInfo();
            // Only the user id is sent; the reply arrives in recBagInfo.
            req.userID = (uint)Global.userData.userID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recBagInfo(int id, byte[] data)
        {
            BookMsg.RecBagInfo rec = new BookMsg.RecBagInfo(data);
            foreach (BookMsg.BagInfo info in rec.listBag)
            {
                // Item ids that DataManager does not know are skipped, so only items with local
                // data enter the bag.
                ItemData itemData = DataManager.instance.getItemData((int)info.itemID);
                if (itemData == null)
                {
                    continue;
                }
                Global.userData.addItem((int)info.itemID, (int)info.itemCount, true);
            }
            // The main panel is hidden and the bag shown only after the data is in, so the first
            // refresh draws real contents.
            MainPanel.instance.showPanel(false);
            showPanel(true);
            refresh();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        private void refresh()
        {
            //显示金币
            labelGold.text = Global.userData.gold.ToString();
            //清空道具描述和注释
            labelDesc.text = string.Empty;
            // Every cell is emptied first, so cells past the last matching item stay blank after a
            // tab change.
            selCell = null;
            foreach (BagCell cell in bagCell)
            {
                cell.setItem(null, null);
            }

            //设置道具
            int c = 0;
            // Tab 1 maps to item type 0, tab 2 to type 1 and tab 3 to type 2. Cells fill in bag
            // order and stop at bagCell.Length. For example, with 12 cells and 15 clothing items,
            // only the first 12 are shown.
            if (tab == 1)
            {
                foreach (ItemData data in Global.userData.bag)
                {
                    if (data.type == 0 && c < bagCell.Length)
                    {
                        bagCell[c++].setItem(data, selItem);
                    }
                }
            }
            else if (tab == 2)
            {
                foreach (ItemData data in Global.userData.bag)
                {
                    if (data.type == 1 && c < bagCell.Length)
                    {
                        bagCell[c++].setItem(data, selItem);
                    }
                }
            }
            else if (tab == 3)
            {
                foreach (ItemData data in Global.userData.bag)
                {
                    if (data.type == 2 && c < bagCell.Length)
                    {
                        bagCell[c++].setItem(data, selItem);
                    }
                }
            }
        }

        private void selItem(BagCell cell)
        {
            // Items on tab 1 cannot be selected, so the use button never appears for them.
            if (tab == 1)
            {
                return;
            }

            if (selCell != null)
            {
                // Only one cell stays highlighted: the old one is cleared before the new one is
                // marked.
                selCell.selItem(false);
            }
            selCell = cell;
            selCell.selItem(true);
            labelDesc.text = selCell.itemData.desc;
            btnUse.SetActive(true);
        }

        private void clkUse()
        {
            if (selCell == null)
            {
                // With nothing selected, the prompt names the kind of thing the current tab holds.
                if (tab == 1)
                {
                    ConfirmPanel.instance.show("请选择道具");
                }
                else if (tab == 2)
                {
                    ConfirmPanel.instance.show("请选择服装");
                }
                else if (tab == 3)
                {
                    ConfirmPanel.instance.show("请选择宠物");
                }
                return;
            }

            ItemData data = selCell.itemData;
            // Type 2 is sent as a pet request and type 1 as a clothing request; a type 0 item
            // sends nothing.
            if (data.type == 2)
            {
                //宠物
                reqPet(data.itemID);
            }
            else if (data.type == 1)
            {
                //服装
                reqCloth(data.itemID);
            }
        }

        /// <summary>
        /// 请求使用宠物
        /// </summary>
        public void reqPet(int petID)
        {
            BookMsg.ReqUsePet req = new BookMsg.ReqUsePet();
            req.userID = (uint)Global.userData.userID;
            // The item id is sent as the pet id; success comes back through recUsePet.
            req.petID = (uint)petID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recUsePet(int id, byte[] data)
        {
            BookMsg.RecUsePet rec = new BookMsg.RecUsePet(data);
            // A result of 1 means success; the returned pet id is stored, and the child figure is
            // reset and shown again so it reflects the new pet.
            if (rec.result == 1)
            {
                Global.userData.pet = (int)rec.petID;
                ChildMgr.instance.reset();
                ChildMgr.instance.show(this.name);
            }
            else
            {
                ConfirmPanel.instance.show("装备宠物失败");
            }
        }

        /// <summary>
        /// 请求服装
        /// </summary>
        /// <param name="clothID"></param>
        public void reqCloth(int clothID)
        {
            BookMsg.ReqUseCloth req = new BookMsg.ReqUseCloth();
            req.userID = (uint)Global.userData.userID;
            // The item id is sent as the clothing id; success comes back through recUseCloth.
            req.clothID = (uint)clothID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recUseCloth(int id, byte[] data)
        {
            BookMsg.RecUseCloth rec = new BookMsg.RecUseCloth(data);
            if (rec.result == 1)
            {
                // The stored clothing id comes from the reply, not the request, so the user data
                // follows what the server confirmed.
                Global.userData.cloth = (int)rec.clothID;
                ChildMgr.instance.reset();
                ChildMgr.instance.show(this.name);
            }
            else
            {
                ConfirmPanel.instance.show("装备衣服失败");
            }
        }

        private void clkBack()
        {
            // Hides this panel (which also hides the child figure) before the main panel is shown.
            showPanel(false);
            MainPanel.instance.showPanel(true);
        }
    }
}
