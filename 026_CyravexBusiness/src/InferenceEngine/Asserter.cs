/*
 * Ends a builder chain: each tuple reaching this builder is turned into one fact by the selector,
 * the tuple array is returned to ObjectPool, and the fact is added to the library. The fact type
 * is reported as the chain's result type.
 */
using System.Collections.Generic;

namespace Cyravex.Business.InferenceEngine
{
    internal class Asserter<TDataInput, TAssertedFact> : BuilderBase
        where TAssertedFact : Fact
    {
        private readonly System.Func<object[], TAssertedFact> _selector;

        public Asserter(BuilderBase root, System.Func<object[], TAssertedFact> selector)
            : base(root)
        {
            _selector = selector;
        }

        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            foreach (object[] tuple in data)
            {
                TAssertedFact fact = _selector(tuple);
                // The array goes back to the pool only after the selector has read it, because the
                // selector indexes into the tuple.
                ObjectPool.GiveObjectBack(tuple);
                library.Add(fact);
            }
        }

        protected override IEnumerable<FactDescriptor> GetOwnResultTypes()
        {
            yield return new FactDescriptor(typeof(TAssertedFact));
        }
    }
}
