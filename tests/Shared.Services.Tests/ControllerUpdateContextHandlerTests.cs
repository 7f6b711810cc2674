/*
 * Checks how ControllerUpdateContextHandler nests updates. A property setter started inside a
 * command runs neither of its actions, and the outer command then runs its controller update.
 * Starting a command inside another update throws.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Xunit;

namespace Shared.Services.Tests;

public class ControllerUpdateContextHandlerTests
{
    [Fact]
    public void NestedUpdatesAreDeferredToTheOuterCommand()
    {
        var handler = new ControllerUpdateContextHandler();
        var calls = new List<string>();

        // A command alone runs its view model update but no controller update: nothing was skipped.
        handler.HandleViewModelCommand(() => calls.Add("vm"), () => calls.Add("controller"), "Plain");
        Assert.Equal(new[] { "vm" }, calls);

        calls.Clear();
        // The inner setter runs neither of its actions. Because its update was skipped, the outer
        // command runs its controller update.
        handler.HandleViewModelCommand(
            () => handler.HandleViewModelPropertySetter(() => calls.Add("inner vm"), () => calls.Add("inner controller"), "Inner"),
            () => calls.Add("controller"), "Outer");
        Assert.Equal(new[] { "controller" }, calls);

        // A property setter at the root runs both updates.
        calls.Clear();
        handler.HandleViewModelPropertySetter(() => calls.Add("vm"), () => calls.Add("controller"), "Root");
        Assert.Equal(new[] { "vm", "controller" }, calls);
    }

    [Fact]
    public void CommandInsideAnotherUpdateThrows()
    {
        var handler = new ControllerUpdateContextHandler();

        // A command is allowed only at the root, so starting one inside a property setter throws.
        Assert.Throws<InvalidOperationException>(() => handler.HandleViewModelPropertySetter(
            () => handler.HandleViewModelCommand(null, null, "Nested"), null, "Outer"));
    }
}
