/*
 * Prepares input for a search that finds an adapter-geared motor by the motor's and gearbox's
 * order numbers and short options, and takes back the search state, progress and result.
 * SetOrderNumberAndShortOptionsToSearch stores the search terms and raises InputChanged.
 * GetInputData combines those terms with portfolio and geared dimensioning settings, newly built
 * config input builders for motor and adapter gearbox, and the auxiliary interfaces for the axis.
 * RegisterForEvents caches the axis's motor, which GetInputData reads and SetBaseTypeSolution
 * checks, and UnregisterFromEvents clears it. SetBaseTypeSolution applies a found solution to the
 * axis with default load factors and a brake flag.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearedSearchOrderNumberDialogControllerStrategy : IControllerStrategy<FindAdapterGearedMotorByOrderNumberInput, FindAdapterGearedMotorByOrderNumberResult>
    {
        private readonly IAxis _axis;
        /// <summary>
        /// Set only by RegisterForMotorEvents and cleared by UnRegisterFromMotorEvents. While it is
        /// null, SetBaseTypeAndOptions writes nothing to the axis.
        /// </summary>
        private IMotor _motor;
        private IReadOnlyConverter _readOnlyConverter;

        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;

#pragma warning disable S1144
        /// <summary>
        /// These search terms stay null until SetOrderNumberAndShortOptionsToSearch is called.
        /// GetInputData passes them through unchanged.
        /// </summary>
        private string _orderNumberMotor;

        private IList<string> _shortOptionsMotor;

        private string _orderNumberGearBox;

        private IList<string> _shortOptionsGearBox;
#pragma warning restore S1144
        private readonly CultureInfo _cultureInfo;

        private FindAdapterGearedMotorByOrderNumberResult _result;

        private SearchServiceState _state;

        private int _progress;

        public event EventHandler StateChanged;

        public event EventHandler ProgressChanged;

        public event EventHandler ResultChanged;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        public AdapterGearedSearchOrderNumberDialogControllerStrategy(
            IAxis axis,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            CultureInfo cultureInfo)
        {
            _axis = axis;
            _cultureInfo = cultureInfo;
            _configInputBuilderFactory = configInputBuilderFactory;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        public FindAdapterGearedMotorByOrderNumberResult Result
        {
            get { return _result; }

            // Unlike the controllers' setters, this setter and those of State and Progress raise
            // their event on every assignment, even when the value is the same.
            private set
            {
                _result = value;
                ResultChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public SearchServiceState State
        {
            get { return _state; }
            private set
            {
                _state = value;
                StateChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public int Progress
        {
            get { return _progress; }
            private set
            {
                _progress = value;
                ProgressChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public event EventHandler InputChanged;

        /// <summary>
        /// A motor or converter is cached only when the axis currently has one. If the axis has no
        /// motor now, a motor cached by an earlier call stays in place, because nothing is cleared
        /// on this path.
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
            UnRegisterFromMotorEvents();
            UnRegisterFromConverterEvents();
        }

        /// <summary>
        /// Each call builds fresh config input builders with empty controller input lists. If the
        /// factory is null, both builders are null.
        /// </summary>
        public FindAdapterGearedMotorByOrderNumberInput GetInputData()
        {
            // The reader receives the cached _motor, so the result depends on whether
            // RegisterForEvents ran first.
            var serviceInputReaderFromAdapter = new ServiceInputReaderFromAdapter(_axis, _motor);
            var motorPortfolioSelectionSettings = serviceInputReaderFromAdapter.ReadMotorPortfolioSettings();
            var gearedDimensioningSpecifications = serviceInputReaderFromAdapter.ReadGearedDimensioningSpecifications();
            var auxiliaryInterfaces = _auxiliaryInterfacesFactory.Create(_axis);
            var motorConfigInputBuilder = _configInputBuilderFactory?.CreateForMotor(
                _axis.Id, new List<IConfigInputFromController>(), _cultureInfo);
            var adapterGearboxConfigInputBuilder = _configInputBuilderFactory?.CreateForAdapterGearbox4FindByOrderNumber(
                _axis.Id, new List<IConfigInputFromController>(), _cultureInfo);
            return new FindAdapterGearedMotorByOrderNumberInput(new OrderNumberInputs4Search(
                _orderNumberMotor,
                _shortOptionsMotor,
                _orderNumberGearBox,
                _shortOptionsGearBox),
                motorPortfolioSelectionSettings,
                gearedDimensioningSpecifications,
                adapterGearboxConfigInputBuilder,
                motorConfigInputBuilder,
                _cultureInfo,
                auxiliaryInterfaces.ConverterDataProvider,
                auxiliaryInterfaces.AxisData);
        }

        public ValidationState GetStateOfInputs()
        {
            // No validation is done here: every input combination is reported as valid.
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

        public void SetSearchServiceResult(FindAdapterGearedMotorByOrderNumberResult result)
        {
            Result = result;
        }

        public void SetOrderNumberAndShortOptionsToSearch(
            string orderNumberMotor,
            IList<string> shortOptionsMotor,
            string orderNumberGearBox,
            IList<string> shortOptionsGearBox)
        {
            _orderNumberMotor = orderNumberMotor;
            _shortOptionsMotor = shortOptionsMotor;
            _orderNumberGearBox = orderNumberGearBox;
            _shortOptionsGearBox = shortOptionsGearBox;
            // Listeners are told the search input changed. They are expected to call GetInputData
            // to pick up the new terms.
            InputChanged?.Invoke(this, System.EventArgs.Empty);
        }

        public void SetBaseTypeSolution(MotorInfo motorInfo, GearboxAndAdapterInfo gearboxAndAdapterInfo, IConfiguration configurationMotor, IConfiguration configurationGearBox)
        {
            SetBaseTypeAndOptions(motorInfo, gearboxAndAdapterInfo, configurationMotor, configurationGearBox);
        }

        /// <summary>
        /// The load factors are requested synchronously even when no motor is cached and nothing is
        /// written afterwards.
        /// </summary>
        internal void SetBaseTypeAndOptions(MotorInfo motorInfo, GearboxAndAdapterInfo gearboxAndAdapterInfo, IConfiguration configurationMotor, IConfiguration configurationGearBox)
        {
            var loadFactorsForSimpleSelection = GetLoadFactorsForSimpleSelection(motorInfo.BaseTypeInformation.DataId);

            // The brake is taken from the motor configuration's consequences, not from the gearbox
            // configuration.
            IDictionary<string, object> conqProp = configurationMotor.ConfigConsequence?.PrimaryConsequenceDictionary;
            // True only when the dictionary exists, contains BrakeID, and its value is a non-empty
            // string. A value of any other type becomes null through the as-cast and gives false.
            var hasBreak = conqProp != null &&
                conqProp.ContainsKey(ConfigurationConsequenceList.BrakeID)
                           && !string.IsNullOrEmpty(conqProp[ConfigurationConsequenceList.BrakeID] as string);
            // The guard checks the cached motor, but the write goes to the axis along with the
            // gearbox type id from the solution.
            if (_motor != null)
            {
                _axis.SetMotorWithOptions(
                    motorInfo.BaseTypeInformation,
                    loadFactorsForSimpleSelection,
                    configurationMotor,
                    configurationGearBox,
                    hasBreak,
                    gearboxAndAdapterInfo.GearboxTypeId);
            }
        }

        internal LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId)
        {
            var input = GetDefaultFactorsForSimpleSelectionInputFactory.GetInputData(
                motorProductDataId,
                _auxiliaryInterfacesFactory,
                _axis);
            // This call blocks until the service answers, and its result is used without a null
            // check.
            var getDefaultFactorsForSimpleSelectionResult = _getDefaultFactorsForSimpleSelection.RequestSync(input);
            // The four default factors are wrapped in SZDouble in this order: base-load speed,
            // base-load torque, overload speed, overload torque.
            return new LoadFactorsForSimpleSelection(
                new Siemens.Sizer.Significance.SZDouble(getDefaultFactorsForSimpleSelectionResult.BaseLoadSpeedFactor),
                new Siemens.Sizer.Significance.SZDouble(getDefaultFactorsForSimpleSelectionResult.BaseLoadTorqueFactor),
                new Siemens.Sizer.Significance.SZDouble(getDefaultFactorsForSimpleSelectionResult.OverloadSpeedFactor),
                new Siemens.Sizer.Significance.SZDouble(getDefaultFactorsForSimpleSelectionResult.OverloadTorqueFactor));
        }

        private void RegisterForMotorEvents(IMotor motor)
        {
            // Clearing first makes a repeated registration simply replace the cached motor. The
            // null check keeps it cleared when no motor is given.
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
            // Follows the same pattern as the motor: clear first, then cache a non-null converter.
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
