using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The caption of a garage panel: the car's name, and its price or that it is selected, owned or
/// coming soon. It is added to the panel from code, so it finds its "Name" and "Price" labels, and
/// keeps the price caption in step with the saved progress after each buy and select.
/// </summary>
public class UIShopNewChildInfoItem : MonoBehaviour
{
    private int carNum;
    private Text priceLabel;
    private int price;
    private bool isComming;

    public void Init(int carNum, string carName, bool isBuyed, int price, bool isActive, bool isRealActive, Car2DControllerExample controller, bool isComming)
    {
        this.carNum = carNum;
        this.price = price;
        this.isComming = isComming;
        priceLabel = transform.Find("Price").GetComponent<Text>();
        transform.Find("Name").GetComponent<Text>().text = carName;
        SetPrice(isBuyed, isRealActive);
    }

    private void Update()
    {
        ProgressManager.Game game = ProgressManager.instance.game;
        SetPrice(game.boughtCars[carNum], carNum == game.RealActiveCar);
    }

    private void SetPrice(bool isBuyed, bool isRealActive)
    {
        priceLabel.text =
            isComming ? "Coming soon" : isRealActive ? "Selected" : isBuyed ? "Owned" : price.ToString("#,##0");
    }
}
