using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DQ.DomainModel
{
    using System;

    /// <summary>
    /// Passive DriveCliq distribution devices.
    /// </summary>
    /// <seealso cref="IEquatable{DriveCliqHub}" />
    /// <seealso cref="ICloneable{DriveCliqHub}" />
    public sealed class DriveCliqHub : IEquatable<DriveCliqHub>, ICloneable<DriveCliqHub>
    {
        /// <summary>Gets or sets the identifier.</summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>Gets the name.</summary>
        /// <value>The name.</value>
        public string Name { get; }

        /// <summary>Gets the order number.</summary>
        /// <value>The order number.</value>
        public string OrderNumber { get; }

        /// <summary>Gets the comment.</summary>
        /// <value>The comment.</value>
        public string Comment { get; }

        /// <summary>Gets the type.</summary>
        /// <value>The type.</value>
        public DriveCliqHubType Type { get; }

        /// <summary>Gets the creation time.</summary>
        /// <value>The creation time.</value>
        public DateTime CreationTime { get; init; }

        /// <summary>Gets the temporary identifier.</summary>
        /// <value>The temporary identifier.</value>
        public string TemporaryId { get; init; }

        /// <summary>Initializes a new instance of the <see cref="DriveCliqHub"/> class.</summary>
        public DriveCliqHub() : base()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="DriveCliqHub" /> class.</summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="type">The type.</param>
        /// <param name="comment">The comment.</param>
        public DriveCliqHub(string id, string name, string orderNumber, DriveCliqHubType type, string comment)
            : this()
        {
            // CreationTime and TemporaryId are not set here, so they keep their default values
            // unless set through init.
            this.Id = id;
            this.Name = name;
            this.OrderNumber = orderNumber;
            this.Type = type;
            this.Comment = comment;
        }

        /// <summary>Initializes a new instance of the <see cref="DriveCliqHub" /> class.</summary>
        /// <param name="other">The other.</param>
        public DriveCliqHub(DriveCliqHub other)
        {
            // A null source leaves every member at its default, so cloning never throws.
            if (other == null)
            {
                return;
            }

            // Every member is copied, so a copy compares equal to its source.
            this.Id = other.Id;
            this.CreationTime = other.CreationTime;
            this.Name = other.Name;
            this.OrderNumber = other.OrderNumber;
            this.Type = other.Type;
            this.Comment = other.Comment;
            this.TemporaryId = other.TemporaryId;
        }

        #region ICloneable<DriveCliqHub>
        /// <inheritdoc />
        public DriveCliqHub Clone()
        {
            return new DriveCliqHub(this);
        }
        #endregion ICloneable<DriveCliqHub>

        #region IEquatable<DriveCliqHub>
        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Falls through to the typed Equals. A non-hub or null argument becomes null there and
            // gives false.
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as DriveCliqHub);
        }

        /// <inheritdoc />
        public bool Equals(DriveCliqHub other)
        {
            if (ReferenceEquals(this, other)) return true;
            // Every public member takes part, including the temporary identifier. The hash below
            // must use the same set of members.
            return other is not null &&
                   this.Id == other.Id &&
                   this.CreationTime == other.CreationTime &&
                   this.Name == other.Name &&
                   this.OrderNumber == other.OrderNumber &&
                   this.Type.Equals(other.Type) &&
                   this.Comment == other.Comment &&
                   this.TemporaryId == other.TemporaryId;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(this.Id);
            hashCode.Add(this.CreationTime);
            hashCode.Add(this.Name);
            hashCode.Add(this.OrderNumber);
            hashCode.Add(this.Type);
            hashCode.Add(this.Comment);
            hashCode.Add(this.TemporaryId);
            return hashCode.ToHashCode();
        }
        #endregion IEquatable<DriveCliqHub>
    }
}
