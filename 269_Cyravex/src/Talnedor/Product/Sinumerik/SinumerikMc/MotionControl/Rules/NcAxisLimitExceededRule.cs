/*
 * Warning rule that compares the configuration limits a SinumerikMc device uses with the axes its
 * selected software allows. For each matching device it loads both the axes model and the filter
 * software model from the same MC persistence. It derives the allowed count from the software
 * selection and adds a violation when the used count is higher.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Rules;

internal class NcAxisLimitExceededRule : BaseDeviceRule
{
    private const int BaseAxisCount = 3; // Grundanzahl der verfügbaren Achsen

    public NcAxisLimitExceededRule() : base()
    {
        RuleType = "Warning";
    }

    /// <summary>
    /// Starts from BaseAxisCount and adds the selected counts of two software article numbers. An
    /// article missing from the dictionary counts as 0. Example: counts 2 and 1 give 3 + 2 + 1 = 6,
    /// and an empty selection gives 3.
    /// </summary>
    private int CalculateAvailableAxes(
        IReadOnlyDictionary<string, int> softwareModelSelectedSoftwareWithCount)
    {
        int countMlfbAdditionalAxis, countMlfbAdditionalChannel;
        countMlfbAdditionalAxis = softwareModelSelectedSoftwareWithCount.TryGetValue("6FC5800-0CM02-0YB0", out var countAdditional) ? countAdditional : 0;
        countMlfbAdditionalChannel = softwareModelSelectedSoftwareWithCount.TryGetValue("6FC5800-0CA00-0YB0", out var countChannel) ? countChannel : 0;

        return BaseAxisCount + countMlfbAdditionalAxis + countMlfbAdditionalChannel;
    }

    protected override void OnDeviceSelected(Device device)
    {
        var motionControlAccessorProvider = FactLocator.ResolveGlobal<IMotionControlAccessorProvider>();
        var axisLimits = new AxisLimits(motionControlAccessorProvider);
        var localizationService = new LocalizationService();
        var dataProvider = new SinumerikDataProviderFactory(ProductService, motionControlAccessorProvider, localizationService);
        var factory = new PersistenceFactory(device, SolutionGraph, motionControlAccessorProvider, dataProvider, localizationService, null, null, null);
        var persistenceMc = factory.CreatePersistenceMc();
        var model = persistenceMc.LoadAxesModel();
        var softwareModel = persistenceMc.LoadFilterSoftwareModel();

        var availableAxesFromModel = CalculateAvailableAxes(softwareModel.SelectedSoftwareWithCount);

        // The comparison is strictly greater, so using exactly the allowed number is not a
        // violation. With 6 allowed, 7 used limits adds one violation and 6 adds none.
        if (axisLimits.UsedConfigurationLimits(model, device) > availableAxesFromModel)
        {
            ConstraintViolations.Add(new Cyravex.Rule.RuleConstraintViolation(device, this));
        }
    }

    public override bool When()
    {
        if (!base.When()) return false;

        IterateDevices(d => d.DeviceTypeId == "SinumerikMc");

        MarkAsDone<NcAxisLimitExceededRule>();

        return true;
    }
}
