using UnityEngine;

/// <summary>
/// Wraps the unit that uses items, so item helpers (ItemToolExtension) can hang off it.
/// </summary>
public struct ToolItem
{
    public GameObject User;

    public ToolItem(GameObject user)
    {
        User = user;
    }
}

public static class ToolItemExtension
{
    public static ToolItem ToolItem(this GameObject user)
    {
        return new ToolItem(user);
    }
}
