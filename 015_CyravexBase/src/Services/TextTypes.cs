namespace Cyravex.Base.Services;

public enum TextTypes
{
    Text,
    Description,
    /// <summary>
    /// Application is fixed at 3; the following members count on from there.
    /// </summary>
    Application = 3,
    Technical,
    SummaryText,
    Value,
    BasicEquipment,
    TechnicalValue
}
