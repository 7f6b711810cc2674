using Cyravex.Rule.Fact;

namespace Cyravex.Rule
{
    /// <summary>
    /// Gives rules access to the facts and globals of a rules engine and records which rule
    /// reads and inserts which fact.
    /// </summary>
    public interface IFactLocator
    {
        IEnumerable<object> Facts { get; }

        event Action<object, IRule> FactChanged;

        void Assert(params object[] facts);

        void Clear();

        bool Exists<T>(IRule rule);

        void Insert(object fact, IRule rule);

        IEnumerable<T> Resolve<T>(IRule rule);

        T ResolveGlobal<T>();

        bool Retract(object fact);

        void Update(IFact fact);
    }
}
