/*
 * Holds the converter requirements model for a frequency converter axis and notifies listeners
 * when it is replaced. All dimensioning dependencies are passed on to the base requirements
 * controller.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.Common.Models;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using System;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class RequirementsForFreqConvController : BaseRequirementsController
{
    private ConverterRequirementsModel _requirementsForFreqConvInformation;

    public EventHandler RequirementsForFreqConvInformationChanged;

    public RequirementsForFreqConvController(IChangeObserver changeObserver, IReadOnlyAxis readOnlyAxis, IConverterDataFactory converterDataFactory,
        IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory)
        : base(changeObserver, readOnlyAxis, converterDataFactory, motorData4ConverterDimensioningFactory)
    {
    }

    public ConverterRequirementsModel RequirementsForFreqConvInformation
    {
        get => _requirementsForFreqConvInformation;
        // Only this class can assign the model. Every assignment raises
        // RequirementsForFreqConvInformationChanged, even when the same instance is set again.
        private set
        {
            _requirementsForFreqConvInformation = value;
            RequirementsForFreqConvInformationChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
