/*
 * Fluent step methods for a chain whose tuples carry one value. Each method builds the next
 * builder with the shared Root, stores it as this node's only Child and returns it, so calls read
 * left to right as a pipeline. Calling a second step on the same node replaces the earlier Child.
 * Both Assert overloads finish the chain with an asserter and return an Evaluator for Root, so
 * evaluation always starts at the head. For example, a head FactBuilder<A>, then AndFor<B>(p),
 * then Assert<C>(s) runs A facts, then A and B pairs where p holds, then adds one C per pair.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Business.InferenceEngine
{
    internal abstract class GenericBuilderBase<TData1> : BuilderBase, IBuilder<TData1>
    {
        protected GenericBuilderBase(BuilderBase root)
            : base(root)
        {
        }

        public IBuilder<TData1, TData2> AndFor<TData2>()
            where TData2 : Fact
        {
            // A null predicate makes the child pair each value with every fact of TData2.
            FactBuilder<TData1, TData2> builder = new FactBuilder<TData1, TData2>(Root, null);
            Child = builder;
            return builder;
        }

        public IBuilder<TData1, TData2> AndFor<TData2>(Func<TData1, TData2, bool> predicate)
            where TData2 : Fact
        {
            FactBuilder<TData1, TData2> builder = new FactBuilder<TData1, TData2>(Root, predicate);
            Child = builder;
            return builder;
        }

        public IBuilder<TData1, IEnumerable<TData2>> AndForAll<TData2>()
            where TData2 : Fact
        {
            // Unlike AndFor, this keeps one tuple per input and carries all matching TData2 facts
            // as a single sequence.
            AllFactBuilder<TData1, TData2> builder = new AllFactBuilder<TData1, TData2>(Root, null);
            Child = builder;
            return builder;
        }

        public IBuilder<TData1, IEnumerable<TData2>> AndForAll<TData2>(Func<TData1, TData2, bool> predicate)
            where TData2 : Fact
        {
            AllFactBuilder<TData1, TData2> builder = new AllFactBuilder<TData1, TData2>(Root, predicate);
            Child = builder;
            return builder;
        }

        public Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1> selector)
            where TAssertedFact : Fact, new()
        {
            // The lambda takes a pooled or new TAssertedFact from FactPool, lets the selector fill
            // it from slot 0 and returns it for the asserter to add.
            Child = new Asserter<Tuple<TData1>, TAssertedFact>(Root, tuple =>
            {
                TAssertedFact fact = FactPool.Get<TAssertedFact>();
                selector(fact, (TData1) tuple[0]);
                return fact;
            });
            // The Evaluator wraps Root rather than this node, so Evaluate runs the chain from its
            // head.
            return new Evaluator(Root);
        }

        public Evaluator Assert<TAssertedFact>(Func<TData1, IEnumerable<TAssertedFact>> selector)
            where TAssertedFact : Fact
        {
            // The selector may return any number of facts per tuple.
            Child = new ManyAsserter<Tuple<TData1>, TAssertedFact>(Root, tuple => selector((TData1) tuple[0]));
            return new Evaluator(Root);
        }

        public IBuilder<TOutput> Select<TOutput>(Func<TData1, TOutput> selector)
        {
            // Slot 0 of each tuple is cast back to TData1 before the selector is applied.
            SelectBuilder<Tuple<TData1>, TOutput> builder = new SelectBuilder<Tuple<TData1>, TOutput>(Root, tuple => selector((TData1)tuple[0]));
            Child = builder;
            return builder;
        }

        public IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, IEnumerable<TOutput>> selector)
        {
            SelectManyBuilder<TOutput> builder = new SelectManyBuilder<TOutput>(Root, tuple => selector((TData1) tuple[0]));
            Child = builder;
            return builder;
        }

        public IBuilder<TData1> Where(Func<TData1, bool> predicate)
        {
            // The predicate receives the single carried value.
            WhereBuilder<TData1> builder = new WhereBuilder<TData1>(Root, predicate);
            Child = builder;
            return builder;
        }
    }
}
