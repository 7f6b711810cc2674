/*
 * Builds a power connection dialog from three sub-controllers that all share one settings
 * provider, which is seeded from the power data stored on the cable, with defaults filling any
 * value the cable does not supply. The constructor seeds the provider before the factories create
 * the selection, details and articles controllers. Initialize subscribes to the provider's
 * UserChangedInput event and seeds it again; each later user change then runs UpdateDialog, which
 * refreshes all three controllers. StoreConnectionSelection writes the selection controller's
 * current selection back to the cable, and Deinitialize ends the subscription. While a refresh
 * runs, OK and Cancel are blocked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Desktop.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
   public class PowerConnectionSelectionDialogController : IConnectionSelectionDialogController<PowerConnectionSelection>
   {
      #region Controllers

      public IPowerConnectionSelectionControllerFactory ConnectionSelectionControllerFactory { get; }

      public IPowerConnectionDetailsControllerFactory ConnectionDetailsControllerFactory { get; }

      public IConnectionArticlesControllerFactory ConnectionArticlesControllerFactory { get; }

      public IPowerConnectionSelectionController<PowerConnectionSelection> PowerConnectionSelectionController { get; }

      public IPowerConnectionDetailsController<PowerConnectionSelection> PowerConnectionDetailsController { get; }

      public IConnectionArticlesController ConnectionArticlesController { get; }

      #endregion

      #region SettingsProvider

      public IPowerConnectionSettingsProvider SettingsProvider { get; }

      #endregion

      #region Services

      public ISizerGlobalization Globalization { get; }
      public IPowerCableDefaultInfoProviderFactory PowerCableDefaultInfoProviderFactory { get; }

      #endregion

      #region Context

      public IReadOnlyAxis Axis { get; }

      public ICable Cable { get; }

      #endregion

      #region Constructor

      public PowerConnectionSelectionDialogController(IPowerConnectionSelectionControllerFactory connectionSelectionControllerFactory,
         IPowerConnectionDetailsControllerFactory connectionDetailsControllerFactory,
         IConnectionArticlesControllerFactory connectionArticlesControllerFactory,
         IAxis axis,
         ICable cable,
         IPowerConnectionSettingsProvider settingsProvider,
         ISizerGlobalization globalization, IPowerCableDefaultInfoProviderFactory powerCableDefaultInfoProviderFactory)
      {
         Precondition.IsNotNull(connectionSelectionControllerFactory, nameof(connectionSelectionControllerFactory));
         Precondition.IsNotNull(connectionDetailsControllerFactory, nameof(connectionDetailsControllerFactory));
         Precondition.IsNotNull(axis, nameof(axis));
         Precondition.IsNotNull(cable, nameof(cable));
         Precondition.IsNotNull(settingsProvider, nameof(settingsProvider));

         ConnectionSelectionControllerFactory = connectionSelectionControllerFactory;
         ConnectionDetailsControllerFactory = connectionDetailsControllerFactory;
         ConnectionArticlesControllerFactory = connectionArticlesControllerFactory;
         Axis = axis;
         Cable = cable;
         SettingsProvider = settingsProvider;
         Globalization = globalization;
         PowerCableDefaultInfoProviderFactory = powerCableDefaultInfoProviderFactory;

         // Seeding comes first so that the provider already holds the cable's values when the
         // three controllers below are created from it.
         SettingsProvider.SetInitialPowerConnectionSettings(LoadPowerConnectionSelection());

         PowerConnectionSelectionController = ConnectionSelectionControllerFactory.Create(Axis, SettingsProvider, Globalization.GetCurrentCulture());
         PowerConnectionDetailsController = ConnectionDetailsControllerFactory.Create(Axis, SettingsProvider, Globalization.GetCurrentCulture());
         // The same settings provider object is passed for all three parameters, so the articles
         // controller reads the state the other two controllers use.
         ConnectionArticlesController = ConnectionArticlesControllerFactory.Create(SettingsProvider, SettingsProvider, SettingsProvider);
      }

      /// <summary>
      /// Splits the cable's power articles by ArticleAtConnectionType: AdditionalArticle entries go
      /// to the second list and all others to the first, with the input order kept in each; an
      /// empty article sequence gives two empty lists.
      /// </summary>
      private (List<CableArticleInformation>, List<CableArticleInformation>) LoadConnectionArticles()
      {
         List<CableArticleInformation> additionalConnectionArticles = new();
         List<CableArticleInformation> connectionArticlesForDisplay = new();
         foreach (var connectionArticle in Cable.GetPowerConnectionArticles())
         {
            if (connectionArticle.ArticleAtConnectionType == ArticleAtConnectionType.AdditionalArticle)
            {
               additionalConnectionArticles.Add(connectionArticle);
            }
            else
            {
               connectionArticlesForDisplay.Add(connectionArticle);
            }
         }

         return (connectionArticlesForDisplay, additionalConnectionArticles);
      }

      public void Initialize()
      {
         SettingsProvider.UserChangedInput += OnUserChangedInput;

         // Seeding again here resets the provider to the cable's stored values each time the
         // dialog is initialized, dropping any edits left in the shared provider.
         SettingsProvider.SetInitialPowerConnectionSettings(LoadPowerConnectionSelection());

         UpdateDialog();
      }

      private PowerConnectionSelection LoadPowerConnectionSelection()
      {
         // Each value below falls back to a fixed default when the cable yields null, e.g. an
         // ambient temperature of 40 and segmentation NoCable.
         int ambTemp = Cable?.GetPowerCableAmbientTemperature() ?? 40;
         var segmentationType = Cable?.GetPowerCableSegmentationType() ?? CableSegmentationType.NoCable;
         var addMountingComponents = Cable?.GetAddPowerMountingComponents() ?? false;
         var powerConnectorType = Cable?.GetPowerConnectorType() ?? S120MoMoPowerConnectorType.Default;


         //Min cable length
         double minCableLengthValue = 5.0;
         // Replaces the 5.0 fallback only when the default-info factory exists, Create returns a
         // provider and that provider reports an assumed length; a null at any of these steps
         // keeps 5.0.
         var assumedMotorCableLength = PowerCableDefaultInfoProviderFactory?.Create(Axis)?.GetAssumedMotorCableLength();
         if (assumedMotorCableLength != null)
            minCableLengthValue = assumedMotorCableLength.Value.Value;

         // Built once and used as the fallback for all five minimum lengths below, as a
         // length-unit integer value that also carries the literals 1.0 and 999.0.
         var defaultMinCableLength = new NumericInputValue(new SZDouble(minCableLengthValue),
            Siemens.Sizer.UnitHandling.Ids.UnitGroupId.Length, 1.0, 999.0,
            false, Shared.Common.Infrastructure.Commons.NumberType.Integer, null,
            LengthCheckDetails.FixDecimalPlacesForMinLength);

         var powerBasicCableMinLength = Cable?.GetPowerBasicCableMinLength() ?? defaultMinCableLength;
         var powerFirstExtensionCableMinLength = Cable?.GetPowerFirstExtensionCableMinLength() ?? defaultMinCableLength;
         var powerSecondExtensionCableMinLength = Cable?.GetPowerSecondExtensionCableMinLength() ?? defaultMinCableLength;
         var powerThirdExtensionCableMinLength = Cable?.GetPowerThirdExtensionCableMinLength() ?? defaultMinCableLength;
         var powerAdapterCableMinLength = Cable?.GetPowerAdapterCableMinLength() ?? defaultMinCableLength;

         // The first tuple item (non-additional articles) becomes the cable selection's article
         // list, and the second (additional articles) is passed separately to
         // PowerConnectionSelection.
         var (powerCableArticles, powerConnectionArticles) = LoadConnectionArticles();


         return new PowerConnectionSelection(
            new PowerPreSelection(ambTemp), new CableSelection(segmentationType, addMountingComponents, powerConnectorType, powerCableArticles,
               powerBasicCableMinLength, powerFirstExtensionCableMinLength, powerSecondExtensionCableMinLength,
               powerThirdExtensionCableMinLength,
               powerAdapterCableMinLength),
            powerConnectionArticles);
      }

      public void Deinitialize()
      {
         SettingsProvider.UserChangedInput -= OnUserChangedInput;
      }

      public bool CanOpenDialog()
      {
         return true;
      }

      public IConnectionSelectionController<PowerConnectionSelection> GetConnectionSelectionController()
      {
         return PowerConnectionSelectionController;
      }

      public IConnectionDetailsController<PowerConnectionSelection> GetConnectionDetailsController()
      {
         return PowerConnectionDetailsController;
      }

      public IConnectionArticlesController GetConnectionArticlesController()
      {
         return ConnectionArticlesController;
      }

      /// <summary>
      /// Reads the selection from the selection controller, not from the provider, and rebuilds one
      /// article list with the additional articles first, followed by the cable articles. This
      /// reverses the split done when loading.
      /// </summary>
      public void StoreConnectionSelection()
      {
         var selection = PowerConnectionSelectionController.GetActualConnectionSelection();

         var cableArticles = new List<CableArticleInformation>();
         foreach (var additionalArticle in selection.AdditionalArticles)
         {
            cableArticles.Add(additionalArticle);
         }

         foreach (var cableArticle in selection.CableSelection.CableArticles)
         {
            cableArticles.Add(cableArticle);
         }

         // Minimum lengths for segments the chosen segmentation does not use are stored as null.
         // For example, an adapter length is passed only when HasAdapterCable is true, and each
         // extension length only when IsExtensionRelevant holds for the extension count.
         int extensionCount = selection.CableSelection.CableSegmentationType.ExtensionCount();
         bool hasAdapter = selection.CableSelection.CableSegmentationType.HasAdapterCable();
         Cable.SetPowerConnectionSelection(
            selection.PowerPreSelection.PowerCableAmbientTemperature,
            selection.CableSelection.CableSegmentationType,
            selection.CableSelection.AddMountingComponents,
            selection.CableSelection.PowerConnectorType,
            selection.CableSelection.BasicCableMinimumLength,
            hasAdapter ? selection.CableSelection.AdapterCableMinimumLength : null,
            ArticleAtConnectionType.FirstExtensionCable.IsExtensionRelevant(extensionCount) ? selection.CableSelection.ExtensionCableOneMinimumLength : null,
            ArticleAtConnectionType.SecondExtensionCable.IsExtensionRelevant(extensionCount) ? selection.CableSelection.ExtensionCableTwoMinimumLength : null,
            ArticleAtConnectionType.ThirdExtensionCable.IsExtensionRelevant(extensionCount) ? selection.CableSelection.ExtensionCableThreeMinimumLength : null,
            cableArticles
         );
      }

      #endregion

      #region IDialogUpdateController

      public event EventHandler DialogContentChanged;

      public event EventHandler DialogUpdateIsRunningChanged;

      private bool _dialogUpdateIsRunning;

      /// <summary>
      /// The setter raises DialogUpdateIsRunningChanged only on a real change, so setting the same
      /// value twice fires no event.
      /// </summary>
      private bool DialogUpdateIsRunning
      {
         get => _dialogUpdateIsRunning;
         set
         {
            if (_dialogUpdateIsRunning != value)
            {
               _dialogUpdateIsRunning = value;
               DialogUpdateIsRunningChanged?.Invoke(this, EventArgs.Empty);
            }
         }
      }


      public bool GetDialogUpdateIsRunning()
      {
         return DialogUpdateIsRunning;
      }

      /// <summary>
      /// Refreshes the three sub-controllers in a fixed order: selection, then details, then
      /// articles.
      /// </summary>
      public void UpdateContent()
      {
         GetConnectionSelectionController().UpdateContent();
         GetConnectionDetailsController().UpdateContent();
         GetConnectionArticlesController().UpdateContent();
      }

      /// <summary>
      /// Dispatcher.Invoke runs each cursor change synchronously on the UI thread. When no WPF
      /// Application exists, the cursor steps are skipped and only the content update runs.
      /// </summary>
      public void UpdateDialog()
      {
         if (Application.Current != null)
            Application.Current.Dispatcher.Invoke((() => { Mouse.OverrideCursor = Cursors.Wait; }));

         UpdateDialogContent();

         if (Application.Current != null)
            Application.Current.Dispatcher.Invoke((() => { Mouse.OverrideCursor = null; }));
      }

      private void OnUserChangedInput(object sender, EventArgs e)
      {
         UpdateDialog();
      }

      /// <summary>
      /// The flag stays true across the refresh and the DialogContentChanged handlers, so
      /// CanExecuteOk and CanExecuteCancel return false until both have finished.
      /// </summary>
      private void UpdateDialogContent()
      {
         DialogUpdateIsRunning = true;

         UpdateContent();
         DialogContentChanged?.Invoke(this, EventArgs.Empty);

         DialogUpdateIsRunning = false;
      }

      /// <summary>
      /// OK is refused during a refresh, and also when the segmentation includes a cable but the
      /// provider's article list has no BasicCable entry, because Find then returns null.
      /// </summary>
      public bool CanExecuteOk()
      {
         if (DialogUpdateIsRunning)
         {
            return false;
         }

         if (SettingsProvider.GetActualPowerConnectionSelection().CableSelection.CableSegmentationType.HasCable())
         {
            if (SettingsProvider.GetCableArticles().Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable) == null)
            {
               return false;
            }
         }

         return true;
      }

      public bool CanExecuteCancel()
      {
         if (DialogUpdateIsRunning)
         {
            return false;
         }

         return true;
      }

      #endregion
   }
}
