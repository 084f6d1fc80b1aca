using UnityEngine;

namespace Datas
{
    /// <summary>
    /// One shop offer: the tab that shows it, what it adds (coins, gems or an item) and what it
    /// costs.
    /// </summary>
    public class NEWPriceConfig : ScriptableObject
    {
        public bool isGold;
        public bool isDiamon;
        public bool IsItem;
        public string nameItem;
        public int ValueAdd;
        public int ValueSub;
        public Sprite ImageIcon;
        public ENUMNEWItemsSuport eNUMNEWItemsSuport;
    }
}
