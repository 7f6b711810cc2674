namespace Cyravex.Base.Services;

/// <summary>
/// Chooses whether EditOption changes the default value or the user's value.
/// </summary>
public enum EditOptionMode
{
    DefaultValue,
    UserValue
}
