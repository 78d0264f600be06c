/*
 * One guide table row: the guide id, the trigger and handle codes with their string values, and
 * the step to resume from.
 */
using UnityEngine;
using System;

/// <summary>
/// 配置数据
/// </summary>
[Serializable]
public class TableGuide
{
    public int id;
    public int trigger_type;
    public int handle_type;
    public string trigger_value1;
    public string trigger_value2;
    public string handle_value1;
    public string handle_value2;
    public int can_skip;
    public int step_id;
    public int breakBack;
}
