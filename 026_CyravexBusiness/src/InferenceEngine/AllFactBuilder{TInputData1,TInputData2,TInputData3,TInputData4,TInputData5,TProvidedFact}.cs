/*
 * Attaches the whole set of library facts of one type as a sixth slot to each five-value tuple,
 * instead of making one tuple per fact. Run takes the facts as a list, and Combine turns each
 * incoming five-element pooled array into a six-element pooled array for the child. Four inputs
 * always give four outputs, even when no facts exist; in that case the sixth slot is an empty
 * sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class AllFactBuilder<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact>
        : GenericBuilderBase<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, IEnumerable<TProvidedFact>>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Filter applied per tuple to pick which facts go into the group; when it is null, the
        /// full list is passed on.
        /// </summary>
        private readonly System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact, bool> _predicate;

        public AllFactBuilder(BuilderBase root, System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                // The values are read out before GiveObjectBack, so that later reuse of the pooled
                // array cannot change them.
                object d0 = tuple[0];
                object d1 = tuple[1];
                object d2 = tuple[2];
                object d3 = tuple[3];
                object d4 = tuple[4];

                ObjectPool.GiveObjectBack(tuple);

                if (predicate == null)
                {
                    yield return ObjectPool.GetObject(d0, d1, d2, d3, d4, facts.AsEnumerable());
                }
                else
                {
                    // The filtered group is computed lazily from the captured d0 to d4 each time
                    // the child enumerates it.
                    yield return ObjectPool.GetObject(d0, d1, d2, d3, d4,
                        facts.Where(d5 => predicate((TInputData1) d0, (TInputData2) d1, (TInputData3) d2, (TInputData4) d3, (TInputData5) d4, d5)));
                }
            }
        }

        protected override IEnumerable<FactDescriptor> GetOwnDependencies()
        {
            yield return new FactDescriptor(typeof(TProvidedFact));
        }

        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            // Reading the facts once here keeps the set fixed for the whole pass, even while
            // Combine is yielding.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
