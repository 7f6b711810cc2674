/*
 * Fluent switch step whose Break returns to the switch so further cases can follow.
 */
namespace Cyravex.Linq
{
    public interface ISwitchBreakStatement<T>
    {
        ISwitchStatement<T> Break();
    }
}
