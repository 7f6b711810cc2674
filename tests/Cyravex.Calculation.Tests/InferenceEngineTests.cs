using Cyravex.Business.InferenceEngine;
using Xunit;

namespace Cyravex.Calculation.Tests;

/// <summary>Backward chaining of the inference engine over rules that feed each other.</summary>
public class InferenceEngineTests
{
    private sealed class A : Fact { public int Id; protected override IComparable GetId() => Id; }

    private sealed class B : Fact { public int Id; protected override IComparable GetId() => Id; }

    private sealed class AFromB : Rule<object> { protected override Evaluator GetEval() => For<B>().Assert<A>((a, b) => a.Id = b.Id); }

    private sealed class BFromA : Rule<object> { protected override Evaluator GetEval() => For<A>().Assert<B>((b, a) => b.Id = a.Id); }

    /// <summary>
    /// A is derived from B and B from A: asking for an A ends (instead of recursing until the stack
    /// overflows) and still derives it from the B that is known.
    /// </summary>
    [Fact]
    public void BackwardChainingOverCyclicRulesEndsAndDerivesTheFact()
    {
        var library = new Library();
        library.Add(new B { Id = 7 });
        var processor = new Processor<object>(library, new Rule<object>[] { new AFromB(), new BFromA() }, null);

        Assert.True(processor.HasFact<A>(a => a.Id == 7));
        Assert.False(new Processor<object>(new Library(), new Rule<object>[] { new AFromB(), new BFromA() }, null).HasFact<A>());
    }
}
