// Written from its callers (CustomCommandDefinition, 016's graph accessors and technical data provider): argument checks
// of the plug-in contract.
namespace Cyravex.Plugin;

internal static class Validate
{
    public static T NotNull<T>(T value, string name = null) where T : class
    {
        if (value == null)
        {
            throw new ArgumentNullException(name);
        }

        return value;
    }

    public static string NotEmpty(string value, string name = null)
    {
        if (string.IsNullOrEmpty(value))
        {
            throw new ArgumentException("Value must not be empty.", name);
        }

        return value;
    }

    public static int NotNegative(int value, string name = null)
    {
        if (value < 0)
        {
            throw new ArgumentOutOfRangeException(name, value, "Value must not be negative.");
        }

        return value;
    }
}
