using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Siemens.Sizer.Significance;

namespace Shared.DQ.DomainModel;

/// <summary>
/// Query input for a bundled cable between a module end and a motor end. Equality compares
/// collections element by element and Length through the tolerant double compare, so two separately
/// built inputs with the same content are equal.
/// </summary>
public sealed record BundledCableQueryInput : ICloneable<BundledCableQueryInput>
{
    #region Constructors

    public BundledCableQueryInput()
    {
    }

    public BundledCableQueryInput(BundledCableQueryInput other)
    {
        // Each collection is copied into a new array so the copy does not share lists with the
        // source. A null source leaves all collections null, not empty.
        Endpoints = other is null ? null : ObjectExtensions.CloneEnumerable(other.Endpoints)?.ToArray();
        Connections = other is null ? null : ObjectExtensions.CloneEnumerable(other.Connections)?.ToArray();
        ModuleEndId = other?.ModuleEndId;
        // Connectors are copied with an identity selector, so the elements themselves are reused
        // and only the containing array is new.
        ModuleEndConnectors = other is null ? null : ObjectExtensions.CloneEnumerable(other.ModuleEndConnectors, x => x)?.ToArray();
        MotorEndId = other?.MotorEndId;
        MotorEndConnectors = other is null ? null : ObjectExtensions.CloneEnumerable(other.MotorEndConnectors, x => x)?.ToArray();
        // A null source gives a length of 0.
        Length = other?.Length ?? 0d;
        Has24VCore = other?.Has24VCore;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets a value indicating the collection flat of endpoints required for topological query.
    /// </summary>
    public IEnumerable<DriveCliqEndpoint>? Endpoints { get; init; } = [];

    /// <summary>
    /// Gets a value indicating the collection of elementary cables between two components in the Drive objects.
    /// </summary>
    public IEnumerable<DriveCliqConnection> Connections { get; init; } = [];

    /// <summary>
    /// Gets a value indicating the back-end component's ID.
    /// </summary>
    public string? ModuleEndId { get; init; }

    /// <summary>
    ///  Gets a value indicating the connectors available on the back-end component of the cable.
    /// </summary>
    public IList<DriveCliqConnector> ModuleEndConnectors { get; init; } = [];

    /// <summary>
    /// Gets the MotorEndId
    /// </summary>
    public string? MotorEndId { get; init; }

    /// <summary>
    ///  Gets a value indicating the connectors available on the front-end component of the cable.
    /// </summary>
    public IList<DriveCliqConnector> MotorEndConnectors { get; init; } = [];

    /// <summary>
    /// Gets a value indicating the user selected length.
    /// </summary>
    public double Length { get; init; }

    /// <summary>
    /// Gets a value indicating how many 24V draw the target components make when filtered with user selected DQ power supply
    /// </summary>
    public bool? Has24VCore { get; init; }

    #endregion

    #region Methods

    /// <summary>
    /// The interface clone is a shallow record copy that shares the collections. Use the copy
    /// constructor when an independent copy is needed.
    /// </summary>
    BundledCableQueryInput ICloneable<BundledCableQueryInput>.Clone() => this with { };

    public bool Equals(BundledCableQueryInput? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null
            && ObjectExtensions.SequenceEqualSafe(Endpoints, other.Endpoints)
            && ObjectExtensions.SequenceEqualSafe(Connections, other.Connections)
            && ModuleEndId == other.ModuleEndId
            && ObjectExtensions.SequenceEqualSafe<DriveCliqConnector>(ModuleEndConnectors, other.ModuleEndConnectors)
            && MotorEndId == other.MotorEndId
            && ObjectExtensions.SequenceEqualSafe<DriveCliqConnector>(MotorEndConnectors, other.MotorEndConnectors)
            && Compare.Double.IsEqual(Length, other.Length)
            && Has24VCore == other.Has24VCore;
    }

    /// <summary>
    /// The hash must match Equals, so each collection is hashed over its elements rather than its
    /// reference.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(ObjectExtensions.GetEnumerableHashCode(Endpoints));
        hash.Add(ObjectExtensions.GetEnumerableHashCode(Connections));
        hash.Add(ModuleEndId);
        hash.Add(ObjectExtensions.GetEnumerableHashCode<DriveCliqConnector>(ModuleEndConnectors));
        hash.Add(MotorEndId);
        hash.Add(ObjectExtensions.GetEnumerableHashCode<DriveCliqConnector>(MotorEndConnectors));
        // Length is left out because Equals compares it within a tolerance.
        hash.Add(Has24VCore);
        return hash.ToHashCode();
    }

    #endregion
}
