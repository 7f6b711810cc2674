/*
 * Rebuilds the DMS1 connection choices stored on a cable as a PersistedCableSelection. It first
 * decides whether usable stored data exists. If not, every field keeps a default and the optional
 * parts are null. If stored data exists, SMX name, SME flag, SMX variant and extension presence
 * are all derived from the stored signal connection type. Extension cable lengths and articles are
 * read only for as many extensions as the stored segmentation type allows.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Backend;
/// <summary>
/// Persisted data provider for DMS1
/// </summary>
public class Dms1CableConnectionPersistedDataProvider : ICableConnectionPersistedDataProvider
{
    /// <summary>
    /// Stored data counts only when the DMS1 selection flag is set and the segmentation type is
    /// neither null nor Undefined. The cabinet-wall value always comes from the caller, never from
    /// the cable. A null segmentation is reported as NoCable, while Undefined passes through
    /// unchanged with hasPersistedData false.
    /// </summary>
    public PersistedCableSelection GetPersistedCableSelection(bool converterHasCabinetWall, IReadOnlyCable cable)
    {
        ArgumentNullException.ThrowIfNull(cable);
        var useSecondSmxSlot = cable.GetDms1UseSecondSmxSlot();
        var cableSegmentationType = cable.GetDms1CableSegmentationType();

        var hasPersistedData = cable.IsDms1ConnectionSelectionStored() && cableSegmentationType is not null and not CableSegmentationType.Undefined;

        var persistedHasCabinetWall = converterHasCabinetWall;
        var persistedSmxVariant = CableOverviewSmxVariant.NoSmx;
        var persistedHasConnectionExtensions = false;
        var persistedSmxName = string.Empty;
        var persistedHasSME = false;
        // These defaults describe a plain DQ connection without SMX, SME or extensions. They are
        // returned unchanged when nothing usable is stored.
        var persistedSignalConnectionType = SignalConnectionType.SIG_DQ;

        if (hasPersistedData)
        {
            persistedSignalConnectionType = cable.GetDms1ConnectionType();
            persistedHasConnectionExtensions = persistedSignalConnectionType.HasDqPart();

            persistedSmxName = persistedSignalConnectionType.GetSmxName(useSecondSmxSlot);
            persistedHasSME = persistedSignalConnectionType.HasSme();
            // The SMX variant depends on both the signal connection type and the second-slot flag
            // read above.
            persistedSmxVariant = CableConnectionType.DirectMeasurementSystem1.GetSmxVariant(persistedSignalConnectionType, useSecondSmxSlot);
        }

        return new PersistedCableSelection(
            persistedHasCabinetWall, cableSegmentationType ?? CableSegmentationType.NoCable,
            hasPersistedData,
            hasPersistedData ? (cable.GetDms1BasicCableMinLength()) : null,
            hasPersistedData ? (cable.GetDms1ConnectionBasicCableArticle()) : null,
            hasPersistedData ? GetPersistedCableExtensionSelection(cable) : null,
            persistedHasConnectionExtensions, persistedSmxName,
            persistedHasSME, persistedSmxVariant,
            persistedSignalConnectionType);
    }

    /// <summary>
    /// Public and static, so it can be called without a stored-data check. In that case, a null
    /// segmentation type gives an extension count of 0.
    /// </summary>
    public static PersistedExtensionCablesSelection GetPersistedCableExtensionSelection(IReadOnlyCable cable)
    {
        if (cable == null)
        {
            throw new ArgumentNullException(nameof(cable));
        }

        var cableSegmentationType = cable.GetDms1CableSegmentationType();
        var extensionCount = cableSegmentationType is not null ? cableSegmentationType.Value.ExtensionCount() : 0;
        // A missing mounting-components value is treated as false.
        var persistedAddMountingComponents = cable.GetAddDms1MountingComponents() ?? false;

        NumericInputValue? persistedMinLenFirstExtensionCable = null;
        CableArticleInformation? persistedFirstExtensionCableArticle = null;
        // Each extension's length and article stay null unless IsExtensionRelevant accepts that
        // extension position for the extension count of the segmentation type.
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(ArticleAtConnectionType.FirstExtensionCable, extensionCount))
        {
            persistedMinLenFirstExtensionCable = cable.GetDms1FirstExtensionCableMinLength();
            persistedFirstExtensionCableArticle = cable.GetDms1ConnectionFirstExtensionCableArticle();
        }

        NumericInputValue? persistedMinLenSecondExtensionCable = null;
        CableArticleInformation? persistedSecondExtensionCableArticle = null;
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(ArticleAtConnectionType.SecondExtensionCable, extensionCount))
        {
            persistedMinLenSecondExtensionCable = cable.GetDms1SecondExtensionCableMinLength();
            persistedSecondExtensionCableArticle = cable.GetDms1ConnectionSecondExtensionCableArticle();
        }

        NumericInputValue? persistedMinLenThirdExtensionCable = null;
        CableArticleInformation? persistedThirdExtensionCableArticle = null;
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(ArticleAtConnectionType.ThirdExtensionCable, extensionCount))
        {
            persistedMinLenThirdExtensionCable = cable.GetDms1ThirdExtensionCableMinLength();
            persistedThirdExtensionCableArticle = cable.GetDms1ConnectionThirdExtensionCableArticle();
        }

        return new PersistedExtensionCablesSelection(
            persistedAddMountingComponents,
            persistedMinLenFirstExtensionCable,
            persistedFirstExtensionCableArticle,
            persistedMinLenSecondExtensionCable,
            persistedSecondExtensionCableArticle,
            persistedMinLenThirdExtensionCable,
            persistedThirdExtensionCableArticle);
    }
}
