/// <summary>
/// The shop window of scene "ShopCanvasWindow", under the name other screens look it up by.
/// </summary>
public class ShopWindowView : UINewShopingWindow
{
}
