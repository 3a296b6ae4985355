/*
 * Bridges player input to the walk, jump, rush and animation interfaces fetched from this object
 * in Awake. JumpOpen/JumpClose and RushOpen/RushClose add and remove the input-start handlers, so
 * each Open should be paired with its Close. OrderMove, RushOver, JumpArriveGround and JudgeFall
 * are public calls driven from outside and act only when called.
 */
using UnityEngine;

public class ControllWrapper : MonoBehaviour
{
    private IRushAble _iRushAble;

    private IJumpAble _jumpAble;

    private IWalkAble _iWalkAble;

    private IPlayAnimation _playAnimation;

    private PlayerInputWrapper _playerInputWrapper;

    /// <summary>
    /// 落地动画
    /// </summary>
    [SerializeField]
    private string onGroundAnimation="jumpdown";

    /// <summary>
    /// 向上跳跃动画
    /// </summary>
    [SerializeField]
    private string jumpupAnimation="jumpup";

    /// <summary>
    /// 下落动画
    /// </summary>
    [SerializeField]
    private string jumpFallAnimation="jumpfall";

    private void Awake()
    {
         _iRushAble = gameObject.GetInterface<IRushAble>();
        _jumpAble = gameObject.GetInterface<IJumpAble>();
        _iWalkAble = gameObject.GetInterface<IWalkAble>();
        _playAnimation = gameObject.GetInterface<IPlayAnimation>();
        _playerInputWrapper = GameEntry.InputManager.PlayerInput;
    }

    public void JumpOpen()
    {
        _playerInputWrapper.onJumpStart+=JumpBegin;
    }

    public void JumpClose()
    {
        _playerInputWrapper.onJumpStart-=JumpBegin;
    }


   

    public void RushOpen()
    {
        _playerInputWrapper.onRushStart+=RushBegin;
    }


    public void RushClose()
    {
        _playerInputWrapper.onRushStart -= RushBegin;
    }

    /// <summary>
    /// 指令玩家移动
    /// </summary>
    public void OrderMove()
    {
        Vector2 nowhorizontal=_playerInputWrapper.Horizontal;

        // Input x and y map to world x and z. Run input gives speed factor 1, otherwise 0.7.
        _iWalkAble.SetDirection(new Vector3(nowhorizontal.x ,0,nowhorizontal.y ),_playerInputWrapper.IsRun?1:0.7f);
    }

    private void RushBegin()
    {
        if (!_iRushAble.IsRushing())
        {
            _iRushAble.BeginRush();
        }
    }


    /// <summary>
    /// 冲刺结束
    /// </summary>
    public void RushOver()
    {
        _iRushAble.RushOver();
    }

    private void JumpBegin()
    {
        // Jumping is blocked during a rush. The sideways push is 0.13 times input x, so full right
        // input gives 0.13.
        if (!_iRushAble.IsRushing())
        {
            _jumpAble.Jump(new Vector3(0.13f*_playerInputWrapper.Horizontal.x,0,0));
            _playAnimation.PlayAnimation(jumpupAnimation);
        }
    }

    public void JumpArriveGround()
    {
        if (_jumpAble.IsOnGround()&&!_iRushAble.IsRushing())
        {
            gameObject.GetInterface<IPlayAnimation>().PlayAnimation(onGroundAnimation);
        }
    }

    /// <summary>
    /// The fall animation plays only when the fall speed is at or below -20 and no rush is active.
    /// For example, -25 plays it but -10 does not.
    /// </summary>
    public void JudgeFall()
    {
        //判定下落
        if (_jumpAble.GetFallSpeed()<=-20&&!_iRushAble.IsRushing())
        {
            _playAnimation.PlayAnimation(jumpFallAnimation);
        }
    }

   
}
