using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of the items bar: how many the player has, and a mark while it is equipped.
/// </summary>
public class UINEWItems : MonoBehaviour
{
    public ItemsIntance NEWItemInfo;
    public Text txtCount;
    public GameObject Equipped;

    public void Init()
    {
        string key = CONSTANTS.KeyOf(NEWItemInfo.ENUMNEWItemsSuport);
        txtCount.text = StorageLocal.Instance.getNEWItemsCount(key).ToString();
        Upgradestatus(StorageLocal.Instance.getNEWItemsSuport(0) == key || StorageLocal.Instance.getNEWItemsSuport(1) == key);
    }

    public void Upgradestatus(bool isEquipped)
    {
        Equipped.SetActive(isEquipped);
    }
}
