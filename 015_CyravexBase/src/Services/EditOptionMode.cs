namespace Cyravex.Base.Services;

/// <summary>
/// Chooses whether EditOption changes the default value or the user's value.
/// </summary>
public enum EditOptionMode
{
    DefaultValue,
    UserValue,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Set,
    User
}
