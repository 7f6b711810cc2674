namespace Cyravex.Plugin.Product.LoadFeeder;

public enum IecUtilizationCategory
{
    /// <summary>
    /// AC1 is the zero value; the enum has no None member.
    /// </summary>
    AC1,
    AC2,
    AC3,
    AC4,
    AC5,
    AC6,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    A,
    Ac2
}
