/*
 * Cross joins five-value tuples with the library facts of one type and emits a six-slot pooled
 * tuple for every combination the optional predicate accepts. Run lists the facts once, then gives
 * the child the lazy Combine sequence. Each input array is emptied into locals and returned to the
 * pool before its matches are produced. For example, 3 tuples and 2 facts with no filter give 6
 * outputs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class FactBuilder<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact>
        : GenericBuilderBase<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Join condition; when it is null, each fact pairs with each tuple.
        /// </summary>
        private readonly System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact, bool> _predicate;

        public FactBuilder(BuilderBase root,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                object d0 = tuple[0];
                object d1 = tuple[1];
                object d2 = tuple[2];
                object d3 = tuple[3];
                object d4 = tuple[4];
                // Released only after all five values have been copied out.
                ObjectPool.GiveObjectBack(tuple);

                foreach (TProvidedFact fact in facts)
                {
                    // Rejected pairs produce nothing, so an input tuple whose predicate never
                    // passes disappears from the chain.
                    if (predicate == null || predicate((TInputData1) d0, (TInputData2) d1, (TInputData3) d2,
                            (TInputData4) d3, (TInputData5) d4, fact))
                    {
                        yield return ObjectPool.GetObject(d0, d1, d2, d3, d4, fact);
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
            // With an empty fact list, Combine yields nothing, and the child sees no tuples.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
