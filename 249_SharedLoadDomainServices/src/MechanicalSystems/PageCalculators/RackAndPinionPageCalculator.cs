/*
 * Derives read-only rack and pinion values from the entered parameters and the InertiaWheel
 * selector. With "ByDensity" it first computes one pinion's mass, and with "ByMass" or "ByDensity"
 * it then computes the wheel inertia from that mass, the pinion count and the drive diameter. The
 * blocks must run in this order, because the inertia step reads the mass from the list the first
 * step filled. The base class supplies a calculated diameter, used when no DiameterDrive is
 * entered and appended to the output.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Load.DomainServices.MechanicalSystems.PageCalculators
{
    public sealed class RackAndPinionPageCalculator : RackAndPinionBase, IMechanicalPageCalculator
    {
        public RackAndPinionPageCalculator(MechanicalSystemDefinition mechanicalSystemDefinition, IReadOnlyList<ParameterValue> mechanicalSystemParameters, IReadOnlyDictionary<string, string> selectorData)
            : base(mechanicalSystemDefinition, mechanicalSystemParameters, selectorData) { }

        /// <summary>
        /// The returned list holds, in order, the pinion mass, the wheel inertia and the calculated
        /// diameter, each present only when its condition holds.
        /// </summary>
        public IList<ParameterValue> CalculateParameters()
        {
            IList<ParameterValue> parameterValues = new List<ParameterValue>();

            // A null selector dictionary or missing key skips both derived values.
            if (_selectorData != null && _selectorData.ContainsKey("InertiaWheel") && _selectorData["InertiaWheel"] == "ByDensity")
            {
                // This is the MassOfOnePinion definition; its name and significant digits label
                // the output, and First throws if the system does not define it.
                ParameterDefinition inertiaInternalTour = _mechanicalSystemDefinition.Parameters.First(x => x.Name == "MassOfOnePinion");

                //calculate mass of one pinion
                double? pinionDensity = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("PinionDensity"))?.Value;
                double? heightOfCylinder = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("HeightOfThePinionCylinder"))?.Value;
                double? diameterDrive = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("DiameterDrive"))?.Value;

                // An entered DiameterDrive wins over the calculated one.
                if (diameterDrive == null)
                {
                    diameterDrive = GetCalculatedDiameter()?.Value;
                }

                double volume = 0;
                // If any input is missing the mass is still output as 0.
                if (pinionDensity != null && heightOfCylinder != null && diameterDrive != null)
                {
                    //build pinion mass with density
                    pinionDensity *= 1000;
                    // The variable ends up holding a mass, not a volume: d 0.1, h 0.02 and density
                    // 7.85 give π * 0.05² * 0.02 * 7850 ≈ 1.233.
                    volume = (double)(Math.PI * Math.Pow(Convert.ToDouble(diameterDrive / 2), 2) * heightOfCylinder);
                    volume = (double)(volume * pinionDensity);
                }

                parameterValues.Add(new ParameterValue
                {
                    Value = volume,
                    IsReadOnly = true,
                    Name = inertiaInternalTour.Name,
                    SigDigit = inertiaInternalTour.SignificantDigits
                });
            }

            //calculate internal tour
            if (_selectorData != null && _selectorData.ContainsKey("InertiaWheel") && (_selectorData["InertiaWheel"] == "ByMass" || _selectorData["InertiaWheel"] == "ByDensity"))
            {

                // Here the definition really is InertiaWheel; First throws if it is absent.
                ParameterDefinition inertiaInternalTour = _mechanicalSystemDefinition.Parameters.First(x => x.Name == "InertiaWheel");

                //calculate total mass
                double? numberOfPinions = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("NumberOfPinions"))?.Value;
                // A mass computed above takes precedence over one the user entered.
                double? singlePinionMass = parameterValues.FirstOrDefault(x => x.Name.Equals("MassOfOnePinion"))?.Value ?? _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("MassOfOnePinion"))?.Value;
                double? diameterDrive = _mechanicalSystemParameters.FirstOrDefault(x => x.Name.Equals("DiameterDrive"))?.Value;

                if (diameterDrive == null)
                {
                    diameterDrive = GetCalculatedDiameter()?.Value;
                }

                if (singlePinionMass == null)
                {
                    singlePinionMass = parameterValues.FirstOrDefault(x => x.Name.Equals("MassOfOnePinion"))?.Value;
                }

                double intertiaInternalTour = 0;
                // Example: mass 1.233, 2 pinions and d 0.1 give 0.5 * 1.233 * 2 * 0.05² ≈ 0.00308;
                // with any input missing, 0 is output.
                if (numberOfPinions != null && singlePinionMass != null && diameterDrive != null)
                {
                    // 1/2 * total mass of pinion * crad^2
                    intertiaInternalTour = 0.5 * (double)singlePinionMass * (double)numberOfPinions * Math.Pow(Convert.ToDouble(diameterDrive / 2), 2);
                }

                parameterValues.Add(new ParameterValue
                {
                    Value = intertiaInternalTour,
                    IsReadOnly = true,
                    Name = inertiaInternalTour.Name,
                    SigDigit = inertiaInternalTour.SignificantDigits
                });
            }

            // Added in every selector mode, including when neither derived value was computed.
            ParameterValue? calcultatedDiameter = GetCalculatedDiameter();
            if (calcultatedDiameter != null)
            {
                parameterValues.Add(calcultatedDiameter);
            }
            return parameterValues;
        }
    }
}
