/*
 * Reports the outcome of the DC-link 24V group validation: the suitability of each group current,
 * the terminal-adapter suitability, the names of devices lacking a connector, and the result of
 * the terminal-adapter count check. GroupCurrents and TerminalAdapterSuitability both copy their
 * values in their init accessors. Clone passes the current values back through those accessors, so
 * the new result holds its own copies of both. The immutable string array and the ValidationResult
 * are reused as they are.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

/// <summary>
///     Result of <see cref="ValidateDcLink24VGroupsOperation" />.
/// </summary>
public sealed class ValidateDcLink24VGroupsResult : ICloneable<ValidateDcLink24VGroupsResult>,
                                                    IEquatable<ValidateDcLink24VGroupsResult>
{
    /// <summary>
    ///     DC-link 24V group currents.
    /// </summary>
    public required IEnumerable<DcLinkSuitability> GroupCurrents
    {
        get => _suitabilities;
        // ToArray evaluates the incoming sequence once, here, so a lazy query is not re-run on
        // each read of GroupCurrents or in Equals. The stored array comes from CloneEnumerable
        // rather than from the caller's collection.
        init => _suitabilities = value.CloneEnumerable().ToArray();
    }

    /// <summary>
    /// Starts as an empty array; because the property is required, its init accessor replaces this
    /// value in every object initializer.
    /// </summary>
    private IEnumerable<DcLinkSuitability> _suitabilities = [];

    /// <summary>
    ///     DC-link 24V terminal adapter suitability.
    /// </summary>
    public required TerminalAdapterSuitability TerminalAdapterSuitability
    {
        get => _terminalAdapterSuitability;
        // The cast calls Clone through the ICloneable<TerminalAdapterSuitability> interface, so
        // the stored value is the copy produced by that interface's implementation.
        init => _terminalAdapterSuitability = ((ICloneable<TerminalAdapterSuitability>)value).Clone();
    }

    /// <summary>
    /// Starts as the Null instance until the required init accessor replaces it.
    /// </summary>
    private TerminalAdapterSuitability _terminalAdapterSuitability = TerminalAdapterSuitability.Null;

    /// <summary>
    ///     Collection of devices that require connector or cable with connector.
    /// </summary>
    public required ImmutableArray<string> DevicesWithoutConnector { get; init; } = ImmutableArray<string>.Empty;

    /// <summary>
    ///     Validation result of terminal adapters count controller.
    /// </summary>
    public required ValidationResult TerminalAdaptersCountResult { get; init; }

    /// <inheritdoc />
    public ValidateDcLink24VGroupsResult Clone() => new()
        {
            GroupCurrents              = GroupCurrents,
            TerminalAdapterSuitability = TerminalAdapterSuitability,
            DevicesWithoutConnector    = DevicesWithoutConnector,
            TerminalAdaptersCountResult = TerminalAdaptersCountResult
        };

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as ValidateDcLink24VGroupsResult);

    /// <inheritdoc />
    public bool Equals(ValidateDcLink24VGroupsResult? other) => other != null
                                                             && GroupCurrents.SequenceEqual(other.GroupCurrents)
                                                             && TerminalAdapterSuitability
                                                                   .Equals(other.TerminalAdapterSuitability)
                                                             && DevicesWithoutConnector.SequenceEqual(
                                                                    other.DevicesWithoutConnector)
                                                             && TerminalAdaptersCountResult
                                                             == other.TerminalAdaptersCountResult;

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Combines the four members that Equals compares. GroupCurrents and
        // DevicesWithoutConnector go in through GetEnumerableHashCode, to pair with their
        // element-wise, order-sensitive SequenceEqual comparison.
        var hash = new HashCode();
        hash.Add(GroupCurrents.GetEnumerableHashCode());
        hash.Add(TerminalAdapterSuitability.GetHashCode());
        hash.Add(DevicesWithoutConnector.GetEnumerableHashCode());
        hash.Add(TerminalAdaptersCountResult);
        return hash.ToHashCode();
    }
}
