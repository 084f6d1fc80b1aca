using UnityEngine;

/// <summary>
/// An item offer card: ValueAdd of the item for ValueSub gems.
/// </summary>
public class UIItemsModelPref : UIGoldModelPref
{
    private ENUMNEWItemsSuport item;

    public void Init(string nameItem, int valueAdd, Sprite icon, int valueSub, ENUMNEWItemsSuport item)
    {
        Init(nameItem, valueAdd, icon, valueSub);
        this.item = item;
    }

    protected override void Add(int value)
    {
        StorageLocal.Instance.AddNEWItems(CONSTANTS.KeyOf(item), value);
    }
}
