using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP, diamonds and time props form. Declaration only, so the callers compile; the form itself
/// is written later.
/// </summary>
public class VIPUIForm : SUIFW.BaseUIForm
{
    // TODO(vip)
    public static VIPUIForm Current { get; private set; }

    // TODO(vip)
    public Button statrBtn;

    /// <summary>
    /// tab: 1 time props and gold, 2 VIP, 3 diamonds.
    /// </summary>
    public void Init(int tab)
    {
        // TODO(vip)
    }

    public void TimeFreeClick()
    {
        // TODO(vip)
    }

    public void ExcuteAdmonReward()
    {
        // TODO(vip)
    }

    public void CloseVIPUIForm()
    {
        // TODO(vip)
    }

    public void SetDown()
    {
        // TODO(vip)
    }
}
