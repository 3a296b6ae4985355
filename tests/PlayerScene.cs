using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// The first scene past the player's 2 s walk-in (input open), and test animator states for the player.
/// </summary>
static class PlayerScene
{
    public static GameObject Start()
    {
        DaveScene.Build(debug: false);
        DaveScene.Run(2.5f);
        return DaveScene.Player;
    }

    /// <summary>
    /// Rebinds the player's animator to one layer of looping 1 s states (the first is the default), each also an
    /// animation command of its name.
    /// </summary>
    public static Animator Animate(params (string name, StateMachineBehaviour behaviour)[] states)
    {
        var controller = new RuntimeAnimatorController { name = "TestController" };
        var data = DaveScene.Player.GetComponent<UnitPlayAnimation>().animationData;
        foreach (var (name, behaviour) in states)
        {
            controller.AddState(name, 0, 1, true, behaviour == null ? new StateMachineBehaviour[0] : new[] { behaviour });
            data.NeedAdd = new SavedAnimation(name);
            data.AddToAnimationData();
        }

        DaveScene.Player.GetInterface<IPlayAnimation>().ReBindAnimator(controller);
        return DaveScene.Player.GetComponentInChildren<Animator>();
    }

    public static T State<T>() where T : StateMachineBehaviour => ScriptableObject.CreateInstance<T>();

    public static bool Plays(this Animator animator, string state) => animator.GetCurrentAnimatorStateInfo(0).IsName(state);

    /// <summary>
    /// Puts the mouse dx to the side of the player (run it each frame: the camera follows).
    /// </summary>
    public static void Mouse(float dx) => Input.mousePosition =
        Logic_Camera.Instance.Camera.WorldToScreenPoint(DaveScene.Player.transform.position + new Vector3(dx, 1, 0));
}
