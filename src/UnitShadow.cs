/*
 * Keeps a pooled shadow where a ray from the unit's bottom point hits the ground, mirrored by
 * facing. While a water trigger reports water, the shadow is swapped for a pooled in-water effect.
 * Show spawns the shadow and the trigger and subscribes to death, to water entry and exit, and to
 * every IMovement's OnMove. Hide undoes this and returns the pooled objects. The ray placement
 * only runs on OnMove, so a unit without IMovement never repositions its shadow. Hide expects Show
 * to have run first, because it calls waterTrigger directly.
 */
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(UnitBodyPoint))]
public class UnitShadow : UnitBase, IShadow,IUnitMini
{
    [SerializeField] ShadowData shadowData;
    Transform bodyBottom;
    bool stopFollow;
    GameObject shadowObj;
    IFaceAble _faceAble;
    Vector3 newScale;
    IDieAble _iDieAble;
    ITriggerObj  waterTrigger;
    GameObject inwaterFx;
    bool isInWater;
    public UnityEvent OnInWaterAction;
    public UnityEvent OnExitWaterAction;
    private float nextWaterfxTime;
    IMovement[] _movements;

    public override void Show()
    {
        if (gameObject.TryGetInterface(out IDieAble iDieAble))
        {
            this._iDieAble = iDieAble;
        }

        if(gameObject.TryGetInterface(out IBodyPoint iBodyPoint))
        {
            // The ray starts at the bottom body point, or at the unit's own transform when there
            // is no IBodyPoint.
            bodyBottom = iBodyPoint.GetBodyPoint(BodyPointType.Bottom);
        }
        else
        {
            bodyBottom = gameObject.transform;
        }

        if (gameObject.TryGetInterface(out IFaceAble iFaceAble))
        {
            _faceAble = iFaceAble;
        }


        shadowObj = shadowData.SpawnShadow(gameObject.name,gameObject);
        shadowObj.transform.SetParent(transform);

        // Resetting these flags lets a pooled unit that died or was in water start fresh on its
        // next Show.
        stopFollow = false;
        isInWater = false;

        // _iDieAble is only assigned when the GameObject provides IDieAble.
        if (_iDieAble != null)
        {
            _iDieAble.OnDie += CloseShadowAction;
        }

        // The trigger starts at the bottom point, and SetShadowFollow later moves it to the unit's
        // pivot.
        waterTrigger=shadowData.waterTriggerData.CreateTrigger(bodyBottom.position,1,null,gameObject.name+":waterTrigger");


        // isInWater was just cleared, so this call activates both the shadow and the trigger
        // object.
        ShowShadow(true);
        waterTrigger.SubTriggerCallBack(OnInWater);
        waterTrigger.SubExitTriggerCallBack(OnExitWater);

        if (gameObject.TryGetInterfaces<IMovement>(out _movements))
        {
            for (int i = 0; i < _movements.Length; i++)
            {
                _movements[i].OnMove += SetShadowFollow;
                _movements[i].OnMove += SpawnInwaterFx;
            }
        }

    }

    public override void Hide()
    {
        // Hiding first deactivates the shadow and the in-water effect while their references still
        // exist.
        ShowShadow(false);
        isInWater = false;
        if (_iDieAble != null)
        {
            _iDieAble.OnDie -= CloseShadowAction;
        }
        waterTrigger.UnSubTriggerCallBack(OnInWater);
        waterTrigger.UnSubExitTriggerCallBack(OnExitWater);

        if (inwaterFx != null)
        {
            ObjectPoolManager.Instance.BackToPool(inwaterFx);
            this.inwaterFx = null;
        }

        shadowData.BackToPool(shadowObj);
        shadowData.waterTriggerData.BackToPool(waterTrigger);

        // Nulling the pooled references makes later ShowShadow calls, such as from Resume or
        // UnitMiniOpen, skip them.
        shadowObj=null;
        this.waterTrigger = null;
        this.inwaterFx=null;

        if (_movements != null)
        {
            for (int i = 0; i < _movements.Length; i++)
            {
                _movements[i].OnMove -= SetShadowFollow;
                _movements[i].OnMove -= SpawnInwaterFx;
            }
        }

    }

    public override void Pause()
    {
        base.Pause();
        ShowShadow(false);
    }

    public override void Resume()
    {
        base.Resume();
        ShowShadow(true);
    }

    void CloseShadowAction(DamageInfo damageInfo)
    {
        // stopFollow makes SetShadowFollow return early, so movement after death can't show the
        // shadow again.
        stopFollow = true;
        ShowShadow(false);
    }

