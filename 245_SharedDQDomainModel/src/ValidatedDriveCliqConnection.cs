/*
 * Pairs a DRIVE-CLiQ connection with the validation flags produced by checking it, and keeps both
 * when cloned.
 */
using Shared.Common.DomainModel;

namespace Shared.DQ.DomainModel;

/// <summary>
/// A DRIVE-CLiQ connection together with the flags its validation gave.
/// </summary>
public record ValidatedDriveCliqConnection : DriveCliqConnection, ICloneable<ValidatedDriveCliqConnection>
{
    public ValidatedDriveCliqConnection(DriveCliqConnection connection, ConnectionValidationFlags validationFlags)
        : base(connection)
    {
        ValidationFlags = validationFlags;
    }

    public ConnectionValidationFlags ValidationFlags { get; init; }

    /// <summary>
    /// The clone copies the connection through the constructor and clones the flags, leaving null
    /// flags null.
    /// </summary>
    ValidatedDriveCliqConnection ICloneable<ValidatedDriveCliqConnection>.Clone() => new(this, ValidationFlags?.Clone());
}
