/*
 * Drives a dialog that looks up a geared motor by order number and short options. The dialog sets
 * the search text, and GetInputData then builds the service input. It reads portfolio and gear
 * settings from the axis and the stored motor, and uses a config-input builder and auxiliary
 * interfaces. The search's state, progress and result are pushed back through setters, and each
 * setter raises its own event. When a base-type solution is picked, SetBaseTypeAndOptions turns it
 * into a product id and base-type info. It fetches default load factors and detects whether the
 * configuration adds a brake, then writes all this onto the axis. RegisterForEvents must run
 * first, because without a stored motor the reader gets null and the axis is left untouched.
 */
namespace Desktop.Motor.UI.Backend.GearedMotor
{
    using System;
    using System.Collections.Generic;
    using Desktop.Common.UI.Backend.Controller;
    using Shared.Common.Infrastructure.Commons;
    using Desktop.Motor.Infrastructure.Adapter.Interfaces;
    using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
    using Shared.Axis.Infrastructure.Adapter.Interfaces;
    using Shared.Common.ApplicationServices.Commons;
    using Shared.Common.DomainModel.Commons;
    using Shared.Converter.Infrastructure.Adapter.Interfaces;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
    using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
    using Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber;
    using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
    using Shared.Motor.DomainModel;
    using Shared.Motor.DomainModel.Enums;
    using Shared.Motor.DomainModel.GearedMotor;
    using Shared.Motor.DomainModel.LoadData;
    using Shared.Motor.DomainModel.ProductData;
    using Shared.Motor.Infrastructure.Adapter.Interfaces;
    using Shared.Motor.Infrastructure.Interfaces.Factories;
    using Siemens.Sizer.Significance;

