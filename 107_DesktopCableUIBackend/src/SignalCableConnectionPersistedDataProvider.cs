/*
 * Reads the persisted signal-cable selection of a cable and packs it into a
 * PersistedCableSelection for the connection UI. GetPersistedCableSelection always fills the
 * cabinet-wall flag, the segmentation type and the stored flag. The connection-type features,
 * minimum length, basic article and extension data are read only when a signal selection is
 * stored; otherwise they stay null, false or empty. GetPersistedCableExtensionSelection is public
 * and static, so it can also be called on its own.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Cable.UI.Backend;

public class SignalCableConnectionPersistedDataProvider : ICableConnectionPersistedDataProvider
{
    public PersistedCableSelection GetPersistedCableSelection(bool converterHasCabinetWall, IReadOnlyCable cable)
    {
        ArgumentNullException.ThrowIfNull(cable, nameof(cable));
        var signalConnectionSelectionStored = cable.IsSignalConnectionSelectionStored();
        var hasCabinetWall = converterHasCabinetWall;
        // A missing segmentation type is replaced by -1 cast to the enum, so the selection always
        // carries a segmentation value, even when nothing is stored.
        var segmentationType = cable.GetSignalCableSegmentationType() ?? (CableSegmentationType)(-1);
        // This is read for every cable but is used only when picking the SMX name below.
        var isTrailable = cable.GetSignalUseSecondSmxSlot();
        var hasDqPart = false;
        var smxName = string.Empty;
        var hasSme = false;
        if (signalConnectionSelectionStored)
        {
            var connectionType = cable.GetSignalConnectionType();
            hasDqPart = connectionType.HasDqPart();
            // The SMX name is looked up only for connection types with a DQ part; otherwise it
            // stays empty.
            if (hasDqPart)
            {
                smxName = connectionType.GetSmxName(isTrailable);
            }
            hasSme = connectionType.HasSme();
        }
        return new PersistedCableSelection(
            hasCabinetWall,
            segmentationType,
            signalConnectionSelectionStored,
            signalConnectionSelectionStored ? cable.GetSignalBasicCableMinLength() : null,
            signalConnectionSelectionStored ? cable.GetSignalConnectionBasicCableArticle() : null,
            signalConnectionSelectionStored ? GetPersistedCableExtensionSelection(cable) : null, hasDqPart, smxName, hasSme
        );
    }

    /// <summary>
    /// Each of the three extension slots is filled only if IsExtensionRelevant accepts that slot
    /// for the extension count of the segmentation; slots it rejects stay null. With no
    /// segmentation type the count is 0, and a missing mounting-components flag reads as false.
    /// </summary>
    public static PersistedExtensionCablesSelection GetPersistedCableExtensionSelection(IReadOnlyCable cable)
    {
        if (cable == null)
        {
            throw new ArgumentNullException(nameof(cable));
        }
        // The segmentation is read from the cable again rather than passed in, so this method
        // needs nothing but the cable.
        var extensionCount = cable.GetSignalCableSegmentationType()?.ExtensionCount() ?? 0;
        var addSignalMountingComponents = cable.GetAddSignalMountingComponents() ?? false;
        var firstExtensionCableMinLength = default(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue?);
        var firstExtensionCableArticle = default(CableArticleInformation?);
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType.FirstExtensionCable, extensionCount))
        {
            firstExtensionCableMinLength = cable.GetSignalFirstExtensionCableMinLength();
            firstExtensionCableArticle = cable.GetSignalConnectionFirstExtensionCableArticle();
        }
        var secondExtensionCableMinLength = default(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue?);
        var secondExtensionCableArticle = default(CableArticleInformation?);
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType.SecondExtensionCable, extensionCount))
        {
            secondExtensionCableMinLength = cable.GetSignalSecondExtensionCableMinLength();
            secondExtensionCableArticle = cable.GetSignalConnectionSecondExtensionCableArticle();
        }
        var thirdExtensionCableMinLength = default(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue?);
        var thirdExtensionCableArticle = default(CableArticleInformation?);
        if (ArticleAtConnectionTypeEnumExtension.IsExtensionRelevant(Shared.Common.DomainModel.Commons.Enums.ArticleAtConnectionType.ThirdExtensionCable, extensionCount))
        {
            thirdExtensionCableMinLength = cable.GetSignalThirdExtensionCableMinLength();
            thirdExtensionCableArticle = cable.GetSignalConnectionThirdExtensionCableArticle();
        }

        return new PersistedExtensionCablesSelection(addSignalMountingComponents,
            firstExtensionCableMinLength,
            firstExtensionCableArticle,
            secondExtensionCableMinLength,
            secondExtensionCableArticle,
            thirdExtensionCableMinLength,
            thirdExtensionCableArticle);
    }
}
