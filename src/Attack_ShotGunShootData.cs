/*
 * Gun attack that fires a fan of bullets per shot, limited by a time cooldown and an ammo count.
 * AttackStart either fires a shot (animation, effects, camera shake, bullets, cooldown, one ammo
 * spent) or, with no ammo, plays the reload animation. In every case it stops the attack at once.
 * Reload refills currentUseCount from UseCount, and Shoot and CanShoot expose this through
 * IShootAble.
 */
using GARMERO.Bullet;
using static MyTools;
using UnityEngine;
using GARMERO.GameProgress;

[CreateAssetMenu(fileName = "Attack_ShotGunShootData", menuName = "GameMain/Weapon/Attack/" + nameof(Attack_ShotGunShootData), order = 1)]
public class Attack_ShotGunShootData : AttackData<Attack_ShotGunShootData>, IShootAble
{
    public float ShootCd = 0.2f;
    public BulletData BulletData;
    public int UseCount;
    public int ShootBulletCount = 6;
    public float UserForce = 1f;
    /// <summary>
    /// Time.time after which the next shot may fire.
    /// </summary>
    private float _currentShootCd;
    private IPlayAnimation _playAnimation;
    protected override void ShakeCamera()
    {
        if (SelfData.ShakeCameraData != null)
        {
            LogicSingleton<Logic_Camera>.Instance.ShakeCamera_ChangeValue(SelfData.ShakeCameraData, 0, GetAttackDir(), null, null, null);

        }
    }
    public override AttackData InitAttack(GameObject weapon, GameObject holder)
    {
        var data=base.InitAttack(weapon, holder);
        // The animation interface is cached once here; AttackStart tolerates it being null.
        _playAnimation = holder.GetInterface<IPlayAnimation>();
        return data; ;
    }
    public override void AttackStart()
    {
        base.AttackStart();
        // With ammo left but the cooldown still running, nothing fires, yet the attack is still
        // stopped below.
        if (currentUseCount > 0)
        {
            if (Time.time > _currentShootCd)
            {
                _playAnimation?.PlayAnimation("upper_attack_shoot");
                SpawnAttackFx_Sounds();
                ShakeCamera();
                ShootBullet();
                _currentShootCd = Time.time + SelfData.ShootCd;
                currentUseCount--;
            }
        }
        else
        {
            //没弹药，播放动画
            _playAnimation?.PlayAnimation("reload");
        }
        // Each AttackStart is a single shot, so the attack is ended right away.
        AttackStop();
        AttackShakeEnd();

    }
    Vector3 GetAttackDir()
    {
        return (this.AimPointTra.position - this.HoldPointTra.position).normalized;
    }
    public void Shoot()
    {
        AttackStart();
    }

    /// <summary>
    /// Checks only the cooldown, not the ammo count.
    /// </summary>
    public bool CanShoot()
    {
        return Time.time > _currentShootCd;
    }

    public void Reload()
    {
        currentUseCount = SelfData.UseCount;
    }
    /// <summary>
    /// Recoil applies only while the holder is airborne and facing differently from its move
    /// direction. The push is the aim direction with x flipped and y halved and flipped, so an aim
    /// of (0.6, 0.8) gives (-0.6, -0.4).
    /// </summary>
    void AddUserForce()
    {
        if (holder.TryGetInterface<IWalkAble>(out var walkAble)
            && !walkAble.IsFaceMoveSame()
            && holder.TryGetInterface<IJumpAble>(out var jumpAble)
            && !jumpAble.IsOnGround())
        {
            Vector3 dir = GetAttackDir();
            dir.y *= -0.5f;
            dir.x *= -1;
            if (holder.TryGetInterface<GameMain.IGetForceAble>(out var forceable))
            {
                forceable.GetForce(new DamageInfo() { strenth = SelfData.UserForce, direction = dir });
            }
        }
    }
    void ShootBullet()
    {
        this.AddUserForce();
        float roatateAngleOfPerBullet = 2;
        float speedmulity = 1;
        // With ShootBulletCount 6, count is 3 and i runs from -3 to 2, giving six bullets rotated
        // by -6, -4, -2, 0, 2 and 4 around the aim direction.
        int count = SelfData.ShootBulletCount / 2;
        for (int i = -count; i < count; i++)
        {
            Vector3 dir = MyTools.Angle.RotateVector(GetAttackDir(), i * speedmulity * roatateAngleOfPerBullet, Vector3.forward);
            GameObject bullet = SelfData.BulletData.CreateBullet(this.AttackPointTra.position);
            if (bullet.TryGetInterface<IBulletShootPoint>(out var shootPoint))
            {
                shootPoint.SetPoint(this.AttackPointTra, this.HoldPointTra, this.AimPointTra);
            }
            if (bullet.TryGetInterface<IBulletOnHit>(out var hit))
            {
                hit.SetOnHit(this.OnHit);
            }
            if (bullet.TryGetInterface<IBulletDirection>(out var runDir))
            {
                runDir.SetDirection(dir);
            }
            if (bullet.TryGetInterface<IBulletSpeedAdditive>(out var runspeed))
            {
                // Extra speed is largest at the centre: with 6 bullets, i = 0 adds 18, i = 1 or -1
                // adds 12, i = -2 adds 6 and i = -3 adds 0.
                runspeed.AddSpeed(SelfData.ShootBulletCount * 3 - SelfData.ShootBulletCount * Mathf.Abs(i));
            }
            bullet.GetComponent<GARMERO.Bullet.IBullet>().BeginFly(this.holder);
        }
    }
}
