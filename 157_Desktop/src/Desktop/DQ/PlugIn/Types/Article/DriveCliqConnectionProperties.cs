// using All; -- no part declares this namespace and no type from it is used here
using Newtonsoft.Json;
using Shared.Common.DomainModel.Configuration;
using Shared.Common.PlugIn.Article;
// using Shared.Common.PlugIn.Common; -- no part declares this namespace and no type from it is used here
using Shared.DQ.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Helper;

// ReSharper disable once CheckNamespace
namespace Desktop.DQ.PlugIn.Types.Article;

/// <summary>
/// Connection data stored on an article. It covers the module-side and motor-side end points, the
/// cable choice, optional connectors, a comment, and the basic bundled cable's order number, length
/// and provider endpoint. Equality is by value and also includes the base class state.
/// </summary>
public sealed class DriveCliqConnectionProperties : ArticleStoreProperties, IEquatable<DriveCliqConnectionProperties>
{
    public DateTime CreationTime { get; set; }
    public bool IsGenerated { get; set; }
    /// <summary>
    /// All four end-point properties (module and motor container id and port) carry the same
    /// configuration-key attribute tied to ConnectionsKeepSeparateCables.
    /// </summary>
    [CustomSystemConfigurationKey(ConfigurationKey.SystemConfiguration.ConnectionsKeepSeparateCables)]
    public string ModuleEndContainerId { get; set; }
    [CustomSystemConfigurationKey(ConfigurationKey.SystemConfiguration.ConnectionsKeepSeparateCables)]
    public string ModuleEndPort { get; set; }
    [CustomSystemConfigurationKey(ConfigurationKey.SystemConfiguration.ConnectionsKeepSeparateCables)]
    public string MotorEndContainerId { get; set; }
    [CustomSystemConfigurationKey(ConfigurationKey.SystemConfiguration.ConnectionsKeepSeparateCables)]
    public string MotorEndPort { get; set; }
    public CableConfigurationOptions CableConfigurationOption { get; set; }
    /// <summary>
    /// The three connector properties are nullable, so null means no such connector, and two nulls
    /// compare equal in Equals.
    /// </summary>
    public DriveCliqAccessoryType? CabinetWallCrossingConnector { get; set; }
    public DriveCliqExtensionConnectorType? FirstExtensionConnector { get; set; }
    public DriveCliqExtensionConnectorType? SecondExtensionConnector { get; set; }
    public string Comment { get; set; }
    public string BasicBundledCableOrderNumber { get; set; }
    /// <summary>
    /// The length is nullable and is written and read through TQtyConverter for SZDouble instead of
    /// the default JSON handling.
    /// </summary>
    [JsonConverter(typeof(TQtyConverter<SZDouble>))]
    public SZDouble? BasicBundledCableLength { get; set; }
    public string BasicBundledCableProviderEndpointId { get; set; }

    public bool Equals(DriveCliqConnectionProperties other)
    {
        if (other == null)
        {
            return false;
        }

        if (this == other)
        {
            return true;
        }

        // Base state is checked first, then every member in declaration order. Strings use ordinal
        // comparison where null equals null, and only the cable length goes through
        // Compare.Double.IsEqual instead of ==.
        return base.Equals(other) &&
               CreationTime.Equals(other.CreationTime) &&
               IsGenerated == other.IsGenerated &&
               ModuleEndContainerId == other.ModuleEndContainerId &&
               ModuleEndPort == other.ModuleEndPort &&
               MotorEndContainerId == other.MotorEndContainerId &&
               MotorEndPort == other.MotorEndPort &&
               CableConfigurationOption == other.CableConfigurationOption &&
               CabinetWallCrossingConnector == other.CabinetWallCrossingConnector &&
               FirstExtensionConnector == other.FirstExtensionConnector &&
               SecondExtensionConnector == other.SecondExtensionConnector &&
               Comment == other.Comment &&
               BasicBundledCableOrderNumber == other.BasicBundledCableOrderNumber &&
               Siemens.Sizer.Significance.Compare.Double.IsEqual(BasicBundledCableLength, other.BasicBundledCableLength) &&
               BasicBundledCableProviderEndpointId == other.BasicBundledCableProviderEndpointId;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Exact type check: the class is sealed, so only a DriveCliqConnectionProperties gets past
        // it, and a plain ArticleStoreProperties instance yields false rather than reaching the
        // cast.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return Equals((DriveCliqConnectionProperties)obj);
    }

    /// <summary>
    /// Mixes the base hash with the same members that Equals compares, in the same order. A member
    /// added to Equals needs adding here too, so that equal objects keep matching hashes.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(base.GetHashCode());
        hash.Add(CreationTime);
        hash.Add(IsGenerated);
        hash.Add(ModuleEndContainerId);
        hash.Add(ModuleEndPort);
        hash.Add(MotorEndContainerId);
        hash.Add(MotorEndPort);
        hash.Add((int)CableConfigurationOption);
        hash.Add(CabinetWallCrossingConnector);
        hash.Add(FirstExtensionConnector);
        hash.Add(SecondExtensionConnector);
        hash.Add(Comment);
        hash.Add(BasicBundledCableOrderNumber);
        hash.Add(BasicBundledCableLength);
        hash.Add(BasicBundledCableProviderEndpointId);
        return hash.ToHashCode();
    }
}
