/*
 * Extension shortcuts that wrap a GameObject in a new ToolCombat or ToolRole value.
 */
using UnityEngine;

/// <summary>
/// GameObject 上取各种 Tool 包装的扩展
/// </summary>
public static class ToolExtension
{
    public static ToolCombat ToolCombat(this GameObject gameObject)
    {
        return new ToolCombat(gameObject);
    }

    public static ToolRole ToolRole(this GameObject gameObject)
    {
        return new ToolRole(gameObject);
    }
}
