/*
 * Holds a list of predicates and passes a command only when every predicate returns true.
 */
using System;
using System.Collections.Generic;

public class Condition
{
    private List<Func<object, bool>> conditions = new List<Func<object, bool>>();
    // 检查所有条件
    public bool CheckConditions(object command)
    {
        foreach (var condition in conditions)
        {
            if (!condition(command))
            {
                // The check stops at the first predicate that fails; with no predicates it passes.
                return false;
            }
        }
        return true;
    }

    // 添加条件
    public void AddCondition(Func<object, bool> condition)
    {
        // Duplicates are judged by delegate equality, so the same method on the same target is
        // added only once.
        if (!conditions.Contains((condition)))
        {
            conditions.Add(condition);
        }
    }

    // 移除条件
    public void RemoveCondition(Func<object, bool> condition)
    {
        if (conditions.Contains((condition)))
        {
            conditions.Remove(condition);
        }
    }
}
