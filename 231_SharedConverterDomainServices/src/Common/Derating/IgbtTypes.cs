namespace Shared.Converter.DomainServices.Common.Derating;

/// <summary>
/// IGBT type numbers as the product data carries them (GeneralData.IgbtType); the derating tables
/// are selected by this number.
/// </summary>
public static class IgbtTypes
{
    /// <summary>
    /// The IGBT type of a product without one (the default of the number).
    /// </summary>
    public const int Undefined = 0;
}
