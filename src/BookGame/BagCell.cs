/*
 * Shows one bag slot with an item's icon, count and selection highlight, and passes clicks to the
 * callback given in setItem.
 */
using System;
using UnityEngine;

namespace BookGame
{
	public class BagCell : MonoBehaviour 
	{
		[HideInInspector]
		public UISprite icon;
		
        private GameObject sel;
        private UILabel count;

        public ItemData itemData;

        private Action<BagCell> onClk;

        public void setItem(ItemData data, Action<BagCell> clkItem = null, bool showCount = true)
        {
            // Child lookups happen once, on the first setItem, with sel marking that they are
            // done; selItem therefore relies on setItem having run first.
            if (sel == null)
            {
                icon    = transform.Find("Icon").GetComponent<UISprite>();
                sel     = transform.Find("Sel").gameObject;
                count   = transform.Find("Count").GetComponent<UILabel>();
            }

            sel.SetActive(false);
            onClk = clkItem;

            // Null data hides the icon and count but leaves the previous itemData in place.
            if (data == null)
            {
                icon.gameObject.SetActive(false);
                sel.SetActive(false);
                count.gameObject.SetActive(false);
            }
            else
            {
                icon.gameObject.SetActive(true);
                count.gameObject.SetActive(showCount);

                itemData = data;
                
                icon.spriteName     = itemData.icon.ToString();
                count.text          = itemData.count.ToString();
            }
        }

        public void selItem(bool bSel)
        {
            sel.SetActive(bSel);
        }

        void OnClick()
        {
            // Clicks do nothing unless setItem was given a callback.
            if(onClk != null)
            {
                onClk(this);
            }
        }
	}
}
