/// <summary>
/// A gem offer card. Gems are bought with money and there is no billing here, so the card only
/// shows its offer.
/// </summary>
public class UIDiamonModelPref : UIGoldModelPref
{
    public override void Buy()
    {
    }
}
