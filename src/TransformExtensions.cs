/*
 * Recursive depth-first helpers over a transform's descendants; the transform itself is never
 * included.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// 按名字深度优先查找子孙物体（不含自身），找不到返回 null
    /// </summary>
    public static Transform FindDeep(this Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i);
            // Each child is tested before its own subtree, so the first match in pre-order wins. A
            // matching grandchild under child 0 is returned before a matching child 1.
            if (child.name == name)
            {
                return child;
            }

            var found = child.FindDeep(name);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// 所有子孙物体（不含自身），深度优先
    /// </summary>
    public static List<Transform> GetAllChild(this Transform parent)
    {
        var children = new List<Transform>(parent.childCount);
        for (int i = 0; i < parent.childCount; i++)
        {
            children.Add(parent.GetChild(i));
            // Each child is followed by all of its descendants, which gives pre-order. The initial
            // capacity covers only the direct children.
            children.AddRange(parent.GetChild(i).GetAllChild());
        }

        return children;
    }
}
