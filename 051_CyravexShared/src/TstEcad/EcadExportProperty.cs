/*
 * Numbers the properties carried in an ECAD export, each with an explicit value from 1 to 30 and
 * no gaps.
 */
namespace Cyravex.Shared.TstEcad;

public enum EcadExportProperty
{
    /// <summary>
    /// Numbering starts at 1, so default(EcadExportProperty), which is 0, matches no member and can
    /// be told apart from any real property.
    /// </summary>
    CrossSectionInside = 1,
    CrossSectionOutside = 2,
    CrossSectionInsideStarDelta = 3,
    ContactorOrder = 4,
    IsMotorStarterProtector = 5,
    IsStandardFuse = 6,
    IsPrimaryS210Article = 7,
    InverterPhaseAmount = 8,
    Power = 9,
    IsElectricalLoad = 10,
    StartType = 11,
    OverloadProtection = 12,
    CableInstallationMethodInside = 13,
    CableInstallationMethodOutside = 14,
    ConstructionType = 15,
    ConnectionType = 16,
    TrippingCurrent = 17,
    OverloadCurrentSetting = 18,
    IkMax = 19,
    IkMin = 20,
    RatedPower = 21,
    RatedCurrent = 22,
    IsInterlock = 23,
    LoadFeederStandard = 24,
    IsShortCircuitProtector = 25,
    IsOverloadProtector = 26,
    StartingTechnology = 27,
    HybridStarterDeviceId = 28,
    HybridStarterArticleId = 29,
    IsMotorCircuitBreakerRequired=30
}
