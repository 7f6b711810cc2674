/*
 * Checks that the configuration option helpers can be called again without adding anything twice.
 * Two rounds of AddBaseOptionIfNeeded and AddDefaultOptionsIfNeeded still leave one base option
 * followed by three defaults, with Sort values 1 to 4. Assigning the same module to an option
 * twice leaves it linked to exactly one option. The container is created from the solution first
 * and is then passed to AddDefaultOptionsIfNeeded.
 */
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Text;
using Xunit;

namespace Cyravex.SelectionTool.Tests;

/// <summary>
/// Configuration options of a solution: one base option, the default options only once, sorted in
/// the order they were added, and articles assigned once per option.
/// </summary>
public class ConfigurationOptionTests
{
    /// <summary>
    /// Returns "Base" for any id ending in BaseOption.DefaultName and the pattern "Option {0}" for
    /// every other id, so the expected names "Option 1" to "Option 3" are that pattern filled with
    /// a number.
    /// </summary>
    private sealed class Texts : ITextProvider<string>
    {
        public CultureInfo CurrentCulture => CultureInfo.InvariantCulture;
        public string GetText(string id) => id.EndsWith("BaseOption.DefaultName") ? "Base" : "Option {0}";
        public string GetTextPreview(string id) => GetText(id);
        /// <summary>
        /// The event accessors do nothing, because these texts never change.
        /// </summary>
        public event Action<CultureInfo> TextChanged { add { } remove { } }
        public void Dispose() { }
    }

    [Fact]
    public void DefaultOptionsAreAddedOnceAfterTheBaseOptionAndArticlesAreAssignedOnce()
    {
        var graph = SolutionFactory.CreateGraph();
        var solution = SolutionFactory.CreateSolution("Plant");
        graph.Add(solution);
        var container = ConfigurationOptionHelper.CreateNewContainerIfNeeded(solution, graph);

        ConfigurationOptionHelper.AddBaseOptionIfNeeded(graph, new Texts());
        ConfigurationOptionHelper.AddDefaultOptionsIfNeeded(container, graph, new Texts());
        // The second round repeats the same calls, and the assertions below show it added nothing.
        ConfigurationOptionHelper.AddBaseOptionIfNeeded(graph, new Texts());
        ConfigurationOptionHelper.AddDefaultOptionsIfNeeded(container, graph, new Texts());

        var options = ConfigurationOptionHelper.GetConfigurationOptions(graph).ToList();
        Assert.Equal(new[] { "Base", "Option 1", "Option 2", "Option 3" }, options.Select(o => o.Name));
        // Sort follows the order of adding: the base option gets 1 and the three defaults get 2, 3
        // and 4.
        Assert.Equal(new[] { 1, 2, 3, 4 }, options.Select(o => o.Sort));
        Assert.True(options[0].IsBaseOption && options[0].Selected);
        Assert.Same(options[0], ConfigurationOptionHelper.GetBaseConfigurationOption(graph));

        var project = graph.CreateProject(solution, "Line 1");
        var device = graph.CreateDevice(project, "PLC_1", "S7_1500");
        var module = graph.CreateModule(device, "6ES7 521");
        // options[2] is "Option 2". Assigning it twice must leave one link, since the module is
        // expected to have exactly one option.
        ConfigurationOptionHelper.AssignToConfigurationOption(graph, options[2], module);
        ConfigurationOptionHelper.AssignToConfigurationOption(graph, options[2], module);

        Assert.True(ConfigurationOptionHelper.IsConnected(graph, options[2], module));
        // options[1] ("Option 1") was never assigned, so it must not report a connection.
        Assert.False(ConfigurationOptionHelper.IsConnected(graph, options[1], module));
        Assert.Equal(options[2], Assert.Single(ConfigurationOptionHelper.GetConfigurationOptions(graph, module)));
    }
}
