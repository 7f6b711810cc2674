/*
 * Switch builder root offering Case plus Default, which returns a case step.
 */
namespace Cyravex.Linq
{
    public interface ISwitchStatement<T> : ISwitchCase<T>
    {
        ISwitchCaseStatement<T> Default();
    }
}
