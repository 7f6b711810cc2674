using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using EndpointDevice = Shared.Common.DomainModel.Commons.Enums.EndpointDevice;

namespace Desktop.DQ.UI.Backend.CreateMyConfig;

/// <summary>
/// Builds drive-object variable names and numeric types for configuration export.
/// </summary>
public class CmcDoHelper
{
    public const int DoType4CuLink = 254;
    public const int DoType4Mm = 11;

    private CmcNameHelper NameHelper { get; }

    public CmcDoHelper(CmcNameHelper nameHelper)
    {
        NameHelper = nameHelper;
    }

    /// <summary>
    /// Gets name of the DO which should be exported for given endpoint
    /// </summary>
    public string GetDoVar(DriveCliqEndpoint endpoint)
    {
        // An empty name means the endpoint is not exported.
        if (endpoint == null)
        {
            return string.Empty;
        }

        EndpointDevice deviceType = endpoint.EndpointDevice;
        if (deviceType == EndpointDevice.OtherDevice)
        {
            return string.Empty;
        }

        string doPrefix = GetDoPrefix(deviceType);

        string suffix;
        // Some endpoints are named by a per-type running index, e.g. "doCU_2", instead of the axis
        // topology name.
        if (CmcNameHelper.UseIndex4Name(endpoint))
        {
            int idx = NameHelper.GetTypeIndexForDevice(endpoint);
            return $"{doPrefix}_{idx}";
        }

        // A missing grouping id is passed as null to the topology lookup.
        suffix = NameHelper.GetTopoNameForAxis(endpoint.GroupingInfo?.GroupId);
        // Only TM120 separates prefix and suffix with an underscore. Other types concatenate them
        // directly.
        if (deviceType == EndpointDevice.TM120)
        {
            return $"{doPrefix}_{suffix}";
        }

        return doPrefix + suffix;
    }

    /// <summary>
    /// Returns name or empty string if encoder not exists for cu
    /// </summary>
    public string GetDoVar4MmDevice(string axisId)
    {
        string suffix = NameHelper.GetTopoNameForAxis(axisId);
        // Without a topology name for the axis there is no motor module to name.
        if (string.IsNullOrEmpty(suffix))
        {
            return string.Empty;
        }

        return $"{GetDoPrefix(Shared.Common.DomainModel.Commons.Enums.EndpointDevice.MotorModule)}{suffix}";
    }

    /// <summary>
    /// Gets the next index for this DO target name
    /// </summary>
    public string GetDoVar4CuLink()
    {
        const string prefix = "doLINK";
        // Each call consumes the next index, so calling twice yields different names.
        int idx = NameHelper.GetNextIndexForCuLink();
        return $"{prefix}_{idx}";
    }
    /// <summary>
    /// Devices that share a prefix, e.g. CU320 and CU310, can only be told apart by index or
    /// suffix. Unmapped types give an empty prefix.
    /// </summary>
    internal static string GetDoPrefix(Shared.Common.DomainModel.Commons.Enums.EndpointDevice type)
    {
        return type switch
        {
            EndpointDevice.NCU => "doNCU",
            EndpointDevice.NX => "doNX",
            EndpointDevice.CU320 => "doCU",
            EndpointDevice.CU310 => "doCU",
            EndpointDevice.Tm31_Encoder1 => "doLM",
            EndpointDevice.Tm31_Encoder2 => "doLM",
            EndpointDevice.Tm31_Encoder3 => "doLM",
            EndpointDevice.MotorModule => "do",
            EndpointDevice.SWM120 => "do",
            EndpointDevice.CPM130 => "do",
            EndpointDevice.TM15 => "doTM15",
            EndpointDevice.TM15DI_DO => "doTM15",
            EndpointDevice.TM150Encoder2 => "doTM150",
            EndpointDevice.TM31 => "doTM31",
            EndpointDevice.TM41 => "doTM41",
            EndpointDevice.TM54F => "doTM54F",
            EndpointDevice.TM120 => "doTM120",
            EndpointDevice.DriveCliqHub => "doHUB",
            EndpointDevice.PointToPointHub => "doHUB",
            _ => string.Empty
        };
    }

    /// <summary>
    /// The numeric type codes are part of the export format and must stay in step with GetDoPrefix.
    /// Unknown or null types give 0.
    /// </summary>
    public static int GetDoType(Shared.Common.DomainModel.Commons.Enums.EndpointDevice? type)
    {
        return type switch
        {
            EndpointDevice.NCU => 3,
            EndpointDevice.NX => 4,
            EndpointDevice.CU320 => 1,
            EndpointDevice.CU310 => 1,
            EndpointDevice.Tm31_Encoder1 => 10,
            EndpointDevice.Tm31_Encoder2 => 30,
            EndpointDevice.Tm31_Encoder3 => 20,
            EndpointDevice.MotorModule => DoType4Mm,
            EndpointDevice.SWM120 => DoType4Mm,
            EndpointDevice.CPM130 => DoType4Mm,
            EndpointDevice.TM15 => 204,
            EndpointDevice.TM15DI_DO => 204,
            EndpointDevice.TM150Encoder2 => 3006,
            EndpointDevice.TM31 => 200,
            EndpointDevice.TM41 => 201,
            EndpointDevice.TM54F => 3006,
            EndpointDevice.TM120 => 207,
            EndpointDevice.DriveCliqHub => 150,
            EndpointDevice.PointToPointHub => 150,
            _ => 0
        };
    }
}
