/*
 * Base for pooled bullet logic. SetBulletDefault stores the data. BeginFly records the shooter,
 * sets the collider's included layers, and starts the subclass's FlyingStrategy. The included
 * layers are the shooter's attack layers plus the data's DefaultLayerMask. OnShow clears the
 * cancel flag for reuse, and OnHide empties the included layers.
 */
using GARMERO.Bullet;
using UnityEngine;
using GARMERO;
using Cysharp.Threading.Tasks;

/// <summary>
/// 子弹的基类
/// </summary>
public abstract class Logic_BulletBase : Logic, IBullet, IBulletDefault
{
    [SerializeField] protected BulletData _bulletData;

    /// <summary>
    /// 射出子弹的对象
    /// </summary>
    protected GameObject shooter;
    protected Collider2D _collider2D;
    /// <summary>
    /// 是否取消
    /// </summary>
    protected bool cancle;
    /// <summary>
    /// 是否取消了
    /// </summary>
    public bool IsCancle => cancle;

    /// <summary>
    /// 使子弹取消
    /// </summary>
    /// <returns></returns>
    public bool Cancel()
    {
        // The assignment expression returns the assigned value, so the result is always true.
        return cancle = true;
    }

    private void Awake()
    {
        _collider2D = gameObject.GetComponent<Collider2D>();
    }

    /// <summary>
    /// 开始飞行 
    /// </summary>
    /// <param name="shooter">射击者</param>
    public virtual void BeginFly(GameObject shooter)
    {
        this.shooter = shooter;
        // CreateLayerMask reads _bulletData, so SetBulletDefault must be called before BeginFly.
        // The returned mask is discarded here; only the collider change is kept.
        CreateLayerMask();
        FlyingStrategy().Forget();
    }
    /// <summary>
    /// 飞行的方法
    /// </summary>
    /// <returns></returns>
    protected abstract UniTask FlyingStrategy();

    #region 脚本生命周期方法
    protected override void OnInit()
    {
    }

    protected override void OnShow()
    {
        cancle = false;
    }

    protected override void OnHide()
    {
        if(_collider2D != null)
        {
            // Sets an empty mask, so a pooled bullet carries no leftover layers from its last
            // shooter.
            _collider2D.includeLayers = default;
        }
    }

    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }

    /// <summary>
    /// 设置子弹的默认值vo->数据
    /// </summary>
    /// <param name="bulletData"></param>
    public virtual void SetBulletDefault(BulletData bulletData)
    {
        _bulletData = bulletData;
    }
    #endregion
    protected LayerMask CreateLayerMask()
    {
        LayerMask layerMask = shooter.ToolCombat().GetAttackLayerMask();
        layerMask = _bulletData.DefaultLayerMask | layerMask;
        if (_collider2D != null)
        {
            _collider2D.includeLayers = layerMask;
        }
        return layerMask;
    }
}
