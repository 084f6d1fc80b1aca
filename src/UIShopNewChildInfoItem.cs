using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The caption of a garage panel: the car's name, and its price or that it is selected, owned or
/// coming soon. It is added to the panel from code, so it finds its "Name" and "Price" labels.
/// </summary>
public class UIShopNewChildInfoItem : MonoBehaviour
{
    public void Init(int carNum, string carName, bool isBuyed, int price, bool isActive, bool isRealActive, Car2DControllerExample controller, bool isComming)
    {
        transform.Find("Name").GetComponent<Text>().text = carName;
        transform.Find("Price").GetComponent<Text>().text =
            isComming ? "Coming soon" : isRealActive ? "Selected" : isBuyed ? "Owned" : price.ToString("#,##0");
    }
}
