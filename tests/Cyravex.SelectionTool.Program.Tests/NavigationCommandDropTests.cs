/*
 * Checks that a command node of the solution navigation, created without running its constructor,
 * accepts a dragged navigation object above itself but not below it. The node's navigation object
 * is a mocked command whose modifier wraps a mocked plug-in handler, so the node's answer follows
 * what that handler says.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.DragAndDrop;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;
using Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.ViewModel;
using Cyravex.Windows.DragAndDrop;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// Drops before or after a command entry of the solution navigation (080).
/// </summary>
public class NavigationCommandDropTests
{
    [Fact]
    public void ADropBeforeAPluginCommandIsCheckedForThatPosition()
    {
        // Only CanMoveBefore is set up. Any other bool member of this loose mock answers false,
        // and that false is what the Bottom assertion expects.
        var handler = new Mock<IProjectTreeExecuteHandler>();
        handler.Setup(h => h.CanMoveBefore(It.IsAny<IEnumerable<IProjectTreeItem>>())).Returns(true);
        // With DefaultValue.Mock, a member that returns an interface gives back a further mock
        // instead of null.
        var converter = new Mock<IProjectTreeItemConverter> { DefaultValue = DefaultValue.Mock };
        var command = new Mock<IProjectNavigationCommand>();
        command.Setup(c => c.Modifier).Returns(new PluginWrapperModifier(handler.Object, converter.Object, Mock.Of<IProjectTreeNotifier>()));
        // CommandViewModel's constructor names 283's IPopupService (WPF), so the node gets its navigation object
        // as that constructor sets it, without running it.
        var target = (ItemViewModelBase)RuntimeHelpers.GetUninitializedObject(typeof(ItemViewModel).Assembly.GetType(typeof(ItemViewModel).Namespace + ".CommandViewModel")!);
        // Writes the hidden backing field of the NavigationObject auto-property directly. If that
        // property is renamed, the lookup returns null and the ! ends in a NullReferenceException.
        typeof(ItemViewModel).GetField("<NavigationObject>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)!.SetValue(target, command.Object);
        // The dragged data is a pair: the object and its format name "Navigation".
        var dragged = Tuple.Create(Mock.Of<IProjectNavigationObject>(), "Navigation");

        // Top is a drop before the node, which is allowed because CanMoveBefore returns true.
        // Bottom is a drop after it, which is refused. The coordinates play no part here.
        Assert.True(target.CanReceiveData(new ReceiverData(target, InsertPositions.Top, (0d, 0d), new[] { dragged })));
        Assert.False(target.CanReceiveData(new ReceiverData(target, InsertPositions.Bottom, (0d, 0d), new[] { dragged })));
    }
}
