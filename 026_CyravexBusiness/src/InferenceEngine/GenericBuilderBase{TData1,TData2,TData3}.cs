/*
 * Grows the typed fluent rule chain one fact slot at a time, for rules that already bind three to
 * seven values. Every method creates the next builder node on the same Root, links it as this
 * node's Child and returns it, so calls read left to right as a pipeline. AndFor and AndForAll add
 * a slot, Where filters rows, Select and SelectMany reshape them, and Assert ends the chain with
 * an Evaluator. At run time each row travels as an object array, and the lambdas built here unpack
 * it by position, with slot 1 at index 0. The seven-slot class has no AndFor or AndForAll, so
 * seven bound values is the widest rule.
 */
using System;
using System.Collections.Generic;
namespace Cyravex.Business.InferenceEngine {
  /// <summary>
  /// Three-slot node. Its methods pass Root, not this, to each new node, so the whole chain shares
  /// one root however deep it grows.
  /// </summary>
  internal abstract class GenericBuilderBase<TData1, TData2, TData3> : BuilderBase, IBuilder<TData1, TData2, TData3> {
    protected GenericBuilderBase(BuilderBase root) : base(root) { }

    /// <summary>
    /// Adds a fourth slot for a fact of type TData4 and links the new node as Child. The returned
    /// builder is typed for four values, which is what lets the next call take four-argument
    /// lambdas.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4> AndFor<TData4>() where TData4 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4>(Root);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// Works like the parameterless AndFor, but the predicate gets the three bound values plus a
    /// candidate TData4 fact. A join condition can therefore compare the new fact with earlier ones
    /// before it enters the row.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4> AndFor<TData4>(Func<TData1, TData2, TData3, TData4, bool> predicate) where TData4 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4>(Root, predicate);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// Adds the fourth slot as a collection. The slot's type is IEnumerable&lt;TData4&gt; rather
    /// than a single fact, so later lambdas receive a group of facts in position four.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, IEnumerable<TData4>> AndForAll<TData4>() where TData4 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4>(Root);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// The predicate sees the three bound values and one candidate TData4 at a time, which decides
    /// which facts belong to the collection in slot four.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, IEnumerable<TData4>> AndForAll<TData4>(Func<TData1, TData2, TData3, TData4, bool> predicate) where TData4 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4>(Root, predicate);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// Ends the chain by producing one new fact per row. The new() constraint appears here and not
    /// on the many-fact overload because this path fills a fact instance itself rather than
    /// receiving finished facts.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3> selector) where TAssertedFact : Fact, new() {
      Child = new Asserter<Tuple<TData1, TData2, TData3>, TAssertedFact>(Root, tuple => {
        // The instance is taken from FactPool instead of being created with new. The selector
        // fills it in place from the row's three values before it is returned.
        var result = FactPool.Get<TAssertedFact>();
        selector(result, (TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2]);
        return result;
      });
      // The Evaluator wraps Root, not this node, so evaluation covers the whole chain from its
      // first step.
      return new Evaluator(Root);
    }

