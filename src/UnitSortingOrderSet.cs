/*
 * Maps depth to sorting order the same way as SortingOrderUpdateSet, but with no movement hook. It
 * finds the SortingGroup or Renderer again on every SetLayer call instead of caching it. By
 * default it runs FreshLayer in Awake.
 */
using UnityEngine;
public class UnitSortingOrderSet : MonoBehaviour,ISortingOrder
{
    public bool awake = true;
    public bool onEnable = false;
    void Awake()
    {
        if(awake)
        {
            FreshLayer();
        }
    }
    void OnEnable()
    {
        if(onEnable)
        {
            Debug_M.Log("UnitSortingOrderSet OnEnable");
            FreshLayer();
        }
    }

    public void FreshLayer()
    {
        // With a scale of 10, z -1 gives order 10.
        SetLayer(-(int)(transform.position.z * GARMERO.GameProgress.Setting<Game25DSetting>.Instance.SortingOrderScale));
    }
    public void SetDefault()
    {
        SetLayer(0);
    }
    public void SetLayer(int layer)
    {
        UnityEngine.Rendering.SortingGroup SortingGroup;
        // In play mode it uses GetComponentInChildren_C. Outside play mode it calls Unity's
        // GetComponentInChildren directly.
        if(Application.isPlaying)
            SortingGroup = gameObject.GetComponentInChildren_C<UnityEngine.Rendering.SortingGroup>();
        else
            SortingGroup = gameObject.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>();
        if (SortingGroup != null)
        {
            SortingGroup.sortingOrder = layer;
        }
        else
        {
            // With no SortingGroup, the object must have a Renderer under it, whose order is then
            // set.
            if(Application.isPlaying)
            gameObject.GetComponentInChildren_C<Renderer>().sortingOrder = layer;
            else
                gameObject.GetComponentInChildren<Renderer>().sortingOrder = layer;
        }
    }
}
