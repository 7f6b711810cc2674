using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel.Endpoints;
using Siemens.Sizer.Significance;

namespace Shared.DQ.DomainModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    /// <summary>
    /// The DriveCliq connection between motor port and the module port.
    /// This class contains complete information about connected devices, specific ports to connectthe device and their type.
    /// </summary>
    public record DriveCliqConnection : ICloneable<DriveCliqConnection>
    {
        /// <summary>Initializes a new instance of the <see cref="DriveCliqConnection"/> class.</summary>
        public DriveCliqConnection()
        {
            // Starts with an empty connector configuration and no articles so that equality and
            // hashing of a new instance never meet a null article list.
            this.CableConnectorsConfiguration = new CableConnectorsConfiguration();
            Articles = Array.Empty<DriveCliqConnectionArticle>();
        }

        /// <summary>Initializes a new instance of the <see cref="DriveCliqConnection" /> class.</summary>
        /// <param name="other">The value.</param>
        public DriveCliqConnection(DriveCliqConnection other)
        {
            // This is the record's copy constructor, so 'with' expressions and Clone run through
            // it. Every member must be copied here or it is lost in a copy. A null source gives
            // default values with unknown ports.
            this.Id = other?.Id;
            // Endpoints and the connector configuration are cloned, so edits to a copy do not
            // reach the source instance.
            this.ModuleEndDevice = other?.ModuleEndDevice?.CloneSafe();
            this.ModuleEndPort = other?.ModuleEndPort ?? Port.None;
            this.MotorEndDevice = other?.MotorEndDevice?.CloneSafe();
            this.MotorEndPort = other?.MotorEndPort ?? Port.None;
            this.CableConnectorsConfiguration = other?.CableConnectorsConfiguration?.CloneSafe();
            this.Comment = other?.Comment;
            // Each article is cloned into a new array. A null source list becomes empty, which
            // keeps the Articles comparison in Equals working.
            this.Articles = other?.Articles?.CloneEnumerable().ToArray() ?? Array.Empty<DriveCliqConnectionArticle>();
            this.IsGenerated = other?.IsGenerated ?? false;
            this.CreationTime = other?.CreationTime ?? default;
            this.RecommendedCableLength = other?.RecommendedCableLength;
            this.IsPredefined = other?.IsPredefined ?? false;
        }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        public DateTime CreationTime { get; init; }

        /// <summary>
        /// Gets or sets a value whether this DriveCliq connection was generated automatically.
        /// </summary>
        /// <remarks>
        /// If there is DriveCliq connection required between two devices and the user did not provide it,
        /// the application will create DriveCliq connection automatically.
        /// </remarks>
        public bool IsGenerated { get; init; }

        /// <summary>
        /// Gets or sets the ID of this DriveCliq connection. The ID is in format: [moduleId].[moduleDriveCliqPort]-[motorId].[motorDriveCliqPort].
        /// Example: 1.0-6.2.
        /// </summary>
        public string Id { get; init; }

        /// <summary>
        /// Gets or sets the module end device.
        /// </summary>
        [JsonConverter(typeof(DriveCliqEndpointJsonConverter))]
        public DriveCliqEndpoint ModuleEndDevice { get; init; }

        /// <summary>
        /// Gets or sets the module end port of device.
        /// </summary>
        /// <value>
        /// The module end port.
        /// </value>
        public Port ModuleEndPort { get; init; }

        /// <summary>
        /// Gets or sets the motor end device.
        /// </summary>
        /// <value>
        /// The motor end device.
        /// </value>
        [JsonConverter(typeof(DriveCliqEndpointJsonConverter))]
        public DriveCliqEndpoint MotorEndDevice { get; init; }

        /// <summary>
        /// Gets or sets the motor end port of device.
        /// </summary>
        /// <value>
        /// The motor end port.
        /// </value>
        public Port MotorEndPort { get; init; }

        /// <summary>
        /// Gets or sets the cable connectors configuration.
        /// </summary>
        public CableConnectorsConfiguration CableConnectorsConfiguration { get; init; }

        /// <summary>
        /// Gets the user defined comment of the DQ connection.
        /// </summary>
        public string Comment { get; init; }

        /// <summary>
        /// Gets the articles.
        /// </summary>
        public IReadOnlyList<DriveCliqConnectionArticle> Articles { get; init; }

        /// <summary>
        /// Gets or sets the recommended cable length for DriveCliq connection.
        /// This is calculated value which takes into account the size of used cabinets.
        /// </summary>
        public double? RecommendedCableLength { get; init; }

        /// <summary>
        /// Gets a value indicating whether the connection is predefined.
        /// Predefined means it was calculated based on the fixed predefined device configurations, which cannot
        /// be changed by the user anymore via the UI.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this connection is predefined; otherwise, <c>false</c>.
        /// </value>
        public bool IsPredefined { get; init; }

        #region ICloneable<DriveCliqConnection>

        /// <inheritdoc cref="ICloneable{T}" />
        DriveCliqConnection ICloneable<DriveCliqConnection>.Clone()
        {
            // 'with' calls the copy constructor above, so this clone is deep rather than a
            // member-wise copy.
            return this with { };
        }
        #endregion ICloneable<DriveCliqConnection>

        #region IEquatable<DriveCliqConnection>
        /// <inheritdoc />
        public virtual bool Equals(DriveCliqConnection other)
        {
            if (ReferenceEquals(this, other)) return true;
            // Replaces the record's generated equality so that Articles are compared by content
            // and the cable length within the Compare.Double tolerance. A new member must be added
            // here and in GetHashCode.
            return other is not null &&
                   this.Id == other.Id &&
                   this.CreationTime == other.CreationTime &&
                   this.IsGenerated == other.IsGenerated &&
                   EqualityComparer<DriveCliqEndpoint>.Default.Equals(this.ModuleEndDevice, other.ModuleEndDevice) &&
                   this.ModuleEndPort.Equals(other.ModuleEndPort) &&
                   EqualityComparer<DriveCliqEndpoint>.Default.Equals(this.MotorEndDevice, other.MotorEndDevice) &&
                   this.MotorEndPort.Equals(other.MotorEndPort) &&
                   EqualityComparer<CableConnectorsConfiguration>.Default.Equals(this.CableConnectorsConfiguration, other.CableConnectorsConfiguration) &&
                   this.Comment == other.Comment &&
                   this.Articles.SequenceEqualSafe(other.Articles) &&
                   Compare.Double.IsEqual(this.RecommendedCableLength, other.RecommendedCableLength) &&
                   this.IsPredefined == other.IsPredefined;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(this.Id);
            hashCode.Add(this.CreationTime);
            hashCode.Add(this.IsGenerated);
            hashCode.Add(this.ModuleEndDevice);
            hashCode.Add(this.ModuleEndPort);
            hashCode.Add(this.MotorEndDevice);
            hashCode.Add(this.MotorEndPort);
            hashCode.Add(this.CableConnectorsConfiguration);
            hashCode.Add(this.Comment);
            // The articles are hashed by content, matching the sequence comparison in Equals.
            hashCode.Add(this.Articles.GetEnumerableHashCode());
            hashCode.Add(this.RecommendedCableLength.HasValue);
            hashCode.Add(this.IsPredefined);
            return hashCode.ToHashCode();
        }
        #endregion
    }
}