    /// <summary>
    /// Lets one row produce zero or more facts. ManyAsserter adds each one to the library, so an
    /// empty sequence asserts nothing for that row.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Func<TData1, TData2, TData3, IEnumerable<TAssertedFact>> selector) where TAssertedFact : Fact {
      // The wrapper reads the row's indexes when it runs, so the values have already been passed
      // as arguments when ManyAsserter returns the array to ObjectPool straight after the call.
      Child = new ManyAsserter<Tuple<TData1, TData2, TData3>, TAssertedFact>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2]));
      return new Evaluator(Root);
    }

    /// <summary>
    /// Replaces the three-value row with the single value the selector computes. The returned
    /// builder has one slot, so the other values are gone for the rest of the chain.
    /// </summary>
    public IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TOutput> selector) {
      var newBuilder = new SelectBuilder<Tuple<TData1, TData2, TData3>, TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2]));
      Child = newBuilder;
      return newBuilder;
    }

    /// <summary>
    /// The selector may return several outputs per row, and each becomes its own entry. The
    /// returned builder has two slots, the second typed int.
    /// </summary>
    public IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, IEnumerable<TOutput>> selector) {
      var newBuilder = new SelectManyBuilder<TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2]));
      Child = newBuilder;
      return newBuilder;
    }

    /// <summary>
    /// Filters without changing shape: the returned builder keeps the same three types, so Where
    /// calls can be stacked.
    /// </summary>
    public IBuilder<TData1, TData2, TData3> Where(Func<TData1, TData2, TData3, bool> predicate) {
      var newBuilder = new WhereBuilder<TData1, TData2, TData3>(Root, predicate);
      Child = newBuilder;
      return newBuilder;
    }
  }

  /// <summary>
  /// Four-slot variant. Each method mirrors the three-slot class with one more value, reading row
  /// indexes 0 to 3.
  /// </summary>
  internal abstract class GenericBuilderBase<TData1, TData2, TData3, TData4> : BuilderBase, IBuilder<TData1, TData2, TData3, TData4> {
    protected GenericBuilderBase(BuilderBase root) : base(root) { }

    /// <summary>
    /// Adds a fifth slot for a TData5 fact. The result is the five-slot builder, whose own methods
    /// then take five-argument lambdas.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4, TData5> AndFor<TData5>() where TData5 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4, TData5>(Root);
      Child = builder;
      return builder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, TData5> AndFor<TData5>(Func<TData1, TData2, TData3, TData4, TData5, bool> predicate) where TData5 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4, TData5>(Root, predicate);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// Slot five holds IEnumerable&lt;TData5&gt;, so later lambdas take a group of facts as their
    /// fifth argument.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4, IEnumerable<TData5>> AndForAll<TData5>() where TData5 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4, TData5>(Root);
      Child = builder;
      return builder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, IEnumerable<TData5>> AndForAll<TData5>(Func<TData1, TData2, TData3, TData4, TData5, bool> predicate) where TData5 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4, TData5>(Root, predicate);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// The selector fills a pooled TAssertedFact from four row values; index 3 holds TData4.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4> selector) where TAssertedFact : Fact, new() {
      Child = new Asserter<Tuple<TData1, TData2, TData3, TData4>, TAssertedFact>(Root, tuple => {
        var result = FactPool.Get<TAssertedFact>();
        selector(result, (TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3]);
        return result;
      });
      return new Evaluator(Root);
    }

    /// <summary>
    /// Each four-value row yields zero or more facts, and ManyAsserter passes each returned fact to
    /// library.Add.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Func<TData1, TData2, TData3, TData4, IEnumerable<TAssertedFact>> selector) where TAssertedFact : Fact {
      Child = new ManyAsserter<Tuple<TData1, TData2, TData3, TData4>, TAssertedFact>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3]));
      return new Evaluator(Root);
    }

    /// <summary>
    /// Collapses four values into one output slot.
    /// </summary>
    public IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TOutput> selector) {
      var newBuilder = new SelectBuilder<Tuple<TData1, TData2, TData3, TData4>, TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3]));
      Child = newBuilder;
      return newBuilder;
    }

    public IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, IEnumerable<TOutput>> selector) {
      var newBuilder = new SelectManyBuilder<TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3]));
      Child = newBuilder;
      return newBuilder;
    }

    /// <summary>
    /// Keeps all four types, so filters can be chained.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4> Where(Func<TData1, TData2, TData3, TData4, bool> predicate) {
      var newBuilder = new WhereBuilder<TData1, TData2, TData3, TData4>(Root, predicate);
      Child = newBuilder;
      return newBuilder;
    }
  }

  /// <summary>
  /// Five-slot variant, reading row indexes 0 to 4. Like the others, it links each new node as
  /// Child and passes Root along.
  /// </summary>
  internal abstract class GenericBuilderBase<TData1, TData2, TData3, TData4, TData5> : BuilderBase, IBuilder<TData1, TData2, TData3, TData4, TData5> {
    protected GenericBuilderBase(BuilderBase root) : base(root) { }

    /// <summary>
    /// Adds slot six. The six-slot builder is the last one that can still grow, to seven.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6> AndFor<TData6>() where TData6 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4, TData5, TData6>(Root);
      Child = builder;
      return builder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6> AndFor<TData6>(Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> predicate) where TData6 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4, TData5, TData6>(Root, predicate);
      Child = builder;
      return builder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, TData5, IEnumerable<TData6>> AndForAll<TData6>() where TData6 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4, TData5, TData6>(Root);
      Child = builder;
      return builder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, TData5, IEnumerable<TData6>> AndForAll<TData6>(Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> predicate) where TData6 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4, TData5, TData6>(Root, predicate);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// Fills a pooled fact from five values, with index 4 holding TData5.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4, TData5> selector) where TAssertedFact : Fact, new() {
      Child = new Asserter<Tuple<TData1, TData2, TData3, TData4, TData5>, TAssertedFact>(Root, tuple => {
        var result = FactPool.Get<TAssertedFact>();
        selector(result, (TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4]);
        return result;
      });
      return new Evaluator(Root);
    }

    /// <summary>
    /// Each five-value row may yield any number of facts, including none.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Func<TData1, TData2, TData3, TData4, TData5, IEnumerable<TAssertedFact>> selector) where TAssertedFact : Fact {
      Child = new ManyAsserter<Tuple<TData1, TData2, TData3, TData4, TData5>, TAssertedFact>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4]));
      return new Evaluator(Root);
    }

    public IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TOutput> selector) {
      var newBuilder = new SelectBuilder<Tuple<TData1, TData2, TData3, TData4, TData5>, TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4]));
      Child = newBuilder;
      return newBuilder;
    }

    /// <summary>
    /// The selector's outputs for each row become separate entries in a two-slot builder.
    /// </summary>
    public IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, IEnumerable<TOutput>> selector) {
      var newBuilder = new SelectManyBuilder<TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4]));
      Child = newBuilder;
      return newBuilder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, TData5> Where(Func<TData1, TData2, TData3, TData4, TData5, bool> predicate) {
      var newBuilder = new WhereBuilder<TData1, TData2, TData3, TData4, TData5>(Root, predicate);
      Child = newBuilder;
      return newBuilder;
    }
  }

  /// <summary>
  /// Six-slot variant, reading indexes 0 to 5. Its AndFor and AndForAll produce the seven-slot
  /// builders, the widest in this file.
  /// </summary>
  internal abstract class GenericBuilderBase<TData1, TData2, TData3, TData4, TData5, TData6> : BuilderBase, IBuilder<TData1, TData2, TData3, TData4, TData5, TData6> {
    protected GenericBuilderBase(BuilderBase root) : base(root) { }

    /// <summary>
    /// Adds the seventh and final slot. A seven-value row uses every position of the seven-element
    /// arrays that ObjectPool hands out.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> AndFor<TData7>() where TData7 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7>(Root);
      Child = builder;
      return builder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> AndFor<TData7>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> predicate) where TData7 : Fact {
      var builder = new FactBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7>(Root, predicate);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// Makes the seventh slot a collection of TData7 facts.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, IEnumerable<TData7>> AndForAll<TData7>() where TData7 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7>(Root);
      Child = builder;
      return builder;
    }

    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, IEnumerable<TData7>> AndForAll<TData7>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> predicate) where TData7 : Fact {
      var builder = new AllFactBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7>(Root, predicate);
      Child = builder;
      return builder;
    }

    /// <summary>
    /// Fills a pooled fact from six values, with index 5 holding TData6.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4, TData5, TData6> selector) where TAssertedFact : Fact, new() {
      Child = new Asserter<Tuple<TData1, TData2, TData3, TData4, TData5, TData6>, TAssertedFact>(Root, tuple => {
        var result = FactPool.Get<TAssertedFact>();
        selector(result, (TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5]);
        return result;
      });
      return new Evaluator(Root);
    }

    public Evaluator Assert<TAssertedFact>(Func<TData1, TData2, TData3, TData4, TData5, TData6, IEnumerable<TAssertedFact>> selector) where TAssertedFact : Fact {
      Child = new ManyAsserter<Tuple<TData1, TData2, TData3, TData4, TData5, TData6>, TAssertedFact>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5]));
      return new Evaluator(Root);
    }

    public IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TOutput> selector) {
      var newBuilder = new SelectBuilder<Tuple<TData1, TData2, TData3, TData4, TData5, TData6>, TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5]));
      Child = newBuilder;
      return newBuilder;
    }

    public IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, IEnumerable<TOutput>> selector) {
      var newBuilder = new SelectManyBuilder<TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5]));
      Child = newBuilder;
      return newBuilder;
    }

    /// <summary>
    /// Returns the same six types it takes in, so further filters can follow.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6> Where(Func<TData1, TData2, TData3, TData4, TData5, TData6, bool> predicate) {
      var newBuilder = new WhereBuilder<TData1, TData2, TData3, TData4, TData5, TData6>(Root, predicate);
      Child = newBuilder;
      return newBuilder;
    }
  }

  /// <summary>
  /// Widest builder: seven slots fill indexes 0 to 6 of a row. With no AndFor or AndForAll, the
  /// chain can only be filtered, projected or asserted from here.
  /// </summary>
  internal abstract class GenericBuilderBase<TData1, TData2, TData3, TData4, TData5, TData6, TData7> : BuilderBase, IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> {
    protected GenericBuilderBase(BuilderBase root) : base(root) { }

    /// <summary>
    /// Fills a pooled fact from all seven values, with index 6 holding TData7.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Action<TAssertedFact, TData1, TData2, TData3, TData4, TData5, TData6, TData7> selector) where TAssertedFact : Fact, new() {
      Child = new Asserter<Tuple<TData1, TData2, TData3, TData4, TData5, TData6, TData7>, TAssertedFact>(Root, tuple => {
        var result = FactPool.Get<TAssertedFact>();
        selector(result, (TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5], (TData7) tuple[6]);
        return result;
      });
      return new Evaluator(Root);
    }

    /// <summary>
    /// Each seven-value row yields any number of facts for ManyAsserter to add.
    /// </summary>
    public Evaluator Assert<TAssertedFact>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, IEnumerable<TAssertedFact>> selector) where TAssertedFact : Fact {
      Child = new ManyAsserter<Tuple<TData1, TData2, TData3, TData4, TData5, TData6, TData7>, TAssertedFact>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5], (TData7) tuple[6]));
      return new Evaluator(Root);
    }

    /// <summary>
    /// Projecting down to one slot is how a chain that has reached seven values continues with a
    /// narrower row.
    /// </summary>
    public IBuilder<TOutput> Select<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, TOutput> selector) {
      var newBuilder = new SelectBuilder<Tuple<TData1, TData2, TData3, TData4, TData5, TData6, TData7>, TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5], (TData7) tuple[6]));
      Child = newBuilder;
      return newBuilder;
    }

    public IBuilder<TOutput, int> SelectMany<TOutput>(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, IEnumerable<TOutput>> selector) {
      var newBuilder = new SelectManyBuilder<TOutput>(Root, tuple => selector((TData1) tuple[0], (TData2) tuple[1], (TData3) tuple[2], (TData4) tuple[3], (TData5) tuple[4], (TData6) tuple[5], (TData7) tuple[6]));
      Child = newBuilder;
      return newBuilder;
    }

    /// <summary>
    /// Keeps all seven types, so the filtered rows still fill every array position.
    /// </summary>
    public IBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7> Where(Func<TData1, TData2, TData3, TData4, TData5, TData6, TData7, bool> predicate) {
      var newBuilder = new WhereBuilder<TData1, TData2, TData3, TData4, TData5, TData6, TData7>(Root, predicate);
      Child = newBuilder;
      return newBuilder;
    }
  }
}
