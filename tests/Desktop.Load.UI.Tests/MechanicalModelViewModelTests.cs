/*
 * Builds the mechanical model screen on a real configuration controller and calculation service,
 * with the ball screw definition from MechanicalSystemsLoader and the project reached only through
 * fakes. Initialize starts a calculation whose posted work lands in a custom
 * SynchronizationContext, so the test pumps that context on its own thread until parameter groups
 * appear. It then checks the single group shown, its row order, the calculated spindle inertia,
 * and the range tooltip of an entered value in its user unit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories;
using Desktop.Load.Infrastructure.MechanicalSystems;
using Desktop.Load.UI.Backend.Controller;
using Desktop.Load.UI.Backend.MechanicalSystems;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Desktop.Load.UI.Tests;

/// <summary>
/// 172's mechanical model screen, made as its parent MechanicalDataConfigurationViewModel makes it (that parent itself
/// holds WPF Visibility properties and a TransmissionViewModel, so it can't load here), on 171's configuration controller.
/// </summary>
public class MechanicalModelViewModelTests
{
    /// <summary>
    /// Queues posted callbacks so that they run only when the test pumps them on its own thread,
    /// one at a time and in order.
    /// </summary>
    private sealed class PumpContext : SynchronizationContext
    {
        private readonly System.Collections.Concurrent.BlockingCollection<(SendOrPostCallback, object)> _queue = new();

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public void PumpUntil(Func<bool> done)
        {
            // Waits at most ten seconds and takes one callback at a time with a 25 ms timeout, so
            // done is checked again often.
            for (var deadline = DateTime.UtcNow.AddSeconds(10); !done() && DateTime.UtcNow < deadline;)
                if (_queue.TryTake(out var item, 25))
                    item.Item1(item.Item2);
            // If the deadline passes first, this assertion fails the test instead of letting it
            // hang.
            Assert.True(done());
        }
    }

    [Fact]
    public void Mechanical_model_shows_the_calculated_ball_screw_parameters_by_group()
    {
        // Single throws unless exactly one loaded definition is named BallScrew.
        MechanicalSystemDefinition ballScrew = new MechanicalSystemsLoader().GetMechanicalSystemDefinitions().Single(d => d.Name == "BallScrew");
        // Diameter 0.04, length 1.2 and density 7.85 feed the expected inertia checked below.
        var values = new List<ParameterValue>
        {
            new() { Name = "SpindleDiameter", Value = 0.04, SigDigit = 3 },
            new() { Name = "SpindleLength", Value = 1.2, SigDigit = 3 },
            new() { Name = "SpindleDensity", Value = 7.85, SigDigit = 3 },
        };
        IMechanicalSystem mechanicalSystem = Fake<IMechanicalSystem>.Of((m, args) =>
        {
            switch (m)
            {
                case "get_Id": return "mech-1";
                case "TryGetMechanicalSystemDefinition": args[0] = ballScrew; return true;
                case "TryGetParameterValues": args[0] = values; return true;
                // As the project stores them: a user unit for each parameter of the model; the spindle length is shown in metres.
                case "TryGetUnitValues":
                    // Starts from each parameter's default unit, so every parameter has an entry,
                    // and then overrides only the length.
                    var units = ballScrew.Parameters.ToDictionary(p => p.Name, p => p.DefaultUnitId);
                    units["SpindleLength"] = UnitId.m;
                    args[0] = units;
                    return true;
                case "TryGetSelectorValues": args[0] = new Dictionary<string, string>(); return true;
                default: return null;
            }
        });
        ILoadGroup loadGroup = Fake<ILoadGroup>.Of((m, _) => m == "GetMechanicalSystem" ? mechanicalSystem : null);
        ILoadAdapter loadAdapter = Fake<ILoadAdapter>.Of((m, _) => m switch { "GetAxisId" => "axis-1", "GetLoadGroup" => loadGroup, _ => null });
        IReadOnlyAxis axis = Fake<IReadOnlyAxis>.Of((m, _) => m == "GetLoadAdapter" ? loadAdapter : null);
        // Only GetAxis with axis-1, the id the load adapter reports, returns the axis.
        IReadOnlyProject project = Fake<IReadOnlyProject>.Of((m, args) => m == "GetAxis" && (string)args[0] == "axis-1" ? axis : null);
        ISizerLogging logging = Fake<ISizerLogging>.Of((m, _) => m == "GetLogger" ? Fake<ISizerLogger>.Of() : null);
        // Translation gives back the key itself except for the range template, so tooltip labels
        // stay as their ID_ keys.
        ISizerGlobalization globalization = Fake<ISizerGlobalization>.Of((m, args) => m switch
        {
            "GetCurrentCulture" => CultureInfo.InvariantCulture,
            "GetTranslatedText" => (string)args[0] == "ID_Tooltip_Range_Template" ? "{0}: {1} .. {2} {3}" : args[0],
            _ => null
        });

        var context = new PumpContext();
        // Installed before the service and screen are built, so work they post goes into this
        // queue rather than running elsewhere.
        SynchronizationContext.SetSynchronizationContext(context);
        var infrastructure = new ServiceInfrastructure(null, logging);
        var service = new SS_CalculateMechanicalSystem(new CalculateMechanicalSystemServiceJob(infrastructure), infrastructure);
        IChangeObserver observer = Fake<IChangeObserver>.Of();
        var controller = new ConfigurationController(
            new CalculateMechanicalSystemControllerStrategy(loadAdapter, new MechanicalSystemCalculatorFactory(project), observer),
            service, mechanicalSystem, observer, logging.GetLogger("test"));
        // The popup and the object/inertia services are used only by the editor popups, which this screen doesn't open here.
        var viewModel = new MechanicalModelViewModel(controller, mechanicalSystem, globalization, null, null, null);

        viewModel.Initialize();

        // Returns once the first group appears, or fails after ten seconds.
        context.PumpUntil(() => viewModel.ParameterGroups.Count > 0);
        // Only the group with entered values is shown, its rows in the model's order.
        var group = Assert.Single(viewModel.ParameterGroups);
        Assert.Equal("ID_MomentsOfInertia", group.Key);
        Assert.Equal(["SpindleMomentOfInertia", "SpindleDiameter", "SpindleLength", "SpindleDensity"], group.Inputs.Select(i => i.Definition.Name));
        // The spindle's inertia is the calculated value, read-only and without a range tooltip.
        var inertia = group.Inputs[0];
        // The radius is half the 0.04 diameter, 0.02, so 1000 × 7.85 × 0.02^4 × π × 1.2 / 2 ≈
        // 0.002367, compared to nine decimal places.
        Assert.Equal(1000 * 7.85 * Math.Pow(0.02, 4) * Math.PI * 1.2 / 2, inertia.Parameter.Value!.Value, 9);
        Assert.False(inertia.Parameter.IsEditable);
        Assert.Null(inertia.ToolTipDescription);
        // An entered value's range is shown in the user's unit.
        var length = group.Inputs[2];
        Assert.Equal(UnitId.m, length.UserUnitId);
        // The template's four slots take the untranslated label, the two bounds and the unit,
        // which is metres from the unit map above.
        Assert.Equal("ID_Mechanics_SpindleLength: 0.001 .. 999.9999 m", length.ToolTipDescription);
        Assert.True(length.Parameter.IsEditable);
        Assert.Equal(ballScrew.ImageId, viewModel.Image);
        viewModel.Deinitialize();
    }
}
