/*
 * Checks that AssemblyHelper.CreateInstanse, given the test assembly's path, creates an IGreeter
 * from Greeter, which implements the interface only through the abstract GreeterBase. A result of
 * "hello" from Greet shows the concrete type was used.
 */
using Cyravex.Reflection;
using Xunit;

namespace Cyravex.Tests;

public class AssemblyHelperTests
{
    public interface IGreeter
    {
        string Greet();
    }

    public abstract class GreeterBase : IGreeter
    {
        public abstract string Greet();
    }

    public class Greeter : GreeterBase
    {
        public override string Greet() => "hello";
    }

    [Fact]
    public void Instance_is_created_from_the_concrete_type_behind_an_abstract_base()
    {
        var greeter = AssemblyHelper.CreateInstanse<IGreeter>(typeof(Greeter).Assembly.Location);

        Assert.Equal("hello", greeter?.Greet());
    }
}
