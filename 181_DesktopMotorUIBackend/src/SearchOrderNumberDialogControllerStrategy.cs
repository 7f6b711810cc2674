#region

using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.ApplicationServices.SS_FindMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.Infrastructure.Interfaces.Factories;

#endregion

namespace Desktop.Motor.UI.Backend
{
    /// <summary>
    ///     Strategy pattern implementation for the Search selection.
    /// </summary>
    public class SearchOrderNumberDialogControllerStrategy : IControllerStrategy<
        FindMotorByOrderNumberInput,
        FindMotorByOrderNumberResult>
    {
        /// <summary>
        /// The axis.
        /// </summary>
        private readonly IAxis _axis;

        /// <summary>
        /// The motor.
        /// </summary>
        private readonly Shared.Motor.Infrastructure.Adapter.Interfaces.IMotor _motor;

        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput,
                GetDefaultFactorsForSimpleSelectionResult>
            _getDefaultFactorsForSimpleSelection;

        private string _orderNumber;

        private IList<string> _shortOptions;

        /// <summary>
        /// The culture info.
        /// </summary>
        private readonly CultureInfo _cultureInfo;

        private FindMotorByOrderNumberResult _result;

        private SearchServiceState _state;

        private int _progress;

        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        /// <summary>
        ///     Occurs when state changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        ///     Occurs when progress changed.
        /// </summary>
        public event EventHandler ProgressChanged;

        /// <summary>
        ///     Occurs when result changed.
        /// </summary>
        public event EventHandler ResultChanged;

        /// <summary>
        ///     Initializes a new instance of the SearchOrderNumberDialogControllerStrategy class.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="getDefaultFactorsForSimpleSelection">for the service call of getting default factors</param>
        /// <param name="configInputBuilderFactory"> for creating the ConfigInputBuilder </param>
        /// <param name="auxiliaryInterfacesFactory"> for creating the ConverterDataProvider and AxisData </param>
        /// <param name="cultureInfo"> Culture </param>
        public SearchOrderNumberDialogControllerStrategy(
            IAxis axis,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput,
            GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            CultureInfo cultureInfo)
        {
            _axis = axis;
            _cultureInfo = cultureInfo;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _configInputBuilderFactory = configInputBuilderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            // The motor is read once here, so a motor set on the axis later is not seen by this
            // instance.
            _motor = _axis.GetMotor();
        }

        /// <summary>
        ///     Shall store the result of the search service.
        /// </summary>
        public FindMotorByOrderNumberResult Result
        {
            get
            {
                return _result;
            }

            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Shall store the state of the search service.
        /// </summary>
        public SearchServiceState State
        {
            get
            {
                return _state;
            }

            private set
            {
                _state = value;
                StateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Shall store the progress of the search service (number between 0 and 100).
        /// </summary>
        public int Progress
        {
            get
            {
                return _progress;
            }

            private set
            {
                _progress = value;
                ProgressChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Occurs when input changed.
        /// </summary>
        public event EventHandler InputChanged;

        /// <summary>
        ///     Shall register for change notifications from the axis.
        /// </summary>
        public void RegisterForEvents()
        {

        }

        /// <summary>
        ///     Shall unregister from change notifications from the axis.
        /// </summary>
        public void UnregisterFromEvents()
        {
        }

        /// <summary>
        ///     Returns a filled in input class for the service call.
        /// </summary>
        /// <returns>
        ///     A filled in input class for the service call.
        /// </returns>
        public FindMotorByOrderNumberInput GetInputData()
        {
            // Portfolio settings and dimensioning specifications are read fresh on every call, so
            // each search uses the current axis state.
            ServiceInputReaderFromAdapter serviceInputReaderFromAdapter =
                new ServiceInputReaderFromAdapter(_axis, _motor);

            MotorPortfolioSelectionSettings motorPortfolioSelectionSettings =
                serviceInputReaderFromAdapter.ReadMotorPortfolioSettings();
            MotorDimensioningSpecifications motorDimensioningSpecifications =
                serviceInputReaderFromAdapter.ReadDimensioningSpecifications();
            // The builder starts with an empty controller input list; if no factory was given it
            // is null and is passed on as such.
            var configInputBuilder = _configInputBuilderFactory?
                .CreateForMotor4FindByOrderNumber(_axis.Id, new List<IConfigInputFromController>(), _cultureInfo);
            var auxiliaryInterfaces = _auxiliaryInterfacesFactory.Create(_axis);
            // Order number and short options may still be null when no search text was set, since
            // GetStateOfInputs always reports valid.
            return new FindMotorByOrderNumberInput(_orderNumber, _shortOptions,
                motorPortfolioSelectionSettings,
                motorDimensioningSpecifications, configInputBuilder, _cultureInfo,
                auxiliaryInterfaces.ConverterDataProvider,
                auxiliaryInterfaces.AxisData);
        }

        /// <summary>
        ///     Shall return the validation state of the input data.
        /// </summary>
        public ValidationState GetStateOfInputs()
        {
            return ValidationState.Valid;
        }

        /// <summary>
        ///     Called to set the search service state.
        /// </summary>
        /// <param name="state"> </param>
        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        /// <summary>
        ///     Called to set the search service progress.
        /// </summary>
        /// <param name="progress"> </param>
        public void SetSearchServiceProgress(int progress)
        {
            Progress = progress;
        }

        /// <summary>
        ///     Called to set the search service result.
        /// </summary>
        /// <param name="result"> </param>
        public void SetSearchServiceResult(FindMotorByOrderNumberResult result)
        {
            Result = result;
        }

        /// <summary>
        ///     Sets the order number to search for and will notify about input data changed.
        /// </summary>
        /// <param name="orderNumber"> Order number to search for. </param>
        /// <param name="shortOptions"> Short options (list of four letters and/or digits) </param>
        public void SetOrderNumberAndShortOptionsToSearch(string orderNumber, IList<string> shortOptions)
        {
            _orderNumber = orderNumber;
            _shortOptions = shortOptions;
            // InputChanged fires on every call, even when the same values are set again.
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Sets the base type solution.
        /// </summary>
        /// <param name="baseTypeData"> </param>
        /// <param name="configuration"> </param>
        public void SetBaseTypeSolution(MotorBaseTypeData baseTypeData, Siemens.Sizer.ConfigurationEngineInterface.IConfiguration configuration)
        {
            SetBaseTypeAndOptions(baseTypeData, configuration);
        }

        /// <summary>
        ///     Sets the base type and options.
        /// </summary>
        /// <param name="baseTypeData"> </param>
        /// <param name="configuration"> </param>
        internal void SetBaseTypeAndOptions(MotorBaseTypeData baseTypeData, Siemens.Sizer.ConfigurationEngineInterface.IConfiguration configuration)
        {
            MotorBasetypeInformation baseTypeInformation = new MotorBasetypeInformation(
                baseTypeData.DataId,
                baseTypeData.OrderNumber,
                baseTypeData.Series,
                null,
                baseTypeData.ManufacturerInfo, null);

            // Default load factors are fetched synchronously for the new base type, so they
            // replace any factors the motor had before.
            LoadFactorsForSimpleSelection loadFactorsForSimpleSelection =
                GetLoadFactorsForSimpleSelection(baseTypeData.DataId);

            var dictionary = configuration.ConfigConsequence?.PrimaryConsequenceDictionary;
            // A brake counts as present only when the consequence dictionary holds a non-empty
            // string under the brake id; a missing dictionary, missing key or non-string value
            // means no brake.
            bool hasBrake = dictionary != null && dictionary.ContainsKey(ConfigurationConsequenceList.BrakeID) &&
                            !string.IsNullOrEmpty(dictionary[ConfigurationConsequenceList.BrakeID] as string);

            // The service call above still runs without a motor; only the store on the axis is
            // skipped.
            if (_motor == null)
            {
                return;
            }
            _axis.SetMotorWithOptions(baseTypeInformation, loadFactorsForSimpleSelection, configuration, null, hasBrake);
        }

        internal LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(
            MotorProductDataId motorProductDataId)
        {
            GetDefaultFactorsForSimpleSelectionInput input = GetDefaultFactorsForSimpleSelectionInputFactory.
                GetInputData(motorProductDataId, _auxiliaryInterfacesFactory, _axis);

            GetDefaultFactorsForSimpleSelectionResult result =
                _getDefaultFactorsForSimpleSelection.RequestSync(input);

            // Each plain double from the service is wrapped as an SZDouble in the order base
            // speed, base torque, overload speed, overload torque.
            return new LoadFactorsForSimpleSelection(
                new SZDouble(result.BaseLoadSpeedFactor),
                new SZDouble(result.BaseLoadTorqueFactor),
                new SZDouble(result.OverloadSpeedFactor),
                new SZDouble(result.OverloadTorqueFactor));
        }
    }
}
