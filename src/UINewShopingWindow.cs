/*
 * Shop window with three tabs (coins, diamonds, items) that fills a horizontal scroll-snap with
 * cards built from NEWPriceConfig assets loaded from Resources. The tab choice lives in static
 * fields (the three Display flags and TypeBuy), so it is shared by every instance and kept between
 * scene loads. Each tab click resets the button visuals and animator, sets exactly one Display
 * flag, and rebuilds the cards through FillFromStartToEnd. Init loads the configs and opens the
 * tab recorded in TypeBuy after a short delay. Refresh writes the gold and diamond balances and
 * fires the callback passed to Show. isBlock is set while the not-enough panel is open.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Datas;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class UINewShopingWindow : MonoBehaviour, IShopWindowView
{
   public Image BG;
   public GameObject EditAvatarPanel;

   [Header("==Button==")] public Button BtnCoin;
   public Button BtnDiamon;
   public Button BtnItem;

   [Header("==Gold==")] public Sprite BGGold;
   public GameObject GoldModelPref;
   /// <summary>
   /// The only flag set by default, so gold cards are built until a tab click changes the flags.
   /// </summary>
   public static bool DisplayGold = true;

   [Header("==Diamon==")] public Sprite BGDiamon;
   public GameObject DiamonModelPref;
   public static bool DisplayDiamon = false;

   [Header("==Items==")] public Sprite BGItems;
   public GameObject ItemsModelPref;
   public static bool DisplayItems = false;

   /// <summary>
   /// Read by Open to choose the starting tab; each tab click writes it.
   /// </summary>
   public static TypeBuy TypeBuy = TypeBuy.coins;

   [Header("===Direction Scroll Snap===")] public GameObject DirectionScrollSnap;
   private ScrollRect ScrollRectScrollSnap;

   /// <summary>
   /// Caches the ScrollRect on DirectionScrollSnap on first use; its content is the parent of every
   /// card.
   /// </summary>
   ScrollRect p_ScrollRectScrollSnap
   {
      get
      {
         if (ScrollRectScrollSnap == null)
         {
            ScrollRectScrollSnap = DirectionScrollSnap.GetComponent<ScrollRect>();
         }

         return ScrollRectScrollSnap;
      }
   }

   private HorizontalScrollSnap HorizontalScrollSnap;

   /// <summary>
   /// Cached like p_ScrollRectScrollSnap; the snap is used both to clear cards and to relayout
   /// them.
   /// </summary>
   private HorizontalScrollSnap p_HorizontalScrollSnap
   {
      get
      {
         if (HorizontalScrollSnap == null)
         {
            HorizontalScrollSnap = DirectionScrollSnap.GetComponent<HorizontalScrollSnap>();
         }

         return HorizontalScrollSnap;
      }
   }

   //non movementt acis pose
   public float nonMovementAxisPos;
   private bool CanBuyGold = true;
   public UIShopBuyCoinBotRightAnimator UIShopBuyCoinBot;

   [Header("==GoldAndDiamon==")] public Text txtGold;

   public Text txtDiamon;

   [Header("Not Enought Panel")] public GameObject NotEnoughPanel;
   [HideInInspector] public bool isBlock;

   private float distance;

   /// <summary>
   /// Set by Show and invoked at the end of every Refresh; a later Show replaces the earlier
   /// callback.
   /// </summary>
   private System.Action onBalanceChanged;

   void Start()
   {
      Addlistener();
      Init();

      GameManager.instance.OnStateChange(GameManager.gameState.ShopCoins);
   }

   /// <summary>
   /// Only a true isCoins changes TypeBuy; false leaves the previous tab choice. A Show made within
   /// Init's 0.25 s delay still decides which tab Open selects.
   /// </summary>
   public void Show(bool isCoins, System.Action onChanged)
   {
      if (isCoins)
         TypeBuy = TypeBuy.coins;
      onBalanceChanged = onChanged;
   }

   public void Addlistener()
   {
      // Each call adds one more listener per button; Start calls it once.
      BtnCoin.onClick.AddListener(() => { Coins_Click(); });
      BtnDiamon.onClick.AddListener(() => { Diamons_Click(); });
      BtnItem.onClick.AddListener(() => { Items_Click(); });
   }

   public void EditAvatar_Click()
   {
      // While the not-enough panel is open, avatar editing is ignored.
      if (isBlock)
         return;
      EditAvatarPanel.SetActive(true);
      EditAvatarPanel.GetComponent<EditAvatarBehaviourScript>().Init();
   }

   [SerializeField] private List<NEWPriceConfig> nEWPriceConfigs = new List<NEWPriceConfig>();

   public void Init()
   {
      // Overwrites any inspector list with every NEWPriceConfig asset under the Resources path
      // "NEWPriceConfigItems"; FillFromStartToEnd filters this list per tab.
      nEWPriceConfigs = Resources.LoadAll<NEWPriceConfig>("NEWPriceConfigItems").ToList();
      CheckCanBuyGold();
      NotEnoughPanel.SetActive(false);
      // Removes cards already present in the snap before any tab is built.
      DestroyChild();

      Refresh();
      // Waits in real time, so the tab opens even when Time.timeScale is zero.
      StartCoroutine(DelayStart());
   }

   public void Open()
   {
      // Any TypeBuy value other than the three listed falls back to the coins tab.
      switch (TypeBuy)
      {
         case TypeBuy.coins:
            Coins_Click();
            break;
         case TypeBuy.diamon:
            Diamons_Click();
            break;
         case TypeBuy.item:
            Items_Click();
            break;
         default:
            Coins_Click();
            break;
      }
   }

   IEnumerator DelayStart()
   {
      yield return new WaitForSecondsRealtime(0.25f);
      Open();
   }

   /// <summary>
   /// Clears the old cards, then creates one card per matching config in load order. The flags are
   /// tested in the order gold, diamond, items. If none is set, no cards are built. Either way the
   /// snap layout is then recalculated, so it takes in the new cards.
   /// </summary>
   private void FillFromStartToEnd()
   {
      DestroyChild();


      if (DisplayGold == true)
      {
         BG.sprite = BGGold;
         for (int i = 0; i < nEWPriceConfigs.Count; i++)
         {
            if (nEWPriceConfigs[i].isGold)
            {
               // Cards are parented to the scroll content so the snap controls them; gold cards
               // get an empty name string.
               GameObject GoldModelPrefInstance = Instantiate(GoldModelPref, p_ScrollRectScrollSnap.content);

               GoldModelPrefInstance.transform.position = Vector3.zero;
               GoldModelPrefInstance.GetComponent<UIGoldModelPref>().Init(
                  "",
                  nEWPriceConfigs[i].ValueAdd, nEWPriceConfigs[i].ImageIcon, nEWPriceConfigs[i].ValueSub);

               RectTransform RtGoldModelPref = GoldModelPrefInstance.GetComponent<RectTransform>();
            }
         }
      }
      else if (DisplayDiamon == true)
      {
         BG.sprite = BGDiamon;
         for (int i = 0; i < nEWPriceConfigs.Count; i++)
         {
            if (nEWPriceConfigs[i].isDiamon)
            {
               GameObject DiamonModelPrefInstance = Instantiate(DiamonModelPref, p_ScrollRectScrollSnap.content);
               var DiamonInstanceMaster = DiamonModelPrefInstance.GetComponent<UIDiamonModelPref>();
               DiamonInstanceMaster.Init(
                  nEWPriceConfigs[i].nameItem,
                  nEWPriceConfigs[i].ValueAdd, nEWPriceConfigs[i].ImageIcon, nEWPriceConfigs[i].ValueSub);
            }
         }
      }
      else if (DisplayItems == true)
      {
         BG.sprite = BGItems;

         for (int i = 0; i < nEWPriceConfigs.Count; i++)
         {
            if (nEWPriceConfigs[i].IsItem)
            {
               GameObject ItemsModelPrefInstance = Instantiate(ItemsModelPref, p_ScrollRectScrollSnap.content);
               var ItemsInstanceMaster = ItemsModelPrefInstance.GetComponent<UIItemsModelPref>();

               ItemsInstanceMaster.Init(
                  nEWPriceConfigs[i].nameItem,
                  nEWPriceConfigs[i].ValueAdd,
                  nEWPriceConfigs[i].ImageIcon, nEWPriceConfigs[i].ValueSub,
                  nEWPriceConfigs[i].eNUMNEWItemsSuport);
            }
         }
      }

      // Runs for every tab, and also when no flag is set, so the snap matches the cards now in its
      // content.
      p_HorizontalScrollSnap.UpdateLayout();
   }

   void DestroyChild()
   {
      // RemoveAllChildren detaches the cards from the snap and returns them; Destroy then removes
      // each one at the end of the frame.
      p_HorizontalScrollSnap.RemoveAllChildren(out GameObject[] pControllableObjects);
      for (int i = 0; i < pControllableObjects.Length; i++)
      {
         Destroy(pControllableObjects[i]);
      }
   }

   private void CheckCanBuyGold()
   {
   }

   /// <summary>
   /// Shows the child named "Block" on all three buttons; each click handler then hides it on its
   /// own button only. Each button needs a child with that exact name.
   /// </summary>
   void OnOffBlockBtn()
   {
      BtnCoin.gameObject.transform.Find("Block").gameObject.SetActive(true);

      BtnDiamon.gameObject.transform.Find("Block").gameObject.SetActive(true);

      BtnItem.gameObject.transform.Find("Block").gameObject.SetActive(true);
   }

   /// <summary>
   /// Clicks follow one pattern: sound, blocks reset, shared animator change, the clicked button
   /// set to stand and the other two set off, flags and TypeBuy set, then the card rebuild.
   /// </summary>
   public void Coins_Click()
   {
      Audio.PlayAsync("btn_push");
      OnOffBlockBtn();
      UIShopBuyCoinBot.StartChange();
      BtnCoin.gameObject.transform.Find("Block").gameObject.SetActive(false);

      BtnCoin.GetComponent<UIBtnCoinsAnimCtrl>().StartToStand();

      BtnDiamon.GetComponent<UIBtnCoinsAnimCtrl>().StandToOff();
      BtnItem.GetComponent<UIBtnCoinsAnimCtrl>().StandToOff();

      DisplayGold = true;
      DisplayDiamon = false;
      DisplayItems = false;
      TypeBuy = TypeBuy.coins;
      FillFromStartToEnd();
   }

   public void Diamons_Click()
   {
      OnOffBlockBtn();
      Audio.PlayAsync("btn_push");


      UIShopBuyCoinBot.StartChange();
      BtnDiamon.gameObject.transform.Find("Block").gameObject.SetActive(false);

      BtnDiamon.GetComponent<UIBtnCoinsAnimCtrl>().StartToStand();

      BtnCoin.GetComponent<UIBtnCoinsAnimCtrl>().StandToOff();
      BtnItem.GetComponent<UIBtnCoinsAnimCtrl>().StandToOff();

      DisplayGold = false;
      DisplayDiamon = true;
      DisplayItems = false;
      TypeBuy = TypeBuy.diamon;
      FillFromStartToEnd();
   }

   public void Items_Click()
   {
      Audio.PlayAsync("btn_push");
      OnOffBlockBtn();

      BtnItem.gameObject.transform.Find("Block").gameObject.SetActive(false);

      UIShopBuyCoinBot.StartChange();
      BtnItem.GetComponent<UIBtnCoinsAnimCtrl>().StartToStand();

      BtnCoin.GetComponent<UIBtnCoinsAnimCtrl>().StandToOff();
      BtnDiamon.GetComponent<UIBtnCoinsAnimCtrl>().StandToOff();

      DisplayGold = false;
      DisplayDiamon = false;
      DisplayItems = true;
      TypeBuy = TypeBuy.item;
      FillFromStartToEnd();
   }

   public void Refresh()
   {
      // Gold comes from ProgressManager while diamonds come from StorageLocal; both are formatted
      // with thousands grouping.
      txtGold.text = ProgressManager.instance.game.currency.ToString("#,##0");
      txtDiamon.text = StorageLocal.Instance.getDiamonValue().ToString("#,##0");
      onBalanceChanged?.Invoke();
   }

   public void Back()
   {
      Audio.PlayAsync("btn_push");
      Debug.Log(GameManager.instance.previousState);
      // Maps the state the shop was entered from to the scene to load; Menu and any unlisted state
      // both go to "Locations".
      if (GameManager.instance.previousState == GameManager.gameState.Menu)
      {
         GameManager.instance.LoadLevel("Locations", true);
      }
      else if (GameManager.instance.previousState == GameManager.gameState.Levels)
      {
         GameManager.instance.LoadLevel("Levels", true);
      }
      else if (GameManager.instance.previousState == GameManager.gameState.Shop)
      {
         GameManager.instance.LoadLevel("ShopNew 2", true);
      }
      else
      {
         GameManager.instance.LoadLevel("Locations", true);
      }
   }

   public void ExitNotEnough()
   {
      Audio.PlayAsync("btn_push");
      // Clearing isBlock lets avatar editing work again.
      isBlock = false;
      finishNotEnoughAnim();
   }

   public void finishNotEnoughAnim()
   {
      // Resets the tween so the next ActiveNotEnough plays the scale animation from its start.
      NotEnoughPanel.GetComponentInChildren<TweenScale>().ResetToBeginning();
      NotEnoughPanel.SetActive(false);
   }

   public void AcceptBuyDiamon()
   {
      Audio.PlayAsync("btn_push");
      isBlock = false;
      // Switches to the diamond tab before hiding the panel, so the player lands on the diamond
      // cards.
      Diamons_Click();
      finishNotEnoughAnim();
   }

   public void ActiveNotEnough()
   {
      Audio.PlayAsync("btn_push");
      // isBlock stays true until ExitNotEnough or AcceptBuyDiamon clears it.
      isBlock = true;
      NotEnoughPanel.SetActive(true);
      NotEnoughPanel.GetComponentInChildren<TweenScale>().PlayForward();
   }
}
