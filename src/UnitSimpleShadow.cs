/*
 * Places a pooled shadow object on the surface below a named point. ShowShadow(true) spawns the
 * shadow once, scales and parents it to this object and activates it, and ShowShadow(false)
 * returns it to the pool. While shown, UpdateShadow runs every frame and on each move event of the
 * object's movement components. It puts the shadow at the nearest 3D ray hit with no rotation, or
 * removes it when nothing is hit. Show and Hide add and remove those move handlers, and
 * UnitMiniOpen and UnitMiniClose show and hide the shadow.
 */
using UnityEngine;
using System.Collections.Generic;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine.EventSystems;
using DG.Tweening;


public interface IUnitMini
{
    public void UnitMiniOpen();
    public void UnitMiniClose();
}


public class UnitSimpleShadow : UnitBase, IShadow
{
    [SerializeField]
    private ShadowData _shadowData;

    private Transform shootPoint;

    [SerializeField] private bool openShadow;
    public GameObject currentShadow;

    private static List<GameObject> shadows;

    //是否一开始就显示显示影子
    public bool isShowShowShadow;
    private void Awake()
    {
        // The point is looked up below this transform by the name stored in the shadow data.
        shootPoint = TransformExtensions.FindDeep(transform, _shadowData.ShotPointName);
    }
    private void Update()
    {
        UpdateShadow();
    }
    private void UpdateShadow()
    {
        if (!openShadow)
            return;
        if (_shadowData.RayData.Shoot3DGetNear(shootPoint.position, out RayHitData hitData))//获取离物体最近的射线
        {
            currentShadow.transform.position = hitData.HitPoint;
            currentShadow.transform.rotation = Quaternion.identity;
        }
        else
        {
            // A miss pools the shadow and turns updates off; it comes back only through another
            // ShowShadow(true).
            ShowShadow(false);
        }
    }
    /// <summary>
    /// 显示影子
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowShadow(bool isShow)
    {
        openShadow = isShow;
        if (isShow)
        {
            if (currentShadow == null)
            {
                // For a component, name equals the GameObject's name, so a unit named Bird spawns
                // "Bird,Bird".
                currentShadow = _shadowData.SpawnShadow(name + "," + gameObject.name, gameObject);
                Debug_M.Log($"{name}:ShowShadow:{currentShadow.gameObject.GetInstanceID()}");
                currentShadow.transform.localScale = Vector3.one * _shadowData.ShadowScale;
                currentShadow.transform.SetParent(transform);
            }
            currentShadow.SetActive(true);

        }
        else
        {
            if (currentShadow != null)
            {
                Debug_M.Log($"{name}:HideShadow:{currentShadow.gameObject.GetInstanceID()}");
                _shadowData.BackToPool(currentShadow);
                currentShadow = null;
            }
        }
    }

    IMovement[] _movements;
    public override void Show()
    {
        if (isShowShowShadow)
            ShowShadow(true);
        //判断是否和移动相关
        if(this.gameObject.TryGetInterfaces(out _movements))
        {
            foreach(var move in _movements)
            {
                // Move events refresh the shadow when the unit moves, in addition to Update.
                move.OnMove += UpdateShadow;
            }
        }
    }

    public override void Hide()
    {
        Debug_M.Log("UnitHide SimpleShadow:" + gameObject.name);
        ShowShadow(false);
        // This guard covers a Hide that runs before Show has filled the array.
        if(_movements!=null)
        foreach(IMovement movements in _movements)
        movements.OnMove -= UpdateShadow;
    }

    public void UnitMiniOpen()
    {
        Debug_M.Log("UnitMiniClose SimpleShadow:" + gameObject.name);
        ShowShadow(true);
    }
    public void UnitMiniClose()
    {
        ShowShadow(false);
    }
}
