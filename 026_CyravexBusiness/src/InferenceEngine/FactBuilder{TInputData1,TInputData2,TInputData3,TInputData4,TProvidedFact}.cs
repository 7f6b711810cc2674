/*
 * Extends four-value tuples with one library fact each, producing a five-slot pooled tuple for
 * every fact the optional predicate accepts. Run takes a list snapshot of the facts and passes the
 * child the lazy Combine sequence. Combine pulls the four values out of each incoming array,
 * returns that array to the pool, and loops over the snapshot. For example, 1 tuple and 5 facts
 * yield 5 outputs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class FactBuilder<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact>
        : GenericBuilderBase<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Optional test on the four carried values and a fact; when it is null, every pairing is
        /// kept.
        /// </summary>
        private readonly System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact, bool> _predicate;

        public FactBuilder(BuilderBase root,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                object d0 = tuple[0];
                object d1 = tuple[1];
                object d2 = tuple[2];
                object d3 = tuple[3];

                // Returning the array here is safe for the loop below only because d0 to d3 are
                // already copied.
                ObjectPool.GiveObjectBack(tuple);

                foreach (TProvidedFact fact in facts)
                {
                    if (predicate == null ||
                        predicate((TInputData1) d0, (TInputData2) d1, (TInputData3) d2, (TInputData4) d3, fact))
                    {
                        // Each match gets a fresh pooled array, and the child is responsible for
                        // giving it back.
                        yield return ObjectPool.GetObject(d0, d1, d2, d3, fact);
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
            // Reading the facts into a list once avoids querying the library again for every input
            // tuple.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
