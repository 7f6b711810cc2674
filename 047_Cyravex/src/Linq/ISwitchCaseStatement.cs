/*
 * Fluent switch steps: Case takes a predicate expression, and the resulting step either attaches
 * an action, with or without the value, or goes on with Break or another Case.
 */
using System;
using System.Linq.Expressions;

namespace Cyravex.Linq
{
    public interface ISwitchCaseStatement<T> : ISwitchCase<T>, ISwitchBreakStatement<T>
    {
        ISwitchBreakStatement<T> Execute(Action action);

        ISwitchBreakStatement<T> Execute(Action<T> action);
    }

    public interface ISwitchCase<T>
    {
        ISwitchCaseStatement<T> Case(Expression<Func<T, bool>> predicate);
    }
}
