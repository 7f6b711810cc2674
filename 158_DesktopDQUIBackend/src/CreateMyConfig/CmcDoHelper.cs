/*
 * Builds the DO variable names and numeric DO type codes that are exported for DRIVE-CLiQ
 * endpoints. GetDoPrefix maps a device kind to a name prefix. GetDoVar then appends either a
 * per-type index or the topology name of the endpoint's group, both taken from the injected
 * CmcNameHelper. GetDoVar4MmDevice builds measuring-module names and GetDoVar4CuLink builds
 * CU-link names. GetDoType gives the numeric code for the same device kinds.
 */
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using EndpointDevice = Shared.Common.DomainModel.Commons.Enums.EndpointDevice;

namespace Desktop.DQ.UI.Backend.CreateMyConfig;

public class CmcDoHelper
{
    /// <summary>
    /// DO type code for CU-link DOs, kept apart from the device mapping in GetDoType.
    /// </summary>
    public const int DoType4CuLink = 254;
    /// <summary>
    /// Code shared by SMM and DMM in GetDoType.
    /// </summary>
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
        // A null endpoint, or a device kind of None, yields an empty name instead of an exception.
        if (endpoint == null)
        {
            return string.Empty;
        }

        EndpointDevice deviceType = endpoint.EndpointDevice;
        if (deviceType == EndpointDevice.None)
        {
            return string.Empty;
        }

        // The prefix is empty for unmapped kinds, so the result can then be only the suffix or
        // "_idx".
        string doPrefix = GetDoPrefix(deviceType);

        string suffix;
        // In the index form the group id is not used. For example, prefix "doCU" with index 2
        // gives "doCU_2".
        if (CmcNameHelper.UseIndex4Name(endpoint))
        {
            int idx = NameHelper.GetTypeIndexForDevice(endpoint);
            return $"{doPrefix}_{idx}";
        }

        // When GroupingInfo is null, null is passed as the axis id.
        suffix = NameHelper.GetTopoNameForAxis(endpoint.GroupingInfo?.GroupId);
        // Only TM120 puts an underscore between prefix and topology name. Other kinds concatenate
        // directly, e.g. "doLM" followed by the suffix.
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
        // A null or empty topology name means the axis has no encoder. It returns empty instead of
        // the bare "do" prefix.
        string suffix = NameHelper.GetTopoNameForAxis(axisId);
        if (string.IsNullOrEmpty(suffix))
        {
            return string.Empty;
        }

        // The SMM prefix is "do", so the name is "do" followed by the topology suffix.
        return $"{GetDoPrefix(EndpointDevice.SMM)}{suffix}";
    }

    /// <summary>
    /// Gets the next index for this DO target name
    /// </summary>
    public string GetDoVar4CuLink()
    {
        const string prefix = "doLINK";
        // For example, an index of 3 gives "doLINK_3".
        int idx = NameHelper.GetNextIndexForCuLink();
        return $"{prefix}_{idx}";
    }
    /// <summary>
    /// Devices that share a prefix, e.g. CU320-2 and CU310-2, can only be told apart by index or
    /// suffix. Unmapped types give an empty prefix.
    /// </summary>
    internal static string GetDoPrefix(Shared.Common.DomainModel.Commons.Enums.EndpointDevice type)
    {
        // Any kind not listed falls to the default arm and gives an empty prefix.
        return type switch
        {
            EndpointDevice.NX => "doNX",
            EndpointDevice.S120_CU320_2 or EndpointDevice.S120_CU320_2_CM or EndpointDevice.S120_CU310_2 => "doCU",
            EndpointDevice.ALM or EndpointDevice.BLM or EndpointDevice.SLM => "doLM",
            EndpointDevice.SMM or EndpointDevice.DMM => "do",
            EndpointDevice.TM15 or EndpointDevice.TM15_DIDO => "doTM15",
            EndpointDevice.TM150 => "doTM150",
            EndpointDevice.TM31 => "doTM31",
            EndpointDevice.TM41 or EndpointDevice.TM41_3 => "doTM41",
            EndpointDevice.TM54F => "doTM54F",
            EndpointDevice.TM120 => "doTM120",
            EndpointDevice.DMC20 or EndpointDevice.DME20 => "doHUB",
            _ => string.Empty
        };
    }

    /// <summary>
    /// A null or unmapped type gives 0. ALM (10), BLM (20) and SLM (30) share the "doLM" prefix but
    /// have different codes here.
    /// </summary>
    public static int GetDoType(Shared.Common.DomainModel.Commons.Enums.EndpointDevice? type)
    {
        return type switch
        {
            EndpointDevice.NX => 4,
            EndpointDevice.S120_CU320_2 or EndpointDevice.S120_CU320_2_CM or EndpointDevice.S120_CU310_2 => 1,
            EndpointDevice.ALM => 10,
            EndpointDevice.SLM => 30,
            EndpointDevice.BLM => 20,
            EndpointDevice.SMM or EndpointDevice.DMM => DoType4Mm,
            EndpointDevice.TM15 or EndpointDevice.TM15_DIDO => 204,
            EndpointDevice.TM150 => 3006,
            EndpointDevice.TM31 => 200,
            EndpointDevice.TM41 or EndpointDevice.TM41_3 => 201,
            EndpointDevice.TM54F => 205,
            EndpointDevice.TM120 => 207,
            EndpointDevice.DMC20 or EndpointDevice.DME20 => 150,
            _ => 0
        };
    }
}
