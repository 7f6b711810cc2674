/*
 * Cross joins three-value tuples with library facts of one type and passes a four-slot pooled
 * tuple for each accepted pair to the child. Run snapshots the facts, and Combine streams the
 * results lazily. For each input, its values are copied, the array is returned to ObjectPool, and
 * every fact is tried. For example, 2 tuples and 2 facts give up to 4 results.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class FactBuilder<TInputData1, TInputData2, TInputData3, TProvidedFact>
        : GenericBuilderBase<TInputData1, TInputData2, TInputData3, TProvidedFact>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Filter over the three carried values plus a fact; when it is null, all facts match.
        /// </summary>
        private readonly System.Func<TInputData1, TInputData2, TInputData3, TProvidedFact, bool> _predicate;

        public FactBuilder(BuilderBase root, System.Func<TInputData1, TInputData2, TInputData3, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TInputData2, TInputData3, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                object d0 = tuple[0];
                object d1 = tuple[1];
                object d2 = tuple[2];
                // The values are copied before release so the pooled array is not touched again.
                ObjectPool.GiveObjectBack(tuple);
                foreach (TProvidedFact fact in facts)
                {
                    // The filter is checked per fact while the child enumerates, so work is spread
                    // across consumption.
                    if (predicate == null || predicate((TInputData1) d0, (TInputData2) d1, (TInputData3) d2, fact))
                    {
                        yield return ObjectPool.GetObject(d0, d1, d2, fact);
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
            // All tuples in this pass see the same fact snapshot.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
