/*
 * Joins each two-value tuple with every library fact of one type that passes an optional
 * predicate, and emits a three-slot pooled tuple per match. Run lists the facts once, and Combine
 * lazily loops over the inputs and facts. For example, 3 tuples and 0 facts give no output, and 3
 * tuples and 2 facts give 6.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class FactBuilder<TInputData1, TInputData2, TProvidedFact>
        : GenericBuilderBase<TInputData1, TInputData2, TProvidedFact>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Join condition on both carried values and a fact; when it is null, every fact is
        /// accepted.
        /// </summary>
        private readonly System.Func<TInputData1, TInputData2, TProvidedFact, bool> _predicate;

        public FactBuilder(BuilderBase root, System.Func<TInputData1, TInputData2, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TInputData2, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                object d0 = tuple[0];
                object d1 = tuple[1];
                // The array is returned once both values are in locals.
                ObjectPool.GiveObjectBack(tuple);
                foreach (TProvidedFact fact in facts)
                {
                    if (predicate == null || predicate((TInputData1) d0, (TInputData2) d1, fact))
                    {
                        // Each output tuple is freshly pooled, and ownership passes to the child.
                        yield return ObjectPool.GetObject(d0, d1, fact);
                    }
                }
            }
        }

        protected override IEnumerable<FactDescriptor> GetOwnDependencies()
        {
            yield return new FactDescriptor(typeof(TProvidedFact));
        }

        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            // The snapshot is taken before the lazy Combine starts.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
