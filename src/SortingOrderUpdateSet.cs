/*
 * Sets sorting order from depth for a 2.5D view: a larger z gives a lower order, so the object
 * draws behind. Awake picks a SortingGroup under the object, or a Renderer if there is none. It
 * can refresh at Awake or OnEnable, depending on the two flags. Show hooks FreshLayer to every
 * IMovement's OnMove, so the order follows the unit as it moves, and Hide unhooks it.
 */
using UnityEngine;
public class SortingOrderUpdateSet : UnitBase,ISortingOrder
{
    public bool awake = false;
    public bool onEnable = false;
    UnityEngine.Rendering.SortingGroup SortingGroup;
    Renderer _renderer;
    IMovement[] _movements;

    void Awake()
    {
        SortingGroup = GetComponentInChildren<UnityEngine.Rendering.SortingGroup>();
        if (SortingGroup == null)
        {
            // The Renderer is looked up only when there is no SortingGroup. SetLayer writes to
            // whichever of the two was found.
            _renderer = GetComponentInChildren<Renderer>();
        }
        if (awake)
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
        // The cast truncates toward zero. With a scale of 100, z 2.5 gives -250, and z 0.014 gives
        // -1.
        SetLayer(-(int)(transform.position.z * GARMERO.GameProgress.Setting<Game25DSetting>.Instance.SortingOrderScale));
    }
    public void SetDefault()
    {
        SetLayer(0);
    }
    public void SetLayer(int layer)
    {
        if (SortingGroup != null)
        {
            SortingGroup.sortingOrder = layer;
        }
        else
        {
            _renderer.sortingOrder = layer;
        }
    }

    public override void Show()
    {
        // The array is kept so that Hide can remove the same handlers it added here.
        if(gameObject.TryGetInterfaces<IMovement>(out _movements))
        {
            for(int i = 0; i < _movements.Length; i++)
            {
                _movements[i].OnMove += FreshLayer;
            }
        } 
    }

    public override void Hide()
    {
        // _movements stays null if Show never ran on this object.
        if (_movements != null)
        {
            for (int i = 0; i < _movements.Length; i++)
            {
                _movements[i].OnMove -= FreshLayer;
            }
        }
    }
}
