// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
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
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using System.Collections.Generic;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;

/// <summary>
/// Describes the settings store for a power connection: read-only properties expose the current
/// values, a few setters change them, and the inherited provider interfaces add cable articles,
/// selections, hint messages and dialog updates. SetInitialPowerConnectionSettings takes a
/// PowerConnectionSelection as the starting state. GetActualPowerConnectionSelection and
/// GetPowerPreSelection read the results back out. UserChangedInput is the hook through which
/// listeners learn of edits.
/// </summary>
public interface IPowerConnectionSettingsProvider : ICableArticlesProvider, ICableSelectionsProvider, IHintMessagesProvider, IDialogUpdateProvider
{
    /// <summary>
    /// AmbientTemperature is changed only through SetAmbientTemperature; being an int, it cannot
    /// hold fractional degrees.
    /// </summary>
    int AmbientTemperature { get; }
    CableSegmentationType CableSegmentationType { get; }
    bool AddMountingComponents { get; }
    S120MoMoPowerConnectorType PowerConnectorType { get; }
    /// <summary>
    /// The five minimum lengths are NumericInputValue objects rather than plain numbers, and no
    /// setter for them is declared here.
    /// </summary>
    NumericInputValue BasicCableMinimumLength { get; }
    NumericInputValue ExtensionCableOneMinimumLength { get; }
    NumericInputValue ExtensionCableTwoMinimumLength { get; }
    NumericInputValue ExtensionCableThreeMinimumLength { get; }
    NumericInputValue AdapterCableMinimumLength { get; }
    /// <summary>
    /// PreSelectionArticles is written through SetPreSelectionArticles, while this interface
    /// declares no setter for CableArticles.
    /// </summary>
    List<CableArticleInformation> PreSelectionArticles { get; }
    List<CableArticleInformation> CableArticles { get; }
    IEnumerable<ConnectionVariantInfo> PowerConnectionVariantInfos { get; }
    bool NeedsPowerConnector { get; }
    void SetInitialPowerConnectionSettings(PowerConnectionSelection powerConnectionSelection);
    PowerConnectionSelection GetActualPowerConnectionSelection();
    PowerPreSelection GetPowerPreSelection();
    void SetAmbientTemperature(int ambientTemperature);
    void SetPreSelectionArticles( List<CableArticleInformation> cableArticles);
    /// <summary>
    /// The variant infos and the power-connector flag are set together in one call, and no setter
    /// here changes either one alone. Each is readable both as a property and through
    /// GetPowerConnectionVariantInfos or GetNeedsPowerConnector.
    /// </summary>
    void SetPowerConnectionVariantInfos(IEnumerable<ConnectionVariantInfo> powerConnectionVariantInfos, bool needsPowerConnector);
    IEnumerable<ConnectionVariantInfo> GetPowerConnectionVariantInfos();
    bool GetNeedsPowerConnector();
    event EventHandler UserChangedInput;
}
