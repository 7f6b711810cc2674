/*
 * A settable ISoftStarterConfig. The feeder snapshots keep a config only when it is this concrete
 * type. A line contactor is required by default; the other flags start false and the counts start
 * at 0.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class SoftStarterConfig : ISoftStarterConfig
{
    public bool IsSoftStarterInsideDelta { get; set; }
    public string FullArticleNumber { get; set; }
    public bool IsLineContactorRequired { get; set; } = true;
    public bool IsLineContactorInsideDelta { get; set; }
    public string SoftStarterIdentifier { get; set; }
    public string RatedOperationalVoltage { get; set; }
    public bool IsExternalBypassContactorRequired { get; set; }
    public bool IsReversingContactorRequired { get; set; }
    public int CountOfBypassOrFailsafeContactors { get; set; }
    public int CountOfLineContactors { get; set; }
}
