/*
 * View model for NC axis options. When the value changes, it also trims purchased axis software
 * that the new configuration no longer uses. The option always includes 3 base axes. Each unit of
 * the two axis articles, identified by their article numbers, adds one more. When that total is
 * higher than the NC axes currently in use, the article counts are lowered and the axes model and
 * software model are committed together.
 */
using System;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Structure.Options;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.ViewModels;

internal class NcAxisOptionViewModel : AxisOptionViewModel
{
    /// <summary>
    /// Axes that are always included without buying any software.
    /// </summary>
    private const int BaseAxisCount = 3;
    /// <summary>
    /// Article number used as a key in SelectedSoftwareWithCount. It is trimmed first.
    /// </summary>
    private const string AdditionalAxisMlfb = "6FC5800-0CM02-0YB0";
    /// <summary>
    /// Article number used as a key in SelectedSoftwareWithCount. It is trimmed only after the
    /// other article runs out.
    /// </summary>
    private const string AxisConfigurationMlfb = "6FC5800-0CA00-0YB0";

    private readonly Device _device;
    private readonly IMotionControlAccessorProvider _motionControlAccessorProvider;
    private readonly FilterSoftwareModelMc _softwareModel;

    public NcAxisOptionViewModel(AxisOption option, IUpdateHandler updateHandler, AxesModelMc model, FilterSoftwareModelMc softwareModel, ILocalizationService localizationService, IMotionControlAccessorProvider motionControlAccessorProvider, Device device) : base(option, updateHandler, model, localizationService)
    {
        _softwareModel = softwareModel;
        _motionControlAccessorProvider = motionControlAccessorProvider;
        _device = device;
    }

    public override int Value
    {
        get => base.Value;
        set
        {
            if (Option.Value == value)
            {
                return;
            }

            Option.Value = value;
            // Trimming runs after the new value is written, so the used-axis count already
            // includes it. Both models are then committed together.
            RemoveSurplusSoftware();
            UpdateHandler.TransactionCompleted(Model, _softwareModel);
        }
    }

    /// <summary>
    /// The increase of axis credits might require to buy additional (and more expensive) variants for credit use.
    /// This method checks if there are still enough axes available with their free/cheap variant, else it removes
    /// the more costly variants.
    /// </summary>
    private void RemoveSurplusSoftware()
    {
        var selectedSoftware = _softwareModel.SelectedSoftwareWithCount;
        // An article that is not selected counts as 0.
        var usedToAddAxes = selectedSoftware.TryGetValue(AdditionalAxisMlfb, out var count) ? count : 0;
        var usedToEnableAxesReconfiguration = selectedSoftware.TryGetValue(AxisConfigurationMlfb, out count) ? count : 0;
     
        var totalNumberAxes = BaseAxisCount + usedToAddAxes + usedToEnableAxesReconfiguration;
        // Nothing was purchased, so there is nothing to trim.
        if (totalNumberAxes == BaseAxisCount)
        {
            return;
        }

        var limits = new AxisLimits(_motionControlAccessorProvider);
        // Despite its name, this holds the NC axes in use: connected axes plus model axes of the
        // four NC kinds.
        var availableAxisCount = limits.UsedConfigurationLimits(Model, _device);
        if (totalNumberAxes <= availableAxisCount)
        {
            return;
        }

        // Example: 2 additional-axis units and 3 configuration units give 3 + 2 + 3 = 8 axes. With
        // 5 axes used, 3 must be removed. The additional-axis count drops by min(2, 3) = 2,
        // leaving 1 still to remove, so the configuration count drops by 1.
        var remainingToRemove = totalNumberAxes - availableAxisCount;

        // remove additional axes purchases first as they can be reconfigured without purchasing further software
        if (remainingToRemove > 0 && usedToAddAxes > 0)
        {
            selectedSoftware[AdditionalAxisMlfb] -= Math.Min(usedToAddAxes, remainingToRemove);
            // Subtracts the full additional-axis count, so this can go negative when that count
            // covers the excess. The second block is then skipped.
            remainingToRemove -= usedToAddAxes;
        }

        // if still too many axes, remove axes reconfiguration
        if (remainingToRemove > 0 && usedToEnableAxesReconfiguration > 0)
        {
            selectedSoftware[AxisConfigurationMlfb] -= Math.Min(usedToEnableAxesReconfiguration, remainingToRemove);
        }
    }
}
