/*
 * Applies an action to every descendant of a Transform that carries a given component. The walk is
 * depth-first, so each child's whole subtree is visited before its next sibling. The parent itself
 * is never checked, and only the first matching component on each object is passed.
 */
using System;
using UnityEngine;


public class TransformUtils {

    /// <summary>
    /// 对物体所有子级下的所有指定组件进行操作
    /// </summary>
    public static void SetAllMonoBehaviourItem<T>(Transform parent, Action<T> action) where T : MonoBehaviour {

        if (parent.childCount > 0) {
            for (int i = 0; i < parent.childCount; i++) {
                T item = parent.transform.GetChild(i).GetComponent<T>();
                if (item != null) {
                    // Each match's name is logged at error level before the action runs.
                    Debug.LogError(item.gameObject.name);
                    action?.Invoke(item);
                }
                if (parent.transform.GetChild(i).childCount > 0) {
                    SetAllMonoBehaviourItem(parent.transform.GetChild(i), action);
                }
            }
        }
    }

    /// <summary>
    /// 对物体所有子级下的所有指定组件进行操作
    /// </summary>
    public static void SetAllComponentItem<T>(Transform parent, Action<T> action) where T : Component {

        if (parent.childCount > 0) {
            for (int i = 0; i < parent.childCount; i++) {
                T item = parent.transform.GetChild(i).GetComponent<T>();
                if (item!=null) {
                    // A null action still walks the tree but does nothing.
                    action?.Invoke(item);
                }
                if (parent.transform.GetChild(i).childCount > 0) {
                    SetAllComponentItem(parent.transform.GetChild(i), action);
                }
            }
        }
    }

}
