using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// One slot of a combi line module: which motor module slot it is, the axis assigned to it, the series of the motor
/// module and the pulse frequency chosen for it. Stored as JSON on the axis connection.
/// </summary>
public class CombiAssignmentSlot
{
    public CombiSlotType Type { get; set; }

    public int? SeriesId { get; set; }

    public int? SelectedPulseFrequency { get; set; }

    public string SelectedAxisId { get; set; }

    // The pulse frequencies the motor module of the slot offers, and whether the selected one is
    // applicable (141's combi assignment controller sets them, 142's slot view shows them).
    public int?[] AvailablePulseFrequencies { get; set; }

    public bool IsPulseFrequencySupported { get; set; }
}
