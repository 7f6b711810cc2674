using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Broker.Common;

/// <summary>
/// Service class to provide frequently needed data from adapters.
/// </summary>
/// <param name="axis">Axis whose relevant data is to be read.</param>
public class ReadDataFromAdapter(IAxis axis, IMotor motor, IConverter converter)
{
    /// <summary>
    /// The axis is kept read-only; every read below tolerates a null axis or motor.
    /// </summary>
    private IReadOnlyAxis _Axis { get; } = axis;
    private IReadOnlyMotor _Motor { get; } = motor;
    private IConverter _Converter { get; } = converter;
    /// <summary>
    /// Dimensioning and portfolio reads go to this reader, which is built from the same axis and
    /// motor.
    /// </summary>
    private ServiceInputReaderFromAdapter ServiceInputReader { get; } = new(axis, motor);

    /// <summary>
    /// Gets infeed voltage from axis portfolio settings.
    /// </summary>
    /// <returns>VoltageSupply: EU/NA/JA from Axis portfolio settings</returns>
    public StandardSupplySystem RetrieveStandardVoltageSupply()
    {
        // UNKNOWN is returned when there is no axis.
        var standardVoltageSupply = StandardSupplySystem.UNKNOWN;
        if (_Axis != null)
        {
            standardVoltageSupply = _Axis.GetPortfolioSettings().GetStandardSupplySystem();
        }

        return standardVoltageSupply;
    }

    /// <summary>
    /// Gets permanent divergent voltage from axis portfolio settings.
    /// </summary>
    /// <returns>Permanently divergent supply voltage if axis exists, otherwise 0.0.</returns>
    public double RetrievePermanentDivergentVoltageSupply()
    {
        // 0.0 stands for no axis; a real setting is read through Value and is never checked for
        // null here.
        double permanentDivergentVoltageSupply = 0.0;
        if (_Axis != null)
        {
            permanentDivergentVoltageSupply =
                _Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
        }

        return permanentDivergentVoltageSupply;
    }

    public MotorDimensioningSpecifications RetrieveDimensioningSpecifications()
    {
        return ServiceInputReader.ReadDimensioningSpecifications();
    }

    public GearedDimensioningSpecifications RetrieveGearedDimensioningSpecifications()
    {
        return ServiceInputReader.ReadGearedDimensioningSpecifications();
    }

    public MotorPortfolioSelectionSettings RetrieveMotorPortfolioSettings()
    {
        return ServiceInputReader.ReadMotorPortfolioSettings();
    }

    public MotorProductDataId RetrieveMotorDataId()
    {
        // Null when no motor is given.
        return _Motor?.GetSelectedBaseTypeDataId();
    }

    public LoadFactorsForSimpleSelection RetrieveLoadFactorsForSimpleSelection()
    {
        // Null when no motor is given, like RetrieveMotorDataId.
        return _Motor?.GetLoadFactorsForSimpleSelection();
    }
}
