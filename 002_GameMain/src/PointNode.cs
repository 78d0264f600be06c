/*
 * A path graph node with a number, build type and neighbour nodes.
 */
using UnityEngine;

/// <summary>
/// 路径点
/// </summary>
public class PointNode : MonoBehaviour
{
    public int Number;
    public BuildType Build;
    public PointNode[] NerPoints;
}
