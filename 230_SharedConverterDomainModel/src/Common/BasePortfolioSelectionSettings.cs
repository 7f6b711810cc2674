/*
 * Holds the settings used when selecting converters from the portfolio: motor solution, ambient
 * conditions, voltage data, the series list and the speed control mode. The values are fixed at
 * construction, and Equals and GetHashCode use all five, so two settings objects with the same
 * content count as equal.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.Converter.DomainModel.Common
{
    /// <summary>
    /// Base class for the portfolio of different converter types.
    /// </summary>
    public abstract class BasePortfolioSelectionSettings : EqualityComparerBase<BasePortfolioSelectionSettings>
    {
        #region Properties

        public MotorSolution MotorSolution { get; }
        public AmbientConditions AmbientConditions { get; }
        public IReadOnlyList<int> Series { get; }
        public ConverterVoltageData ConverterVoltageData { get; }
        public TechnologySpeedControlMode SpeedControlMode { get; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Constructor of the base class for the portfolio of different converter types.
        /// </summary>
        /// <param name="motorSolution"></param>
        /// <param name="ambientConditions"></param>
        /// <param name="converterVoltageData"></param>
        /// <param name="series"></param>
        protected BasePortfolioSelectionSettings(MotorSolution motorSolution, Shared.Common.DomainModel.Commons.AmbientConditions ambientConditions, ConverterVoltageData converterVoltageData, IReadOnlyList<int> series, TechnologySpeedControlMode speedControlMode)
        {
            // The constructor stores its arguments unchecked, and Series keeps the caller's list
            // instance.
            MotorSolution = motorSolution;
            AmbientConditions = ambientConditions;
            ConverterVoltageData = converterVoltageData;
            Series = series;
            SpeedControlMode = speedControlMode;
        }

        #endregion Constructor

        #region Overrides

        public override int GetHashCode()
        {
            // All five values fit into one HashCode.Combine call; Series is first reduced with
            // GetEnumerableHashCode so that its content, not the list object, feeds the hash.
            return System.HashCode.Combine(MotorSolution, AmbientConditions, ConverterVoltageData, Series.GetEnumerableHashCode(), SpeedControlMode);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any subclass of BasePortfolioSelectionSettings passes this check, and the comparison
            // below only looks at the base properties.
            if (obj is not BasePortfolioSelectionSettings otherPortfolioSelectionSettings)
            {
                return false;
            }

            // Ambient conditions and voltage data use ObjectsEqual, the Series lists
            // SequenceEqualSafe, and MotorSolution and SpeedControlMode plain ==.
            return this.AmbientConditions.ObjectsEqual(otherPortfolioSelectionSettings.AmbientConditions) &&
                this.MotorSolution == otherPortfolioSelectionSettings.MotorSolution &&
                this.Series.SequenceEqualSafe(otherPortfolioSelectionSettings.Series) &&
                this.ConverterVoltageData.ObjectsEqual(otherPortfolioSelectionSettings.ConverterVoltageData) &&
                this.SpeedControlMode == otherPortfolioSelectionSettings.SpeedControlMode;
        }

        #endregion Overrides
    }
}
