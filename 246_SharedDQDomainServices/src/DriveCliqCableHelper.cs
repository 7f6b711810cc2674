using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;
using Shared.DQ.DomainServices.Interfaces.Database;
using Siemens.Sizer.Significance;

namespace Shared.DQ.DomainServices;

/// <summary>
/// Helper class to compute some stuff around cable length in the context of DQ.
/// </summary>
public static class DriveCliqCableHelper
{
    /// <summary>
    /// Determines if a core is needed for the cable
    /// which connects the modile and motor device.
    /// </summary>
    /// <param name="moduleEnd">The module end device.</param>
    /// <param name="motorEnd">The motor end device.</param>
    /// <returns>
    /// True if core is needed; False otherwise.
    /// </returns>
    public static bool? Is24VCoreNeeded(DriveCliqEndpoint? moduleEnd, DriveCliqEndpoint? motorEnd)
    {
        // Only the first port of each endpoint is considered; a null endpoint, no ports or no
        // connector counts as not IP67.
        var connectorModule = moduleEnd?.Ports.FirstOrDefault()?.Connector;
        var connectorMotor = motorEnd?.Ports.FirstOrDefault()?.Connector;
        if (connectorModule?.IsIP67() == true || connectorMotor?.IsIP67() == true)
        {
            return true;
        }

        // Returns null rather than false, so callers can tell "no requirement found" apart from an
        // explicit answer.
        return null;
    }

    /// <summary>
    /// Gets the effective cable length of a cable between the given drive cliq connection
    /// </summary>
    /// <param name="connection">The connection.</param>
    /// <param name="dbAdapterForDriveCliq">The database adapter of the DriveCliq domain.</param>
    /// <returns>Effective cable length [m] of the cable.</returns>
    public static double GetCableLengthOfConnection(DriveCliqConnection connection, IDBAdapterForDriveCliq dbAdapterForDriveCliq)
    {
        DriveCliqLengthCheck driveCliqLengthCheck = GetDQLengthCheck(connection, dbAdapterForDriveCliq);
        // Throws if the length check yields no cable length.
        return driveCliqLengthCheck.CheckLength().CableLength.Value;
    }

    /// <summary>
    /// Gets EffectiveLengthValidation of a cable between the given drive cliq connection
    /// </summary>
    /// <param name="connection">The connection.</param>
    /// <param name="dbAdapterForDriveCliq">The database adapter of the DriveCliq domain.</param>
    /// <returns>EffectiveLengthValidation of the cable.</returns>
    public static ValidationResult GetEffectiveLengthValidationOfConnection(DriveCliqConnection connection, IDBAdapterForDriveCliq dbAdapterForDriveCliq)
    {
        DriveCliqLengthCheck driveCliqLengthCheck = GetDQLengthCheck(connection, dbAdapterForDriveCliq);
        return driveCliqLengthCheck.CheckLength().ValidationResult;
    }

    private static DriveCliqLengthCheck GetDQLengthCheck(DriveCliqConnection connection, IDBAdapterForDriveCliq dbAdapterForDriveCliq)
    {
        double straightSectionLength = 0;
        bool straightSectionTrailable = false;
        double flexSectionLength = 0;
        bool flexSectionTrailable = false;
        double retractSectionLength = 0;
        bool retractSectionTrailable = false;

        // If several articles share a section type, the last one with catalogue data wins;
        // sections with no article keep length 0 and are not trailable.
        foreach (DriveCliqConnectionArticle driveCliqConnectionArticle in connection.Articles)
        {
            DriveCliqCable? cableData = dbAdapterForDriveCliq?.GetDriveCliqCableByOrderNumber(driveCliqConnectionArticle.OrderNumber);
            if (cableData == null)
            {
                // Order numbers unknown to the catalogue, or a missing adapter, leave that section
                // at its defaults.
                continue;
            }

            switch (driveCliqConnectionArticle.Type)
            {
                case ArticleAtConnectionType.BasicDriveCliQCable:
                    straightSectionTrailable = cableData.IsTrailable;
                    // Throws when neither a fixed length nor a length parsed from the order number
                    // is available.
                    straightSectionLength = GetLengthFromCableData(driveCliqConnectionArticle.OrderNumber, cableData)!.Value.Value;
                    break;
                case ArticleAtConnectionType.FirstExtensionDriveCliQCable:
                    flexSectionTrailable = cableData.IsTrailable;
                    flexSectionLength = GetLengthFromCableData(driveCliqConnectionArticle.OrderNumber, cableData)!.Value.Value;
                    break;
                case ArticleAtConnectionType.SecondExtensionDriveCliQCable:
                    retractSectionTrailable = cableData.IsTrailable;
                    retractSectionLength = GetLengthFromCableData(driveCliqConnectionArticle.OrderNumber, cableData)!.Value.Value;
                    break;
            }
        }

        return new DriveCliqLengthCheck(straightSectionLength, straightSectionTrailable, flexSectionLength, flexSectionTrailable, retractSectionLength, retractSectionTrailable, connection.CableConnectorsConfiguration);
    }

    /// <summary>
    /// Gets the length from cable data.
    /// </summary>
    /// <param name="orderNumber">The order no of the selected cable.</param>
    /// <param name="cableData">The cable data.</param>
    /// <returns>A length or null.</returns>
    public static SZDouble? GetLengthFromCableData(string orderNumber, DriveCliqCable? cableData)
    {
        // A fixed-length cable without a stored length falls back to parsing the order number.
        if (cableData?.LengthStep == DriveCliqLengthStep.Fixed)
        {
            var fixedLength = cableData.FixedLength;
            if (fixedLength.HasValue)
            {
                return fixedLength.Value;
            }
        }

        var driveCliqLengthConfigurator = new DriveCliqLengthConfigurator();
        if (driveCliqLengthConfigurator.TryParse(orderNumber, out var cableLength))
        {
            // Significant digits come from the shortest round-trip text, so a parsed 2.5 m gives
            // two significant digits.
            var significantDigits = Significance.GetSigDigits(cableLength.ToString("G"));
            return new SZDouble(cableLength, significantDigits);
        }

        return null;
    }

    /// <summary>
    /// Determine if two order numbers belongs to the same type of drive cliq cable.
    /// </summary>
    /// <param name="orderNumber1">The first order number.</param>
    /// <param name="orderNumber2">The second order number.</param>
    /// <returns>
    /// True if order numbers are for the same kind of cable; False otherwise.
    /// </returns>
    public static bool HaveSameType(string? orderNumber1, string? orderNumber2)
    {
        // Numbers shorter than four characters never match, even when both are identical.
        if (orderNumber1 == null || orderNumber1.Length < 4
            || orderNumber2 == null || orderNumber2.Length < 4)
        {
            return false;
        }

        // Only the first four characters decide the cable type, so "ABCD123" and "ABCD999" match.
        string sectionHead1 = orderNumber1[..4];
        string sectionHead2 = orderNumber2[..4];
        return sectionHead1 == sectionHead2;
    }
}
