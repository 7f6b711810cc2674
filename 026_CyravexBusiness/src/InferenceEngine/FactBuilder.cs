/*
 * Produces the fact-joining steps of a builder chain. The single-type FactBuilder is the head of a
 * chain: it ignores incoming data and emits one single-slot pooled tuple per library fact. The
 * two-type form extends each one-value tuple with each fact the predicate accepts, which is a
 * filtered cross join. For example, 2 input tuples and 3 facts with no predicate give 6 pairs;
 * with no facts, nothing reaches the child.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Business.InferenceEngine
{
    internal sealed class FactBuilder<TProvidedFact> : GenericBuilderBase<TProvidedFact> where TProvidedFact  : Fact
    {
        /// <summary>
        /// Passing null makes this builder its own Root, which is what Evaluator later runs.
        /// </summary>
        public FactBuilder() : base(null)
        {
        }

        protected override IEnumerable<FactDescriptor> GetOwnDependencies()
        {
            yield return new FactDescriptor(typeof(TProvidedFact));
        }

        protected internal override void Run(ILibrary library, IEnumerable<object[]> data)
        {
            // The incoming data is not used; Select is lazy, so the library is enumerated only as
            // the child consumes the tuples.
            Child.Run(library, library.Facts<TProvidedFact>().Select(fact => ObjectPool.GetObject(fact)));
        }
    }

    internal sealed class FactBuilder<TInputData1, TProvidedFact>
        : GenericBuilderBase<TInputData1, TProvidedFact>
        where TProvidedFact : Fact
    {
        /// <summary>
        /// Optional join condition between the carried value and a candidate fact; when it is null,
        /// every pairing is kept.
        /// </summary>
        private readonly System.Func<TInputData1, TProvidedFact, bool> _predicate;

        public FactBuilder(BuilderBase root, System.Func<TInputData1, TProvidedFact, bool> predicate = null)
            : base(root)
        {
            _predicate = predicate;
        }

        private IEnumerable<object[]> Combine(IEnumerable<object[]> inputData, List<TProvidedFact> facts,
            System.Func<TInputData1, TProvidedFact, bool> predicate)
        {
            foreach (object[] tuple in inputData)
            {
                object d0 = tuple[0];
                // The value is copied before the array is returned to ObjectPool, so the pooled
                // array is not read after release.
                ObjectPool.GiveObjectBack(tuple);
                foreach (TProvidedFact fact in facts)
                {
                    // Each accepted fact yields a separate pooled pair, so one input can fan out
                    // to many outputs or to none.
                    if (predicate == null || predicate((TInputData1) d0, fact))
                    {
                        yield return ObjectPool.GetObject(d0, fact);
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
            // The fact list is taken once per Run, so every input tuple is compared against the
            // same snapshot.
            List<TProvidedFact> facts = library.Facts<TProvidedFact>().ToList();
            Child.Run(library, Combine(data, facts, _predicate));
        }
    }
}
