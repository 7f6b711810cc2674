// Text ids of the cable check details (current and length check rows), under the names the cable UI backend reads (missing from the first commit).
namespace Desktop.Cable.Infrastructure.Globalization;

/// <summary>
/// Text ids of the parameters the power connection details show; each id is a UI text resource.
/// </summary>
public static class ParameterLiterals
{
    public const string ID_MotorRatedCurrent = "ID_MotorRatedCurrent";
    public const string ID_MotorStallCurrent = "ID_MotorStallCurrent";
    public const string ID_MaxCurrentCable = "ID_MaxCurrentCable";
    public const string ID_ConverterRatedCurrent = "ID_ConverterRatedCurrent";
    public const string ID_PhysicalCableLength = "ID_PhysicalCableLength";
    public const string ID_EffectiveCableLength = "ID_EffectiveCableLength";
    public const string ID_PermissibleCableLength = "ID_PermissibleCableLength";
}
