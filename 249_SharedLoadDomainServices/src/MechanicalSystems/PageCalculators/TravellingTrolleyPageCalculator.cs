/*
 * Extends the common conveyor results with a read-only acceleration limit for a travelling
 * trolley, computed from the slope angle and the static friction coefficient. The base results are
 * computed first, and the limit is appended only when both inputs and the AccelerationLimit
 * definition exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators
{
	public class TravellingTrolleyPageCalculator : CommonConveyorPageCalculator
	{
		/// <summary>
		/// Gravitational acceleration used as the scale of the limit.
		/// </summary>
		private const double G = 9.81;
		private readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
		private readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;

        public TravellingTrolleyPageCalculator(MechanicalSystemDefinition mechanicalSystemDefinition, IReadOnlyList<ParameterValue> mechanicalSystemParameters)
            : base(mechanicalSystemDefinition, mechanicalSystemParameters)
        {
            _mechanicalSystemDefinition = mechanicalSystemDefinition;
            _mechanicalSystemParameters = mechanicalSystemParameters;
        }

        public override IList<ParameterValue> CalculateParameters()
		{
            IList<ParameterValue> parameterValues = base.CalculateParameters();
            ParameterValue? angle = GetParameterValue("Angle");
			ParameterValue? staticCoefficientOfFriction = GetParameterValue("StaticCoefficientOfFriction");
			ParameterDefinition? accelerationLimit = GetParameterDefinition("AccelerationLimit");

			// If any of the three is missing, the base results are returned without an
			// acceleration limit.
			if (angle == null || staticCoefficientOfFriction == null || accelerationLimit == null)
			{
				return parameterValues;
			}

			// A present parameter with a null Value converts to 0 here, so it still produces a
			// limit.
			double angleValue = Convert.ToDouble(angle.Value);
            double staticCoefficientOfFrictionValue = Convert.ToDouble(staticCoefficientOfFriction.Value);

            // Limit = g * cos(angle) * μ: angle 0 and μ 0.2 give 9.81 * 1 * 0.2 = 1.962.
            double result = G * Math.Cos(angleValue.AngleToRadian()) * staticCoefficientOfFrictionValue;

            ParameterValue parameterValue = new ParameterValue
			{
				IsReadOnly = true,
				Value = result,
				SigDigit = accelerationLimit.SignificantDigits,
				Name = accelerationLimit.Name
			};
			parameterValues.Add(parameterValue);

            return parameterValues;
		}

		/// <summary>
		/// Matches by exact name; returns the first match or null if none.
		/// </summary>
		private ParameterDefinition? GetParameterDefinition(string name)
		{
			return _mechanicalSystemDefinition?.Parameters.FirstOrDefault(x => x.Name.Equals(name));
		}

		private ParameterValue? GetParameterValue(string name)
		{
			return _mechanicalSystemParameters?.FirstOrDefault(x => x.Name.Equals(name));
		}
	}
}
