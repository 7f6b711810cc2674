/*
 * Builds the CableInfo view data for the current connection's basic cable, each of its three
 * extension cable slots and its cable tail, and also works out the connection variant and whether
 * the connection can be edited. Every method reads two values: CableConnectionInfo, which Update
 * sets, and PersistedCableSelection, which UpdatePersistedConnectionProperties reloads, so results
 * match the last Update or Initialize call. Cable lengths go through
 * CableArticleInformation.GetRelevantCableLength, with a flag that is true for power connections,
 * and are then wrapped as cable-length output values. A null CableInfo tells callers that there is
 * nothing to show for that cable.
 */
using System.ComponentModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.UI.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Backend;

public sealed partial class CableConnectionController
{
    #region CableInfo

    /// <summary>
    /// Returns null for a tail-only connection or an unavailable one. Otherwise it picks at most
    /// one hint, in this order: a compatibility hint from the connection type's text id when the
    /// connection is valid but unsupported; the DriveCliq option hint for DMS1 or DMS2 when the
    /// persisted signal type is SIG_DQ; the add-command text id when Add is enabled; the no-cable
    /// hint when a persisted selection has no cable; otherwise no hint at all.
    /// </summary>
    private CableInfo? CreateBasicCableInfo()
    {
        // The tail-only flag suppresses the basic cable only when the info also reports a tail. In
        // that case the tail is described by CreateCableTailInfo.
        if (HasCableTail)
        {
            if (CableConnectionInfo?.IsCableTailOnly ?? false)
            {
                return null;
            }
        }

        if (!IsCableConnectionAvailable)
        {
            return null;
        }

        var cableOptionHintId = string.Empty;
        var compatabilityHintId = string.Empty;

        var connInfo = CableConnectionInfo;
        // The property pattern matches only a non-null info whose connection is valid and
        // unsupported. A null info falls through to the else branch.
        if (connInfo is { IsValidConnection: true, IsConnectionSupported: false })
        {
            compatabilityHintId = this.CableConnectionType.GetTextId();
        }
        else
        {
            // drive cliq
            if ((this.CableConnectionType == CableConnectionType.DirectMeasurementSystem1 || this.CableConnectionType == CableConnectionType.DirectMeasurementSystem2) && this.PersistedCableSelection.SignalConnectionType == SignalConnectionType.SIG_DQ)
            {
                cableOptionHintId = "ID_DriveCliq_CableConnectionHint";
            }
            else if (IsAddConnectionCommandEnabled)
            {
                compatabilityHintId = this.CableConnectionType.GetTextIdForAddCommand();
            }
            else if (this.PersistedCableSelection.IsConnectionPersisted &&
                     !this.PersistedCableSelection.CableSegmentationType.HasCable())
            {
                compatabilityHintId = "ID_No_Cable_selected";
            }
            else
            {
                cableOptionHintId = string.Empty;
                compatabilityHintId = string.Empty;
            }
        }

        NumericOutputValue? cableLength = null;
        // A length is produced only when a persisted minimum length exists and has a domain value.
        // A missing BasicCableMinLength counts as no length.
        if (PersistedCableSelection.BasicCableMinLength?.DomainValue.HasValue ?? false)
        {
            var cableLengthDomainValue = CableArticleInformation.GetRelevantCableLength(
                CableConnectionType == CableConnectionType.Power,
                this.PersistedCableSelection.BasicCableMinLength.DomainValue.Value.Value,
                PersistedCableSelection.BasicCableArticle);
            // If GetRelevantCableLength yields no value, the length stays null rather than
            // becoming a zero length.
            cableLength = cableLengthDomainValue.HasValue ? NumericOutputValue.CreateInstanceForCableLength(cableLengthDomainValue) : null;
        }

        // The first flag is true only when a selection is persisted and its segmentation type has
        // a cable. CreateExtensionCableInfo uses the same expression.
        var ret = new CableInfo(this.PersistedCableSelection.IsConnectionPersisted && this.PersistedCableSelection.CableSegmentationType.HasCable(),
                                compatabilityHintId,
                                cableOptionHintId,
                                cableLength,
                                this.PersistedCableSelection.BasicCableIsTrailChainCable);

        return ret;
    }

