/*
 * Turns each incoming row into zero or more facts through the selector and adds them to the
 * library. Each row array goes back to ObjectPool once the selector has been called.
 */
using System;
using System.Collections.Generic;
namespace Cyravex.Business.InferenceEngine {
  internal class ManyAsserter<TDataInput, TAssertedFact> : BuilderBase where TAssertedFact : Fact {
    private readonly Func<object[], IEnumerable<TAssertedFact>> _selector;

    public ManyAsserter(BuilderBase root, Func<object[], IEnumerable<TAssertedFact>> selector) : base(root) {
      _selector = selector;
    }

    protected internal override void Run(ILibrary library, IEnumerable<object[]> data) {
      foreach (var tuple in data) {
        var facts = _selector(tuple);
        ObjectPool.GiveObjectBack(tuple);
        foreach (var fact in facts) {
          library.Add(fact);
        }
      }
    }

    protected override IEnumerable<FactDescriptor> GetOwnResultTypes() {
      // Reports TAssertedFact as the only type this node produces.
      yield return new FactDescriptor(typeof(TAssertedFact));
    }
  }
}
