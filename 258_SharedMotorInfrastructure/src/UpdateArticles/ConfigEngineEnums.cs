// The Configuration Engine codes that MotorConfigContextMapper casts to (written from its casts; no file held them).
namespace Shared.Motor.Infrastructure.UpdateArticles.Enums
{
    /// <summary>
    /// Cooling codes in the order of their IC numbers; code 3 (IC415, water cooling) has no member,
    /// the mapper passes it as a literal.
    /// </summary>
    public enum CoolingType
    {
        IC410 = 1,
        IC411 = 2,
        IC416 = 4,
        IC427 = 5
    }

    public enum SecondaryCooling
    {
        Pump,
        SurfaceTub
    }

    public enum TemperatureClass
    {
        _130,
        _155,
        _180
    }

    public enum Connection
    {
        Star,
        Delta,
        DflyPow
    }

    /// <summary>
    /// Shaft positions on the drive side, then the same positions on the opposite side (OpSi).
    /// </summary>
    public enum EShaftPositions
    {
        Horizontal,
        HangingWall,
        Vertical1,
        Vertical2,
        Vertical3,
        VerticalFoot,
        HorizontalOpSi,
        HangingWallOpSi,
        Vertical1OpSi,
        Vertical2OpSi,
        Vertical3OpSi,
        VerticalFootOpSi
    }
}
