/*
 * Checks that when the controller raises its assignment-changed event, the assignment view model
 * requeries its assign-all and unassign-all commands, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit;
using Desktop.CE.UI.Frontend.ViewModels.ControlUnit.TreeNodes;
using Shared.CE.DomainModel.Assignment;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.UI.Frontend.Tests;

public class AssignmentViewModelTests
{
    [Fact]
    public void AssignmentViewModel_RequeriesAssignAllAndUnassignAll_WhenTheAssignmentChanges()
    {
        EventHandler assignmentChanged = null;
        // The fake keeps the handler that the view model subscribes, so the test can raise the
        // event itself. The drive-object lists and the other-control-unit list come back empty,
        // and every other member returns null.
        var controller = Fake<IAssignmentController>.Of((name, args) =>
        {
            if (name == "add_AssignmentChanged") assignmentChanged += (EventHandler)args[0];
            return name.EndsWith("DriveObjects") || name == "get_OnOtherControlUnit" ? new List<ControlUnitAssignmentInfo>() : null;
        });
        // Translation returns the text id unchanged, so button names compare as ids.
        var globalization = Fake<ISizerGlobalization>.Of((name, args) => name == "GetTranslatedText" ? args[0] : null);
        var viewModel = new AssignmentViewModel(controller, Fake<IControlUnitAdapter>.Of(), globalization, null);
        viewModel.Initialize();
        var requeried = new List<string>();
        // Only category nodes that have an all-command are watched, and each one records its
        // button name when it is requeried.
        foreach (var category in viewModel.AssignmentTreeNodes.OfType<AssignmentCategoryNodeViewModel>().Where(c => c.AssignOrUnassignAllCommand != null))
            category.AssignOrUnassignAllCommand.CanExecuteChanged += (_, _) => requeried.Add(category.ButtonName);

        assignmentChanged(controller, EventArgs.Empty);

        Assert.Equal(new[] { "ID_Assign_All_Axes", "ID_Unassign_All_Axes" }, requeried);
    }
}
