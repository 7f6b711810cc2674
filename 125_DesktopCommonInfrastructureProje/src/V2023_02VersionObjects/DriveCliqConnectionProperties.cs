/*
 * A value object for the properties of a DRIVE-CLiQ connection between a module-end port and a
 * motor-end port. It holds the cable configuration, the optional connector choices and the basic
 * bundled-cable data, on top of the inherited article-store properties. The typed Equals compares
 * the base state and then every member. The object overload and GetHashCode build on the same set
 * of members.
 */
using Siemens.Sizer.Significance.Compare;
using System;
using DSize = Siemens.Sizer.Significance.SZDouble;
using Shared.Common.PlugIn.Article;
using Shared.DQ.DomainModel.Enums;


namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_02VersionObjects
{
    /// <summary>
    /// Properties are all mutable, so an instance used as a dictionary key or set member must not
    /// change while stored.
    /// </summary>
    public sealed class DriveCliqConnectionProperties : ArticleStoreProperties, IEquatable<DriveCliqConnectionProperties>
    {
        public System.DateTime CreationTime { get; set; }

        public bool IsGenerated { get; set; }
        public string ModuleEndContainerId { get; set; }
        public string ModuleEndPort { get; set; }
        public string MotorEndContainerId { get; set; }
        public string MotorEndPort { get; set; }
        public CableConfigurationOptions CableConfigurationOption { get; set; }
        public DriveCliqAccessoryType? CabinetWallCrossingConnector { get; set; }
        public DriveCliqExtensionConnectorType? FirstExtensionConnector { get; set; }
        public DriveCliqExtensionConnectorType? SecondExtensionConnector { get; set; }
        public string Comment { get; set; }

        /// <summary>
        /// These three bundled-cable members are nullable, and a null on both sides counts as equal
        /// in Equals.
        /// </summary>
        public string? BasicBundledCableOrderNumber { get; set; }
        public DSize? BasicBundledCableLength { get; set; }
        public string? BasicBundledCableProviderEndpointId { get; set; }

        /// <summary>
        /// Null gives false. Otherwise the base comparison runs first, and the &amp;&amp; chain
        /// stops at the first member that differs.
        /// </summary>
        public bool Equals(DriveCliqConnectionProperties other)
        {
            if (other == null)
                return false;
            if (this == other)
                return true;

            // Strings and enums use ==, so two null strings or two unset connectors match. The
            // nullable length instead goes through Compare.Double.IsEqual rather than a plain ==
            // on the two values.
            return base.Equals(other) &&
                   CreationTime == other.CreationTime &&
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

        public override bool Equals(object? obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Objects whose runtime types differ are never equal, which also makes the cast below
            // unable to fail.
            if (obj.GetType() != GetType())
                return false;

            return Equals((DriveCliqConnectionProperties)obj);
        }

        /// <summary>
        /// Feeds the base hash and then every member compared in Equals into HashCode, in the same
        /// order as the Equals chain.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(base.GetHashCode());
            hashCode.Add(CreationTime);
            hashCode.Add(IsGenerated);
            hashCode.Add(ModuleEndContainerId);
            hashCode.Add(ModuleEndPort);
            hashCode.Add(MotorEndContainerId);
            hashCode.Add(MotorEndPort);
            hashCode.Add(CableConfigurationOption);
            hashCode.Add(CabinetWallCrossingConnector);
            hashCode.Add(FirstExtensionConnector);
            hashCode.Add(SecondExtensionConnector);
            hashCode.Add(Comment);
            hashCode.Add(BasicBundledCableOrderNumber);
            hashCode.Add(BasicBundledCableLength);
            hashCode.Add(BasicBundledCableProviderEndpointId);
            return hashCode.ToHashCode();
        }
    }
}
