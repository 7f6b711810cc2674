/*
 * Holds the editable state of one signal connection selection: encoder, connection type,
 * connector, safety flags, cable segmentation, the minimum lengths of the basic, extension and
 * adapter cables, and three article lists. SetInitialSignalConnectionSettings copies a
 * SignalConnectionSelection into these properties. UI code reads and changes them through the
 * getter/setter pairs, and GetActualSignalConnectionSelection packs the current values back into a
 * new SignalConnectionSelection. Changing the segmentation type can also clear the
 * mounting-components flag. HandleUserInput raises UserChangedInput so listeners can react to
 * edits made by the user.
 */
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal.SettingsProvider;

public class SignalConnectionSettingsProvider: ISignalConnectionSettingsProvider
{
    public EncoderType SelectedEncoderType { get; private set; }
    public SignalConnectionType SelectedSignalConnectionType { get; private set; }
    /// <summary>
    /// Written only during initialization and never by a setter. It keeps the loaded connection
    /// type while SelectedSignalConnectionType follows user changes, so the two can be compared.
    /// </summary>
    public SignalConnectionType PersistedSignalConnectionType { get; private set; }
    public bool UseSecondSmxSlot { get; private set; }
    public ConnectorType SelectedConnectorType { get; private set; }
    public bool UsableAsSingleSafetyEncoder { get; private set; }
    public bool UsableForDualEncoderSafety { get; private set; }
    public CableSegmentationType CableSegmentationType { get; private set; }
    public bool AddMountingComponents { get; private set; }

    public void SetInitialSignalConnectionSettings(SignalConnectionSelection signalConnectionSelection)
    {
        // A null selection throws ArgumentNullException; the nested SignalPreSelection and
        // CableSelection are then read without further checks.
        ArgumentNullException.ThrowIfNull(signalConnectionSelection);
        // Signal connection selection part
        SelectedEncoderType = signalConnectionSelection.SignalPreSelection.EncoderType;
        SelectedSignalConnectionType = signalConnectionSelection.SignalPreSelection.SignalConnectionType;
        // Selected and persisted type start out equal; afterwards only the selected type can
        // change, through SetSelectedSignalConnectionType.
        PersistedSignalConnectionType = signalConnectionSelection.SignalPreSelection.SignalConnectionType;
        UseSecondSmxSlot = signalConnectionSelection.SignalPreSelection.UseSecondSmxSlot;
        SelectedConnectorType = signalConnectionSelection.SignalPreSelection.ConnectorType;
        UsableAsSingleSafetyEncoder = signalConnectionSelection.SignalPreSelection.UsableAsSingleSafetyEncoder;
        UsableForDualEncoderSafety = signalConnectionSelection.SignalPreSelection.UsableForDualEncoderSafety;

        //Cable Selection
        CableSegmentationType = signalConnectionSelection.CableSelection.CableSegmentationType;
        // Copied directly, so the mounting-components rule applied in SetCableSegmentationType is
        // not run on initialization.
        AddMountingComponents = signalConnectionSelection.CableSelection.AddMountingComponents;
        BasicCableMinimumLength = signalConnectionSelection.CableSelection.BasicCableMinimumLength;
        ExtensionCableOneMinimumLength = signalConnectionSelection.CableSelection.ExtensionCableOneMinimumLength;
        ExtensionCableTwoMinimumLength = signalConnectionSelection.CableSelection.ExtensionCableTwoMinimumLength;
        ExtensionCableThreeMinimumLength = signalConnectionSelection.CableSelection.ExtensionCableThreeMinimumLength;
        AdapterCableMinimumLength = signalConnectionSelection.CableSelection.AdapterCableMinimumLength;
        
        // Lists are reference types, so these properties hold the same list instances as the
        // passed selection. AddAdditionalArticle and RemoveAdditionalArticle therefore change the
        // list that the source selection also sees.
        PreSelectionArticles = signalConnectionSelection.SignalPreSelection.PreSelectionArticles;
        CableArticles = signalConnectionSelection.CableSelection.CableArticles;
        AdditionalArticles = signalConnectionSelection.AdditionalArticles;
        // Variant infos and hint messages are reset to empty on every initialization, so results
        // from an earlier selection do not carry over.
        SignalConnectionVariantInfos = [];
        SetHintMessages([]);
    }

    public SignalConnectionSelection GetActualSignalConnectionSelection()
    {
        // Builds a new selection from the current property values, passing the same list instances
        // rather than copies. The power connector is always Undefined, matching GetPowerConnector.
        return new SignalConnectionSelection(new SignalPreSelection(
                SelectedEncoderType,
                SelectedSignalConnectionType,
                UseSecondSmxSlot,
                SelectedConnectorType,
                UsableAsSingleSafetyEncoder,
                UsableForDualEncoderSafety,
                PreSelectionArticles),
            new CableSelection(CableSegmentationType,
                AddMountingComponents,
                S120MoMoPowerConnectorType.Undefined,
                CableArticles, 
                BasicCableMinimumLength,
                ExtensionCableOneMinimumLength,
                ExtensionCableTwoMinimumLength,
                ExtensionCableThreeMinimumLength,
                AdapterCableMinimumLength), 
            AdditionalArticles);
    }

