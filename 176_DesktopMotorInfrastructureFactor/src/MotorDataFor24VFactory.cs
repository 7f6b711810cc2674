/*
 * Builds one auxiliary-current data provider for a list of axes and hands it out under two factory
 * interfaces. Each axis id is looked up in the project and reduced to a small record: whether the
 * axis drives a linear motor, whether its motor is an alien one, and the selected order number.
 * The records are paired with their ids in input order and passed to the provider together with
 * both motor database adapters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class MotorDataFor24VFactory : IMotorDataFor24vFactory, IMotorDataForMomo24VFactory
    {
        private IDBAdapterForMotors DbAdapterForMotors { get; }

        private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

        private readonly IReadOnlyProject _project;

        public MotorDataFor24VFactory(IReadOnlyProject project, IDBAdapterForMotors dbAdapterForMotors, IDBAdapterForLinearMotors dbAdapterForLinearMotors)
        {
            _project = project;
            // The motor database adapter is required. A null one throws ArgumentNullException
            // here, so a factory never exists without it.
            DbAdapterForMotors = dbAdapterForMotors ?? throw new ArgumentNullException(nameof(dbAdapterForMotors));
            DbAdapterForLinearMotors = dbAdapterForLinearMotors;
        }
        #region IMotorDataFor24VFactory

        /// <summary>
        /// Each call builds a fresh provider from the current project state. Nothing is cached
        /// between calls.
        /// </summary>
        public IMotorDataFor24v GetMotorDataFor24V(IReadOnlyList<string> axesIds)
        {
            return Create(axesIds);
        }

        #endregion

        #region IMotorDataForMomo24VFactory

        public Shared.Converter.DomainServices.Interfaces.MotorModule.IMotorDataForMomo24V GetMotorDataForMomo24V(IReadOnlyList<string> axesIds)
        {
            return Create(axesIds);
        }

        #endregion
        private AuxiliaryCurrentDataProvider Create(IReadOnlyList<string> axesIds)
        {
            // A null list throws before any project lookup. An empty list yields a provider with
            // no axes.
            ArgumentNullException.ThrowIfNull(axesIds);

            // The capacity is preset to the id count. Entries keep the order of axesIds, and
            // duplicate ids stay as separate entries.
            List<(string AxisId, SelectedMotorInfo4AuxCurrent MotorInfo)> axes = new(axesIds.Count);
            foreach (string axisId in axesIds)
            {
                // The axis is used without a null check, so every id is expected to resolve to an
                // axis in the project.
                SelectedMotorInfo4AuxCurrent selectedMotorInfo4AuxCurrent = GetMotorInfo4AuxCurrent(_project.GetAxis(axisId));
                axes.Add((axisId, selectedMotorInfo4AuxCurrent));
            }

            return new AuxiliaryCurrentDataProvider(DbAdapterForMotors, DbAdapterForLinearMotors, axes);
        }

        /// <summary>
        /// Static and free of instance state, so it depends only on the given axis.
        /// </summary>
        internal static SelectedMotorInfo4AuxCurrent GetMotorInfo4AuxCurrent(IReadOnlyAxis axis)
        {
            bool isAxis4LinearMotor = axis.IsAxis4LinearMotor();
            bool isAxisWithAlienMotor = axis.IsAxisWithAlienMotor();
            string selectedMotorOrderNumber = null;

            if (isAxisWithAlienMotor)
            {
                selectedMotorOrderNumber = axis.GetAlienMotor()?.GetOrderNumber();
            }
            else
            {
                // For a catalogue motor, the order number comes from the first PrimaryProduct
                // article in the motor container. A missing motor or container gives null through
                // the null-conditional chain.
                selectedMotorOrderNumber = axis.GetMotor()?.GetArticlesFromMotorContainer()
                    ?.FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct).OrderNumber;
            }

            // A null order number becomes an empty string, so the record never carries null. For
            // example, an alien axis without an alien motor gives (its linear flag, true, "").
            return new SelectedMotorInfo4AuxCurrent(isAxis4LinearMotor, isAxisWithAlienMotor, selectedMotorOrderNumber ?? string.Empty);
        }
    }
}
