/*
 * Bundles what the DC-link 24V group validation takes as input: the DC-link and per-CSM consumers
 * data, a DC-link validity flag, the counts of consumer groups and terminal adapters, and the
 * arrangement items. It behaves as a value object. Clone builds a new instance from the current
 * members; only DcLinkData is copied, through its init accessor. The immutable arrays and their
 * ArrangementItem elements are reused as they are. Equals and GetHashCode cover all six members
 * and compare the two arrays element by element.
 */
using System.Collections.Immutable;

using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.DcLink24V;

namespace Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

/// <summary>
///     Input for operation validation DC-link 24V groups <see cref="ValidateDcLink24VGroupsOperation" />.
/// </summary>
public sealed class ValidateDcLink24VGroupsInput : ICloneable<ValidateDcLink24VGroupsInput>,
                                                   IEquatable<ValidateDcLink24VGroupsInput>
{
    /// <summary>
    /// Backing field for DcLinkData, written only by its init accessor.
    /// </summary>
    private ConsumersData _dcLinkData;

    /// <summary>
    ///     DC-link 24V consumers data.
    /// </summary>
    public required ConsumersData DcLinkData
    {
        get => _dcLinkData;
        // Clones the assigned data so the input keeps its own instance. Clone reassigns DcLinkData
        // and relies on this accessor to make the copy.
        init => _dcLinkData = value.Clone();
    }

    /// <summary>
    ///     Array of CSMs consumers data.
    /// </summary>
    public required ImmutableArray<ConsumersData> CsmsData { get; init; }

    /// <summary>
    ///     true if DC-link is valid.
    /// </summary>
    public required bool IsDcLinkValid { get; init; }

    /// <summary>
    ///     Consumer nulber of CSMs.
    /// </summary>
    public required int ConsumerGroups { get; init; }

    /// <summary>
    ///     Number of terminal adapters.
    /// </summary>
    public required int TerminalAdapters { get; init; }

    /// <summary>
    ///     Arrangement items.
    /// </summary>
    public required ImmutableArray<ArrangementItem> Devices { get; init; }

    /// <inheritdoc />
    public ValidateDcLink24VGroupsInput Clone() => new()
        {
            DcLinkData       = DcLinkData,
            CsmsData         = CsmsData,
            ConsumerGroups   = ConsumerGroups,
            TerminalAdapters = TerminalAdapters,
            Devices          = Devices,
            IsDcLinkValid    = IsDcLinkValid
        };

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as ValidateDcLink24VGroupsInput);

    /// <inheritdoc />
    public bool Equals(ValidateDcLink24VGroupsInput? other) => other != null
                                                            && DcLinkData.Equals(other.DcLinkData)
                                                            && CsmsData.SequenceEqual(other.CsmsData)
                                                            && ConsumerGroups == other.ConsumerGroups
                                                            && TerminalAdapters == other.TerminalAdapters
                                                            && Devices.SequenceEqual(other.Devices)
                                                            && IsDcLinkValid == other.IsDcLinkValid;

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Adds every member that Equals compares. The two arrays go in through
        // GetEnumerableHashCode, to pair with their element-wise SequenceEqual comparison.
        var hash = new HashCode();
        hash.Add(DcLinkData);
        hash.Add(CsmsData.GetEnumerableHashCode());
        hash.Add(ConsumerGroups);
        hash.Add(TerminalAdapters);
        hash.Add(Devices.GetEnumerableHashCode());
        hash.Add(IsDcLinkValid);
        return hash.ToHashCode();
    }
}
