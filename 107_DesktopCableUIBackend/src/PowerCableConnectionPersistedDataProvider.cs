/*
 * Turns the power-cable connection data stored on a cable into a PersistedCableSelection. Basic
 * cable length and article, plus the extension selection, are read only when the cable reports a
 * stored power connection selection. The static extension helper fills up to three extension slots
 * according to the number of extensions of the stored segmentation type. When the segmentation
 * type has an adapter cable, the helper then writes the adapter data into one of those slots.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using System; // Für ArgumentNullException

namespace Desktop.Cable.UI.Backend;

public class PowerCableConnectionPersistedDataProvider : ICableConnectionPersistedDataProvider
{
    /// <summary>
    /// converterHasCabinetWall is passed through unchanged, and the last three constructor
    /// arguments are fixed as false, empty and false. When no selection is stored, the basic
    /// length, basic article and extension selection are null, while the segmentation type still
    /// falls back to NoCable.
    /// </summary>
    public PersistedCableSelection GetPersistedCableSelection(bool converterHasCabinetWall, IReadOnlyCable cable)
    {
        ArgumentNullException.ThrowIfNull(cable);

        var isPowerConnectionSelectionStored = cable.IsPowerConnectionSelectionStored();
        var hasCabinetWall = converterHasCabinetWall;
        // With no stored segmentation type, NoCable is used.
        var segmentationType = cable.GetPowerCableSegmentationType() ?? CableSegmentationType.NoCable;

        return new PersistedCableSelection(
            hasCabinetWall,
            segmentationType,
            isPowerConnectionSelectionStored,
            isPowerConnectionSelectionStored ? cable.GetPowerBasicCableMinLength() : null,
            isPowerConnectionSelectionStored ? cable.GetPowerConnectionBasicCableArticle() : null,
            isPowerConnectionSelectionStored
                ? GetPersistedCableExtensionSelection(segmentationType, cable)
                : null,
            false,
            string.Empty,
            false);
    }

    /// <summary>
    /// The number of extensions is taken from the segmentation type stored on the cable, not from
    /// the parameter. The parameter only decides where adapter cable data goes. A missing stored
    /// type gives a count of 0.
    /// </summary>
    public static PersistedExtensionCablesSelection GetPersistedCableExtensionSelection(
       CableSegmentationType segmentationType,
       IReadOnlyCable cable)
    {
        ArgumentNullException.ThrowIfNull(cable);

        var numberOfExtensionCables = cable.GetPowerCableSegmentationType()?.ExtensionCount() ?? 0;

        // A missing mounting-components value becomes the type's default.
        var addMountingComponents = cable.GetAddPowerMountingComponents() ?? default;

        // Extract extension cables based on the number of extension cables in the segmentation type
        var (firstExtensionMinLength, firstExtensionArticleInfo) = (null as Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue, null as Shared.Cable.Infrastructure.Adapter.Interfaces.CableArticleInformation);
        // Each extension slot is filled when its extension cable counts as relevant for the
        // stored number of extensions.
        if ((ArticleAtConnectionType.FirstExtensionCable).IsExtensionRelevant(numberOfExtensionCables))
        {
            firstExtensionMinLength = cable.GetPowerFirstExtensionCableMinLength();
            firstExtensionArticleInfo = cable.GetPowerConnectionFirstExtensionCableArticle();
        }

        var (secondExtensionMinLength, secondExtensionArticleInfo) = (null as Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue, null as Shared.Cable.Infrastructure.Adapter.Interfaces.CableArticleInformation);
        if ((ArticleAtConnectionType.SecondExtensionCable).IsExtensionRelevant(numberOfExtensionCables))
        {
            secondExtensionMinLength = cable.GetPowerSecondExtensionCableMinLength();
            secondExtensionArticleInfo = cable.GetPowerConnectionSecondExtensionCableArticle();
        }

        var (thirdExtensionMinLength, thirdExtensionArticleInfo) = (null as Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue, null as Shared.Cable.Infrastructure.Adapter.Interfaces.CableArticleInformation);
        if ((ArticleAtConnectionType.ThirdExtensionCable).IsExtensionRelevant(numberOfExtensionCables))
        {
            thirdExtensionMinLength = cable.GetPowerThirdExtensionCableMinLength();
            thirdExtensionArticleInfo = cable.GetPowerConnectionThirdExtensionCableArticle();
        }

        // Overwrite the first, second, or third extension cable if an adapter cable is present
        if (segmentationType.HasAdapterCable())
        {
            var adapterMinLength = cable.GetPowerAdapterCableMinLength();
            var adapterArticleInfo = cable.GetPowerConnectionAdapterCableArticle();

            switch (segmentationType)
            {
                case CableSegmentationType.AdapterWithBasic:
                    firstExtensionMinLength = adapterMinLength;
                    firstExtensionArticleInfo = adapterArticleInfo;
                    break;
                case CableSegmentationType.AdapterWithBasicOneExtension:
                    secondExtensionMinLength = adapterMinLength;
                    secondExtensionArticleInfo = adapterArticleInfo;
                    break;
                case CableSegmentationType.AdapterWithBasicTwoExtensions:
                    thirdExtensionMinLength = adapterMinLength;
                    thirdExtensionArticleInfo = adapterArticleInfo;
                    break;
            }
        }

        return new PersistedExtensionCablesSelection(
            addMountingComponents,
            firstExtensionMinLength,
            firstExtensionArticleInfo,
            secondExtensionMinLength,
            secondExtensionArticleInfo,
            thirdExtensionMinLength,
            thirdExtensionArticleInfo);
    }
}
