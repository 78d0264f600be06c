/// <summary>
/// TechnologyNode keeps one technology's data and, on construction, calls the method matching its
/// technology type; types without a case call nothing. TipSetting is a plain record of an id, a
/// type and display text.
/// </summary>
public class TechnologyNode
{
    public TechnologyNodeData techNodeData;
    public TechnologyNode(TechnologyType techType)
    {
        switch (techType)
        {
            case TechnologyType.ProductRatio:
                AdvanceEfficiency();
                break;
            case TechnologyType.Offline:
                LessenConsume();
                break;
            case TechnologyType.SuperMineProfitability:
                ImproveMineProfitability();
                break;
        }
    }

    #region 各项科技的实现、属性

    public void AdvanceEfficiency()
    {
    }
    public void LessenConsume()
    {
    }
    public void ImproveMineProfitability()
    {
    }
    #endregion
}
public class TipSetting
{
    public int id;//id
    public string type;//描述
    public string display;//文本提示
}
