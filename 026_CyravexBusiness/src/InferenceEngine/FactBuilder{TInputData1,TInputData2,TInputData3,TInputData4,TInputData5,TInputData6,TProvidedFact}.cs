/*
 * Joins each six-value tuple with every library fact of one type that passes an optional
 * predicate, and yields one seven-slot pooled tuple per accepted pair. Run snapshots the facts
 * into a list, and Combine walks every input tuple against every fact, so the output is the input
 * count times the fact count when no predicate is given. For example, 2 tuples and 4 facts give 8
 * tuples; if the predicate accepts one fact per tuple, only 2 are produced.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class FactBuilder<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact>
        : GenericBuilderBase<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Test on the six carried values plus a candidate fact; when it is null, all combinations
        /// pass.
        /// </summary>
        private readonly System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact, bool> _predicate;

        public FactBuilder(BuilderBase root,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                object d0 = tuple[0];
                object d1 = tuple[1];
                object d2 = tuple[2];
                object d3 = tuple[3];
                object d4 = tuple[4];
                object d5 = tuple[5];
                // The six values were copied just before this call, because the array must not be
                // read after it is given back.
                ObjectPool.GiveObjectBack(tuple);

                foreach (TProvidedFact fact in facts)
                {
                    // The predicate is evaluated eagerly for each pair as the child pulls items,
                    // not once in advance.
                    if (predicate == null || predicate((TInputData1) d0, (TInputData2) d1, (TInputData3) d2,
                            (TInputData4) d3, (TInputData5) d4, (TInputData6) d5, fact))
                    {
                        yield return ObjectPool.GetObject(d0, d1, d2, d3, d4, d5, fact);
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
            // The list fixes which facts exist for this pass; Combine runs only as the child
            // enumerates it.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
