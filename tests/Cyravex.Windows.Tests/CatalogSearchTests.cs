/*
 * Builds a small catalog tree and checks CatalogControlItemSelector. Matching is on item text and
 * ignores case. Down walks forward through parents before their children and wraps to the top
 * after the last item. Up walks backward. A search with no match returns false and keeps the
 * current selection.
 */
using Cyravex.Base.Ui.Controls;
using Cyravex.Base.Ui.Mvvm;
using Xunit;

namespace Cyravex.Windows.Tests;

/// <summary>
/// The search of the catalog search box (021): the next matching node in display order is selected.
/// </summary>
public class CatalogSearchTests
{
    /// <summary>
    /// Tree: Catalog contains "CPU 1511" and "IO modules", and "IO modules" contains "cpu interface
    /// module"; the walk order is Catalog, CPU 1511, IO modules, cpu interface module.
    /// </summary>
    private static (CatalogControlItem Root, CatalogControlItem Cpu, CatalogControlItem Io, CatalogControlItem CpuModule) Catalog()
    {
        var root = new CatalogControlItem("Catalog");
        var cpu = new CatalogControlItem("CPU 1511");
        var io = new CatalogControlItem("IO modules");
        var cpuModule = new CatalogControlItem("cpu interface module");
        root.Items.Add(cpu);
        root.Items.Add(io);
        io.Items.Add(cpuModule);
        return (root, cpu, io, cpuModule);
    }

    [Fact]
    public void DownSelectsTheNextMatchAndStartsOverAtTheEnd()
    {
        var (root, cpu, _, cpuModule) = Catalog();
        var selector = new CatalogControlItemSelector();

        // "CPU" matches "CPU 1511", the first match after the root.
        Assert.True(selector.TryFindAndSelectItem(root, "CPU", SearchDirection.Down));
        Assert.True(cpu.IsSelected);

        // From CPU 1511, "IO modules" holds no "cpu", so the next match is its child; selecting it
        // clears the previous selection.
        Assert.True(selector.TryFindAndSelectItem(cpu, "cpu", SearchDirection.Down));
        Assert.True(cpuModule.IsSelected);
        Assert.False(cpu.IsSelected);

        // No item follows cpu interface module, so the search wraps and finds CPU 1511.
        Assert.True(selector.TryFindAndSelectItem(cpuModule, "cpu", SearchDirection.Down));
        Assert.True(cpu.IsSelected);
    }

    [Fact]
    public void UpSelectsThePreviousMatchAndNoMatchKeepsTheSelection()
    {
        var (_, cpu, io, cpuModule) = Catalog();
        var selector = new CatalogControlItemSelector();
        io.IsSelected = true;

        // Walking up from IO modules, the first match is CPU 1511.
        Assert.True(selector.TryFindAndSelectItem(io, "cpu", SearchDirection.Up));
        Assert.True(cpu.IsSelected);
        // No item contains "drive", so false comes back and nothing changes.
        Assert.False(selector.TryFindAndSelectItem(cpu, "drive", SearchDirection.Up));
        Assert.True(cpu.IsSelected);
        Assert.False(cpuModule.IsSelected);
    }
}
