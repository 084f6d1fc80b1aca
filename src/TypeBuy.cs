/// <summary>
/// Purchase kinds; none is 0, then coins, diamon and item are 1 to 3.
/// </summary>
public enum TypeBuy
{
    none,coins,diamon,item
}
