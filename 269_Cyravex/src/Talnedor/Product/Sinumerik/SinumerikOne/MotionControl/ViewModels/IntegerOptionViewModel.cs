/*
 * Edits an integer axes option, with bounds kept at zero or above, and commits each changed value
 * to the axes model. When the option's value comes from outside, it can also show a localized line
 * with the number of connected axes.
 */
using System;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Structure.Options;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.ViewModels;

internal class IntegerOptionViewModel : IntegerOptionViewModelBase
{
    private readonly AxesModelOne _model;

    public IntegerOptionViewModel(IntegerOption option, IUpdateHandler updateHandler, AxesModelOne model,
        ILocalizationService localizationService) : base(option, updateHandler)
    {
        _model = model;

        // ValueInformation and AdditionalAxesHeading are only set when this flag is true and the
        // option is an AxisOption; in every other case they stay null.
        HasValueInformation = option.ValueProvidedExternally;
        if (HasValueInformation)
        {
            if (option is AxisOption axisOption)
            {
                var axes = localizationService.GetProgramText("Sinumerik.MotionControl.AssignedAxes").Text;
                var count = axisOption.ConnectedAxisCount;
                // Puts the localized label, a space, and the connected-axis count together. With a
                // count of 3, the result is the label followed by " 3".
                ValueInformation = $"{axes} {count}";
                AdditionalAxesHeading = localizationService.GetProgramText("Sinumerik.MotionControl.AdditionalAxes").Text;
            }
        }
    }

    public string AdditionalAxesHeading { get; }

    public bool HasValueInformation { get; }

    public override int Max => Math.Max(base.Max, 0);
    public override int Min => Math.Max(base.Min, 0);

    public override int Value
    {
        get => Option.Value;
        set
        {
            // Setting the current value again starts no transaction.
            if (Option.Value == value)
            {
                return;
            }

            Option.Value = value;
            UpdateHandler.TransactionCompleted(_model);
        }
    }

    public string ValueInformation { get; }
}