    public EncoderType GetSelectedEncoderType()
    {
        return SelectedEncoderType;
    }

    public SignalConnectionType GetSelectedSignalConnectionType()
    {
        return SelectedSignalConnectionType;
    }

    public SignalConnectionType GetPersistedSignalConnectionType()
    {
        return PersistedSignalConnectionType;
    }

    public void SetSelectedEncoderType(EncoderType value)
    {
        SelectedEncoderType = value;
    }

    public void SetSelectedSignalConnectionType(SignalConnectionType value)
    {
        SelectedSignalConnectionType = value;
    }

    public bool GetUseSecondSmxSlot()
    {
        return UseSecondSmxSlot;
    }

    public void SetUseSecondSmxSlot(bool value)
    {
        UseSecondSmxSlot = value;
    }

    public ConnectorType GetSelectedConnectorType()
    {
        return SelectedConnectorType;
    }

    public void SetSelectedConnectorType(ConnectorType value)
    {
        SelectedConnectorType = value;
    }

    public bool GetUsableAsSingleSafetyEncoder()
    {
        return UsableAsSingleSafetyEncoder;
    }

    public void SetUsableAsSingleSafetyEncoder(bool value)
    {
        UsableAsSingleSafetyEncoder = value;
    }

    public bool GetUsableForDualEncoderSafety()
    {
        return UsableForDualEncoderSafety;
    }

    public void SetUsableForDualEncoderSafety(bool value)
    {
        UsableForDualEncoderSafety = value;
    }

    public CableSegmentationType GetCableSegmentationType()
    {
        return CableSegmentationType;
    }
    
    /// <summary>Sets the cable segmentation type.</summary>
    public void SetCableSegmentationType(CableSegmentationType value)
    {
        CableSegmentationType = value;
        // For example, if the new type reports that it cannot have mounting components,
        // AddMountingComponents is forced to false. If it can, the existing flag is kept and is
        // not switched on.
        if (!CableSegmentationType.CanHaveMountingComponents())
        {
            SetAddMountingComponents(false);
        }
    }
    public bool GetAddMountingComponents()
    {
        return AddMountingComponents;
    }

    public void SetAddMountingComponents(bool value)
    {
        AddMountingComponents = value;
    }

    /// <summary>
    /// Always returns Undefined, and SetPowerConnector ignores its argument, so the connector
    /// cannot be changed through this provider.
    /// </summary>
    public S120MoMoPowerConnectorType GetPowerConnector()
    {
        return S120MoMoPowerConnectorType.Undefined;
    }

    public void SetPowerConnector(S120MoMoPowerConnectorType value)
    {
    }
    public NumericInputValue GetBasicCableMinLength()
    {
        return BasicCableMinimumLength;
    }

    public void SetBasicCableMinLength(NumericInputValue value)
    {
        BasicCableMinimumLength = value;
    }

    public NumericInputValue GetAdapterCableMinLength()
    {
        return AdapterCableMinimumLength;
    }

    public void SetAdapterCableMinLength(NumericInputValue value)
    {
        AdapterCableMinimumLength = value;
    }

    public NumericInputValue GetFirstExtensionCableMinLength()
    {
        return ExtensionCableOneMinimumLength;
    }

    public void SetFirstExtensionCableMinLength(NumericInputValue value)
    {
        ExtensionCableOneMinimumLength = value;
    }

    public NumericInputValue GetSecondExtensionCableMinLength()
    {
        return ExtensionCableTwoMinimumLength;
    }

    public void SetSecondExtensionCableMinLength(NumericInputValue value)
    {
        ExtensionCableTwoMinimumLength = value;
    }

    public NumericInputValue GetThirdExtensionCableMinLength()
    {
        return ExtensionCableThreeMinimumLength;
    }

    public void SetThirdExtensionCableMinLength(NumericInputValue value)
    {
        ExtensionCableThreeMinimumLength = value;
    }

    public List<CableArticleInformation> GetAdditionalArticles()
    {
        return AdditionalArticles;
    }

    /// <summary>
    /// Appends a new entry typed AdditionalArticle, using the description for two fields and empty
    /// strings or false for most others. There is no duplicate check: two calls with the same order
    /// number add two entries.
    /// </summary>
    public void AddAdditionalArticle(string orderNumber, string description)
    {
        AdditionalArticles.Add(new CableArticleInformation(ArticleAtConnectionType.AdditionalArticle, orderNumber,
            string.Empty, false, false, new Siemens.Sizer.Significance.SZDouble(-1), description, string.Empty, string.Empty, description));
    }

