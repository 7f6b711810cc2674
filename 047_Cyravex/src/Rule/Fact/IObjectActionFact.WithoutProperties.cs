/*
 * Declares an object fact interface adding nothing to IObjectFact.
 */
namespace Cyravex.Rule.Fact
{
    public interface IObjectActionFact<TObject> : IObjectFact<TObject>
    {
    }
}
