/*
 * Fluent interfaces for writing inference rules over facts, one interface per arity from one to
 * seven data slots. AndFor and AndForAll add a slot holding a Fact-derived type, or an IEnumerable
 * of it, and return the next-larger builder. Where keeps the arity and takes a predicate over all
 * current slots, Select collapses the slots into one output, and SelectMany gives a two-slot
 * builder whose second slot is int. Assert ends a chain: it takes an action over a new
 * TAssertedFact and the slot values, and returns an Evaluator. All type parameters are out, so a
 * builder of derived types can stand in for one of base types.
 */
using System;

namespace Cyravex.Business.InferenceEngine
{
  public interface IBuilder<out TData1>
  {
    /// <summary>
    /// This overload adds the slot with no condition linking it to TData1. The overload below
    /// receives the TData1 value with each TData2 candidate and returns whether the pair passes.
    /// </summary>
    IBuilder<TData1, TData2> AndFor<TData2>() where TData2 : Fact;

    IBuilder<TData1, TData2> AndFor<TData2>(Func<TData1, TData2, bool> predicate) where TData2 : Fact;

    /// <summary>
    /// AndForAll puts IEnumerable&lt;TData2&gt; in the new slot, not a single fact. Its optional
    /// predicate is still written per TData2 element together with TData1.
    /// </summary>
    IBuilder<TData1, System.Collections.Generic.IEnumerable<TData2>> AndForAll<TData2>() where TData2 : Fact;

    IBuilder<TData1, System.Collections.Generic.IEnumerable<TData2>> AndForAll<TData2>(Func<TData1, TData2, bool> predicate) where TData2 : Fact;

    /// <summary>
    /// The new() constraint lets the implementation create the asserted fact itself, so
    /// TAssertedFact needs a public parameterless constructor. The action only fills the fact from
    /// the slot values.
    /// </summary>
    Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1> selector) where TAssertedFact : Fact, new();

    /// <summary>
    /// Select has no Fact constraint, so the projected TOutput can be any type, even though slots
    /// added by AndFor must be facts.
    /// </summary>
    IBuilder<TOutput> Select<TOutput>(Func<TData1, TOutput> selector);

