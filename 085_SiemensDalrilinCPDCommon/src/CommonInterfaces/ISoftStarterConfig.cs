/*
 * Holds a soft starter's settable configuration: inside-delta placement, which line, bypass and
 * reversing contactors are required and how many, and the identifier, article number and voltage.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces;

public interface ISoftStarterConfig
{
    bool IsSoftStarterInsideDelta { get; set; }

    /// <summary>
    /// Only some members carry DeviceSelectionRelevant; the inside-delta flag, the bypass and
    /// reversing flags and both counts do not.
    /// </summary>
    [DeviceSelectionRelevant]
    bool IsLineContactorRequired { get; set; }

    [DeviceSelectionRelevant]
    bool IsLineContactorInsideDelta { get; set; }

    [DeviceSelectionRelevant] string SoftStarterIdentifier { get; set; }

    [DeviceSelectionRelevant] string FullArticleNumber{ get; set; }

    /// <summary>
    /// The voltage is a string, so callers must parse it before any arithmetic.
    /// </summary>
    [DeviceSelectionRelevant] string RatedOperationalVoltage { get; set; }

    bool IsExternalBypassContactorRequired { get; set; }

    bool IsReversingContactorRequired { get; set; }

    int CountOfBypassOrFailsafeContactors { get; set; }

    int CountOfLineContactors { get; set; }
}
