/*
 * Base for skill assets. SkillType becomes the running skill's name, and UseSkill is awaited until
 * it ends, after which the running record is removed.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Pool;

public abstract class SkillData : ScriptDataBase
{
    public string SkillType = "None";
    public string Description = "这是一个技能";
    public float Duration;
    public int Tick;

    protected SkillData()
    {
    }

    public abstract UniTask UseSkill(CancellationToken cancellationToken, HolderData holderData);
}

public abstract class SkillRunningData : IReference
{
    public virtual void Clear()
    {
    }
}