    /// <summary>
    /// The result is a two-slot builder, and the signature fixes the type of its second slot to
    /// int.
    /// </summary>
    IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, System.Collections.Generic.IEnumerable<TOutput>> selector);

    /// <summary>
    /// Where returns the same arity, so filters can be chained before Assert without changing slot
    /// types.
    /// </summary>
    IBuilder<TData1> Where(Func<TData1, bool> predicate);
  }

  /// <summary>
  /// In this two-slot form every delegate takes TData1 then TData2, in the order AndFor added them.
  /// </summary>
  public interface IBuilder<out TData1, out TData2>
  {
    IBuilder<TData1, TData2, TData3> AndFor<TData3>() where TData3 : Fact;

    IBuilder<TData1, TData2, TData3> AndFor<TData3>(Func<TData1, TData2, TData3, bool> predicate) where TData3 : Fact;

    IBuilder<TData1, TData2, System.Collections.Generic.IEnumerable<TData3>> AndForAll<TData3>() where TData3 : Fact;

    IBuilder<TData1, TData2, System.Collections.Generic.IEnumerable<TData3>> AndForAll<TData3>(Func<TData1, TData2, TData3, bool> predicate) where TData3 : Fact;

    Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2> selector) where TAssertedFact : Fact, new();

    IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TOutput> selector);

    IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, System.Collections.Generic.IEnumerable<TOutput>> selector);

    IBuilder<TData1, TData2> Where(Func<TData1, TData2, bool> predicate);
  }

  /// <summary>
  /// Each larger arity repeats the same members, with one more leading parameter in every delegate.
  /// </summary>
  public interface IBuilder<out TData1, out TData2, out TData3>
  {
    IBuilder<TData1, TData2, TData3, TData4> AndFor<TData4>() where TData4 : Fact;

    IBuilder<TData1, TData2, TData3, TData4> AndFor<TData4>(Func<TData1, TData2, TData3, TData4, bool> predicate) where TData4 : Fact;

    IBuilder<TData1, TData2, TData3, System.Collections.Generic.IEnumerable<TData4>> AndForAll<TData4>() where TData4 : Fact;

    IBuilder<TData1, TData2, TData3, System.Collections.Generic.IEnumerable<TData4>> AndForAll<TData4>(Func<TData1, TData2, TData3, TData4, bool> predicate) where TData4 : Fact;

    Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3> selector) where TAssertedFact : Fact, new();

    IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TOutput> selector);

    IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, System.Collections.Generic.IEnumerable<TOutput>> selector);

    IBuilder<TData1, TData2, TData3> Where(Func<TData1, TData2, TData3, bool> predicate);
  }

  public interface IBuilder<out TData1, out TData2, out TData3, out TData4>
  {
    IBuilder<TData1, TData2, TData3, TData4, TData5> AndFor<TData5>() where TData5 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, TData5> AndFor<TData5>(Func<TData1, TData2, TData3, TData4, TData5, bool> predicate) where TData5 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, System.Collections.Generic.IEnumerable<TData5>> AndForAll<TData5>() where TData5 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, System.Collections.Generic.IEnumerable<TData5>> AndForAll<TData5>(Func<TData1, TData2, TData3, TData4, TData5, bool> predicate) where TData5 : Fact;

    Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4> selector) where TAssertedFact : Fact, new();

    IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TOutput> selector);

    IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, System.Collections.Generic.IEnumerable<TOutput>> selector);

    IBuilder<TData1, TData2, TData3, TData4> Where(Func<TData1, TData2, TData3, TData4, bool> predicate);
  }

  public interface IBuilder<out TData1, out TData2, out TData3, out TData4, out TData5>
  {
    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6> AndFor<TData6>() where TData6 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6> AndFor<TData6>(Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> predicate) where TData6 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, TData5, System.Collections.Generic.IEnumerable<TData6>> AndForAll<TData6>() where TData6 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, TData5, System.Collections.Generic.IEnumerable<TData6>> AndForAll<TData6>(Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> predicate) where TData6 : Fact;

    Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4, TData5> selector) where TAssertedFact : Fact, new();

    IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TOutput> selector);

    IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, System.Collections.Generic.IEnumerable<TOutput>> selector);

    IBuilder<TData1, TData2, TData3, TData4, TData5> Where(Func<TData1, TData2, TData3, TData4, TData5, bool> predicate);
  }

  public interface IBuilder<out TData1, out TData2, out TData3, out TData4, out TData5, out TData6>
  {
    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> AndFor<TData7>() where TData7 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> AndFor<TData7>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> predicate) where TData7 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, System.Collections.Generic.IEnumerable<TData7>> AndForAll<TData7>() where TData7 : Fact;

    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, System.Collections.Generic.IEnumerable<TData7>> AndForAll<TData7>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> predicate) where TData7 : Fact;

    Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4, TData5, TData6> selector) where TAssertedFact : Fact, new();

    IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TOutput> selector);

    IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, System.Collections.Generic.IEnumerable<TOutput>> selector);

    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6> Where(Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> predicate);
  }

  /// <summary>
  /// The seven-slot form has no AndFor or AndForAll, so a chain holds at most seven slots. Select
  /// or SelectMany can shrink it again so the chain can continue.
  /// </summary>
  public interface IBuilder<out TData1, out TData2, out TData3, out TData4, out TData5, out TData6, out TData7>
  {
    Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4, TData5, TData6, TData7> selector) where TAssertedFact : Fact, new();

    IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, TOutput> selector);

    IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, System.Collections.Generic.IEnumerable<TOutput>> selector);

    IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> Where(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> predicate);
  }
}