    void OnInWater(GameObject water)
    {
        shadowData.FallWaterFx.PlayFx(transform.position);

        // The in-water effect is spawned once per stay, scaled evenly by inWaterFxWidthScale and
        // parented to the unit so it moves with it.
        if (inwaterFx == null)
        {
            inwaterFx = GameEntry.ObjectPoolManager.SpawnObject(shadowData.StayInWaterPrefab, transform.position) ;
            inwaterFx.transform.localScale = Vector3.one* shadowData.inWaterFxWidthScale;
            inwaterFx.transform.SetParent(transform);
        }

        OnInWaterAction?.Invoke();
        Debug_M.Log("进入水");
        // The shadow isn't hidden here. The next ShowShadow(true), for example from
        // SetShadowFollow, sees isInWater and swaps the shadow for the effect.
        isInWater = true;
    }

    void OnExitWater(GameObject water)
    {
        shadowData.FallWaterFx.PlayFx(transform.position);

        if (inwaterFx != null)
        {
            ObjectPoolManager.Instance.BackToPool(inwaterFx);
            this.inwaterFx = null;
        }

        Debug_M.Log("离开水");
        OnExitWaterAction?.Invoke();
        isInWater = false;
    }

    void SpawnInwaterFx()
    {
        // Unity's bool operator on UnityEngine.Object is false for a destroyed object as well as
        // for null.
        if (!inwaterFx)
        {
            return;
        }

        if (inwaterFx == null)
        {
            return;
        }

        // Swim splashes are throttled. With SwimInWaterFxCd at 0.5, a splash played at time 10.0
        // blocks any other until after 10.5.
        if (Time.time > nextWaterfxTime)
        {
            shadowData.SwimInWaterFx.PlayFx(inwaterFx.transform.position);
            nextWaterfxTime = Time.time + shadowData.SwimInWaterFxCd;
        }
    }

    void SetShadowFollow()
    {

        if (stopFollow)
        {
            return;
        }

        if (shadowObj == null)
        {
            return;
        }

        if (shadowData.RayData.Shoot3DGetNear(this.bodyBottom.position, out RayHitData rayHitData))
        {
            // FlipCenter is multiplied by the facing value, so the offset mirrors when the unit
            // turns around; a unit that can't face counts as facing right.
            var face = _faceAble != null ? _faceAble.GetFace() : 1;
            // For example, a hit at (2,0,5) with FlipCenter (0.3,0,0) and face -1 gives (1.7,0,5).
            var finalPos = rayHitData.HitPoint + shadowData.FlipCenter * face;

            // The trigger follows the unit's pivot, not the bottom point the ray starts from.
            waterTrigger.GetGameObject().transform.position=transform.position;
            shadowObj.transform.position = finalPos;
            ShowShadow(true);

            if (inwaterFx != null)
            {
                // Only the offset's x is mirrored, so an offset of (0.5,0.2,0) with face -1 adds
                // (-0.5,0.2,0).
                inwaterFx.transform.position = finalPos+new Vector3(shadowData.inWaterFxOffsetPos.x*face,shadowData.inWaterFxOffsetPos.y,shadowData.inWaterFxOffsetPos.z);
            }
        }
        else
        {
            // A ray miss hides the shadow, the in-water effect and the trigger object.
            ShowShadow(false);
        }



    }

    /// <summary>
    /// Holds the last requested visibility, and isInWater decides whether the shadow or the effect
    /// is the one shown.
    /// </summary>
    bool openShadow=true;
    public void ShowShadow(bool isShow)
    {
        openShadow = isShow;

        if (shadowObj!=null)
        {
            if (openShadow)
            {
                // Even when showing is requested, the shadow stays hidden while the unit is in
                // water, where the in-water effect shows again instead.
                if (isInWater)
                {
                    shadowObj.SetActive(false);
                    if (inwaterFx != null)
                    {
                        inwaterFx.SetActive(true);
                    }
                }
                else
                {
                    shadowObj.SetActive(true);
                }
            }
            else
            {

                shadowObj.SetActive(false);
                if (inwaterFx != null)
                {
                    inwaterFx.SetActive(false);
                }
            }
        }




        if (waterTrigger != null)
        {
            // The trigger object's active state follows the request alone, whatever the water
            // state is.
            waterTrigger.GetGameObject()?.SetActive(openShadow);
        }

    }

    public void UnitMiniOpen()
    {
        ShowShadow(true);
    }

    public void UnitMiniClose()
    {
        ShowShadow(false);
    }



}
