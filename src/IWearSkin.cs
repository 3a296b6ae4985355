/*
 * Skin contract: set a wearer GameObject, plus Wear and Drop calls.
 */
using UnityEngine;

public interface IWearSkin
{
    void SetWearer(GameObject equiper);
    void Wear();
    void Drop();
}
