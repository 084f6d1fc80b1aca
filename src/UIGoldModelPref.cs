using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coin offer card of the shop window: ValueAdd coins for ValueSub gems.
/// </summary>
public class UIGoldModelPref : MonoBehaviour
{
    public Text txtName;
    public Text txtValue;
    public Text txtPrice;
    public Image Icon;
    public Button BtnBuy;

    private int valueAdd;
    private int valueSub;

    public void Init(string nameItem, int valueAdd, Sprite icon, int valueSub)
    {
        txtName.text = nameItem;
        txtValue.text = valueAdd.ToString("#,##0");
        txtPrice.text = valueSub.ToString("#,##0");
        Icon.sprite = icon;
        this.valueAdd = valueAdd;
        this.valueSub = valueSub;
        BtnBuy.onClick.AddListener(Buy);
    }

    /// <summary>
    /// With enough gems the price is paid, the goods are added and the window redraws its
    /// balances; with too few the window's not-enough popup opens.
    /// </summary>
    public virtual void Buy()
    {
        var window = FindObjectOfType<UINewShopingWindow>();
        int gems = StorageLocal.Instance.getDiamonValue();
        if (gems < valueSub)
        {
            window.ActiveNotEnough();
            return;
        }
        StorageLocal.Instance.setDiamonValue(gems - valueSub);
        Add(valueAdd);
        window.Refresh();
    }

    protected virtual void Add(int value)
    {
        ProgressManager.instance.game.currency += value;
        ProgressManager.instance.Save(ProgressManager.SaveType.Game);
    }
}
