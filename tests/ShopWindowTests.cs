/*
 * Drives the shop window through its three tabs, gem purchases of gold and items, the
 * not-enough-gems popup and the back button. OpenWindow loads the scene and waits the quarter
 * second the window needs to build its cards. Cards reads the children of Content again on each
 * call because switching tabs rebuilds them. UINewShopingWindow.TypeBuy is static, so setting it
 * before loading chooses the tab the window opens on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopWindowTests : GameTest
{
    private static UINewShopingWindow OpenWindow()
    {
        Load(Scenes.ShopWindow);
        PlayerLoop.RunSeconds(0.25f);
        return Object.FindObjectOfType<UINewShopingWindow>();
    }

    private static GameObject[] Cards()
    {
        var content = GameObject.Find("Content").transform;
        // Children are read by index to keep their order, which the position and buy assertions
        // rely on.
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject).ToArray();
    }

    [Fact]
    public void TheWindowOpensOnTheTabLastChosenAfterAQuarterSecondOfRealTime()
    {
        Progress.game.currency = 1234567;
        StorageLocal.Instance.setDiamonValue(1234);
        UINewShopingWindow.TypeBuy = TypeBuy.item;
        // With timeScale 0, the cards still appear after 0.25 seconds, so the delay runs on real
        // time.
        Time.timeScale = 0f;

        Load(Scenes.ShopWindow);
        // No cards exist right after load.
        Assert.Empty(Cards());
        PlayerLoop.RunSeconds(0.25f);

        Assert.Equal(GameManager.gameState.ShopCoins, GameManager.instance.currentState);
        // Both amounts are shown with comma thousands separators.
        Assert.Equal(("1,234,567", "1,234"), (Label("txtGold").text, Label("txtDiamon").text));
        // GetComponent<UIGoldModelPref> finds each card type, so every card class derives from
        // UIGoldModelPref; IsType then checks the exact class.
        Assert.All(Cards(), card => Assert.IsType<UIItemsModelPref>(card.GetComponent<UIGoldModelPref>()));
        Assert.Equal(2, Cards().Length);
    }

    [Theory]
    [InlineData("BtnCoin", typeof(UIGoldModelPref), "BGGold", TypeBuy.coins)]
    [InlineData("BtnDiamon", typeof(UIDiamonModelPref), "BGDiamon", TypeBuy.diamon)]
    [InlineData("BtnItem", typeof(UIItemsModelPref), "BGItems", TypeBuy.item)]
    public void EachTabShowsOnlyItsCardsAndMovesTheBlock(string tab, System.Type card, string background, TypeBuy typeBuy)
    {
        var window = OpenWindow();

        Scenes.Click(tab);

        Assert.Equal(2, Cards().Length);
        // The two cards are placed 800 units apart along x.
        Assert.Equal(new[] { 0f, 800f }, Cards().Select(c => c.transform.localPosition.x));
        Assert.All(Cards(), c => Assert.IsType(card, c.GetComponent<UIGoldModelPref>()));
        Assert.Equal(background, window.BG.sprite.name);
        Assert.Equal(typeBuy, UINewShopingWindow.TypeBuy);
        foreach (var button in new[] { window.BtnCoin, window.BtnDiamon, window.BtnItem })
        {
            bool chosen = button.name == tab;
            // The chosen tab hides its Block overlay and sets STAND on its animator; every other
            // tab shows the overlay.
            Assert.Equal(!chosen, button.transform.Find("Block").gameObject.activeSelf);
            Assert.Equal(chosen, button.GetComponent<Animator>().GetBool("STAND"));
        }
        PlayerLoop.RunFrames(1);
        // The scroll snap finds both cards only after a frame.
        Assert.Equal(2, window.DirectionScrollSnap.GetComponentsInChildren<UIGoldModelPref>().Length);
    }

    [Fact]
    public void BuyingGoldWithEnoughGemsPaysAddsSavesAndRedraws()
    {
        StorageLocal.Instance.setDiamonValue(45);
        OpenWindow();

        Cards()[1].GetComponent<UIGoldModelPref>().BtnBuy.onClick.Invoke();

        // The second gold card costs 35 gems (45 minus 35 leaves 10) and gives 2000 gold, which is
        // saved and shown at once.
        Assert.Equal(10, StorageLocal.Instance.getDiamonValue());
        Assert.Equal(2000, new ProgressManager().game.currency);
        Assert.Equal(("2,000", "10"), (Label("txtGold").text, Label("txtDiamon").text));
        Assert.False(Active("NotEnoughPanel"));
    }

    [Fact]
    public void BuyingAnItemWithEnoughGemsAddsAndEquipsIt()
    {
        StorageLocal.Instance.setDiamonValue(8);
        UINewShopingWindow.TypeBuy = TypeBuy.item;
        OpenWindow();

        Cards()[1].GetComponent<UIGoldModelPref>().BtnBuy.onClick.Invoke();

        // The second item card costs all 8 gems and adds one shield.
        Assert.Equal(0, StorageLocal.Instance.getDiamonValue());
        Assert.Equal(1, StorageLocal.Instance.getNEWItemsCount(CONSTANTS.SHIELD));
        // The shield fills the first support slot, and the second stays empty.
        Assert.Equal((CONSTANTS.SHIELD, CONSTANTS.NONE), (StorageLocal.Instance.getNEWItemsSuport(0), StorageLocal.Instance.getNEWItemsSuport(1)));
        Assert.Equal("0", Label("txtDiamon").text);
    }

    [Theory]
    [InlineData(TypeBuy.coins)]
    [InlineData(TypeBuy.item)]
    public void BuyingWithTooFewGemsOpensThePopupAndPaysNothing(TypeBuy tab)
    {
        StorageLocal.Instance.setDiamonValue(4);
        UINewShopingWindow.TypeBuy = tab;
        OpenWindow();

        Cards()[0].GetComponent<UIGoldModelPref>().BtnBuy.onClick.Invoke();

        // Four gems are too few for the first card on either tab: the popup opens and gems, gold
        // and nitro count stay unchanged.
        Assert.True(Active("NotEnoughPanel"));
        Assert.Equal(4, StorageLocal.Instance.getDiamonValue());
        Assert.Equal((0, 0), (Progress.game.currency, StorageLocal.Instance.getNEWItemsCount(CONSTANTS.NITRO)));
    }

    [Fact]
    public void ThePopupBlocksTheAvatarClosesAndItsAcceptSwitchesToTheGemTab()
    {
        var window = OpenWindow();
        var tween = window.NotEnoughPanel.GetComponentInChildren<TweenScale>(true);

        window.ActiveNotEnough();
        PlayerLoop.RunSeconds(0.5f);
        // The popup's scale tween reaches full size within half a second.
        Assert.Equal(Vector3.one, tween.transform.localScale);
        Scenes.Click("EditAvatar");
        // While the popup is open, the avatar panel does not open.
        Assert.False(window.EditAvatarPanel.activeSelf);

        Scenes.Click("ExitNotEnough");
        Assert.False(window.NotEnoughPanel.activeSelf);
        // Closing the popup resets the tween to zero scale and lets the avatar panel open again.
        Assert.Equal(Vector3.zero, tween.transform.localScale);
        Scenes.Click("EditAvatar");
        Assert.Equal("Avatar_0", window.EditAvatarPanel.GetComponent<EditAvatarBehaviourScript>().Avatar.sprite.name);

        window.ActiveNotEnough();
        Scenes.Click("AcceptBuyDiamon");
        // Accept closes the popup, clears the block and switches to the gem tab.
        Assert.False(window.NotEnoughPanel.activeSelf || window.isBlock);
        Assert.Equal(TypeBuy.diamon, UINewShopingWindow.TypeBuy);
    }

    [Theory]
    [InlineData(GameManager.gameState.Shop, "ShopNew 2")]
    [InlineData(GameManager.gameState.Levels, "Levels")]
    [InlineData(GameManager.gameState.Menu, "Locations")]
    [InlineData(GameManager.gameState.Finish, "Locations")]
    public void BackGoesToTheSceneOfTheStateBeforeTheShop(GameManager.gameState before, string scene)
    {
        // The state is set before the window opens so that Back has a state to return to.
        GameManager.instance.OnStateChange(before);
        OpenWindow();

        Scenes.Click("ShopBack");
        PlayerLoop.RunFrames(1);

        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
