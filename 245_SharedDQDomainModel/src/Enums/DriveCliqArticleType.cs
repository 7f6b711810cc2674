namespace Shared.DQ.DomainModel.Enums;

/// <summary>
/// Kind of article chosen for a DRIVE-CLiQ connection: a cable or an accessory.
/// </summary>
public enum DriveCliqArticleType
{
    Cable,
    Accessories
}