    /// <summary>
    /// Selects the minimum length, the article and the trail-chain flag for one extension slot
    /// through three parallel switches. A missing extension selection returns null before the
    /// switches run, so an invalid enum value throws InvalidEnumArgumentException only when a
    /// selection exists. The option hint is always empty, and the only possible compatibility hint
    /// is the no-cable hint.
    /// </summary>
    private CableInfo? CreateExtensionCableInfo(ArticleAtConnectionType extensionType)
    {
        var extensionCableSelection = PersistedCableSelection.PersistedExtensionCablesSelection;
        if (extensionCableSelection == null)
        {
            return null;
        }

        var extensionCableMinLength = extensionType switch
        {
            ArticleAtConnectionType.FirstExtensionCable => extensionCableSelection.FirstExtensionCableMinLength,
            ArticleAtConnectionType.SecondExtensionCable => extensionCableSelection.SecondExtensionCableMinLength,
            ArticleAtConnectionType.ThirdExtensionCable => extensionCableSelection.ThirdExtensionCableMinLength,
            _ => throw new InvalidEnumArgumentException(nameof(extensionType)),
        };
        var extensionCableArticle = extensionType switch
        {
            ArticleAtConnectionType.FirstExtensionCable => extensionCableSelection.FirstExtensionCableArticle,
            ArticleAtConnectionType.SecondExtensionCable => extensionCableSelection.SecondExtensionCableArticle,
            ArticleAtConnectionType.ThirdExtensionCable => extensionCableSelection.ThirdExtensionCableArticle,
            _ => throw new InvalidEnumArgumentException(nameof(extensionType)),
        };
        var extensionCableIsTrailChainCable = extensionType switch
        {
            ArticleAtConnectionType.FirstExtensionCable => extensionCableSelection.FirstExtensionCableIsTrailChainCable,
            ArticleAtConnectionType.SecondExtensionCable => extensionCableSelection.SecondExtensionCableIsTrailChainCable,
            ArticleAtConnectionType.ThirdExtensionCable => extensionCableSelection.ThirdExtensionCableIsTrailChainCable,
            _ => throw new InvalidEnumArgumentException(nameof(extensionType)),
        };

        // A slot without an article has nothing to show, even if a minimum length is stored for
        // it.
        if (extensionCableArticle == null)
        {
            return null;
        }

        var compatabilityHintId = string.Empty;
        if (this.PersistedCableSelection.IsConnectionPersisted &&
            (!this.PersistedCableSelection.CableSegmentationType.HasCable()))
        {
            compatabilityHintId = "ID_No_Cable_selected";
        }

        var optionHintId = string.Empty;

        NumericOutputValue? extensionCableLength = null;
        // For example, a slot with an article but no minimum length still returns a CableInfo,
        // with a null length.
        if (extensionCableMinLength != null)
        {
            if (extensionCableMinLength.DomainValue.HasValue)
            {
                var extensionCableLengthDomainValue = CableArticleInformation.GetRelevantCableLength(
                    CableConnectionType == CableConnectionType.Power,
                    extensionCableMinLength.DomainValue.Value.Value,
                    extensionCableArticle);
                extensionCableLength = extensionCableLengthDomainValue.HasValue ?
                                           NumericOutputValue.CreateInstanceForCableLength(extensionCableLengthDomainValue) : null;
            }
        }

        var ret = new CableInfo(this.PersistedCableSelection.IsConnectionPersisted && this.PersistedCableSelection.CableSegmentationType.HasCable(),
                                compatabilityHintId,
                                optionHintId,
                                extensionCableLength,
                                extensionCableIsTrailChainCable);

        return ret;
    }

    /// <summary>
    /// Needs the info and a reported tail. The result is always marked as present, carries only the
    /// tail option hint, takes its length from CableTailLength and is never a trail-chain cable.
    /// </summary>
    private CableInfo? CreateCableTailInfo()
    {
        if (CableConnectionInfo == null)
        {
            return null;
        }
        if (!HasCableTail)
        {
            return null;
        }

        return new CableInfo(true, string.Empty, "ID_CableTailHint", NumericOutputValue.CreateInstanceForCableLength(CableConnectionInfo.CableTailLength), false);
    }

    #endregion CableInfo

    #region Private

    /// <summary>
    /// Null info gives BasicCable. A tail-only info gives SingleCableTail only while nothing is
    /// persisted; once a selection is persisted, it gives CableTailWithBasicCable if the info also
    /// has a basic cable, otherwise BasicCable.
    /// </summary>
    private CableConnectionVariant GetCableConnectionVariant()
    {
        if (CableConnectionInfo == null)
        {
            return CableConnectionVariant.BasicCable;
        }

        CableConnectionVariant ret;
        if (HasCableTail && CableConnectionInfo.IsCableTailOnly && (!PersistedCableSelection.IsConnectionPersisted))
        {
            ret = CableConnectionVariant.SingleCableTail;
        }
        else if (HasCableTail && CableConnectionInfo.HasBasicCable)
        {
            ret = CableConnectionVariant.CableTailWithBasicCable;
        }
        else
        {
            ret = CableConnectionVariant.BasicCable;
        }

        return ret;
    }

    /// <summary>
    /// True only when the connection is valid, supported and available, and the variant includes a
    /// basic cable. A SingleCableTail variant is therefore never editable.
    /// </summary>
    private bool ConnectionIsEditable()
    {
        if (CableConnectionInfo?.IsValidConnection ?? false)
        {
            if ((CableConnectionInfo?.IsConnectionSupported ?? false) && this.IsCableConnectionAvailable)
            {
                return HasBasicCable;
            }
        }

        return false;
    }

    #endregion Private
}
