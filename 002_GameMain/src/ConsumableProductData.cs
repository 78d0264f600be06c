using System;

/// <summary>
/// A one-time diamond pack of the store (IAPComponent): its product id, the diamonds it gives,
/// its prices and the discount percent shown on it.
/// </summary>
[Serializable]
public class ConsumableProductData
{
    public string Name;
    public string ID;
    public int DiamondCount;
    public float USDPrice;
    public float HKDPrice;
    public int Discount;

    public override string ToString()
    {
        return string.Format("{0} ({1}): {2} diamonds, {3} USD, {4} HKD, -{5}%", Name, ID, DiamondCount, USDPrice, HKDPrice, Discount);
    }
}
