namespace Shared.DQ.DomainServices.Interfaces;

/// <summary>
/// Names and temporary ids for newly created DRIVE-CLiQ hubs.
/// </summary>
public interface IHubPropertyProvider
{
    string GetConsecutiveHubName(ICollection<string> hubNames);

    string GenerateTemporaryId();
}
