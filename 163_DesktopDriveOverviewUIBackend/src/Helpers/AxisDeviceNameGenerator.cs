// Short names of the drive overview's groups, DC links and controllers; missing from the first commit, written from its callers.
namespace Desktop.DriveOverview.UI.Backend.Helpers;

/// <summary>
/// Turns the position of a group, DC link or controller in its list into a letter name: 0 gives "A", 25 "Z", 26 "AA".
/// A position that is not in the list (-1) gives an empty name.
/// </summary>
public static class AxisDeviceNameGenerator
{
    public static string GenerateDeviceName(int index)
    {
        if (index < 0)
        {
            return string.Empty;
        }

        string name = string.Empty;
        for (int rest = index + 1; rest > 0; rest = (rest - 1) / 26)
        {
            name = (char)('A' + (rest - 1) % 26) + name;
        }

        return name;
    }
}
