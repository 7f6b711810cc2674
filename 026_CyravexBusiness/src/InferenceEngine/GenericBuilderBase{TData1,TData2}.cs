/*
 * Fluent step methods for a chain whose tuples carry two values, in slots 0 and 1. Each call
 * creates the next builder with the shared Root, sets it as the sole Child and returns it, so a
 * later call on the same node replaces an earlier one. AndFor and AndForAll add a third slot,
 * either one fact per output tuple or the whole filtered group. Select, SelectMany and Where
 * reshape or filter the pair. The Assert overloads end the chain with an asserter and return an
 * Evaluator for Root.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Business.InferenceEngine
{
    internal abstract class GenericBuilderBase<TData1, TData2> : BuilderBase, IBuilder<TData1, TData2>
    {
        protected GenericBuilderBase(BuilderBase root)
            : base(root)
        {
        }

        public IBuilder<TData1, TData2, TData3> AndFor<TData3>()
            where TData3 : Fact
        {
            // With no predicate, every pair is joined with every TData3 fact, for example 2 pairs
            // and 3 facts giving 6 triples.
            FactBuilder<TData1, TData2, TData3> builder = new FactBuilder<TData1, TData2, TData3>(Root, null);
            Child = builder;
            return builder;
        }

        public IBuilder<TData1, TData2, TData3> AndFor<TData3>(Func<TData1, TData2, TData3, bool> predicate)
            where TData3 : Fact
        {
            FactBuilder<TData1, TData2, TData3> builder = new FactBuilder<TData1, TData2, TData3>(Root, predicate);
            Child = builder;
            return builder;
        }

        public IBuilder<TData1, TData2, IEnumerable<TData3>> AndForAll<TData3>()
            where TData3 : Fact
        {
            // Produces one triple per pair, whose third slot is the set of TData3 facts, or the
            // subset accepted by the predicate.
            AllFactBuilder<TData1, TData2, TData3> builder = new AllFactBuilder<TData1, TData2, TData3>(Root, null);
            Child = builder;
            return builder;
        }

        public IBuilder<TData1, TData2, IEnumerable<TData3>> AndForAll<TData3>(Func<TData1, TData2, TData3, bool> predicate)
            where TData3 : Fact
        {
            AllFactBuilder<TData1, TData2, TData3> builder = new AllFactBuilder<TData1, TData2, TData3>(Root, predicate);
            Child = builder;
            return builder;
        }

        public Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2> selector)
            where TAssertedFact : Fact, new()
        {
            // The asserted fact comes from FactPool and is filled by the selector from tuple slots
            // 0 and 1; Asserter returns the tuple array to the pool after this lambda has read it.
            Child = new Asserter<Tuple<TData1, TData2>, TAssertedFact>(Root, tuple =>
            {
                TAssertedFact fact = FactPool.Get<TAssertedFact>();
                selector(fact, (TData1) tuple[0], (TData2)tuple[1]);
                return fact;
            });
            // The Evaluator is bound to Root, so the whole chain runs, not just this step.
            return new Evaluator(Root);
        }

        public Evaluator Assert<TAssertedFact>(Func<TData1, TData2, IEnumerable<TAssertedFact>> selector)
            where TAssertedFact : Fact
        {
            // Each pair can produce zero or more facts through the selector's sequence.
            Child = new ManyAsserter<Tuple<TData1, TData2>, TAssertedFact>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1]));
            return new Evaluator(Root);
        }

        public IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TOutput> selector)
        {
            // Both slots are cast back to their declared types before the selector builds the
            // single output value.
            SelectBuilder<Tuple<TData1, TData2>, TOutput> builder = new SelectBuilder<Tuple<TData1, TData2>, TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1]));
            Child = builder;
            return builder;
        }

        public IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, IEnumerable<TOutput>> selector)
        {
            // The selector's sequence for each pair is handed to SelectManyBuilder.
            SelectManyBuilder<TOutput> builder = new SelectManyBuilder<TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1]));
            Child = builder;
            return builder;
        }

        public IBuilder<TData1, TData2> Where(Func<TData1, TData2, bool> predicate)
        {
            // The filter sees both carried values and keeps the two-slot shape.
            WhereBuilder<TData1, TData2> builder = new WhereBuilder<TData1, TData2>(Root, predicate);
            Child = builder;
            return builder;
        }
    }
}
