/*
 * Plain record types for items, levels and titles, with no methods or validation; every field is
 * public and starts at its type's default, which is null for strings.
 */
using UnityEngine;

namespace BookGame
{
    public class ItemData
    {
        public int itemID;
        public int type;
        public string name;
        public string desc;
        public string icon;
        public int price;
        public int max;
        public int title;
        public int count;
    }

    public class LevelData
    {
        public int level;
        public int exp_pre_quest;
        public int next_level_exp;
    }

    public class TitleData
    {
        public int titleID;
        public string name;
        public int star;
    }
}
