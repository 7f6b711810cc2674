/*
 * Builds, shows and saves the connection selection for one signal-type connection of a cable:
 * brake, temperature, direct measurement system 1 or 2, or the generic signal connection. It reads
 * what the cable has stored for the chosen connection type, or falls back to defaults when nothing
 * is stored. It then passes that SignalConnectionSelection to one settings provider, which the
 * selection, details and articles sub-controllers built by the factories also share. Every
 * UserChangedInput raised by the provider runs UpdateDialog, which refreshes the three
 * sub-controllers and raises the dialog events. StoreConnectionSelection takes the current
 * selection from the selection controller and writes it back through the cable setter for the same
 * connection type. Initialize subscribes to provider changes and Deinitialize unsubscribes.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal;

/// <summary>
/// Dialog controller for signal connections; CableConnectionType, fixed at construction, picks
/// which stored cable data is loaded, which article list is read and which setter stores the
/// result.
/// </summary>
public class SignalConnectionSelectionDialogController : IConnectionSelectionDialogController<SignalConnectionSelection>
{
    #region Properties

    /// <summary>
    /// Not used by the load or store code here; it is passed to the selection and details
    /// factories.
    /// </summary>
    public IAxis Axis { get; }
    public ICable Cable { get; }
    public CableConnectionType CableConnectionType { get; }
    /// <summary>
    /// Shared state hub: the initial selection is pushed into it, the three sub-controllers are
    /// built on it, its change event drives UpdateDialog, and CanExecuteOk reads the live selection
    /// and cable articles from it.
    /// </summary>
    public ISignalConnectionSettingsProvider SettingsProvider { get; }
    /// <summary>
    /// Kept only as a property; nothing in this class reads it after construction.
    /// </summary>
    public IDBAdapterForCables DbAdapterForCables { get; }
    public ISizerGlobalization Globalization { get; }

    /// <summary>
    /// Source of the selection that each Store method writes to the cable, through
    /// GetActualConnectionSelection.
    /// </summary>
    public ISignalConnectionSelectionController<SignalConnectionSelection> SignalConnectionSelectionController { get; }
    public ISignalConnectionDetailsController<SignalConnectionSelection> SignalConnectionDetailsController { get; }
    public IConnectionArticlesController ConnectionArticlesController { get; }

    #endregion

    #region Constructor

    /// <summary>
    /// Every reference argument is checked before any state is set, so a null dependency fails
    /// before the settings provider is touched. The settings are loaded from the cable before the
    /// factories run, so the provider already holds the initial selection when it is handed to each
    /// sub-controller.
    /// </summary>
    public SignalConnectionSelectionDialogController(
        ISignalConnectionSelectionControllerFactory connectionSelectionControllerFactory,
        ISignalConnectionDetailsControllerFactory connectionDetailsControllerFactory,
        IConnectionArticlesControllerFactory connectionArticlesControllerFactory,
        IAxis axis,
        ICable cable,
        CableConnectionType cableConnectionType,
        ISignalConnectionSettingsProvider settingsProvider,
        IDBAdapterForCables dbAdapterForCables,
        ISizerGlobalization globalization)
    {
        Precondition.IsNotNull(connectionSelectionControllerFactory, nameof(connectionSelectionControllerFactory));
        Precondition.IsNotNull(connectionDetailsControllerFactory, nameof(connectionDetailsControllerFactory));
        Precondition.IsNotNull(connectionArticlesControllerFactory, nameof(connectionArticlesControllerFactory));
        Precondition.IsNotNull(axis, nameof(axis));
        Precondition.IsNotNull(cable, nameof(cable));
        Precondition.IsNotNull(settingsProvider, nameof(SettingsProvider));
        Precondition.IsNotNull(dbAdapterForCables, nameof(dbAdapterForCables));
        Precondition.IsNotNull(globalization, nameof(globalization));

        Axis = axis;
        Cable = cable;
        CableConnectionType = cableConnectionType;
        SettingsProvider = settingsProvider;
        DbAdapterForCables = dbAdapterForCables;
        Globalization = globalization;

        // Runs once here and again in Initialize, so each Initialize reloads the stored state from
        // the cable and passes it to the provider again.
        SetInitialSignalConnectionSettings();

        SignalConnectionSelectionController = connectionSelectionControllerFactory.Create(Axis, CableConnectionType, SettingsProvider);
        SignalConnectionDetailsController = connectionDetailsControllerFactory.Create(Axis, CableConnectionType, SettingsProvider);

        // The same provider fills all three parameters, so the articles controller works on the
        // same state as the selection and details controllers.
        ConnectionArticlesController = connectionArticlesControllerFactory.Create(
            settingsProvider,
            settingsProvider,
            settingsProvider);
    }

    /// <summary>
    /// Default minimum length of 5 in the length unit group with the bounds 1 and 999 as passed
    /// here. Each call builds a new value, and within one load method that single value is passed
    /// to every length slot that has no stored length.
    /// </summary>
    private static NumericInputValue CreateDefaultMinLength()
    {
        return new NumericInputValue(
            new SZDouble(5),
            UnitGroupId.Length,
            1,
            999,
            false,
            default(NumberType),
            null,
            LengthCheckDetails.FixDecimalPlacesForMinLength);
    }

    private void SetInitialSignalConnectionSettings()
    {
        // Any connection type other than the four listed, including values added later to the
        // enum, falls to the generic signal loader. GetConnectionArticleInformations and
        // StoreConnectionSelection use the same mapping.
        var initialSignalConnectionSettings = CableConnectionType switch
        {
            CableConnectionType.Brake => LoadBrakeConnectionSelection(),
            CableConnectionType.Temperature => LoadTemperatureConnectionSelection(),
            CableConnectionType.DirectMeasurementSystem1 => LoadDms1ConnectionSelection(),
            CableConnectionType.DirectMeasurementSystem2 => LoadDms2ConnectionSelection(),
            _ => LoadSignalConnectionSelection()
        };

        SettingsProvider.SetInitialSignalConnectionSettings(initialSignalConnectionSettings);
    }

    /// <summary>
    /// A stored brake selection restores only the basic cable minimum length and the articles.
    /// Encoder, connection type, segmentation (Basic), mounting components and the other lengths
    /// always come back at their defaults, matching the two values that
    /// StoreBrakeConnectionSelection writes.
    /// </summary>
    private SignalConnectionSelection LoadBrakeConnectionSelection()
    {
        var defaultMinLength = CreateDefaultMinLength();

        // When nothing is stored, a default selection with empty article lists is returned and the
        // cable's article list is not read.
        if (!Cable.IsBrakeConnectionSelectionStored())
        {
            var initialSignalPreselection = new SignalPreSelection(
                EncoderType.Unknown,
                SignalConnectionType.UNKNOWN,
                false,
                ConnectorTypeEnumExtension.GetDefaultValue(),
                false,
                false,
                []);
            var initialCableSelection = new CableSelection(
                CableSegmentationType.Basic,
                false,
                S120MoMoPowerConnectorType.Undefined,
                [],
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength);

            return new SignalConnectionSelection(initialSignalPreselection, initialCableSelection,
                []);
        }
        // A stored selection without a basic length falls back to the default, so the dialog shows
        // 5.
        var basicMinLength = Cable.GetBrakeBasicCableMinLength() ?? defaultMinLength;
        var connectionArticles = LoadConnectionArticles();

        var storedSignalPreselection = new SignalPreSelection(
            EncoderType.Unknown,
            SignalConnectionType.UNKNOWN,
            false,
            ConnectorTypeEnumExtension.GetDefaultValue(),
            false,
            false,
            connectionArticles.PreSelectionArticles);
        var storedCableSelection = new CableSelection(
            CableSegmentationType.Basic,
            false,
            S120MoMoPowerConnectorType.Undefined,
            connectionArticles.CableArticles,
            basicMinLength,
            defaultMinLength,
            defaultMinLength,
            defaultMinLength,
            defaultMinLength);

        return new SignalConnectionSelection(storedSignalPreselection, storedCableSelection, connectionArticles.AdditionalArticles);
    }

    /// <summary>
    /// Restores the generic signal connection. The connection type and the second-SMX-slot flag
    /// come straight from the cable. Segmentation, mounting components and the four lengths fall
    /// back to Basic, false and the default length when the cable returns null. Encoder type stays
    /// Unknown and the connector stays at its default.
    /// </summary>
    private SignalConnectionSelection LoadSignalConnectionSelection()
    {
        var defaultMinLength = CreateDefaultMinLength();

        if (!Cable.IsSignalConnectionSelectionStored())
        {
            var initialSignalPreselection = new SignalPreSelection(
                EncoderType.Unknown,
                SignalConnectionType.UNKNOWN,
                false,
                ConnectorTypeEnumExtension.GetDefaultValue(),
                false,
                false,
                []);
            var initialCableSelection = new CableSelection(
                CableSegmentationType.Basic,
                false,
                S120MoMoPowerConnectorType.Undefined,
                [],
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength);

            return new SignalConnectionSelection(initialSignalPreselection, initialCableSelection,
                []);
        }

        // These two getters have no fallback, so whatever the cable returns for a stored selection
        // is used as it is.
        var signalConnectionType = Cable.GetSignalConnectionType();
        var useSecondSmxSlot = Cable.GetSignalUseSecondSmxSlot();
        var signalCableSegmentationType = Cable.GetSignalCableSegmentationType() ?? CableSegmentationType.Basic;
        var signalAddMountingComponents = Cable.GetAddSignalMountingComponents() ?? false;
        var basicMinLength = Cable.GetSignalBasicCableMinLength() ?? defaultMinLength;
        var extensionOneMinLength = Cable.GetSignalFirstExtensionCableMinLength() ?? defaultMinLength;
        var extensionTwoMinLength = Cable.GetSignalSecondExtensionCableMinLength() ?? defaultMinLength;
        var extensionThreeMinLength = Cable.GetSignalThirdExtensionCableMinLength() ?? defaultMinLength;
        var connectionArticles = LoadConnectionArticles();

        var storedSignalPreselection = new SignalPreSelection(
            EncoderType.Unknown,
            signalConnectionType,
            useSecondSmxSlot,
            ConnectorTypeEnumExtension.GetDefaultValue(),
            false,
            false,
            connectionArticles.PreSelectionArticles);
        // The last CableSelection argument is the adapter length slot, as
        // LoadTemperatureConnectionSelection shows. For a stored generic signal it is set to 0
        // with the three-argument constructor, while the unstored branch above uses the default of
        // 5.
        var storedCableSelection = new CableSelection(
            signalCableSegmentationType,
            signalAddMountingComponents,
            S120MoMoPowerConnectorType.Undefined,
            connectionArticles.CableArticles,
            basicMinLength,
            extensionOneMinLength,
            extensionTwoMinLength,
            extensionThreeMinLength,
            new NumericInputValue(new SZDouble(0), UnitGroupId.Length, false));

        return new SignalConnectionSelection(storedSignalPreselection, storedCableSelection, connectionArticles.AdditionalArticles);
    }

    /// <summary>
    /// Restores a temperature connection. Unlike the generic loader, it also reads the encoder type
    /// and a stored adapter cable length, which default to 5 when null. The second-slot flag,
    /// connector and both safety flags stay at their defaults.
    /// </summary>
    private SignalConnectionSelection LoadTemperatureConnectionSelection()
    {
        var defaultMinLength = CreateDefaultMinLength();

        if (!Cable.IsTemperatureConnectionSelectionStored())
        {
            var initialSignalPreselection = new SignalPreSelection(
                EncoderType.Unknown,
                SignalConnectionType.UNKNOWN,
                false,
                ConnectorTypeEnumExtension.GetDefaultValue(),
                false,
                false,
                []);
            var initialCableSelection = new CableSelection(
                CableSegmentationType.Basic,
                false,
                S120MoMoPowerConnectorType.Undefined,
                [],
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength);

            return new SignalConnectionSelection(initialSignalPreselection, initialCableSelection,
                []);
        }


        // Encoder and connection type have no fallback. Every value after them falls back when the
        // cable returns null.
        var encoderType = Cable.GetTemperatureEncoderType();
        var signalConnectionType = Cable.GetTemperatureConnectionType();
        var signalCableSegmentationType = Cable.GetTemperatureCableSegmentationType() ?? CableSegmentationType.Basic;
        var signalAddMountingComponents = Cable.GetAddTemperatureMountingComponents() ?? false;
        var basicMinLength = Cable.GetTemperatureBasicCableMinLength() ?? defaultMinLength;
        var adapterMinLength = Cable.GetTemperatureAdapterCableMinLength() ?? defaultMinLength;
        var extensionOneMinLength = Cable.GetTemperatureFirstExtensionCableMinLength() ?? defaultMinLength;
        var extensionTwoMinLength = Cable.GetTemperatureSecondExtensionCableMinLength() ?? defaultMinLength;
        var extensionThreeMinLength = Cable.GetTemperatureThirdExtensionCableMinLength() ?? defaultMinLength;
        var connectionArticles = LoadConnectionArticles();

        var storedSignalPreselection = new SignalPreSelection(
            encoderType,
            signalConnectionType,
            false,
            ConnectorTypeEnumExtension.GetDefaultValue(),
            false,
            false,
            connectionArticles.PreSelectionArticles);
        var storedCableSelection = new CableSelection(
            signalCableSegmentationType,
            signalAddMountingComponents,
            S120MoMoPowerConnectorType.Undefined,
            connectionArticles.CableArticles,
            basicMinLength,
            extensionOneMinLength,
            extensionTwoMinLength,
            extensionThreeMinLength,
            adapterMinLength);

        return new SignalConnectionSelection(storedSignalPreselection, storedCableSelection, connectionArticles.AdditionalArticles);
    }

    /// <summary>
    /// Restores direct measurement system 1, the fullest pre-selection: encoder, connection type,
    /// second slot, connector and both safety flags all come from the cable without fallback. The
    /// adapter slot is 0 in both the unstored and the stored branch, unlike brake, temperature and
    /// the unstored generic case, which use 5.
    /// </summary>
    private SignalConnectionSelection LoadDms1ConnectionSelection()
    {
        var defaultMinLength = CreateDefaultMinLength();

        if (!Cable.IsDms1ConnectionSelectionStored())
        {
            var initialSignalPreselection = new SignalPreSelection(
                EncoderType.Unknown,
                SignalConnectionType.UNKNOWN,
                false,
                ConnectorTypeEnumExtension.GetDefaultValue(),
                false,
                false,
                []);
            var initialCableSelection = new CableSelection(
                CableSegmentationType.Basic,
                false,
                S120MoMoPowerConnectorType.Undefined,
                [],
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                new NumericInputValue(new SZDouble(0), UnitGroupId.Length, false));

            return new SignalConnectionSelection(initialSignalPreselection, initialCableSelection,
                []);
        }

        // Only segmentation, mounting components and the four cable lengths below have null
        // fallbacks; the six pre-selection values are used as the cable returns them.
        var dms1EncoderType = Cable.GetDms1EncoderType();
        var dms1SignalConnectionType = Cable.GetDms1ConnectionType();
        var useSecondSmxSlot = Cable.GetDms1UseSecondSmxSlot();
        var connectorType = Cable.GetDms1ConnectorType();
        var useAsSingleSafetyEncoder = Cable.GetDms1UseAsSingleSafetyEncoder();
        var useAsDualSafetyEncoder = Cable.GetDms1UseAsDualSafetyEncoder();
        var signalCableSegmentationType = Cable.GetDms1CableSegmentationType() ?? CableSegmentationType.Basic;
        var signalAddMountingComponents = Cable.GetAddDms1MountingComponents() ?? false;
        var basicMinLength = Cable.GetDms1BasicCableMinLength() ?? defaultMinLength;
        var extensionOneMinLength = Cable.GetDms1FirstExtensionCableMinLength() ?? defaultMinLength;
        var extensionTwoMinLength = Cable.GetDms1SecondExtensionCableMinLength() ?? defaultMinLength;
        var extensionThreeMinLength = Cable.GetDms1ThirdExtensionCableMinLength() ?? defaultMinLength;
        var connectionArticles = LoadConnectionArticles();

        var storedSignalPreselection = new SignalPreSelection(
            dms1EncoderType,
            dms1SignalConnectionType,
            useSecondSmxSlot,
            connectorType,
            useAsSingleSafetyEncoder,
            useAsDualSafetyEncoder,
            connectionArticles.PreSelectionArticles);
        var storedCableSelection = new CableSelection(
            signalCableSegmentationType,
            signalAddMountingComponents,
            S120MoMoPowerConnectorType.Undefined,
            connectionArticles.CableArticles,
            basicMinLength,
            extensionOneMinLength,
            extensionTwoMinLength,
            extensionThreeMinLength,
            new NumericInputValue(new SZDouble(0), UnitGroupId.Length, false));

        return new SignalConnectionSelection(storedSignalPreselection, storedCableSelection, connectionArticles.AdditionalArticles);
    }

    /// <summary>
    /// Same structure as the DMS1 loader, reading the DMS2 getters. The adapter slot is also 0 in
    /// both branches.
    /// </summary>
    private SignalConnectionSelection LoadDms2ConnectionSelection()
    {
        var defaultMinLength = CreateDefaultMinLength();

        if (!Cable.IsDms2ConnectionSelectionStored())
        {
            var initialSignalPreselection = new SignalPreSelection(
                EncoderType.Unknown,
                SignalConnectionType.UNKNOWN,
                false,
                ConnectorTypeEnumExtension.GetDefaultValue(),
                false,
                false,
                []);
            var initialCableSelection = new CableSelection(
                CableSegmentationType.Basic,
                false,
                S120MoMoPowerConnectorType.Undefined,
                [],
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                defaultMinLength,
                new NumericInputValue(new SZDouble(0), UnitGroupId.Length, false));

            return new SignalConnectionSelection(initialSignalPreselection, initialCableSelection,
                []);
        }

        var dms2EncoderType = Cable.GetDms2EncoderType();
        var dms2SignalConnectionType = Cable.GetDms2ConnectionType();
        var useSecondSmxSlot = Cable.GetDms2UseSecondSmxSlot();
        var connectorType = Cable.GetDms2ConnectorType();
        var useAsSingleSafetyEncoder = Cable.GetDms2UseAsSingleSafetyEncoder();
        var useAsDualSafetyEncoder = Cable.GetDms2UseAsDualSafetyEncoder();
        var signalCableSegmentationType = Cable.GetDms2CableSegmentationType() ?? CableSegmentationType.Basic;
        var signalAddMountingComponents = Cable.GetAddDms2MountingComponents() ?? false;
        var basicMinLength = Cable.GetDms2BasicCableMinLength() ?? defaultMinLength;
        var extensionOneMinLength = Cable.GetDms2FirstExtensionCableMinLength() ?? defaultMinLength;
        var extensionTwoMinLength = Cable.GetDms2SecondExtensionCableMinLength() ?? defaultMinLength;
        var extensionThreeMinLength = Cable.GetDms2ThirdExtensionCableMinLength() ?? defaultMinLength;
        var connectionArticles = LoadConnectionArticles();

        var storedSignalPreselection = new SignalPreSelection(
            dms2EncoderType,
            dms2SignalConnectionType,
            useSecondSmxSlot,
            connectorType,
            useAsSingleSafetyEncoder,
            useAsDualSafetyEncoder,
            connectionArticles.PreSelectionArticles);
        var storedCableSelection = new CableSelection(
            signalCableSegmentationType,
            signalAddMountingComponents,
            S120MoMoPowerConnectorType.Undefined,
            connectionArticles.CableArticles,
            basicMinLength,
            extensionOneMinLength,
            extensionTwoMinLength,
            extensionThreeMinLength,
            new NumericInputValue(new SZDouble(0), UnitGroupId.Length, false));

        return new SignalConnectionSelection(storedSignalPreselection, storedCableSelection, connectionArticles.AdditionalArticles);
    }

    /// <summary>
    /// Splits the flat stored article list by ArticleAtConnectionType, so each article lands in
    /// exactly one list. BasicCable goes to the cable articles, AdditionalArticle to
    /// the additional articles, and every other value to the pre-selection. An empty source gives
    /// three empty lists.
    /// </summary>
    private ConnectionArticles LoadConnectionArticles()
    {
        var cableArticles = new List<CableArticleInformation>();
        var preSelectionArticles = new List<CableArticleInformation>();
        var additionalArticles = new List<CableArticleInformation>();

        // The source list is chosen by GetConnectionArticleInformations for the current connection
        // type, so each loader splits only its own connection's articles.
        foreach (var article in GetConnectionArticleInformations())
        {
            if (article.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable)
            {
                cableArticles.Add(article);
            }
            else if (article.ArticleAtConnectionType == ArticleAtConnectionType.AdditionalArticle)
            {
                additionalArticles.Add(article);
            }
            else
            {
                preSelectionArticles.Add(article);
            }
        }

        return new ConnectionArticles(cableArticles, preSelectionArticles, additionalArticles);
    }

    /// <summary>
    /// Each connection type keeps one flat article list on the cable, and the list is picked with
    /// the same mapping as the loaders. Example: DirectMeasurementSystem2 reads
    /// GetDms2ConnectionArticles, and an unlisted type reads the generic signal list.
    /// </summary>
    private IEnumerable<CableArticleInformation> GetConnectionArticleInformations()
    {
        return CableConnectionType switch
        {
            CableConnectionType.Brake => Cable.GetBrakeConnectionArticles(),
            CableConnectionType.Temperature => Cable.GetTemperatureConnectionArticles(),
            CableConnectionType.DirectMeasurementSystem1 => Cable.GetDms1ConnectionArticles(),
            CableConnectionType.DirectMeasurementSystem2 => Cable.GetDms2ConnectionArticles(),
            _ => Cable.GetSignalConnectionArticles()
        };
    }


    /// <summary>
    /// Subscribes first, then reloads the stored state, then runs one UpdateDialog so the
    /// sub-controllers and any event listeners see the reloaded selection. Calling Initialize twice
    /// without Deinitialize adds the handler twice, and each user change then updates the dialog
    /// twice.
    /// </summary>
    public void Initialize()
    {
        SettingsProvider.UserChangedInput += OnUserChangedInput;

        SetInitialSignalConnectionSettings();
        UpdateDialog();
    }

    /// <summary>
    /// Removes the handler added by Initialize. Without this, the provider keeps this controller
    /// reachable and later changes still update the dialog.
    /// </summary>
    public void Deinitialize()
    {
        SettingsProvider.UserChangedInput -= OnUserChangedInput;
    }

    /// <summary>
    /// The wait cursor is set and cleared through Dispatcher.Invoke, which runs synchronously on
    /// the UI thread. When Application.Current is null, both cursor steps are skipped but the
    /// update and events still run. No try/finally surrounds the update, so the cursor is only
    /// cleared when UpdateContent returns normally.
    /// </summary>
    private void UpdateDialog()
    {
        Application.Current?.Dispatcher.Invoke(() => { Mouse.OverrideCursor = Cursors.Wait; });

        UpdateContent();
        // Raised after the sub-controllers have refreshed, so listeners read updated content.
        DialogContentChanged?.Invoke(this, EventArgs.Empty);
        // Raised on every update, although GetDialogUpdateIsRunning always reports false.
        DialogUpdateIsRunningChanged?.Invoke(this, EventArgs.Empty);

        Application.Current?.Dispatcher.Invoke(() => { Mouse.OverrideCursor = null; });
    }

    /// <summary>
    /// Handler for the provider's UserChangedInput; each user edit triggers a full dialog refresh.
    /// </summary>
    private void OnUserChangedInput(object? sender, EventArgs e)
    {
        UpdateDialog();
    }

    /// <summary>
    /// Refreshes the selection, details and articles controllers in that order, each through its
    /// interface getter.
    /// </summary>
    public void UpdateContent()
    {
        GetConnectionSelectionController().UpdateContent();
        GetConnectionDetailsController().UpdateContent();
        GetConnectionArticlesController().UpdateContent();
    }

    /// <summary>
    /// No precondition is checked, so the dialog can always be opened.
    /// </summary>
    public bool CanOpenDialog()
    {
        return true;
    }

    #endregion

    #region IConnectionSelectionDialogController

    /// <summary>
    /// Returns the instance created in the constructor; none of the three getters here ever builds
    /// a new controller.
    /// </summary>
    public IConnectionSelectionController<SignalConnectionSelection> GetConnectionSelectionController()
    {
        return SignalConnectionSelectionController;
    }

    public IConnectionDetailsController<SignalConnectionSelection> GetConnectionDetailsController()
    {
        return SignalConnectionDetailsController;
    }

    public IConnectionArticlesController GetConnectionArticlesController()
    {
        return ConnectionArticlesController;
    }

    /// <summary>
    /// Flattens the three lists in the order pre-selection, cable, additional. Order does not
    /// affect a reload, because LoadConnectionArticles sorts each article back by its
    /// ArticleAtConnectionType alone. For example, an AdditionalArticle entry always returns to the
    /// additional list wherever it sat in the flat list.
    /// </summary>
    private List<CableArticleInformation> CollectAllConnectionArticles(SignalConnectionSelection selection)
    {
        var allArticles = new List<CableArticleInformation>();

        allArticles.AddRange(selection.SignalPreSelection.PreSelectionArticles);
        allArticles.AddRange(selection.CableSelection.CableArticles);
        allArticles.AddRange(selection.AdditionalArticles);

        return allArticles;
    }

    /// <summary>
    /// Dispatch mirrors the load mapping, so a type that loaded through the generic signal path
    /// also stores through it.
    /// </summary>
    public void StoreConnectionSelection()
    {
        if (CableConnectionType == CableConnectionType.Brake)
        {
            StoreBrakeConnectionSelection();
        }
        else if (CableConnectionType == CableConnectionType.Temperature)
        {
            StoreTemperatureConnectionSelection();
        }
        else if (CableConnectionType == CableConnectionType.DirectMeasurementSystem1)
        {
            StoreDms1ConnectionSelection();
        }
        else if (CableConnectionType == CableConnectionType.DirectMeasurementSystem2)
        {
            StoreDms2ConnectionSelection();
        }
        else
        {
            StoreSignalConnectionSelection();
        }
    }

    /// <summary>
    /// Writes only the basic cable minimum length and the flattened articles, which are the two
    /// values LoadBrakeConnectionSelection restores.
    /// </summary>
    private void StoreBrakeConnectionSelection()
    {
        var selection = SignalConnectionSelectionController.GetActualConnectionSelection();
        var allArticles = CollectAllConnectionArticles(selection);

        Cable.SetBrakeConnectionSelection(
            selection.CableSelection.BasicCableMinimumLength,
            allArticles);
    }

    private void StoreTemperatureConnectionSelection()
    {
        var selection = SignalConnectionSelectionController.GetActualConnectionSelection();
        var allArticles = CollectAllConnectionArticles(selection);
        // Computed once and used for all three extension checks below.
        var extensionCount = selection.CableSelection.CableSegmentationType.ExtensionCount();

        // Each extension length is passed only when IsExtensionRelevant is true for that position
        // with this extension count; otherwise null is stored. On the next load, a null length
        // becomes the default of 5 through the null fallback, so unused extension slots reopen at
        // 5 rather than at what the user last typed.
        Cable.SetTemperatureConnectionSelection(
            selection.SignalPreSelection.EncoderType,
            selection.SignalPreSelection.SignalConnectionType,
            selection.SignalPreSelection.SignalConnectionType.HasTemperatureAndEncoderSlot(),
            selection.CableSelection.CableSegmentationType,
            selection.CableSelection.AddMountingComponents,
            selection.CableSelection.BasicCableMinimumLength,
            selection.CableSelection.AdapterCableMinimumLength,
            ArticleAtConnectionType.FirstExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableOneMinimumLength
                : null,
            ArticleAtConnectionType.SecondExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableTwoMinimumLength
                : null,
            ArticleAtConnectionType.ThirdExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableThreeMinimumLength
                : null,
            allArticles);
    }

    /// <summary>
    /// Stores the generic signal values that LoadSignalConnectionSelection restores. Encoder type
    /// and connector are not written, matching the fixed defaults used on load.
    /// </summary>
    private void StoreSignalConnectionSelection()
    {
        var selection = SignalConnectionSelectionController.GetActualConnectionSelection();
        var allArticles = CollectAllConnectionArticles(selection);
        var extensionCount = selection.CableSelection.CableSegmentationType.ExtensionCount();

        // Null is passed in the slot between the basic length and the extension lengths, where the
        // temperature setter receives the adapter length, so no adapter length is written for the
        // generic signal connection.
        Cable.SetSignalConnectionSelection(
            selection.SignalPreSelection.SignalConnectionType,
            selection.SignalPreSelection.UseSecondSmxSlot,
            selection.CableSelection.CableSegmentationType,
            selection.CableSelection.AddMountingComponents,
            selection.CableSelection.BasicCableMinimumLength,
            null,
            ArticleAtConnectionType.FirstExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableOneMinimumLength
                : null,
            ArticleAtConnectionType.SecondExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableTwoMinimumLength
                : null,
            ArticleAtConnectionType.ThirdExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableThreeMinimumLength
                : null,
            allArticles);
    }

    /// <summary>
    /// Writes every pre-selection field, including connector and both safety flags, plus
    /// segmentation, mounting components, the basic length and the relevant extension lengths. No
    /// adapter length is written, which matches the 0 adapter slot used on load.
    /// </summary>
    private void StoreDms1ConnectionSelection()
    {
        var selection = SignalConnectionSelectionController.GetActualConnectionSelection();
        var allArticles = CollectAllConnectionArticles(selection);
        var extensionCount = selection.CableSelection.CableSegmentationType.ExtensionCount();

        Cable.SetDms1ConnectionSelection(
            selection.SignalPreSelection.EncoderType,
            selection.SignalPreSelection.SignalConnectionType,
            selection.SignalPreSelection.UseSecondSmxSlot,
            selection.SignalPreSelection.ConnectorType,
            selection.SignalPreSelection.UsableAsSingleSafetyEncoder,
            selection.SignalPreSelection.UsableForDualEncoderSafety,
            selection.CableSelection.CableSegmentationType,
            selection.CableSelection.AddMountingComponents,
            selection.CableSelection.BasicCableMinimumLength,
            ArticleAtConnectionType.FirstExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableOneMinimumLength
                : null,
            ArticleAtConnectionType.SecondExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableTwoMinimumLength
                : null,
            ArticleAtConnectionType.ThirdExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableThreeMinimumLength
                : null,
            allArticles,
            false);
    }

    /// <summary>
    /// Same values as the DMS1 store, written through the DMS2 setter. The extension lengths follow
    /// the same relevance rule, so unused ones are stored as null.
    /// </summary>
    private void StoreDms2ConnectionSelection()
    {
        var selection = SignalConnectionSelectionController.GetActualConnectionSelection();
        var allArticles = CollectAllConnectionArticles(selection);
        var extensionCount = selection.CableSelection.CableSegmentationType.ExtensionCount();

        Cable.SetDms2ConnectionSelection(
            selection.SignalPreSelection.EncoderType,
            selection.SignalPreSelection.SignalConnectionType,
            selection.SignalPreSelection.UseSecondSmxSlot,
            selection.SignalPreSelection.ConnectorType,
            selection.SignalPreSelection.UsableAsSingleSafetyEncoder,
            selection.SignalPreSelection.UsableForDualEncoderSafety,
            selection.CableSelection.CableSegmentationType,
            selection.CableSelection.AddMountingComponents,
            selection.CableSelection.BasicCableMinimumLength,
            ArticleAtConnectionType.FirstExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableOneMinimumLength
                : null,
            ArticleAtConnectionType.SecondExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableTwoMinimumLength
                : null,
            ArticleAtConnectionType.ThirdExtensionCable.IsExtensionRelevant(extensionCount)
                ? selection.CableSelection.ExtensionCableThreeMinimumLength
                : null,
            allArticles);
    }

    /// <summary>
    /// Raised by UpdateDialog after each content refresh.
    /// </summary>
    public event EventHandler? DialogContentChanged;

    /// <summary>
    /// Raised together with DialogContentChanged on every update.
    /// </summary>
    public event EventHandler? DialogUpdateIsRunningChanged;
    /// <summary>
    /// Always false, since the update runs synchronously inside UpdateDialog.
    /// </summary>
    public bool GetDialogUpdateIsRunning()
    {
        return false;
    }

    /// <summary>
    /// OK is allowed only when each cable that the segmentation requires has an article. A
    /// segmentation with a basic cable needs a BasicCable article, and the AdapterOnly segmentation
    /// also needs an AdapterCable article. Other segmentations pass without checks. With an empty
    /// article list, any segmentation that needs a cable returns false.
    /// </summary>
    public bool CanExecuteOk()
    {
        // Each check reads the provider's current selection, so the result follows the latest user
        // edit. Example: AdapterOnly with a BasicCable article but no AdapterCable article returns
        // false at the second check, whether or not the first check applies.
        if (SettingsProvider.GetActualSignalConnectionSelection().CableSelection.CableSegmentationType.HasBasicCable())
        {
            var basicCable = SettingsProvider.GetCableArticles().Find(x =>
                x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);
            if (basicCable == null)
            {
                return false;
            }
        }

        if (SettingsProvider.GetActualSignalConnectionSelection().CableSelection.CableSegmentationType == CableSegmentationType.AdapterOnly)
        {
            var adapterCable = SettingsProvider.GetCableArticles().Find(x =>
                x.ArticleAtConnectionType == ArticleAtConnectionType.AdapterCable);
            if (adapterCable == null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Cancel has no conditions and is always allowed.
    /// </summary>
    public bool CanExecuteCancel()
    {
        return true;
    }

    #endregion
}
