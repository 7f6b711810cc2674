/*
 * Derives a rack-and-pinion drive diameter from whichever pinion inputs the selector data names.
 * Subclasses pass in the system definition, the entered parameter values and the selector map, and
 * GetCalculatedDiameter reads all three. The selector picks one of three formulas, the parameter
 * list supplies the inputs, and the definition supplies the name and significant digits of the
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public class RackAndPinionBase
    {
        protected readonly MechanicalSystemDefinition _mechanicalSystemDefinition;
        protected readonly IReadOnlyList<ParameterValue> _mechanicalSystemParameters;
        /// <summary>
        /// Maps selector keys to the chosen option; only the "DiameterDrive" key is read here, and
        /// a null map is treated like a missing key.
        /// </summary>
        protected readonly IReadOnlyDictionary<string, string> _selectorData;

        protected RackAndPinionBase(MechanicalSystemDefinition mechanicalSystemDefinition, IReadOnlyList<ParameterValue> mechanicalSystemParameters, IReadOnlyDictionary<string, string> selectorData)
        {
            _mechanicalSystemDefinition = mechanicalSystemDefinition;
            _mechanicalSystemParameters = mechanicalSystemParameters;
            _selectorData = selectorData;
        }

        /// <summary>
        /// Returns a read-only value, or null when the selector is absent or holds none of
        /// "Module", "ToothPitch" or "Circumference".
        /// </summary>
        protected ParameterValue GetCalculatedDiameter()
        {
            // First throws if the definition has no "DiameterDrive" parameter, and it runs before
            // the selector is checked, so even the null-returning path needs that definition.
            var diameterDriveParamDef = _mechanicalSystemDefinition.Parameters.First(x => x.Name == "DiameterDrive");

            if (_selectorData != null && _selectorData.ContainsKey("DiameterDrive") && _selectorData["DiameterDrive"] == "Module")

            {
                var pinionNumberOfTeeth = _mechanicalSystemParameters
                    .FirstOrDefault(x => x.Name.Equals("PinionNumberOfTeeth"))?.Value;
                var pinionModule = _mechanicalSystemParameters
                    .FirstOrDefault(x => x.Name.Equals("PinionModule"))?.Value;

                // Stays null when either input is missing, so the returned value carries the name
                // but no number.
                double? diameterDrive = null;
                if (pinionNumberOfTeeth != null
                    && pinionModule != null)
                {
                    // Diameter equals teeth times module, e.g. 20 teeth with module 2 give 40.
                    var diameterDriveModule = pinionNumberOfTeeth * pinionModule;
                    diameterDrive = (double)diameterDriveModule;
                   
                }

                return new ParameterValue()
                {
                    Value = diameterDrive,
                    IsReadOnly = true,
                    Name = diameterDriveParamDef.Name,
                    SigDigit = diameterDriveParamDef.SignificantDigits
                };

            }
            
            if (_selectorData != null && _selectorData.ContainsKey("DiameterDrive") && _selectorData["DiameterDrive"] == "ToothPitch")
            {
                var pinionNumberOfTeeth = _mechanicalSystemParameters
                    .FirstOrDefault(x => x.Name.Equals("PinionNumberOfTeeth"))?.Value;
                var pinionToothPitch = _mechanicalSystemParameters
                    .FirstOrDefault(x => x.Name.Equals("PinionToothPitch"))?.Value;
                double? diameterDrive=null;
                if (pinionNumberOfTeeth != null
                    && pinionToothPitch != null)
                {
                    // Pitch times teeth is the circumference, and dividing by pi gives the
                    // diameter: 20 teeth at pitch 6.2832 give about 40.
                    var diameterDriveTooth = pinionToothPitch * pinionNumberOfTeeth / System.Math.PI;
                    diameterDrive = (double)diameterDriveTooth;
                }

                return new ParameterValue()
                {
                    Value = diameterDrive,
                    IsReadOnly = true,
                    Name = diameterDriveParamDef.Name,
                    SigDigit = diameterDriveParamDef.SignificantDigits
                };
            }
            
            if (_selectorData != null && _selectorData.ContainsKey("DiameterDrive") && _selectorData["DiameterDrive"] == "Circumference")
            {
                var pinionCircumference = _mechanicalSystemParameters
                    .FirstOrDefault(x => x.Name.Equals("PinionCircumference"))?.Value;
                double? diameterDrive=null;
                if (pinionCircumference != null)
                {
                    // For example, a circumference of 125.66 gives a diameter of about 40.
                    var diameterDriveCircumference = pinionCircumference / System.Math.PI;
                    diameterDrive = (double)diameterDriveCircumference;
                }

                return new ParameterValue()
                {
                    Value = diameterDrive,
                    IsReadOnly = true,
                    Name = diameterDriveParamDef.Name,
                    SigDigit = diameterDriveParamDef.SignificantDigits
                };
            }

            // Selector values are compared exactly, so different casing or an unknown option ends
            // here.
            return null;
        }
    }
}
