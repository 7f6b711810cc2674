/*
 * Abstract operating-point data for a motor, tied to a product by OrderNumberRef and
 * ShortOptionsRef and, optionally, to a converter series. StdMotorOperationalDb derives from it
 * and adds its own fields.
 */
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor;

public abstract class MotorOperationalDbBase : IAutoGenerateId
{
    public int Id { get; set; }

    /// <summary>
    /// Not initialized here, so the base leaves it null; StdMotorOperationalDb assigns an empty
    /// list in its constructor.
    /// </summary>
    public IList<MotorCurveCombinationDbBase> Curves { get; set; }
    public string OrderNumberRef { get; set; }
    public string ShortOptionsRef { get; set; }

    public int? FreqConvSeriesId { get; set; }

    public ConnectionTypeDb Connection { get; set; }
    public double? PulseFrequency { get; set; }
    public double ReferenceVoltage { get; set; }
    public string OperationalOrderNumber { get; set; }
    public string OperationalShortOptions { get; set; }
    public string OperationalExtensionTexts { get; set; }
    public string Ident { get; set; }

    /// <summary>
    /// The voltage, power, torque, speed and current values here are required doubles that default
    /// to 0, while MaxTorque, MagnetizingCurrent and RatedFrequency are nullable.
    /// </summary>
    public double MinVoltage { get; set; }
    public double MaxVoltage { get; set; }
    public double MaxDcLinkVoltage { get; set; }
    public double RatedPower { get; set; }
    public double RatedTorque { get; set; }
    public double? MaxTorque { get; set; }
    public double RatedSpeed { get; set; }
    public double MaxSpeed { get; set; }
    public double RatedCurrent { get; set; }
    public double MaxCurrent { get; set; }
    public double? MagnetizingCurrent { get; set; }
    public double? RatedFrequency { get; set; }
    public double Efficiency { get; set; }
    public bool? InterpolationContinuousAllowed { get; set; }
    public InterpolationTypeDb? InterpolationTypeContinuous { get; set; }
    public InterpolationTypeDb? InterpolationTypeMax { get; set; }

    public ProductCertificateDb? ProductCertificates { get; set; }
}
