/*
 * Checks whether a power cable can carry the current that the axis's motor and converter need, at
 * the ambient temperature set for the power cable. UpdateContent builds the service input from
 * motor data, converter data, the ambient temperature and the basic cable's order number. It calls
 * the current check service synchronously and stores the result. GetCurrentCheckDetailsData then
 * turns that stored result into labelled values for display, so UpdateContent has to run first for
 * the details to match the current settings. Motor and converter data are looked up by the axis id
 * on every update rather than being cached.
 */
using Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel.ConnectionSelection.Power;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.Infrastructure.Globalization;
using Shared.Cable.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
    public class PowerConnectionDetailsCurrentCheckController : IPowerConnectionDetailsCurrentCheckController
    {
        /// <summary>
        /// Holds the result of the most recent UpdateContent call, which the details method reads.
        /// </summary>
        private GetCurrentCheckDetailsResult _getCurrentCheckDetailsResult;

        private IReadOnlyAxis Axis { get; }

        public IPowerConnectionSettingsProvider SettingsProvider { get; }

        public GetCurrentCheckDetailsResult GetCurrentCheckDetailsResult
        {
            get => _getCurrentCheckDetailsResult;
            set
            {
                // The stored result is replaced only when the default comparer reports a different
                // value; the setter has no other effect.
                if (!EqualityComparer<GetCurrentCheckDetailsResult>.Default.Equals(_getCurrentCheckDetailsResult, value))
                {
                    _getCurrentCheckDetailsResult = value;
                }
            }
        }

        /// <summary>
        /// All five dependencies are checked for null before any is stored, so a null argument
        /// stops construction before the controller exists. The axis and settings provider belong
        /// to one axis, while the three data sources can be shared between controllers.
        /// </summary>
        public PowerConnectionDetailsCurrentCheckController(
            ISS_GetCurrentCheckDetails getCurrentCheckDetails,
            IMotorDataForPowerCablesFactory motorDataForPowerCablesFactory,
            IConverterDataForPowerCablesInterfaceProvider converterDataForPowerCablesInterfaceProvider,
            IReadOnlyAxis axis,
            IPowerConnectionSettingsProvider settingsProvider)
        {
            Precondition.IsNotNull(getCurrentCheckDetails, nameof(getCurrentCheckDetails));
            Precondition.IsNotNull(motorDataForPowerCablesFactory, nameof(motorDataForPowerCablesFactory));
            Precondition.IsNotNull(converterDataForPowerCablesInterfaceProvider, nameof(converterDataForPowerCablesInterfaceProvider));
            Precondition.IsNotNull(axis, nameof(axis));
            Precondition.IsNotNull(settingsProvider, nameof(settingsProvider));
            MotorDataForPowerCablesFactory = motorDataForPowerCablesFactory;
            ConverterDataForPowerCablesInterfaceProvider = converterDataForPowerCablesInterfaceProvider;
            GetCurrentCheckDetails = getCurrentCheckDetails;
            Axis = axis;
            SettingsProvider = settingsProvider;
        }

        public CurrentCheckDetails GetCurrentCheckDetailsData()
        {
            string motorCurrentText = ParameterLiterals.ID_MotorRatedCurrent;
            // Synchronous motors are checked against stall current, and all others against rated
            // current (255's MotorData.GetRelevantMotorCurrent). The label follows the same rule so the
            // text matches the value the service compared.
            if (GetCurrentCheckDetailsResult.MotorTechnology == MotorTechnology.Synchron)
            {
                motorCurrentText = ParameterLiterals.ID_MotorStallCurrent;
            }

            // The temperature is read from the settings again here instead of being taken from the
            // result, so it shows the setting as it is when the details are requested. The value
            // is always set, even though the variable's type is nullable.
            SZDouble? workingAmbientTemperature = new SZDouble(SettingsProvider.GetPowerPreSelection().PowerCableAmbientTemperature);

            // A missing motor or converter current becomes a null value through the
            // null-conditional access, whereas the derated cable current and the overall check
            // result are passed on as stored.
            return new CurrentCheckDetails(
                workingAmbientTemperature,
                new SingleDetailInfo(ParameterLiterals.ID_MaxCurrentCable, GetCurrentCheckDetailsResult.Result.MaxContinuousCableCurrentDerated),
                new SingleDetailInfo(motorCurrentText, GetCurrentCheckDetailsResult.Result.MotorCurrent?.Value),
                new SingleDetailInfo(ParameterLiterals.ID_ConverterRatedCurrent, GetCurrentCheckDetailsResult.Result.ConverterCurrent?.Value),
                GetCurrentCheckDetailsResult.Result.Result
            );
        }

        public void UpdateContent()
        {
            // Blocks until the service returns, then replaces the stored result.
            GetCurrentCheckDetailsResult = CallServicePowerConnectionVariantsResult();
        }

        private ISS_GetCurrentCheckDetails GetCurrentCheckDetails { get; }

        private IMotorDataForPowerCablesFactory MotorDataForPowerCablesFactory { get; }

        private IConverterDataForPowerCablesInterfaceProvider ConverterDataForPowerCablesInterfaceProvider { get; }

       

        /// <summary>
        /// Also callable on its own, for example to see the input without running the check; each
        /// call builds a fresh CurrentChecker from the current settings.
        /// </summary>
        public GetCurrentCheckDetailsInput GetCurrentCheckDetailsInputData()
        {
            int workingAmbientTemperature = SettingsProvider.GetPowerPreSelection().PowerCableAmbientTemperature;
            CurrentChecker currentChecker =
                new(MotorDataForPowerCablesFactory.GetMotorDataForPowerCables(Axis.Id),
                    ConverterDataForPowerCablesInterfaceProvider.GetConverterDataForPowerCables(Axis.Id),
                    workingAmbientTemperature);

            // Only the basic cable article is checked. If there is no article list or no
            // basic cable entry, a null order number is passed on.
            var articleInfo = SettingsProvider.GetCableArticles()
                ?.Find(x => x.ArticleAtConnectionType == ArticleAtConnectionType.BasicCable);

            // The order number may be null here and is passed to RemoveHyphens unchanged.
            return new GetCurrentCheckDetailsInput(currentChecker,
                ArticleWithQuantity.RemoveHyphens(articleInfo?.OrderNumber));
        }

        /// <summary>
        /// Despite its name, this calls the current check service and builds a new input on every
        /// call.
        /// </summary>
        private GetCurrentCheckDetailsResult CallServicePowerConnectionVariantsResult()
        {
            return GetCurrentCheckDetails.RequestSync(GetCurrentCheckDetailsInputData());
        }
    }
}
