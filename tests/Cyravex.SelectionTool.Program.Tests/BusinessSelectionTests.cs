/*
 * Checks that the business state machine, built over a graph with one solution and one project,
 * moves to the state that matches the last selection: an accessory after the selection was
 * cleared, and a rack after a project.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.States;
using Cyravex.SelectionTool.Program.State.Business;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// The business state machine (041) follows what the user selects in the structure view.
/// </summary>
public class BusinessSelectionTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each fact, so each test starts with its own
    /// state machine and the two facts never share selection state.
    /// </summary>
    private readonly StateMachineClientBusiness _business = new(SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project"));

    [Fact]
    public void AnAccessoryCanBeSelectedAfterTheSelectionWasCleared()
    {
        _business.ClearSelection();
        _business.SelectAccessory(SolutionFactory.CreateAccessory("6ES7193-6CP01-2MA0"));

        Assert.IsType<AccessorySelectedState>(_business.GetCurrentState());
    }

    [Fact]
    public void ARackCanBeSelectedAfterAProject()
    {
        _business.SelectProject(SolutionFactory.CreateProject("Line 1"));
        _business.SelectRack(SolutionFactory.CreateRack("6ES7590-1AB60-0AA0"));

        Assert.IsType<RackSelectedState>(_business.GetCurrentState());
    }
}
