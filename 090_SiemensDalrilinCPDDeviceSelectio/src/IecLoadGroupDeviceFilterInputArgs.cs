using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

/// <summary>
/// IEC load group device filter input arguments.
/// </summary>
public class IecLoadGroupDeviceFilterInputArgs : FeederDeviceFilterInputArgs
{
    /// <summary>Gets or sets the model for the load group, containing all quantities that are relevant for the device selection.</summary>
    public LoadGroupIecModel LoadGroupModel { get; set; }

    /// <summary>Gets or sets the station temperature.</summary>
    public int StationTemperature { get; set; }

    /// <summary>Gets or sets the altitude.</summary>
    public int Altitude { get; set; }

    /// <summary>Gets or sets the mounting position.</summary>
    public MountingPosition MountingPosition { get; set; }
}
