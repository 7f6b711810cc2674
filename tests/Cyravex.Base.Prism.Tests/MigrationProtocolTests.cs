/*
 * Checks that MigrationProtocol.WriteStream returns a stream positioned at its start, so reading
 * it shows the solution name the protocol was built from.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The migration protocol that the wizard saves and shows after a migration.</summary>
[Collection("ServiceLocator")]
public class MigrationProtocolTests
{
    [Fact]
    public void TheStreamOfTheProtocolReadsFromItsStart()
    {
        // Installed before the protocol is built and answering only IAppAssemblyService; the
        // ServiceLocator collection keeps this test from running alongside others that install
        // their own locator.
        Locator.Install(new Dictionary<Type, object> { [typeof(IAppAssemblyService)] = Mock.Of<IAppAssemblyService>() });
        var graph = new SolutionGraph();
        graph.CreateSolution("Plant 7");
        var protocol = new MigrationProtocol(new InfoManager(), graph, Mock.Of<ITextAppComponent>());

        using var reader = new StreamReader(protocol.WriteStream());

        Assert.Contains("Plant 7", reader.ReadToEnd());
    }
}
