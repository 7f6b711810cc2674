/*
 * Builds the detail data for the maximum continuous current check of a power connection.
 * RefreshContent raises RefreshContentIsRunning and calls UpdateViewModel. UpdateViewModel reads a
 * CurrentCheckDetails snapshot from the controller and wraps the ambient temperature and the
 * cable, motor and converter currents as named numeric outputs. It also picks a status image from
 * the validation result and replaces ConnectionCheckDetailsViewModel with a new instance. The
 * constructor builds nothing, so that property stays null until the first refresh.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.WpfDesignerHelper;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel.ConnectionSelection.Power;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.UnitHandling.Ids;
using System;
using System.Collections.Generic;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection.Power
{
    /// <summary>
    /// ViewModel for the current max. check
    /// </summary>
    public sealed class PowerConnectionDetailsCurrentCheckViewModel : BindableBase, IDialogUpdateViewModel
    {
        #region Members

        /// <summary>
        /// Controller for the current max. check
        /// </summary>
        private IPowerConnectionDetailsCurrentCheckController PowerConnectionDetailsCurrentCheckController { get; }

        /// <summary>
        /// Language translation service
        /// </summary>
        private ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Member for the ConnectionCheckDetailsViewModel property
        /// </summary>
        private ConnectionCheckDetailsViewModel _connectionCheckDetailsViewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the viewmodel for the current max. check
        /// </summary>
        /// <param name="powerConnectionDetailsCurrentCheckController">The controller for the current max. check viewmodel</param>
        /// <param name="globalization">language translation service</param>
        public PowerConnectionDetailsCurrentCheckViewModel(IPowerConnectionDetailsCurrentCheckController powerConnectionDetailsCurrentCheckController, ISizerGlobalization globalization)
        {
            // Both dependencies are guarded up front because UpdateViewModel uses the controller
            // on every refresh and Globalization for the capacity tooltip.
            Precondition.IsNotNull(powerConnectionDetailsCurrentCheckController, nameof(powerConnectionDetailsCurrentCheckController));
            Precondition.IsNotNull(globalization, nameof(globalization));
            this.PowerConnectionDetailsCurrentCheckController = powerConnectionDetailsCurrentCheckController;
            this.Globalization = globalization;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the ViewModel with the necessary information
        /// </summary>
        void UpdateViewModel()
        {
            // A fresh snapshot is read on every refresh. MaxCurrentCable, RelevantMotorCurrent and
            // RelevantConverterCurrent are dereferenced below without null checks, so the
            // controller has to supply all three.
            CurrentCheckDetails currentCheckDetails = this.PowerConnectionDetailsCurrentCheckController.GetCurrentCheckDetailsData();

            // This is passed on as a text ID, not as translated text. The capacity tooltip is the
            // only text this class translates itself.
            string descTempEnv = "ID_AmbientTemperature";
            // A missing environment temperature stays null rather than becoming a default reading.
            // GetValueOrDefault is reached only when the nullable has a value, so its Value is the
            // real reading, given in degrees Celsius.
            NumericOutputValueWithName ambientTemperature = new NumericOutputValueWithName(
                    descTempEnv,
                    currentCheckDetails.EnvironmentTemperature == null ? null : currentCheckDetails.EnvironmentTemperature.GetValueOrDefault().Value,
                    UnitGroupId.Temperature,
                    UnitId.DegreeCelsius,
                    false);
            // The temperature is the only entry of the first list handed to
            // ConnectionCheckDetailsViewModel. The three currents go into the second list.
            var numericOutputValueWithNames = new List<NumericOutputValueWithName> { ambientTemperature };

            SingleDetailInfo cableMaxCurrent = currentCheckDetails.MaxCurrentCable;
            // Capacity, motor current and converter current all use amperes and take their
            // description from the controller. Only the capacity carries a tooltip.
            var cableCurrentCarryingCapacity = new NumericOutputValueWithName(
                    cableMaxCurrent.Description,
                    cableMaxCurrent.Value,
                    UnitGroupId.Current,
                    UnitId.A,
                    false,
                     Globalization.GetTranslatedText("Sizer_ID_CurrentCarryingCapacity_Tooltip"));

            SingleDetailInfo motorCurrent = currentCheckDetails.RelevantMotorCurrent;
            var relevantMotorCurrent = new NumericOutputValueWithName(
                                                 motorCurrent.Description,
                                                 motorCurrent.Value,
                                                 UnitGroupId.Current,
                                                 UnitId.A,
                                                 false);

            SingleDetailInfo converterCurrent = currentCheckDetails.RelevantConverterCurrent;
            var relevantConverterCurrent = new NumericOutputValueWithName(
                                                     converterCurrent.Description,
                                                     converterCurrent.Value,
                                                     UnitGroupId.Current,
                                                     UnitId.A,
                                                     false);
            // The icon follows the validation result, while the label text ID on the next line is
            // fixed.
            var imageSetting = ImageProvider.GetDimensioningImageId4Result(currentCheckDetails.ValidationResult);
            var imageTextConnectionCheckStatus = new ImageWithNumericOutputAndText(imageSetting, new NumericOutputValueWithName("ID_MaxContinuousCurrentCheck", true));

            // A new instance is built each time instead of updating the old one, so the reference
            // differs and the setter notifies bindings on every refresh. The cable length entry is
            // left empty with a null value. The designer constructor passes true for both leading
            // flags where this passes false.
            this.ConnectionCheckDetailsViewModel = new ConnectionCheckDetailsViewModel(false, false, "ID_ErrorOccurred",
                  NumericOutputValueWithName.CreateInstanceForCableLength(string.Empty, null, false),
                  imageTextConnectionCheckStatus,
                  numericOutputValueWithNames,
                  new List<NumericOutputValueWithName> { cableCurrentCarryingCapacity, relevantMotorCurrent, relevantConverterCurrent });
        }

        #endregion

        #region Properties

        /// <summary>
        /// ConnectionCheckDetailsViewModel representing the current max. check result
        /// </summary>        
        public ConnectionCheckDetailsViewModel ConnectionCheckDetailsViewModel
        {
            get { return this._connectionCheckDetailsViewModel; }
            // Prism's SetProperty stores the value and raises PropertyChanged only when it differs
            // from the current one.
            set { this.SetProperty(ref this._connectionCheckDetailsViewModel, value); }
        }

        #endregion

        #region IDialogUpdateViewModel

        /// <summary>
        /// Value is true, if the data should refreshed.
        /// For this an event cannot be used because you must know when the refresh is finished.
        /// </summary>
        public bool RefreshContentIsRunning { get; set; }

        /// <summary>
        /// Forces a refresh of the view
        /// </summary>
        public void RefreshContent()
        {
            // The flag is raised only for the duration of UpdateViewModel. This class never reads
            // it, so it is there for callers going through IDialogUpdateViewModel.
            RefreshContentIsRunning = true;
            UpdateViewModel();
            RefreshContentIsRunning = false;
        }

        #endregion

        #region Ctors

        /// <summary>
        /// for WPF designer only
        /// </summary>
        [Obsolete("use only for design mode", true)]
        public PowerConnectionDetailsCurrentCheckViewModel()
        {
            // Obsolete with error set to true turns any compiled call to this constructor into a
            // build error, which leaves it to the WPF designer, which creates the instance through
            // reflection.
            BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode(nameof(PowerConnectionDetailsCurrentCheckViewModel));
            var item = new NumericOutputValueWithName("item from designer mode", 123, UnitGroupId.Size, UnitId.mm, false);
            // Sample values with empty lists give the designer a non-null panel to render.
            this.ConnectionCheckDetailsViewModel = new ConnectionCheckDetailsViewModel(true, true, "error text from designer mode", NumericOutputValueWithName.CreateInstanceForCableLength(string.Empty, null, false),
                new ImageWithNumericOutputAndText(string.Empty, new NumericOutputValueWithName(string.Empty, false)),
                new List<NumericOutputValueWithName>(),
                new List<NumericOutputValueWithName>());
        }

        #endregion

    }
}
