/*
 * Declares no members, so only the component's type is available.
 */
using GARMERO.Item;
using UnityEngine;

public class UnitTreasure : MonoBehaviour
{
  
}
