/*
 * Switches a panel between an upgraded view and a locked view: setIsLock hides both, then shows
 * exactly one, with unlocked as the default.
 */
using UnityEngine;

public class UIUpgradedComponentPanel : MonoBehaviour
{
   [SerializeField] private bool isLock = false;


   public GameObject LeftUpgraded;
   public GameObject LockedPanel;

   public void Init()
   {
      LeftUpgraded.SetActive(false);
      LockedPanel.SetActive(false);
   }

   public void setIsLock(bool isLock = false)
   {
      this.isLock = isLock;
      Init();
      LeftUpgraded.SetActive(!isLock);
      LockedPanel.SetActive(isLock);
   }
}
