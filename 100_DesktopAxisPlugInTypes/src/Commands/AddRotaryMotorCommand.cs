/*
 * Adds a rotary motor to an axis from the project tree and then opens the motor configuration for
 * it. IsVisible and CanExecuteInternal both check that the axis has no device of the rotary motor
 * type, so the command is not offered for an axis that already has one. OnCommandExecute runs
 * InnerAction inside a SizerDelegateCommand. InnerAction resolves the axis, computes the
 * traversing distance and the axis data for motors, and asks the axis to create the motor. The
 * created device comes back through a captured local, and the statistic and navigation happen only
 * when a device was returned.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Backend;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Factories.ProgramModuleFactories;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using SharedAxis = Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Axis.PlugIn.Types.Commands
{
    internal sealed class AddRotaryMotorCommand : ProjectTreeCommandBase
    {
        private readonly INameService _nameService;
        private readonly INavigationService _navigationService;
        private readonly ISizerModuleNameResolver _moduleNameResolver;
        private readonly IProject _project;
        private readonly IStatisticService _statisticService;
        private readonly IDimSpecDataProvider _dimSpecDataProvider;
        private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;
        private readonly IFeatureToggleState _featureToggleState;
        private readonly ICalculateTraversingDistanceInputFactory _calculateTraversingDistanceInputFactory;
        /// <summary>
        /// Job that computes the traversing distance; its result is passed to CreateMotor.
        /// </summary>
        private readonly IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult>
            _calculateTraversingDistanceJob;


        public AddRotaryMotorCommand(INameService nameService, INavigationService navigationService,
            ISizerModuleNameResolver moduleNameResolver, IProject project, IStatisticService statisticService,
            IDimSpecDataProvider dimSpecDataProvider, IAxisDataForMotorFactory axisDataForMotorFactory,
            IFeatureToggleState featureToggleState,
            ICalculateTraversingDistanceInputFactory calculateTraversingDistanceInputFactory,
            IServiceJobEx<CalculateTraversingDistanceInput, CalculateTraversingDistanceResult>
                calculateTraversingDistanceJob)
        {
            _nameService = nameService;
            _navigationService = navigationService;
            _moduleNameResolver = moduleNameResolver;
            _project = project;
            _statisticService = statisticService;
            _dimSpecDataProvider = dimSpecDataProvider;
            _axisDataForMotorFactory = axisDataForMotorFactory;
            _featureToggleState = featureToggleState;
            _calculateTraversingDistanceInputFactory = calculateTraversingDistanceInputFactory;
            _calculateTraversingDistanceJob = calculateTraversingDistanceJob;
        }

        public override string TextId => "ID_AddMotor";

        protected override string IconResourceName => "PlusDarkIcon";

        /// <summary>
        /// Hidden as soon as the axis group holds a device of the rotary motor type.
        /// </summary>
        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            return group.GetDeviceOfTypeInAxis(RotaryMotorDeviceType.SizerDeviceTypeId) == null;
        }

        protected override void OnCommandExecute(object obj)
        {
            // Stays null when the guard fails, the parameter is not an accessor, or no standard
            // supply system is found.
            IReadOnlyDevice createdDevice = null;
            new SizerDelegateCommand("ID_AddMotor", (g, a) =>
            {
                createdDevice = InnerAction(g, a, _nameService);
            }, CanExecuteInternal).Execute(obj);

            // The statistic and navigation apply only to a motor that was actually created.
            if (createdDevice != null)
            {
                _statisticService.Record(StatisticEventId.ObjectCreationViaProjectTree,
                    new Dictionary<string, string>
                    {
                        { "Object Type", "Motor" }
                    });

                // Opens the new device in the full name resolved for the MotorConfigure module.
                _navigationService.Navigate(createdDevice, _moduleNameResolver
                    .ResolveFullName(SizerModule.MotorConfigure));
            }
        }

        private IReadOnlyDevice InnerAction(IGraph graph,
            object parameter, INameService nameService)
        {
            // The guard is checked again inside the command with the command's graph, so no second
            // motor is created.
            if (!CanExecuteInternal(graph, parameter))
                return null;

            var reader = parameter as IReadOnlyAccessor;
            // CanExecuteInternal returns true for a non-accessor parameter, but no motor can be
            // created without an axis id, so null is returned here.
            if (reader == null)
                return null;

            var axisId = reader.Id;
            _ = graph.GetExtensibleGroup(axisId);
            // With no project, axis is null; the null-conditional chain below then yields a null
            // supply system.
            SharedAxis.IAxis axis = _project?.GetAxis(axisId);
            
            // Null if the axis, its portfolio settings or the supply system is missing.
            StandardSupplySystem? standardSupplySystem = axis?.GetPortfolioSettings()?.GetStandardSupplySystem();
            CalculateTraversingDistanceInput calculateTraversingDistanceInput =
                _calculateTraversingDistanceInputFactory.Create(axisId);

            // The job runs with CancellationToken.None, so it cannot be cancelled from here.
            CalculateTraversingDistanceResult calculateTraversingDistanceResult = _calculateTraversingDistanceJob.Execute(
                calculateTraversingDistanceInput, null, CancellationToken.None);
            
            IAxisDataForMotors axisDataForMotor = _axisDataForMotorFactory.GetAxisDataForMotor(axisId);

            // This check also covers a null axis, so axis is never null at CreateMotor.
            if (standardSupplySystem == null)
                return null;
            var motorId = axis.CreateMotor(graph, axisId, _dimSpecDataProvider, calculateTraversingDistanceResult, axisDataForMotor);
            // CreateMotor returns an id, and the device is read back from the same graph.
            return graph.GetDevice(motorId);
        }

        /// <summary>
        /// Returns true for a null or non-accessor parameter. For an accessor, it returns false
        /// when that axis already has a rotary motor device and true otherwise.
        /// </summary>
        private static bool CanExecuteInternal(IReadOnlyGraph graphAccessor, object parameter)
        {
            var reader = parameter as IReadOnlyAccessor;
            if (reader == null)
                return true;

            var axisId = reader.Id;
            return graphAccessor.GetDeviceOfTypeInAxis(axisId,
                RotaryMotorDeviceType.SizerDeviceTypeId) == null;
        }
    }
}
