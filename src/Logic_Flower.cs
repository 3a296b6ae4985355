/*
 * Logic component type adding nothing to the Logic base class.
 */
using GARMERO.GameProgress;
using UnityEngine;
using GARMERO.Item;
public class Logic_Flower : Logic
{
}
