namespace Cyravex.Base.Services;

/// <summary>
/// NotDefined is the first value, so it is the default for the enum.
/// </summary>
public enum ApplicationViewStates
{
    NotDefined,
    Portal,
    Project,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Undefined
}
