/*
 * Pushes a unit's Rigidbody2D along a hit's direction, scaled by its strength. Each physics step
 * caps the body's speed at maxSpeed, whatever caused the motion.
 */
using GameMain;
using UnityEngine;

namespace GARMERO.GameProgress
{
    public class UnitGetForce : UnitBase,IGetForceAble
    {
        private Rigidbody2D _rigidbody2D;
        public float maxSpeed=10;
        private void Awake()
        {
            _rigidbody2D=GetComponent<Rigidbody2D>();
        }

        public override void Show()
        {
         
        }

        public override void Hide()
        {
        }

        public void GetForce(DamageInfo damageInfo)
        {
            _rigidbody2D.AddForce(damageInfo.direction * damageInfo.strenth);
        }

        private void FixedUpdate()
        {
            if (_rigidbody2D.velocity.magnitude > maxSpeed)
            {
                // For example, velocity (12, 5) has speed 13; with maxSpeed 10 it becomes about
                // (9.23, 3.85), keeping its direction.
                _rigidbody2D.velocity = _rigidbody2D.velocity.normalized * maxSpeed;
            }
        }
    }
}
