/*
 * Page view model for the UPS8600 battery selector, in either normal mode or Buf mode as chosen by
 * a constructor flag. The flag sets both SelectorMode and IsBufVisible. Buf mode works with buffer
 * time in seconds and shows a buffer-time sum, while normal mode uses minutes. Input options and
 * the configuration list are bound through attributes. When the list raises a Reset, the page
 * selects either the single row or the row matching the configuration stored in the model. Setting
 * SelectedConfiguration writes that row's article number, count and buffer time back to the model
 * through StructureHelper, and a null selection clears it. The page counts as valid with a
 * selection, or in Buf mode with any configurations.
 */
using System.Linq;
using Cyravex.Annotations;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Base.Text;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ViewModels
{
    public class Ups8600BatterySelectorPageViewModel : AccessorySelectorPageViewModelBase
    {
        private readonly ITextAppComponent _textAppComponent;
        /// <summary>
        /// The field is held privately so the setter can move the CollectionChanged subscription
        /// from the old list to the new one.
        /// </summary>
        private ObservableUserSelectionList _batteryConfigurations;
        private BatteryConfigurationViewModel _selectedConfiguration;
        public readonly Psu8600PowerFailureBridgingSelectorMode SelectorMode;

        public Ups8600BatterySelectorPageViewModel(IUserSelectionConfiguratorCore core,
            UserSelectionConfiguratorComposition compositionModel,
            ITextAppComponent textAppComponent, bool isNavigationAreaVisible = true, bool isBuf = false) : base(core, compositionModel, isNavigationAreaVisible, "PsuAssistant")
        {
            _textAppComponent = textAppComponent;
            // Both values come from the same flag, so Buf mode and IsBufVisible always agree.
            SelectorMode = isBuf ? Psu8600PowerFailureBridgingSelectorMode.Buf : Psu8600PowerFailureBridgingSelectorMode.Normal;
            IsBufVisible = isBuf;
        }

        public override string Title
        {
            get
            {
                return IsBufVisible
                    ? "PsuAssistant.UPS8600.PopupHeaderBuf"
                    : "PsuAssistant.UPS8600.PopupHeader";
            }
        }

        [UserSelectionOptionData("PsuAssistant.Ups8600Page.AmbientTemperature")]
        [UserSelectionTextOption("AmbientTemperature", OptionStringDisplayTypes.ComboBox)]
        [UsedImplicitly]
        public TextOptionViewModel AmbientTemperature { get; set; }

        [UserSelectionList("BatteryConfigurations")]
        [UsedImplicitly]
        public ObservableUserSelectionList BatteryConfigurations
        {
            get { return _batteryConfigurations; }
            set
            {
                // The handler is detached from the previous list, so a replaced list can no longer
                // drive the selection.
                if(_batteryConfigurations != null)
                {
                    _batteryConfigurations.CollectionChanged -= OnBatteryConfigurationsChanged;
                }

                _batteryConfigurations = value;
                if(_batteryConfigurations != null)
                {
                    _batteryConfigurations.CollectionChanged += OnBatteryConfigurationsChanged;
                }
            }
        }

        [UserSelectionOptionData("PsuAssistant.Ups8600Page.BufferingLoad", SortOrder = -1)]
        [UserSelectionTextOption("BufferingLoad", OptionStringDisplayTypes.ComboBox)]
        [UsedImplicitly]
        public TextOptionViewModel BufferingLoad { get; set; }

        public string BufferTimeDescription
        {
            get
            {
                // Normal mode uses the minutes option and Buf mode the seconds option. If the one
                // in use is missing, there is no description.
                if(BufferTimeInMinutes == null && !IsBufVisible)
                    return null;
                if(BufferTimeInSeconds == null && IsBufVisible)
                    return null;
                // The minimum comes from the option itself and the maximum from the model. Both
                // are passed in that order to the mode's localized format text.
                var min = IsBufVisible ? BufferTimeInSeconds.MinValue : BufferTimeInMinutes.MinValue;

                var max = IsBufVisible ? StructureHelper.MaxBufferTimeInSeconds(Core.Model, SelectorMode) : StructureHelper.MaxBufferTime(Core.Model, SelectorMode);
                return string.Format(_textAppComponent.GetText(IsBufVisible ? "PsuAssistant.Ups8600Page.BufferTimeInSeconds.Description" : "PsuAssistant.Ups8600Page.BufferTimeInMinutes.Description"),
                    min, max);
            }
        }

        [UserSelectionOptionData("PsuAssistant.Ups8600Page.BufferTimeInMinutes",
            DescriptionTextKey = "PsuAssistant.Ups8600Page.BufferTimeInMinutes.Description")]
        [UserSelectionIntegerOption("BufferTimeInMinutes", NumberOptionDisplayTypes.IntegerBox)]
        
        public NumberOptionViewModel BufferTimeInMinutes { get; set; }

        [UserSelectionOptionData("PsuAssistant.Ups8600Page.BufferTimeInSeconds",
            DescriptionTextKey = "PsuAssistant.Ups8600Page.BufferTimeInSeconds.Description")]
        [UserSelectionDoubleOption("BufferTimeInSeconds", DoubleOptionDisplayTypes.DoubleBox, DisplayUnit.NoDisplayUnit)]
        public DoubleOptionViewModel BufferTimeInSeconds { get; set; }

        public string BufferSumText
        {
            get
            {
                // A null sum makes the lifted comparison false, so the text appears only in Buf
                // mode with a positive sum.
                if(IsBufVisible && BufferTimeSumOption?.SelectedValue > 0)
                {
                    return string.Format( _textAppComponent.GetText("PsuAssistant.Ups8600Page.BatteryConfiguration.ActualBufferTimeInSeconds"),
                    this.BufferTimeSumOption.SelectedValue);
                }
                return null;
            }
        }
        private DoubleOptionViewModel _bufferTimeSumOption;
        [UserSelectionDoubleOption("BufferTimeSum", DoubleOptionDisplayTypes.DoubleWithUnitInBrackets)]
        [UsedImplicitly]
        public DoubleOptionViewModel BufferTimeSumOption
        {
            get => _bufferTimeSumOption;
            set
            {
                _bufferTimeSumOption = value;
                if (_bufferTimeSumOption != null)
                {
                    // Any property change on the sum option re-raises BufferSumText, because that
                    // text reads the option's selected value.
                    _bufferTimeSumOption.PropertyChanged += (sender, args) =>
                    {
                        OnPropertyChanged(nameof(BufferSumText));
                    };
                }
            }
        }

        public bool IsBufVisible { get; }

        /// <summary>
        /// In Buf mode, a non-empty configuration list is enough even when no row is selected.
        /// </summary>
        public override bool IsSelectionValid => SelectedConfiguration != null || (IsBufVisible && BatteryConfigurations.Any());

        public override string PageDescriptionTextId => "MDC.AccessoriesChooser.Ups8600Batteries.Description";

        public override string PageTitleTextId => "MDC.AccessoriesChooser.Ups8600Batteries";

        public BatteryConfigurationViewModel SelectedConfiguration
        {
            get { return _selectedConfiguration; }

            set
            {
                // Notification and the model update run on every assignment, including when the
                // same row is set again.
                _selectedConfiguration = value;
                OnPropertyChanged(nameof(SelectedConfiguration));
                OnSelectedConfigurationChanged();
            }
        }

        [UsedImplicitly]
        public bool SelectedBufferTimeValid => IsBufVisible ? BufferTimeInSeconds.SelectedValue <= StructureHelper.MaxBufferTimeInSeconds(Core.Model, SelectorMode) : BufferTimeInMinutes.SelectedValue <= StructureHelper.MaxBufferTime(Core.Model, SelectorMode);

        [UserSelectionOptionData("PsuAssistant.Ups8600Page.UseLongServiceLifeBatteries")]
        [UserSelectionTextOption("LongServiceLifeBatteries", OptionStringDisplayTypes.ComboBoxStatic)]
        [UsedImplicitly]
        public TextOptionViewModel UseLongServiceLifeBatteries { get; set; }

        private void OnBatteryConfigurationsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Reset events pick a row. Add, Remove and other actions leave the selection as
            // it is, and an empty list after Reset also changes nothing.
            if(e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // A single row is selected automatically.
                if(BatteryConfigurations?.Count == 1)
                {
                    this.SelectedConfiguration = BatteryConfigurations.First() as BatteryConfigurationViewModel;
                }
                else if(BatteryConfigurations?.Count > 0)
                {
                    // The stored tuple holds article number and count. If no row matches both,
                    // SelectedConfiguration becomes null, and OnSelectedConfigurationChanged then
                    // resets the stored configuration.
                    var storedConfiguration = StructureHelper.GetSelectedBatteryConfiguration(Core.Model, SelectorMode);
                    if(storedConfiguration != null)
                    {
                        SelectedConfiguration = BatteryConfigurations.OfType<BatteryConfigurationViewModel>()
                            .FirstOrDefault(conf => conf.MlfbOption.SelectedValue == storedConfiguration.Item1 && conf.CountOption.SelectedValue == storedConfiguration.Item2);
                    }
                }
            }
        }

        protected override void OnOptionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // Any option change can move the limits or values these properties show, so all four
            // are raised on each change.
            this.RaisePropertyChanged(nameof(BufferTimeDescription));
            this.RaisePropertyChanged(nameof(SelectedBufferTimeValid));
            this.RaisePropertyChanged(nameof(BufferTimeInMinutes));
            this.RaisePropertyChanged(nameof(BufferTimeInSeconds));
        }

        private void OnSelectedConfigurationChanged()
        {
            if(SelectedConfiguration == null)
            {
                // Clearing the selection also clears the configuration stored in the model.
                StructureHelper.ResetSelectedBatteryConfiguration(Core.Model, SelectorMode);
            }
            else
            {
                var articleNumber = this.SelectedConfiguration.MlfbOption.SelectedValue;
                var articleCount = this.SelectedConfiguration.CountOption.SelectedValue;
                var bufferTime = this.SelectedConfiguration.BufferTimeOption.SelectedValue;

                // Count and buffer time are nullable options and must both have values before they
                // are cast and stored, otherwise ArgumentException is thrown.
                if(articleCount == null || bufferTime == null)
                {
                    throw new System.ArgumentException();
                }
                StructureHelper.SetSelectedBatteryConfiguration(Core.Model, articleNumber, (int) articleCount, (double) bufferTime, SelectorMode);
            }
        }
    }
}
