/*
 * Builds the summary page that combines five child view models: two participant pages, two antenna
 * pages and the stretch page. Each child gets its own option group from the shared core. Refresh
 * cascades to the children, clears the header text and subscribes to Core.ModelChanged, so that
 * the assume-configuration command re-checks whether it can run whenever the model changes. Reset
 * removes that subscription, then resets the children and finally the base. Running the command
 * flips a boolean option in the model while the second antenna child is told to ignore option
 * changes.
 */
using System.Collections.Generic;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Helper;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.WlanDistanceConfigurator;
using Microsoft.Practices.Prism.Commands;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using JetBrains.Annotations;
using DelegateCommand = Microsoft.Practices.Prism.Commands.DelegateCommand;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ViewModels.Details
{
    /// <summary>
    /// This model represents the graphic page on the summary page.
    /// </summary>
    [UsedImplicitly]
    public class GraphicViewModel
        : PageViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for the info line; the only writer in this class is SetHeaderInfotext,
        /// which empties it on every Refresh.
        /// </summary>
        private string _headerInfotext;

        /// <summary>
        /// Child page view models; the antenna and participant pairs differ only by the participant
        /// id "0" or "1" they were built with.
        /// </summary>
        private PropertiesAntennaViewModel _propertiesAntenna1ViewModel;
        private PropertiesAntennaViewModel _propertiesAntenna2ViewModel;
        private PropertiesParticipantViewModel _propertiesParticipant1ViewModel;
        private PropertiesParticipantViewModel _propertiesParticipant2ViewModel;
        private PropertiesStretchViewModel _propertiesStretchViewModel;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicViewModel"/> class.
        /// </summary>
        /// <param name="core">The core instance.</param>
        /// <param name="pageModel">The page content model.</param>
        /// <param name="productService">The product service instance</param>
        /// <param name="dialogService">The dialog service instance</param>
        /// <param name="radioLicences">List of radio license</param>
        public GraphicViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition pageModel
                              , IProductService productService, IDialogService dialogService
                              , Dictionary<string, List<RadioLicenceObject>> radioLicences)
            : base(core, pageModel, "WlanDistanceConfigurator",
                   "/Talnedor.Product;component/WlanDistanceConfigurator/Views/Icons/")
        {
            // Ids "0" and "1" pick the first and second participant, and each child is bound to
            // the option group found under its page name. The same service instances and radio
            // licence dictionary are passed to all four participant and antenna children.
            PropertiesParticipant1ViewModel = new PropertiesParticipantViewModel("0", Core, GetOptionGroup("DevicePage1"), productService, dialogService, radioLicences);
            PropertiesParticipant2ViewModel = new PropertiesParticipantViewModel("1", Core, GetOptionGroup("DevicePage2"), productService, dialogService, radioLicences);
            PropertiesAntenna1ViewModel = new PropertiesAntennaViewModel("0", Core, GetOptionGroup("AntennaPage1"), productService, dialogService, radioLicences);
            PropertiesAntenna2ViewModel = new PropertiesAntennaViewModel("1", Core, GetOptionGroup("AntennaPage2"), productService, dialogService, radioLicences);
            // The stretch page needs only the core and its option group, not the product or dialog
            // services.
            PropertiesStretchViewModel = new PropertiesStretchViewModel(Core, GetOptionGroup("WlanStretchPage"));

            // The command's enabled state is only re-queried when OnModelChanged calls
            // RaiseCanExecuteChanged, so it stays stale until the model raises ModelChanged after
            // Refresh.
            AssumeCurrentConfigurationCommand = new DelegateCommand(OnAssumeCurrentConfigurationExecute, OnAssumeCurrentConfigurationCanExecute);
        }

        #endregion

        #region Properties

        [NotNull]
        public DelegateCommand AssumeCurrentConfigurationCommand { get; }

        /// <summary>
        /// Gets or sets the text of the info line
        /// </summary>
        public string HeaderInfotext
        {
            get => _headerInfotext;
            set
            {
                // Equality guard: assigning the same text raises no PropertyChanged.
                if (_headerInfotext == value)
                {
                    return;
                }

                _headerInfotext = value;
                RaisePropertyChanged(nameof(HeaderInfotext));
            }
        }

        public PropertiesAntennaViewModel PropertiesAntenna1ViewModel
        {
            get => _propertiesAntenna1ViewModel;
            set
            {
                // Unlike HeaderInfotext, these setters notify even when the same instance is
                // assigned again.
                _propertiesAntenna1ViewModel = value;
                RaisePropertyChanged(nameof(PropertiesAntenna1ViewModel));
            }
        }

        public PropertiesAntennaViewModel PropertiesAntenna2ViewModel
        {
            get => _propertiesAntenna2ViewModel;
            set
            {
                _propertiesAntenna2ViewModel = value;
                RaisePropertyChanged(nameof(PropertiesAntenna2ViewModel));
            }
        }

        public PropertiesParticipantViewModel PropertiesParticipant1ViewModel
        {
            get => _propertiesParticipant1ViewModel;
            set
            {
                _propertiesParticipant1ViewModel = value;
                RaisePropertyChanged(nameof(PropertiesParticipant1ViewModel));
            }
        }

        public PropertiesParticipantViewModel PropertiesParticipant2ViewModel
        {
            get => _propertiesParticipant2ViewModel;
            set
            {
                _propertiesParticipant2ViewModel = value;
                RaisePropertyChanged(nameof(PropertiesParticipant2ViewModel));
            }
        }

        public PropertiesStretchViewModel PropertiesStretchViewModel
        {
            get => _propertiesStretchViewModel;
            set
            {
                _propertiesStretchViewModel = value;
                RaisePropertyChanged(nameof(PropertiesStretchViewModel));
            }
        }

        #endregion

        #region Methods

        private bool OnAssumeCurrentConfigurationCanExecute()
        {
            // Two conditions must hold: the helper must report the settings in Core.Model as
            // complete, and participant 1's device MLFB option must hold a value. For example,
            // complete settings with an MLFB option that exists but has no value still disable the
            // command, and a null participant view model also yields false.
            if (!WlanDistanceStructureHelper.AreSettingsCompleted(Core.Model))
            {
                return false;
            }

            // MLFB muss immer gesetzt sein
            if (PropertiesParticipant1ViewModel?.DeviceMlfbOption == null
             || !PropertiesParticipant1ViewModel.DeviceMlfbOption.HasValue)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Workaround
        /// Antennendaten der 2. Seite immer so aufgfüllen, dass diese genau dem Wert der 1. Seite entsprechen.
        /// Indem OptionValue gesetzt wird.
        /// </summary>
        private void OnAssumeCurrentConfigurationExecute()
        {
            // A null result means the model has no such option, and the command then changes
            // nothing.
            UserSelectionConfiguratorOptionalBool assumeCurrentConfigurationOption = WlanDistanceStructureHelper.GetAssumeCurrentConfigurationOption(Core.Model);
            // Set before the option is written so that antenna page 2's OnOptionChanged returns
            // early instead of recomputing during the write.
            PropertiesAntenna2ViewModel.SuppressOptionChanged = true;

            if (null == assumeCurrentConfigurationOption)
            {
                // Cleared on the early return as well, otherwise antenna page 2 would go on
                // ignoring every later option change.
                PropertiesAntenna2ViewModel.SuppressOptionChanged = false;
                return;
            }

            // Änderung des OptionValues muss erfolgen, dass OnSettingsChanged 
            // ausgelöst wird und das die Antennen-Seite zur Bearbeitung aktiviert wird.
            if (assumeCurrentConfigurationOption.HasValue)
            {
                // Toggles an existing value (true becomes false, false becomes true); an unset
                // option is set to true below.
                assumeCurrentConfigurationOption.Value = !assumeCurrentConfigurationOption.Value;
            }
            else
            {
                assumeCurrentConfigurationOption.Value = true;
            }

            // Re-enables normal option handling on antenna page 2 once the write is done.
            PropertiesAntenna2ViewModel.SuppressOptionChanged = false;
        }

        /// <summary>
        /// Handler attached to Core.ModelChanged in Refresh; it only asks the command to
        /// re-evaluate its CanExecute.
        /// </summary>
        public void OnModelChanged()
        {
            AssumeCurrentConfigurationCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Called, when page is displayed
        /// </summary>
        public override void Refresh()
        {
            // The base refreshes first, then each child in a fixed order.
            base.Refresh();
            PropertiesParticipant1ViewModel.Refresh();
            PropertiesParticipant2ViewModel.Refresh();
            PropertiesAntenna1ViewModel.Refresh();
            PropertiesAntenna2ViewModel.Refresh();
            PropertiesStretchViewModel.Refresh();
            
            // Always leaves the info line empty.
            SetHeaderInfotext();

            #region Messages

            // The subscription that Reset removes again.
            Core.ModelChanged += OnModelChanged;

            #endregion
        }

        /// <summary>
        /// Reset viewmodel
        /// </summary>
        public override void Reset()
        {
            #region Messages

            // Detached first, then the children are reset and base.Reset runs last, the reverse of
            // Refresh, where the base goes first.
            Core.ModelChanged -= OnModelChanged;

            #endregion

            PropertiesParticipant1ViewModel.Reset();
            PropertiesParticipant2ViewModel.Reset();
            PropertiesAntenna1ViewModel.Reset();
            PropertiesAntenna2ViewModel.Reset();
            PropertiesStretchViewModel.Reset();
            base.Reset();
        }

        #endregion

        /// <summary>
        /// Always assigns string.Empty; because of the setter's guard, notification fires only when
        /// the text was non-empty before.
        /// </summary>
        private void SetHeaderInfotext()
        {
            HeaderInfotext = string.Empty;
        }
    }
}
