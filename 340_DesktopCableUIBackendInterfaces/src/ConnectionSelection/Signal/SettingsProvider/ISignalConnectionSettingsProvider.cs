// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.UI.Backend.Controller;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons;
using System.Collections.Generic;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;

/// <summary>
/// Holds the signal connection settings for the signal controllers. Each signal factory's Create
/// takes one of these, so passing the same instance to several factories lets the controllers they
/// build work on one set of values. It starts from a SignalConnectionSelection through
/// SetInitialSignalConnectionSettings and returns the current state through
/// GetActualSignalConnectionSelection. Values are exposed as properties, as Get methods or both,
/// with Set methods for those the pre-selection step edits. The inherited interfaces add articles,
/// selections, hint messages and dialog updates.
/// </summary>
public interface ISignalConnectionSettingsProvider : ICableArticlesProvider, ICableSelectionsProvider, IHintMessagesProvider, IDialogUpdateProvider
{
    /// <summary>
    /// Two signal connection types are kept apart. The persisted one is read here or through
    /// GetPersistedSignalConnectionType and has no setter on this interface; the selected one is
    /// changed through SetSelectedSignalConnectionType.
    /// </summary>
    SignalConnectionType PersistedSignalConnectionType { get; }
    bool UseSecondSmxSlot { get; }
    bool UsableAsSingleSafetyEncoder { get; }
    bool UsableForDualEncoderSafety { get; }
    CableSegmentationType CableSegmentationType { get; }
    bool AddMountingComponents { get; }
    void SetInitialSignalConnectionSettings(SignalConnectionSelection signalConnectionSelection);
    SignalConnectionSelection GetActualSignalConnectionSelection();
    /// <summary>
    /// The encoder and connector types have Get and Set methods but no property, unlike the slot
    /// and safety flags, which have both.
    /// </summary>
    EncoderType GetSelectedEncoderType();
    SignalConnectionType GetSelectedSignalConnectionType();
    SignalConnectionType GetPersistedSignalConnectionType();
    void SetSelectedEncoderType(EncoderType value);
    void SetSelectedSignalConnectionType(SignalConnectionType value);
    bool GetUseSecondSmxSlot();
    void SetUseSecondSmxSlot(bool value);
    ConnectorType GetSelectedConnectorType();
    void SetSelectedConnectorType(ConnectorType value);
    bool GetUsableAsSingleSafetyEncoder();
    void SetUsableAsSingleSafetyEncoder(bool value);
    bool GetUsableForDualEncoderSafety();
    void SetUsableForDualEncoderSafety(bool value);
    void SetPreSelectionArticles(List<CableArticleInformation> cableArticles);
    void SetSignalConnectionVariantInfos(IEnumerable<SignalConnectionVariantInfo> signalConnectionVariantInfos);
    IEnumerable<SignalConnectionVariantInfo> GetSignalConnectionVariantInfos();
    /// <summary>
    /// The event is declared nullable, so an implementation must allow for it having no subscribers
    /// when raising it.
    /// </summary>
    event EventHandler? UserChangedInput;
    NumericInputValue BasicCableMinimumLength { get; }
    NumericInputValue ExtensionCableOneMinimumLength { get; }
    NumericInputValue ExtensionCableTwoMinimumLength { get; }
    NumericInputValue ExtensionCableThreeMinimumLength { get; }
    NumericInputValue AdapterCableMinimumLength { get; }
    List<CableArticleInformation> PreSelectionArticles { get; }
    List<CableArticleInformation> CableArticles { get; }
    IEnumerable<SignalConnectionVariantInfo> SignalConnectionVariantInfos { get; }
}
