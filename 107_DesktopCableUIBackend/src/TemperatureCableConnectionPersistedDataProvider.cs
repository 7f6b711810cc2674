/*
 * Reads the persisted temperature-cable selection of a cable and packs it, with its extension
 * cables, into a PersistedCableSelection. Unlike the signal provider, a selection counts as stored
 * only when the stored flag is set and a segmentation type is present and differs from -100 cast
 * to the enum. Connection features, SMX variant, lengths and articles are read only for a stored
 * selection. For AdapterOnly and the three AdapterWithBasic segmentations, the adapter cable
 * replaces the basic cable or one extension slot.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.UI.Backend;

public class TemperatureCableConnectionPersistedDataProvider : ICableConnectionPersistedDataProvider
{
    public PersistedCableSelection GetPersistedCableSelection(bool converterHasCabinetWall, IReadOnlyCable cable)
    {
        ArgumentNullException.ThrowIfNull(cable, nameof(cable));
        var segmentationType = cable.GetTemperatureCableSegmentationType();
        // A stored flag without a usable segmentation type is treated as not stored, so none of
        // the stored-only values below are read.
        var temperatureConnectionSelectionStored = cable.IsTemperatureConnectionSelectionStored() && segmentationType.HasValue && segmentationType != (CableSegmentationType)(-100);
        var hasCabinetWall = converterHasCabinetWall;
        var smxVariant = CableOverviewSmxVariant.NoSmx;
        var hasDqPart = false;
        var smxName = string.Empty;
        var hasSme = false;
        if (temperatureConnectionSelectionStored)
        {
            var connectionType = cable.GetTemperatureConnectionType();
            hasDqPart = connectionType.HasDqPart();
            // Unlike the signal provider, the SMX name here is read whatever the DQ part. The SMX
            // variant is derived from the Temperature connection type with false as its second
            // argument.
            smxName = connectionType.GetSmxName();
            hasSme = connectionType.HasSme();
            smxVariant = CableConnectionType.Temperature.GetSmxVariant(connectionType, false);
        }

        // The -1 fallback is applied only after the stored check, so it replaces only a null; a
        // -100 value stays as read. Either way .Value below cannot fail.
        segmentationType ??= (CableSegmentationType)(-1);
        var minLength = default(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue?);
        var extensionCablesSelection = default(PersistedExtensionCablesSelection?);
        var cableArticle = default(CableArticleInformation?);
        if (temperatureConnectionSelectionStored)
        {
            minLength = cable.GetTemperatureBasicCableMinLength();
            // The segmentation passed here decides which slot the adapter cable takes, while the
            // extension count is still read from the cable inside.
            extensionCablesSelection = GetPersistedCableExtensionSelection(segmentationType.Value, cable);
            cableArticle = cable.GetTemperatureConnectionBasicCableArticle();
            //load adapter cable
            if (segmentationType == CableSegmentationType.AdapterOnly)
            {
                // For AdapterOnly the adapter cable takes the place of the basic cable. Its length
                // and article overwrite the basic values read just above.
                minLength = cable.GetTemperatureAdapterCableMinLength();
                cableArticle = cable.GetTemperatureConnectionAdapterCableArticle();
            }
        }

        return new PersistedCableSelection(
            hasCabinetWall,
            segmentationType.Value,
            temperatureConnectionSelectionStored,
            minLength,
            cableArticle,
            extensionCablesSelection, hasDqPart, smxName, hasSme, smxVariant);
    }

    /// <summary>
    /// Fills the three extension slots the way the signal provider does, using the temperature
    /// getters, then lets the adapter cable override one slot depending on segmentationType.
    /// </summary>
    public static PersistedExtensionCablesSelection GetPersistedCableExtensionSelection(CableSegmentationType segmentationType, IReadOnlyCable cable)
    {
        if (cable == null)
        {
            throw new ArgumentNullException(nameof(cable));
        }
        // The count comes from the cable, not from the parameter. For a stored selection the
        // caller passes that same cable value, so the count and the adapter placement agree.
        var extensionCount = cable.GetTemperatureCableSegmentationType()?.ExtensionCount() ?? 0;
        // Temperature mounting components default to false when unset, as in the signal provider.
        var addTemperatureMountingComponents = cable.GetAddTemperatureMountingComponents() ?? false;
        var firstExtensionCableMinLength = default(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue?);
        var firstExtensionCableArticle = default(CableArticleInformation?);
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType.FirstExtensionCable, extensionCount))
        {
            firstExtensionCableMinLength = cable.GetTemperatureFirstExtensionCableMinLength();
            firstExtensionCableArticle = cable.GetTemperatureConnectionFirstExtensionCableArticle();
        }
        var secondExtensionCableMinLength = default(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue?);
        var secondExtensionCableArticle = default(CableArticleInformation?);
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType.SecondExtensionCable, extensionCount))
        {
            secondExtensionCableMinLength = cable.GetTemperatureSecondExtensionCableMinLength();
            secondExtensionCableArticle = cable.GetTemperatureConnectionSecondExtensionCableArticle();
        }
        var thirdExtensionCableMinLength = default(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue?);
        var thirdExtensionCableArticle = default(CableArticleInformation?);
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType.ThirdExtensionCable, extensionCount))
        {
            thirdExtensionCableMinLength = cable.GetTemperatureThirdExtensionCableMinLength();
            thirdExtensionCableArticle = cable.GetTemperatureConnectionThirdExtensionCableArticle();
        }
        // The adapter cable goes in the slot given by the segmentation: first for
        // AdapterWithBasic, second for AdapterWithBasicOneExtension, third for
        // AdapterWithBasicTwoExtensions. Any other adapter type leaves all slots unchanged.
        if (segmentationType.HasAdapterCable())
        {
            // Both adapter values are read only for segmentations that HasAdapterCable accepts. An
            // adapter placed in a slot overwrites whatever extension value that slot held, even
            // one that IsExtensionRelevant let through above.
            var adapterCableMinLength = cable.GetTemperatureAdapterCableMinLength();
            var adapterCableCableArticle = cable.GetTemperatureConnectionAdapterCableArticle();
            switch (segmentationType)
            {
                case CableSegmentationType.AdapterWithBasic:
                    firstExtensionCableMinLength = adapterCableMinLength;
                    firstExtensionCableArticle = adapterCableCableArticle;
                    break;
                case CableSegmentationType.AdapterWithBasicOneExtension:
                    secondExtensionCableMinLength = adapterCableMinLength;
                    secondExtensionCableArticle = adapterCableCableArticle;
                    break;
                case CableSegmentationType.AdapterWithBasicTwoExtensions:
                    thirdExtensionCableMinLength = adapterCableMinLength;
                    thirdExtensionCableArticle = adapterCableCableArticle;
                    break;
            }
        }

        return new PersistedExtensionCablesSelection(addTemperatureMountingComponents,
            firstExtensionCableMinLength,
            firstExtensionCableArticle,
            secondExtensionCableMinLength,
            secondExtensionCableArticle,
            thirdExtensionCableMinLength,
            thirdExtensionCableArticle);
    }
}
