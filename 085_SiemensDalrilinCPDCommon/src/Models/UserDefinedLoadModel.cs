/*
 * Holds the kind of load the user chose, marked as relevant to device selection.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.Models;

public class UserDefinedLoadModel
{
    [DeviceSelectionRelevant]
    public KindOfLoad KindOfLoad { get; set; }
}
