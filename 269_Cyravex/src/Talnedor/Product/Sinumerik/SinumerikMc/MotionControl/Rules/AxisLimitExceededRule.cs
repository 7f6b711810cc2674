/*
 * Warning rule that checks each SinumerikMc device for axis configurations beyond its limits. For
 * every matching device it resolves the global motion-control accessor provider, builds a data
 * provider and persistence factory, and loads that device's axes model. It flags the device when
 * either axis-limit check reports negative space left.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure;

// ReSharper disable once CheckNamespace
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Rules;

internal class AxisLimitExceededRule : BaseDeviceRule
{
    public AxisLimitExceededRule() : base()
    {
        RuleType = "Warning";
    }

    protected override void OnDeviceSelected(Device device)
    {
        var motionControlAccessorProvider = FactLocator.ResolveGlobal<IMotionControlAccessorProvider>();
        var axisLimits = new AxisLimits(motionControlAccessorProvider);
        var localizationService = new LocalizationService();
        var dataProvider = new SinumerikDataProviderFactory(ProductService, motionControlAccessorProvider, localizationService);
        var factory = new PersistenceFactory(device, SolutionGraph, motionControlAccessorProvider, dataProvider, localizationService, null, null, null);
        var model = factory.CreatePersistenceMc().LoadAxesModel();

        // Zero still passes. Only a negative result from either check adds a violation for this
        // device.
        if (axisLimits.SpaceLeftForMotionControlAxis(1, model, device) < 0 ||
            axisLimits.SpaceLeftForConfigurationLimit(model, device) < 0)
        {
            ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation(device, this));
        }
    }

    public override bool When()
    {
        // Returns early when the base precondition fails, before any device is visited or the rule
        // is marked done.
        if (!base.When()) return false;

        IterateDevices(d => d.DeviceTypeId == "SinumerikMc");

        MarkAsDone<AxisLimitExceededRule>();
        return true;
    }
}
