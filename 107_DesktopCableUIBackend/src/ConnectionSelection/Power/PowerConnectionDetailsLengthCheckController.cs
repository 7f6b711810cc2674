/*
 * Checks the lengths of an axis's power cable connection against the length the motor and
 * converter allow. UpdateContent builds the input from the cable selection in the settings, the
 * selected motor and converter info and a permissible length provider. It calls the length check
 * service synchronously and stores the result. GetConnectionLengthCheckDetails then turns the
 * stored result into a display item for each cable segment, plus the physical, effective and
 * permissible lengths and the overall check result. Whether the axis belongs to a drive system
 * decides which converter info factory and which permissible length factory are used.
 */
using Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel.ConnectionSelection.Power;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Cable.UI.Backend.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.Infrastructure.Globalization;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using System.Collections.Generic;
using System.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
    public class PowerConnectionDetailsLengthCheckController : IPowerConnectionDetailsLengthCheckController
    {
        /// <summary>
        /// Holds the result of the most recent UpdateContent call, which
        /// CreateConnectionLengthCheckDetails reads.
        /// </summary>
        private GetPowerConnectionLengthCheckDetailsResult _getLengthCheckDetailsResult;

        /// <summary>
        /// All nine arguments are checked for null before any is stored; the culture is later
        /// handed to the permissible length provider factories.
        /// </summary>
        public PowerConnectionDetailsLengthCheckController(ISS_GetPowerConnectionLengthCheckDetails getPowerConnectionLengthCheckDetails,
            ISelectedMotorInfoFactory selectedMotorInfoFactory,
            ISelectedConverterInfoFactory selectedConverterInfoFactory,
            ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
            IPermissibleCableLengthProviderFactory permissibleCableLengthProviderFactory,
            IPermissibleCableLengthProvider4DriveSystemFactory permissibleCableLengthProviderFactory4DriveSystem,
            IReadOnlyAxis axis,
            IPowerConnectionSettingsProvider settingsProvider,
            CultureInfo cultureInfo)
        {
            Precondition.IsNotNull(getPowerConnectionLengthCheckDetails, nameof(getPowerConnectionLengthCheckDetails));
            Precondition.IsNotNull(selectedMotorInfoFactory, nameof(selectedMotorInfoFactory));
            Precondition.IsNotNull(selectedConverterInfoFactory, nameof(selectedConverterInfoFactory));
            Precondition.IsNotNull(selectedConverterInfoFactory4DriveSystem, nameof(selectedConverterInfoFactory4DriveSystem));
            Precondition.IsNotNull(permissibleCableLengthProviderFactory, nameof(permissibleCableLengthProviderFactory));
            Precondition.IsNotNull(permissibleCableLengthProviderFactory4DriveSystem, nameof(permissibleCableLengthProviderFactory4DriveSystem));
            Precondition.IsNotNull(axis, nameof(axis));
            Precondition.IsNotNull(settingsProvider, nameof(settingsProvider));
            Precondition.IsNotNull(cultureInfo, nameof(CultureInfo));
            GetPowerConnectionLengthCheckDetails = getPowerConnectionLengthCheckDetails;
            SelectedMotorInfoFactory = selectedMotorInfoFactory;
            SelectedConverterInfoFactory = selectedConverterInfoFactory;
            SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
            PermissibleCableLengthProviderFactory = permissibleCableLengthProviderFactory;
            PermissibleCableLengthProviderFactory4DriveSystem = permissibleCableLengthProviderFactory4DriveSystem;
            Axis = axis;
            SettingsProvider = settingsProvider;
            CultureInfo = cultureInfo;
        }

        private IReadOnlyAxis Axis { get; }

        public IPowerConnectionSettingsProvider SettingsProvider { get; }

        private CultureInfo CultureInfo { get; }

        public GetPowerConnectionLengthCheckDetailsResult GetLengthCheckDetailsResult
        {
            get => _getLengthCheckDetailsResult;
            set
            {
                // The stored result is replaced only when the default comparer reports a different
                // value; the setter has no other effect.
                if (!EqualityComparer<GetPowerConnectionLengthCheckDetailsResult>.Default.Equals(_getLengthCheckDetailsResult, value))
                {
                    _getLengthCheckDetailsResult = value;
                }
            }
        }

        /// <summary>
        /// Builds a display item for each entry in SelectedCableLengths, kept in the same order.
        /// For example, two cables of 10 and 5 give two items, each labelled with the text id of
        /// its cable type. If there are no selected lengths, the list is empty but the three
        /// summary lengths are still built.
        /// </summary>
        private LengthCheckDetails CreateConnectionLengthCheckDetails()
        {
            List<SingleDetailInfo> cableInfos = new();
            foreach (var singleCableLengthResult in GetLengthCheckDetailsResult.CheckResult.SelectedCableLengths)
            {
                cableInfos.Add(new SingleDetailInfo(singleCableLengthResult.cableType.GetTextId(),
                    singleCableLengthResult.length.Value));
            }

            SingleDetailInfo physicalLength = new SingleDetailInfo(ParameterLiterals.ID_PhysicalCableLength,
                GetLengthCheckDetailsResult.CheckResult.PhysicalLength);
            SingleDetailInfo effectiveLength = new SingleDetailInfo(ParameterLiterals.ID_EffectiveCableLength,
                GetLengthCheckDetailsResult.CheckResult.EffectiveLength);
            // A missing permissible length becomes a null value, while the physical and effective
            // lengths are passed on as stored.
            SingleDetailInfo permissibleLength = new SingleDetailInfo(ParameterLiterals.ID_PermissibleCableLength,
                GetLengthCheckDetailsResult.CheckResult.PermissibleCableLength?.Value);


            return new LengthCheckDetails(cableInfos, physicalLength, effectiveLength, permissibleLength,
                GetLengthCheckDetailsResult.CheckResult.CheckResult);
        }

        /// <summary>
        /// Rebuilds the details from the stored result on every call; nothing is cached.
        /// </summary>
        public LengthCheckDetails GetConnectionLengthCheckDetails()
        {
            return CreateConnectionLengthCheckDetails();
        }

        public void UpdateContent()
        {
            // Blocks until the service returns, then replaces the stored result.
            GetLengthCheckDetailsResult = CallServicePowerConnectionVariantsResult();
        }

        private ISS_GetPowerConnectionLengthCheckDetails GetPowerConnectionLengthCheckDetails { get; }

        public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
        public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }

        public ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem
        {
            get;
        }

        private IPermissibleCableLengthProviderFactory PermissibleCableLengthProviderFactory { get; }

        private IPermissibleCableLengthProvider4DriveSystemFactory PermissibleCableLengthProviderFactory4DriveSystem { get; }

        public GetPowerConnectionLengthCheckDetailsInput GetPowerConnectionLengthCheckDetailsInputData()
        {
            // The cable selection is read from the settings on every call, so the input reflects
            // the latest choice.
            CableSelection cableSelection = SettingsProvider.GetActualPowerConnectionSelection().CableSelection;

            // The helper turns the cable selection into the connection length infos passed to the
            // service.
            ConnectionLengthInfoHelper connectionLengthInfoHelper = new(true, cableSelection);

            var selectedMotorInfo = SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id);
            // This and the next line test the same axis property, so the converter info and the
            // permissible length provider always come from the same kind of source, drive system
            // or not.
            var selectedConverterInfo = Axis.IsAxis4DriveSystem() ? SelectedConverterInfoFactory4DriveSystem.GetSelectedConverterInfo(Axis.Id) : SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id);
            var permissibleCableLengthProvider = Axis.IsAxis4DriveSystem()? PermissibleCableLengthProviderFactory4DriveSystem.GetPermissibleCableLengthProvider(Axis.Id, CultureInfo) : PermissibleCableLengthProviderFactory.GetPermissibleCableLengthProvider(Axis.Id, CultureInfo);
            return new GetPowerConnectionLengthCheckDetailsInput(connectionLengthInfoHelper.GetConnectionLengthInfos(),
                new SelectedProductInfoAtCableEnds(selectedMotorInfo, selectedConverterInfo),
                permissibleCableLengthProvider);
        }

        /// <summary>
        /// Despite its name, this calls the length check service and builds a new input on every
        /// call.
        /// </summary>
        private GetPowerConnectionLengthCheckDetailsResult CallServicePowerConnectionVariantsResult()
        {
            return GetPowerConnectionLengthCheckDetails.RequestSync(GetPowerConnectionLengthCheckDetailsInputData());
        }
    }
}
