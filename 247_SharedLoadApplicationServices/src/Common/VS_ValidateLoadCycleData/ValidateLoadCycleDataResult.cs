/*
 * Carries a single flag that tells whether the load cycle passed validation, with value equality
 * on that flag and a Clone that copies it. The parameterless constructor leaves the flag false,
 * and the validation job returns that result when it has nothing to validate.
 */
using Shared.Common.DomainModel;
using System;

namespace Shared.Load.ApplicationServices.Common.VS_ValidateLoadCycleData
{
    public class ValidateLoadCycleDataResult : ICloneable<ValidateLoadCycleDataResult>, IEquatable<ValidateLoadCycleDataResult>
    {
        public bool LoadCycleIsValid { get; set; }

        public ValidateLoadCycleDataResult()
        {
            
        }

        public ValidateLoadCycleDataResult(bool loadCycleIsValid)
        {
            LoadCycleIsValid = loadCycleIsValid;
        }

        #region Overrides of Object

        public ValidateLoadCycleDataResult Clone()
        {
            return new ValidateLoadCycleDataResult(LoadCycleIsValid);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The as-cast turns an object of another type into null, so the typed overload returns
            // false for it.
            return Equals(obj as ValidateLoadCycleDataResult);
        }

        public bool Equals(ValidateLoadCycleDataResult other)
        {
            return other != null && LoadCycleIsValid == other.LoadCycleIsValid;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(LoadCycleIsValid);
        }

        #endregion
    }
}
