/// <summary>
/// Four members, QuessType1 to QuessType4, hold values 0 to 3 in order.
/// </summary>
public enum TotalQuessType
{
    QuessType1,QuessType2,QuessType3,QuessType4
}
