/*
 * Shows the diamond balance and the two equipped support-item slots at the bottom of a panel.
 * Start collects the child UINEWItems, runs Upgrade to initialise each one and print the balance,
 * then runs UpdateIcon to draw both slots. Each slot's content is read from StorageLocal by slot
 * index 0 or 1. GetCurrentInstance turns that stored key into an itemsIntances entry holding the
 * enum and sprite, and both UpdateIcon and UpgradeStatus read through it. UINEWItems is filled in
 * Start, so Upgrade and UpgradeStatus act on the children found there.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBottomInstanceItems : MonoBehaviour
{
   public Text txtDiamon;

   /// <summary>
   /// Slot views indexed directly by UpdateIcon as 0 and 1, so at least two entries are needed.
   /// </summary>
   public UIBottomInstace[] uIBottomInstaces = new UIBottomInstace[2];
   /// <summary>
   /// Lookup table for GetCurrentInstance: one enum and sprite per support item. Entry 0 doubles as
   /// the fallback result.
   /// </summary>
   public ItemsIntance[] itemsIntances = new ItemsIntance[6];

   public UINEWItems[] UINEWItems;

   void Start()
   {
      // Replaces any inspector value with the components found on this object and its active
      // children.
      UINEWItems = GetComponentsInChildren<UINEWItems>();
      
      // Upgrade runs before UpdateIcon, so the item cards and the balance are set before the slot
      // icons.
      Upgrade();
      

      UpdateIcon();
   }


   /// <summary>
   /// Every child item whose enum matches neither equipped slot gets Upgradestatus(false), and
   /// items matching either slot are not touched. For example, with slot 0 holding health and slot
   /// 1 none, every card except the health and none cards is called with false.
   /// </summary>
   public void UpgradeStatus()
   {
      ItemsIntance iInstance1 = GetCurrentInstance(0);
      ItemsIntance iInstance2 = GetCurrentInstance(1);
      for (int i = 0; i < UINEWItems.Length; i++)
      {
         if (iInstance1.ENUMNEWItemsSuport != UINEWItems[i].NEWItemInfo.ENUMNEWItemsSuport &&
             iInstance2.ENUMNEWItemsSuport != UINEWItems[i].NEWItemInfo.ENUMNEWItemsSuport)
         {
            UINEWItems[i].Upgradestatus(false);
         }
      }
   }
   public void Upgrade()
   {
      for (int i = 0; i < UINEWItems.Length; i++)
      {
         UINEWItems[i].Init();
      }
      
      // "#,##0" groups thousands with no decimals, so 1234567 prints as 1,234,567 in an English
      // culture.
      txtDiamon.text = StorageLocal.Instance.getDiamonValue().ToString("#,##0");
   }

   /// <summary>
   /// Each slot either shows Block and hides Avatar when its item is none, or hides Block and shows
   /// Avatar with the item's sprite. The slot's enum is copied in both cases, so it always mirrors
   /// the stored item.
   /// </summary>
   public void UpdateIcon()
   {
      var item0 = GetCurrentInstance(0);
      var item1 = GetCurrentInstance(1);
      // if trong
      if (item0.ENUMNEWItemsSuport == ENUMNEWItemsSuport.none)
      {
         uIBottomInstaces[0].Block.SetActive(true);
         uIBottomInstaces[0].Avatar.SetActive(false);
         uIBottomInstaces[0].ENUMNEWItemsSuport = item0.ENUMNEWItemsSuport;
      }
      else
      {
         uIBottomInstaces[0].Block.SetActive(false);
         uIBottomInstaces[0].Avatar.SetActive(true);
         // Avatar must carry an Image component for the sprite to be set.
         uIBottomInstaces[0].Avatar.GetComponent<Image>().sprite = item0.spriteRenderer;
         uIBottomInstaces[0].ENUMNEWItemsSuport = item0.ENUMNEWItemsSuport;
      }

      if (item1.ENUMNEWItemsSuport == ENUMNEWItemsSuport.none)
      {
         uIBottomInstaces[1].Block.SetActive(true);
         uIBottomInstaces[1].Avatar.SetActive(false);
         uIBottomInstaces[1].ENUMNEWItemsSuport = item1.ENUMNEWItemsSuport;
      }
      else
      {
         uIBottomInstaces[1].Block.SetActive(false);
         uIBottomInstaces[1].Avatar.SetActive(true);
         uIBottomInstaces[1].Avatar.GetComponent<Image>().sprite = item1.spriteRenderer;
         uIBottomInstaces[1].ENUMNEWItemsSuport = item1.ENUMNEWItemsSuport;
      }
   }


   /// <summary>
   /// Maps the stored key for the given slot to the itemsIntances entry with the matching enum. An
   /// unknown key, or a key with no matching entry, returns itemsIntances[0], so the array must not
   /// be empty.
   /// </summary>
   private ItemsIntance GetCurrentInstance(int slot)
   {
      string key = StorageLocal.Instance.getNEWItemsSuport(slot);
      ItemsIntance iInstance = itemsIntances[0];
      // Each branch returns only the first entry with the matching enum, because its loop breaks
      // on the first hit; later duplicates are never reached.
      if (key == CONSTANTS.HEALTH)
      {
         for (int i = 0; i < itemsIntances.Length; i++)
         {
            if (itemsIntances[i].ENUMNEWItemsSuport == ENUMNEWItemsSuport.health)
            {
               iInstance = itemsIntances[i];
               break;
            }
         }
      }
      else if (key == CONSTANTS.NITRO)
      {
         for (int i = 0; i < itemsIntances.Length; i++)
         {
            if (itemsIntances[i].ENUMNEWItemsSuport == ENUMNEWItemsSuport.nitro)
            {
               iInstance = itemsIntances[i];
               break;
            }
         }
      }
      else if (key == CONSTANTS.MAGNET)
      {
         for (int i = 0; i < itemsIntances.Length; i++)
         {
            if (itemsIntances[i].ENUMNEWItemsSuport == ENUMNEWItemsSuport.magnet)
            {
               iInstance = itemsIntances[i];
               break;
            }
         }
      }
      else if (key == CONSTANTS.SHIELD)
      {
         for (int i = 0; i < itemsIntances.Length; i++)
         {
            if (itemsIntances[i].ENUMNEWItemsSuport == ENUMNEWItemsSuport.shield)
            {
               iInstance = itemsIntances[i];
               break;
            }
         }
      }
      else if (key == CONSTANTS.LASER)
      {
         for (int i = 0; i < itemsIntances.Length; i++)
         {
            if (itemsIntances[i].ENUMNEWItemsSuport == ENUMNEWItemsSuport.laser)
            {
               iInstance = itemsIntances[i];
               break;
            }
         }
      }
      else if (key==CONSTANTS.BIGBOMB)
      {
         for (int i = 0; i < itemsIntances.Length; i++)
         {
            if (itemsIntances[i].ENUMNEWItemsSuport == ENUMNEWItemsSuport.bigbomb)
            {
               iInstance = itemsIntances[i];
               break;
            }
         }
      }
      else if (key == CONSTANTS.NONE)
      {
         for (int i = 0; i < itemsIntances.Length; i++)
         {
            if (itemsIntances[i].ENUMNEWItemsSuport == ENUMNEWItemsSuport.none)
            {
               iInstance = itemsIntances[i];
               break;
            }
         }
      }

      return iInstance;
   }
}

/// <summary>
/// View for one bottom slot; ENUMNEWItemsSuport records which item the slot currently shows.
/// </summary>
[System.Serializable]
public class UIBottomInstace
{
   public ENUMNEWItemsSuport ENUMNEWItemsSuport;
   public GameObject Block;
   public GameObject Avatar;
}

/// <summary>
/// Pairs a support-item enum with the Sprite that UpdateIcon puts on a slot's Avatar image.
/// </summary>
[System.Serializable]
public class ItemsIntance
{
   public ENUMNEWItemsSuport ENUMNEWItemsSuport;
   public Sprite spriteRenderer;
}
