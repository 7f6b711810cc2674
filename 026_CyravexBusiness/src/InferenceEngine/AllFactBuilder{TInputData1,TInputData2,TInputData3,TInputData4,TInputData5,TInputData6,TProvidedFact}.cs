/*
 * Adds a seventh slot to each six-value tuple that holds a group of library facts of one type, so
 * the child gets exactly one output tuple per input tuple. Run reads the facts once into a list
 * and hands the child the lazy sequence from Combine. Combine copies each incoming pooled array,
 * returns it to ObjectPool and yields a new seven-slot pooled array. For example, 3 input tuples
 * and 5 facts give 3 output tuples, each with all 5 facts or with the subset the predicate
 * accepts.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class AllFactBuilder<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact>
        : GenericBuilderBase<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, IEnumerable<TProvidedFact>>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Optional filter that decides which facts are attached to a given six-value tuple; when
        /// it is null, every fact is attached.
        /// </summary>
        private readonly System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact, bool> _predicate;

        public AllFactBuilder(BuilderBase root, System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TInputData2, TInputData3, TInputData4, TInputData5, TInputData6, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                // The six values are copied into locals first, because the array is handed back to
                // ObjectPool on the next step and is not read after that.
                object d0 = tuple[0];
                object d1 = tuple[1];
                object d2 = tuple[2];
                object d3 = tuple[3];
                object d4 = tuple[4];
                object d5 = tuple[5];

                ObjectPool.GiveObjectBack(tuple);

                if (predicate == null)
                {
                    yield return ObjectPool.GetObject(d0, d1, d2, d3, d4, d5, facts.AsEnumerable());
                }
                else
                {
                    // Where is lazy, so the predicate runs against this tuple's captured values
                    // only when the child enumerates the seventh slot, and it runs again on each
                    // later enumeration.
                    yield return ObjectPool.GetObject(d0, d1, d2, d3, d4, d5,
                        facts.Where(d6 => predicate((TInputData1) d0, (TInputData2) d1, (TInputData3) d2, (TInputData4) d3, (TInputData5) d4, (TInputData6) d5, d6)));
                }
            }
        }

        protected override IEnumerable<FactDescriptor> GetOwnDependencies()
        {
            yield return new FactDescriptor(typeof(TProvidedFact));
        }

        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            // The list is a snapshot taken once per Run, so every tuple is matched against the
            // same facts; Combine does no work until the child enumerates it.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
