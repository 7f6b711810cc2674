using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.DQ.DomainModel;
/// <summary>
/// Cable query input for connectors at both ends, length, 24 V core, trailing use, and optional
/// bundled topology. Equality and hashing go by content, as in BundledCableQueryInput.
/// </summary>
public sealed record CableQueryInput : ICloneable<CableQueryInput>
{
    #region Constructors

    public CableQueryInput()
    {
    }

    public CableQueryInput(CableQueryInput other)
    {
        // A null source falls back to In, the same default as a new instance.
        ArticleType = other?.ArticleType ?? ArticleAtConnectionType.BasicCable;
        ModuleEndConnectors = other is null ? null : ObjectExtensions.CloneEnumerable(other.ModuleEndConnectors, x => x)?.ToArray();
        MotorEndConnectors = other is null ? null : ObjectExtensions.CloneEnumerable(other.MotorEndConnectors, x => x)?.ToArray();
        Length = other?.Length ?? 0d;
        Has24VCore = other?.Has24VCore;
        IsTrailable = other?.IsTrailable;
        // The bundled input is copied through CloneSafe, so the copy does not share that object
        // with the source.
        BundledCableInput = other is null ? null : ObjectExtensions.CloneSafe<BundledCableQueryInput>(other.BundledCableInput);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets a value indicating the Article Selection type to distinguish cables query at user selected component versus
    /// Automatic selected components.
    /// </summary>
    public ArticleAtConnectionType ArticleType { get; init; } = ArticleAtConnectionType.BasicCable;

    /// <summary>
    ///  Gets a value indicating the connectors available on the front-end component of the cable.
    /// </summary>
    public IList<DriveCliqConnector> ModuleEndConnectors { get; init; } = [];

    /// <summary>
    ///  Gets a value indicating the connectors available on the back-end component of the cable.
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

    /// <summary>
    /// Gets a value indicating whether the cables to return should be setup for open fields(ovarhead) or for Multizone Dragged packages (Ground)
    /// </summary>
    public bool? IsTrailable { get; init; }

    /// <summary>
    /// Gets a value indicating the Bundled Topological Information required for the Cable selection.
    /// </summary>
    public BundledCableQueryInput? BundledCableInput { get; init; } = new BundledCableQueryInput();

    #endregion

    #region Methods

    /// <summary>
    /// The interface clone is a shallow record copy that shares the connector lists and the bundled
    /// input.
    /// </summary>
    CableQueryInput ICloneable<CableQueryInput>.Clone() => this with { };

    public bool Equals(CableQueryInput? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null
            && ArticleType == other.ArticleType
            && ObjectExtensions.SequenceEqualSafe<DriveCliqConnector>(ModuleEndConnectors, other.ModuleEndConnectors)
            && ObjectExtensions.SequenceEqualSafe<DriveCliqConnector>(MotorEndConnectors, other.MotorEndConnectors)
            && Compare.Double.IsEqual(Length, other.Length)
            && Has24VCore == other.Has24VCore
            && IsTrailable == other.IsTrailable
            && EqualityComparer<BundledCableQueryInput>.Default.Equals(BundledCableInput, other.BundledCableInput);
    }

    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(ArticleType);
        hash.Add(ObjectExtensions.GetEnumerableHashCode<DriveCliqConnector>(ModuleEndConnectors));
        hash.Add(ObjectExtensions.GetEnumerableHashCode<DriveCliqConnector>(MotorEndConnectors));
        hash.Add(Has24VCore);
        hash.Add(IsTrailable);
        // The bundled input is added through its content-based hash, so it stays consistent with
        // the equality check above.
        hash.Add(BundledCableInput);
        return hash.ToHashCode();
    }

    #endregion
}
