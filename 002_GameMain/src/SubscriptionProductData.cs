using System;

/// <summary>
/// A VIP subscription of the store (IAPComponent): its product id, price in the Area currency and
/// the discount percent shown on it.
/// </summary>
[Serializable]
public class SubscriptionProductData
{
    public string Name;
    public string Area;
    public string ID;
    public float Price;
    public int Discount;

    public override string ToString()
    {
        return string.Format("{0} ({1}): {2} {3}, -{4}%", Name, ID, Price, Area, Discount);
    }
}
