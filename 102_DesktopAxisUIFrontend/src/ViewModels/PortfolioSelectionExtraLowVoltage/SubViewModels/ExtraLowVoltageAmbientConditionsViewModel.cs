/*
 * Keeps two drop-down lists for the extra low voltage motor, installation altitude and ambient
 * temperature, in step with the ambient conditions controller. When the controller raises
 * DataChanged, the handler rebuilds both lists from the controller's information and moves each
 * selection to the index of the controller's current value. A selection the user changes is
 * written back to the controller. The subscription is made in the constructor and removed in
 * Deinitialize, which also deinitializes the controller and releases the reference to it.
 */
using System;
using System.Collections.ObjectModel;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionExtraLowVoltage.SubViewModels
{
    public class ExtraLowVoltageAmbientConditionsViewModel : BindableBase, IViewModel
    {
        private IExtraLowVoltageAmbientConditionsController _controller;

        private ObservableCollection<int> _instAltMotorList;
        private ObservableCollection<int> _tempMotorList;

        private int _selectedInstAltMotorIndex;
        private int _selectedTempMotorIndex;

        public ObservableCollection<int> InstAltMotorList
        {
            get => _instAltMotorList;
            private set => SetProperty(ref _instAltMotorList, value);
        }

        public ObservableCollection<int> TempMotorList
        {
            get => _tempMotorList;
            private set => SetProperty(ref _tempMotorList, value);
        }

        public int SelectedInstAltMotorIndex
        {
            get => _selectedInstAltMotorIndex;
            set
            {
                // Writes back only when the index really changed, is not -1, and names a value
                // other than the one the controller already holds. The last test stops an echo
                // when the data-changed handler moves the selection to the controller's own value:
                // with list [0, 1000, 2000] and altitude 1000, IndexOf gives 1, list[1] equals
                // 1000, and no set call is made. The -1 case comes from IndexOf when the
                // controller's value is not in the list, and cannot be used as an index.
                if (SetProperty(ref _selectedInstAltMotorIndex, value) && value > -1 &&
                    _controller.AmbientConditionsInformation.InstallationAltitudeMotor !=
                    InstAltMotorList[_selectedInstAltMotorIndex])
                {
                    _controller.SetInstallationAltitude4Motor(InstAltMotorList[_selectedInstAltMotorIndex]);
                }
            }
        }

        public int SelectedTempMotorIndex
        {
            get => _selectedTempMotorIndex;
            set
            {
                // Same three checks as the altitude selection, applied to the temperature list and
                // the controller's ambient temperature.
                if (SetProperty(ref _selectedTempMotorIndex, value) && value > -1 &&
                    _controller.AmbientConditionsInformation.AmbientTemperatureMotor !=
                    TempMotorList[_selectedTempMotorIndex])
                {
                    _controller.SetAmbientTemperature4Motor(TempMotorList[_selectedTempMotorIndex]);
                }
            }
        }

        ///////////////////////////////// STARTUP STUFF ///////////////////////////////////
        public ExtraLowVoltageAmbientConditionsViewModel(
            IExtraLowVoltageAmbientConditionsController controller)
        {
            _controller = controller;

            // Subscribed here rather than in Initialize, so the handler is attached from
            // construction until Deinitialize.
            _controller.DataChanged += AmbientConditionsControllerOnDataChanged;
        }

        public void Deinitialize()
        {
            _controller.DataChanged -= AmbientConditionsControllerOnDataChanged;
            _controller.Deinitialize();
            _controller = null;
        }

        public void Initialize()
        {
            _controller.Initialize();
        }

        ///////////////////////////////// STARTUP STUFF ///////////////////////////////////

        private void AmbientConditionsControllerOnDataChanged(object sender, EventArgs e)
        {
            // Both lists are replaced before the indexes are set, because the index setters read
            // the new lists.
            InstAltMotorList =
                new ObservableCollection<int>(_controller.AmbientConditionsInformation
                    .InstAltMotorListExtraLowVoltage);
            TempMotorList =
                new ObservableCollection<int>(_controller.AmbientConditionsInformation
                    .TempMotorListExtraLowVoltage);

            // Set through the property rather than the field so that a change raises
            // PropertyChanged; the setter's comparison with the controller keeps this from writing
            // the same value back.
            SelectedInstAltMotorIndex =
                InstAltMotorList.IndexOf(_controller.AmbientConditionsInformation.InstallationAltitudeMotor);
            SelectedTempMotorIndex =
                TempMotorList.IndexOf(_controller.AmbientConditionsInformation.AmbientTemperatureMotor);
        }
    }
}
