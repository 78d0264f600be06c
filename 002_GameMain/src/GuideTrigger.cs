/*
 * Decides when game events and clicks move the guide forward. While a guide runs, an event
 * advances it only when the next step's trigger type and both trigger values match exactly. When
 * no guide runs, each guide whose first step matches and that has not yet fired starts at step 0
 * and is marked as fired. HandleTrigger handles clicks on the highlighted object according to the
 * step's handle type.
 */
using UnityEngine;
using SUIFW;

public class GuideTrigger
{

    private GuideManager manager;

    public GuideTrigger(GuideManager gm)
    {
        this.manager = gm;
    }

    public void CheckTriggerGuide(GuideType.TriggerType triggerType, string trigger1 = "", string trigger2 = "")
    {
        var triggerTypeId = (int)triggerType;
        if (manager.IsGuiding)
        {
            Debug.LogError("从步骤检测");
            var nexStep = manager.GetNext();

            if (nexStep == null)
            {
                return;
            }
            else if (nexStep.trigger_type == triggerTypeId && nexStep.trigger_value1 == trigger1 && nexStep.trigger_value2 == trigger2)
            {
                manager.CheckToNext();
            }
        }
        else
        {
            manager.guides.DicDoSomething((k, v) =>
            {
                if (v != null
                && v.steps.Count > 0
                && v.steps[0].trigger_type == triggerTypeId
                && v.steps[0].trigger_value1 == trigger1
                && v.steps[0].trigger_value2 == trigger2
                && !manager.IsTrigged(k))
                {
                    // Each matching guide closes open windows, becomes the current guide and is
                    // marked as fired, so with isTriggerOnce set it cannot start again.
                    GuideExtendsWrap.CloseAllWindow();
                    manager.StartGuide(k, 0);
                    manager.TokenTrigged(k);
                }
            });
        }

    }

    public void HandleTrigger(GuideType.HandleType handleType)
    {
        switch (handleType)
        {
            case GuideType.HandleType.Click:
                manager.CheckToNext();
                break;
            case GuideType.HandleType.Talk:
                // A talk click advances only when the next step is also a talk step; otherwise it
                // just closes the guide form.
                var nextStep = manager.GetNext();
                if (nextStep != null && nextStep.handle_type == (int)GuideType.HandleType.Talk)
                {
                    manager.CheckToNext();
                }
                else
                {
                    Debug.LogError("*-*--*-*-*-*-*-*-*-*-*-");
                    if (UIManager.GetInstance().IsWindowShowing<GuideUIForm>())
                    {
                        UIManager.GetInstance().CloseUIForms("GuideUIForm");
                    }
                }
                break;
            case GuideType.HandleType.ReToHome:
                manager.CheckToNext();
                break;
            case GuideType.HandleType.OpenEgg:
                manager.CheckToNext();
                break;
            // Clicks on drag targets do not advance the guide here.
            case GuideType.HandleType.UIDrag:
                break;
            case GuideType.HandleType.DragCombine:
                break;
            case GuideType.HandleType.DragToMine:
                break;

        }
    }

}