    public class GearedSearchOrderNumberDialogControllerStrategy : IControllerStrategy<
        FindGearedMotorByOrderNumberInput,
        FindGearedMotorByOrderNumberResult>
    {
        private readonly IAxis _axis;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
        /// <summary>
        /// Holds the axis motor captured by RegisterForEvents; it is null before that call or after
        /// UnregisterFromEvents.
        /// </summary>
        private IMotor _motor;
        private IReadOnlyConverter _readOnlyConverter;
        /// <summary>
        /// Both search terms stay null until SetOrderNumberAndShortOptionsToSearch is called, and
        /// GetInputData passes them on unchanged.
        /// </summary>
        private string _orderNumber;
        private IList<string> _shortOptions;
        private readonly System.Globalization.CultureInfo _cultureInfo;
        private FindGearedMotorByOrderNumberResult _result;
        private SearchServiceState _state;
        private int _progress;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        public event EventHandler StateChanged;
        public event EventHandler ProgressChanged;
        public event EventHandler ResultChanged;

        public GearedSearchOrderNumberDialogControllerStrategy(
            IAxis axis,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            System.Globalization.CultureInfo cultureInfo)
        {
            _axis = axis;
            _cultureInfo = cultureInfo;
            _configInputBuilderFactory = configInputBuilderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
        }

        /// <summary>
        /// The private setter raises ResultChanged on every assignment, even when the same value is
        /// set again.
        /// </summary>
        public FindGearedMotorByOrderNumberResult Result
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
        /// Changes only through SetSearchServiceState, which raises StateChanged each time.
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
        /// Changes only through SetSearchServiceProgress, which raises ProgressChanged each time.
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
        /// Raised only when new search terms are stored.
        /// </summary>
        public event EventHandler InputChanged;

        /// <summary>
        /// Captures the axis's current motor and converter references; a null motor or converter is
        /// skipped and its field keeps its old value.
        /// </summary>
        public void RegisterForEvents()
        {
            var motor = _axis.GetMotor();
            if (motor != null)
            {
                RegisterForMotorEvents(motor);
            }

            var converter = _axis.GetConverter();
            if (converter != null)
            {
                RegisterForConverterEvents(converter);
            }
        }

        public void UnregisterFromEvents()
        {
            // Clears both stored references, so later GetInputData calls read the axis with a null
            // motor.
            UnRegisterFromMotorEvents();
            UnRegisterFromConverterEvents();
        }

        public FindGearedMotorByOrderNumberInput GetInputData()
        {
            var adapterReader = new ServiceInputReaderFromAdapter(_axis, _motor);
            var motorPortfolioSettings = adapterReader.ReadMotorPortfolioSettings();
            var gearSettings = adapterReader.ReadGearedDimensioningSpecifications();

            AuxiliaryInterfaces auxiliaryInterfaces = _auxiliaryInterfacesFactory.Create(_axis);

            // A null builder factory yields a null builder rather than an exception. The builder
            // always starts from an empty list of controller config inputs.
            var configInputBuilder = _configInputBuilderFactory?.CreateForGearedMotor4FindByOrderNumber(_axis.Id, new List<Shared.Common.DomainServices.Commons.UpdateArticle.IConfigInputFromController>(), _cultureInfo);

            return new FindGearedMotorByOrderNumberInput(
                _orderNumber,
                _shortOptions,
                motorPortfolioSettings,
                gearSettings,
                configInputBuilder,
                _cultureInfo,
                auxiliaryInterfaces.ConverterDataProvider,
                auxiliaryInterfaces.AxisData);
        }

        public ValidationState GetStateOfInputs()
        {
            // Always reports valid, even before any order number has been set.
            return ValidationState.Valid;
        }

        public void SetSearchServiceState(SearchServiceState state)
        {
            State = state;
        }

        public void SetSearchServiceProgress(int progress)
        {
            Progress = progress;
        }

        public void SetSearchServiceResult(FindGearedMotorByOrderNumberResult result)
        {
            Result = result;
        }

        public void SetOrderNumberAndShortOptionsToSearch(string orderNumber, IList<string> shortOptions)
        {
            _orderNumber = orderNumber;
            _shortOptions = shortOptions;
            InputChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetBaseTypeSolution(GearedMotorOrDriveSystemData baseTypeData, Siemens.Sizer.ConfigurationEngineInterface.IConfiguration configuration)
        {
            SetBaseTypeAndOptions(baseTypeData, configuration);
        }

        /// <summary>
        /// Requires non-null data with complete product data, because the connection, series name
        /// and gearbox type id are read without null checks.
        /// </summary>
        internal void SetBaseTypeAndOptions(
            GearedMotorOrDriveSystemData gearedOrDriveSystemMotorData,
            Siemens.Sizer.ConfigurationEngineInterface.IConfiguration configuration)
        {
            // The id combines the motor data id, connection type and full gearbox order number;
            // the last component is null.
            var motorProductDataId = new MotorProductDataId(
                gearedOrDriveSystemMotorData.MotorDataId,
                gearedOrDriveSystemMotorData.MotorCompleteDimensioningData.ProductData.OperationalData.Connection,
                gearedOrDriveSystemMotorData.GearBoxFullOrderNumber,
                null);

            var selectedMotorBasetype = new MotorBasetypeInformation(
                motorProductDataId,
                gearedOrDriveSystemMotorData.OrdernumberInclShortOptions,
                gearedOrDriveSystemMotorData.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName,
                null,
                gearedOrDriveSystemMotorData.ManufacturerInfo,
                null);

            // Calls the default-factors service with this id, before the axis is changed.
            var selectedLoadFactors = GetLoadFactorsForSimpleSelection(motorProductDataId);

            var primaryConsequenceDictionary = configuration.ConfigConsequence?.PrimaryConsequenceDictionary;
            // True only if a consequence dictionary exists, contains the brake key and maps it to
            // a non-empty string. A value that is not a string becomes null through `as` and
            // counts as no brake.
            var isBrakeAdded = primaryConsequenceDictionary != null &&
                               primaryConsequenceDictionary.ContainsKey(Siemens.Sizer.ConfigurationEngineInterface.ConfigurationConsequenceList.BrakeID) &&
                               !string.IsNullOrEmpty(primaryConsequenceDictionary[Siemens.Sizer.ConfigurationEngineInterface.ConfigurationConsequenceList.BrakeID] as string);

            // With no motor captured by RegisterForEvents, nothing is written to the axis and no
            // error is raised.
            if (_motor != null)
            {
                _axis.SetMotorWithOptions(
                    selectedMotorBasetype,
                    selectedLoadFactors,
                    configuration,
                    null,
                    isBrakeAdded,
                    gearedOrDriveSystemMotorData.GearBoxData.TypeId);
            }
        }

        internal LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId)
        {
            var input = GetDefaultFactorsForSimpleSelectionInputFactory.GetInputData(motorProductDataId, _auxiliaryInterfacesFactory, _axis);

            // The service result is used right away, and its four factors are read directly.
            var result = _getDefaultFactorsForSimpleSelection.RequestSync(input);

            // Argument order matters: base-load speed, base-load torque, overload speed, then
            // overload torque, each wrapped in SZDouble.
            return new LoadFactorsForSimpleSelection(
                new SZDouble(result.BaseLoadSpeedFactor),
                new SZDouble(result.BaseLoadTorqueFactor),
                new SZDouble(result.OverloadSpeedFactor),
                new SZDouble(result.OverloadTorqueFactor));
        }

        private void RegisterForMotorEvents(IMotor motor)
        {
            // Clears the old reference first, so passing null leaves the field null.
            UnRegisterFromMotorEvents();
            if (motor != null)
            {
                _motor = motor;
            }
        }

        private void UnRegisterFromMotorEvents()
        {
            _motor = null;
        }

        private void RegisterForConverterEvents(IReadOnlyConverter readOnlyConverter)
        {
            // Follows the same pattern as the motor: clear first, then store only a non-null
            // converter.
            UnRegisterFromConverterEvents();
            if (readOnlyConverter != null)
            {
                _readOnlyConverter = readOnlyConverter;
            }
        }

        private void UnRegisterFromConverterEvents()
        {
            _readOnlyConverter = null;
        }
    }
}
