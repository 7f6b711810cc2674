namespace Siemens.Dalrilin.CPD.Common;

using Cyravex.Plugin.Product.LoadFeeder2;

/// <summary>
/// Additional feeder info specific to FEC CPD.
/// </summary>
public interface ICpdAdditionalFeederInfo : IAdditionalFeederInfo
{
    /// <summary>
    /// Gets or sets the minEnclosureVolumeMeter in cubic meter.
    /// </summary>
    double MinEnclosureVolumeMeter { get; set; }

    /// <summary>
    /// Gets or sets the minEnclosureVolumeFeet in cubic feet.
    /// </summary>
    double MinEnclosureVolumeFeet { get; set; }
}
