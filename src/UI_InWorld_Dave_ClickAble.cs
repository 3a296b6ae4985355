/*
 * Adds no members to UI_InWorld_ClickAble and only gives it its own type name.
 */
using GARMERO.Item.DragSystem;
using UnityEngine;

using GARMERO.Item;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class UI_InWorld_Dave_ClickAble : UI_InWorld_ClickAble
{

}
