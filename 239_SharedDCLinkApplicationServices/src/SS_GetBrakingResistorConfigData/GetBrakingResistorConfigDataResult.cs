/*
 * Returns the braking resistor choices as a dictionary from a key object to a string, plus the
 * selected resistor key and the selected module id. All three members have public setters, so the
 * parameterless constructor leaves them null until they are assigned. Equality combines a sequence
 * comparison of the dictionaries with the two selections. The hash mixes a hash of the
 * dictionary's entries with the same two values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Siemens.Sizer.UnitHandling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData
{
    public class GetBrakingResistorConfigDataResult : EqualityComparerBase<GetBrakingResistorConfigDataResult>, ICloneable<GetBrakingResistorConfigDataResult>
    {

        public GetBrakingResistorConfigDataResult(Dictionary<object, string> resistors, object selectedResistorId, string selectedModuleId)
        {
            Resistors = resistors;
            SelectedResistorId = selectedResistorId;
            SelectedModuleId = selectedModuleId;
        }

        public GetBrakingResistorConfigDataResult()
        {
            
        }

        public Dictionary<object, string> Resistors { get; set; }

        public object SelectedResistorId { get; set; }

        public string SelectedModuleId { get; set; }

        public GetBrakingResistorConfigDataResult Clone()
        {
            // Keys and values go through the identity selectors k => k and v => v. The cast with
            // as yields null rather than throwing if the returned collection is not a
            // Dictionary<object, string>.
            return new GetBrakingResistorConfigDataResult(
                Resistors.CloneDictionary(k => k, v => v) as Dictionary<object, string>,
                SelectedResistorId, SelectedModuleId
            );
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((GetBrakingResistorConfigDataResult)obj);
        }

        /// <inheritdoc />
        protected bool Equals(GetBrakingResistorConfigDataResult other)
        {
            return this.Resistors.SequenceEqualSafe(other.Resistors) &&
                   this.SelectedResistorId == other.SelectedResistorId &&
                   this.SelectedModuleId == other.SelectedModuleId;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // A HashCode instance is filled with Add in the same order in which Equals compares
            // the fields.
            var hash = new HashCode();            
            hash.Add(Resistors.GetEnumerableHashCode());
            hash.Add(SelectedResistorId);
            hash.Add(SelectedModuleId);
            return hash.ToHashCode();
        }
    }
}
