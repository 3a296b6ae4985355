/*
 * Nests ISetColorAble, a contract for a gettable and settable Color.
 */
using UnityEngine;

public static class InterfaceRender
{
    public interface ISetColorAble
    {
        Color Color { get; set; }
    }
}
