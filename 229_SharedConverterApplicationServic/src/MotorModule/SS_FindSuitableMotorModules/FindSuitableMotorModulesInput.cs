/*
 * Carries everything one motor module search needs: the module data source, the reserved devices
 * as device-id/order-number pairs, portfolio and product filter settings, an optional control mode
 * and simple load currents, plus the motor data and dimensioning specifications held by BaseInput.
 * All properties are read-only and set only in the constructor. Clone rebuilds an instance through
 * that constructor from copied members. Equals compares member by member, and GetHashCode combines
 * the same members.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_FindSuitableMotorModules
{
    public class FindSuitableMotorModulesInput : BaseInput, ICloneable<FindSuitableMotorModulesInput>
    {
        public IMotorModuleData MotorModuleData { get; }

        /// <summary>
        /// Filled from the constructor's reservedDMMs argument. The job matches each entry to a
        /// product by order number and keeps the entry's device id on the resulting base type.
        /// </summary>
        public IEnumerable<MotorModuleData> PossibleDMMs { get; }

        public MotorModulePortfolioSelectionSettings PortfolioSelectionSettings { get; }

        public ProductFilterSettings FilterSettings { get; }
        public SimpleLoadCurrents SimpleLoadCurrents { get; }
        /// <summary>
        /// Null means no mode was chosen. The job then falls back, for each product, to the lowest
        /// mode that product supports; it does the same when the chosen mode is unsupported.
        /// </summary>
        public ControlMode? ControlMode { get; }

        /// <summary>
        /// No argument is checked here. The job's CheckInputParameters rejects inputs whose module
        /// data, portfolio settings, motor data, filter settings or reserved list is null.
        /// </summary>
        public FindSuitableMotorModulesInput(IMotorModuleData motorModuleData, IEnumerable<MotorModuleData> reservedDMMs, 
            MotorModulePortfolioSelectionSettings portfolioSelectionSettings, IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
            ProductFilterSettings productFilterSettings, DimensioningSpecifications dimensioningSpecifications, ControlMode? controlMode,
            SimpleLoadCurrents simpleLoadCurrents)
            : base(null, motorData4ConverterDimensioning, dimensioningSpecifications)
        {
            MotorModuleData = motorModuleData;
            PossibleDMMs = reservedDMMs;
            PortfolioSelectionSettings = portfolioSelectionSettings;
            FilterSettings = productFilterSettings;
            ControlMode = controlMode;
            SimpleLoadCurrents = simpleLoadCurrents;
        }

        /// <summary>
        /// The arguments follow the constructor's parameter order, so a change to that order must
        /// be repeated here. ControlMode is a nullable enum and is passed on as is.
        /// </summary>
        public FindSuitableMotorModulesInput Clone()
        {
            return new FindSuitableMotorModulesInput(
                MotorModuleData.CloneSafe(),
                PossibleDMMs.CloneEnumerable(),
                PortfolioSelectionSettings.CloneSafe(),
                MotorData4ConverterDimensioning.CloneSafe<IMotorData4ConverterDimensioning>(),
                FilterSettings.CloneSafe(),
                DimensioningSpecifications.CloneSafe(),
                ControlMode,
                SimpleLoadCurrents.CloneSafe());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not FindSuitableMotorModulesInput other)
                return false;

            // Compares the members that BaseInput holds before comparing this class's own members.
            if (!base.Equals(other))
                return false;

            if (!PortfolioSelectionSettings.ObjectsEqual(other.PortfolioSelectionSettings))
                return false;

            if (!MotorModuleData.ObjectsEqual(other.MotorModuleData))
                return false;

            // The comparison is by order, so the same reserved entries listed in a different order
            // make two inputs unequal.
            if (!PossibleDMMs.SequenceEqualSafe(other.PossibleDMMs))
                return false;

            if (!FilterSettings.ObjectsEqual(other.FilterSettings))
                return false;

            if (!ControlMode.ObjectsEqual(other.ControlMode))
                return false;

            if (!SimpleLoadCurrents.ObjectsEqual(other.SimpleLoadCurrents))
                return false;

            return true;
        }

        /// <summary>
        /// Combines the member hash codes. PossibleDMMs is hashed by its elements in order,
        /// matching the sequence comparison in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                base.GetHashCode(),
                MotorModuleData,
                PossibleDMMs.GetEnumerableHashCode(),
                PortfolioSelectionSettings,
                FilterSettings,
                ControlMode,
                SimpleLoadCurrents
            );
        }
    }
}
