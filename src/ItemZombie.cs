/*
 * Abstract ItemData subtype that declares no members of its own.
 */
using GARMERO.Item;
using UnityEngine;


public abstract class ItemZombie : ItemData
{
}
