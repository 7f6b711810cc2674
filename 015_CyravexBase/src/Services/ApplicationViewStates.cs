namespace Cyravex.Base.Services;

/// <summary>
/// NotDefined is the first value, so it is the default for the enum.
/// </summary>
public enum ApplicationViewStates
{
    NotDefined,
    Portal,
    Project
}
