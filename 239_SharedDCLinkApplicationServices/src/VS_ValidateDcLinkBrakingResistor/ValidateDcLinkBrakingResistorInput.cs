/*
 * Holds the inputs for a DC link braking resistor check: power data, a list of braking module
 * data, DC link data for the braking module and an optional mean braking power switch. All four
 * values are set once in the constructor and exposed read-only. Clone rebuilds the object from
 * member clones, and Equals and GetHashCode compare it by the contents of its members rather than
 * by reference.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.DomainModel.BrakingResistor;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor
{
    public class ValidateDcLinkBrakingResistorInput : ICloneable<ValidateDcLinkBrakingResistorInput>
    {
        public ValidateDcLinkPowerSuitabilityInput PowerDataInput { get; }
        public IList<BrakingModuleValidationData> BrakingModules { get; }
        public DCLinkDataForBrakingModule DcLinkDataForBrakingModule { get; }
        /// <summary>
        /// Nullable, so a caller can leave the switch unset; null is a third state that equality
        /// treats as different from both true and false.
        /// </summary>
        public bool? MeanBrakingPowerEnabled { get; }
        
        public ValidateDcLinkBrakingResistorInput(ValidateDcLinkPowerSuitabilityInput powerDataInput,
            IList<BrakingModuleValidationData> brakingModules, DCLinkDataForBrakingModule dcLinkDataForBrakingModule,
            bool? meanBrakingPowerEnabled)
        {
            PowerDataInput = powerDataInput;
            BrakingModules = brakingModules;
            DcLinkDataForBrakingModule = dcLinkDataForBrakingModule;
            MeanBrakingPowerEnabled = meanBrakingPowerEnabled;
        }

        public ValidateDcLinkBrakingResistorInput Clone()
        {
            // The nullable bool is a value type, so it is passed as it is, while the reference
            // members go through the clone helpers.
            return new ValidateDcLinkBrakingResistorInput(PowerDataInput.CloneSafe(), BrakingModules.CloneList(),
                DcLinkDataForBrakingModule.CloneSafe(), MeanBrakingPowerEnabled);
        }

        protected bool Equals(ValidateDcLinkBrakingResistorInput other)
        {
            return other != null
                   && PowerDataInput.ObjectsEqual(other.PowerDataInput)
                   && BrakingModules.SequenceEqualSafe(other.BrakingModules)
                   && Equals(DcLinkDataForBrakingModule, other.DcLinkDataForBrakingModule)
                   && Equals(MeanBrakingPowerEnabled, other.MeanBrakingPowerEnabled);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ValidateDcLinkBrakingResistorInput);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(PowerDataInput, BrakingModules.GetEnumerableHashCode(), DcLinkDataForBrakingModule, MeanBrakingPowerEnabled);
        }
    }
}