    public void RemoveAdditionalArticle(CableArticleInformation connectionArticle)
    {
        // List.Remove drops only the first element equal to the argument and does nothing if none
        // matches; what counts as equal depends on CableArticleInformation.
        AdditionalArticles.Remove(connectionArticle);
    }
    public List<CableArticleInformation> GetPreSelectionArticles()
    {
        // The list starts empty from its initializer, so this precondition holds until a null is
        // stored.
        GuardClauses.Precondition.IsNotNull(PreSelectionArticles);
        return PreSelectionArticles;
    }

    public void SetPreSelectionArticles(List<CableArticleInformation> cableArticles)
    {
        GuardClauses.Precondition.IsNotNull(PreSelectionArticles);
        PreSelectionArticles = cableArticles;
    }

    public List<CableArticleInformation> GetCableArticles()
    {
        GuardClauses.Precondition.IsNotNull(CableArticles);
        return CableArticles;
    }

    public void SetCableArticles(List<CableArticleInformation> cableArticles)
    {
        // A null list is rejected before it can replace the current one.
        GuardClauses.Precondition.IsNotNull(cableArticles);
        CableArticles = cableArticles;
    }
    
    public void SetSignalConnectionVariantInfos(IEnumerable<SignalConnectionVariantInfo> signalConnectionVariantInfos)
    {
        // Stored as given without copying; if a deferred query is passed, it is re-evaluated each
        // time a caller enumerates it.
        SignalConnectionVariantInfos = signalConnectionVariantInfos;
    }

    public IEnumerable<SignalConnectionVariantInfo> GetSignalConnectionVariantInfos()
    {
        return SignalConnectionVariantInfos;
    }
    
    public IEnumerable<string> GetHintMessages()
    {
        return HintMessages;
    }

    public void SetHintMessages(IEnumerable<string> hintMessages)
    {
        HintMessages = hintMessages;
    }
    /// <summary>
    /// Set around the event invocation in HandleUserInput, so it is true only while
    /// UserChangedInput handlers run.
    /// </summary>
    private bool DialogUpdateIsRunning { get; set; }
    
    /// <summary>Occurs when the user changes input, e.g. opening a chart, not actually changing some data then.</summary>
    public event EventHandler? UserChangedInput;

    /// <summary>Handles the user input.</summary>
    /// <remarks>All widgets should call this method when the value is changed by user, but not just update logic due to UI.</remarks>
    public void HandleUserInput()
    {
        DialogUpdateIsRunning = true;
        // With no subscribers the null-conditional call does nothing; otherwise the handlers run
        // synchronously before the flag is reset.
        UserChangedInput?.Invoke(this, EventArgs.Empty);
        DialogUpdateIsRunning = false;
    }

    /// <summary>
    /// Each of the five minimum lengths starts at 5 in the length unit group, with the decimal
    /// places fixed by LengthCheckDetails.FixDecimalPlacesForMinLength. These defaults stay until
    /// initialization or a setter replaces them.
    /// </summary>
    public NumericInputValue BasicCableMinimumLength { get; private set; } = new (new(5), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length,
        false,
        NumberType.Double, null,
        LengthCheckDetails.FixDecimalPlacesForMinLength);

    public NumericInputValue ExtensionCableOneMinimumLength { get; private set; } = new (new(5), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length,
        false,
        NumberType.Double, null,
        LengthCheckDetails.FixDecimalPlacesForMinLength);

    public NumericInputValue ExtensionCableTwoMinimumLength { get; private set; } = new (new(5), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length,
        false,
        NumberType.Double, null,
        LengthCheckDetails.FixDecimalPlacesForMinLength);

    public NumericInputValue ExtensionCableThreeMinimumLength { get; private set; } = new (new(5), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length,
        false,
        NumberType.Double, null,
        LengthCheckDetails.FixDecimalPlacesForMinLength);

    public NumericInputValue AdapterCableMinimumLength { get; private set; } = new (new(5), Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length,
        false,
        NumberType.Double, null,
        LengthCheckDetails.FixDecimalPlacesForMinLength);

    /// <summary>
    /// Starting with empty lists keeps the getter preconditions satisfied before
    /// SetInitialSignalConnectionSettings is called.
    /// </summary>
    public List<CableArticleInformation> PreSelectionArticles { get; private set; } = [];

    public List<CableArticleInformation> CableArticles { get; private set; } = [];

    /// <summary>
    /// Private, but GetAdditionalArticles returns this live list, so callers can also change it
    /// directly.
    /// </summary>
    private List<CableArticleInformation> AdditionalArticles { get; set; } = [];

    public IEnumerable<SignalConnectionVariantInfo> SignalConnectionVariantInfos { get; private set; } = [];

    /// <summary>
    /// Reachable only through GetHintMessages and SetHintMessages; initialization resets it to
    /// empty.
    /// </summary>
    private IEnumerable<string> HintMessages { get; set; } = [];

}
