/*
 * Holds what a mechanical system calculation returns: the parameter values, the parameter
 * definitions with dependencies, and separate consistency results for the parameters and the
 * transmission. All four are read-only and set once through the constructor, which Newtonsoft.Json
 * also uses when deserializing by matching parameter names to the properties. Equality compares
 * the two lists through SequenceEqualSafe and the two validation results through their ==
 * operator. The hash code combines the same four parts, so equal results hash alike.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using System.Collections.Generic;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateMechanicalSystem
{
    public sealed class CalculateMechanicalSystemResult :
        ICloneable<CalculateMechanicalSystemResult>,
        IEquatable<CalculateMechanicalSystemResult>
    {
        public IList<ParameterValue> Parameters { get; }

        public IList<ParameterDefinition> ParametersWithDependencies
        {
            get;
        }

        public ValidationResult ParameterConsistencyResult
        {
            get;
        }

        public ValidationResult TransmissionConsistencyResult
        {
            get;
        }

        /// <summary>
        /// Marked for Newtonsoft.Json so deserialization passes the stored values through these
        /// parameters instead of needing setters.
        /// </summary>
        [JsonConstructor]
        public CalculateMechanicalSystemResult(
            IList<ParameterValue> parameters,
            IList<ParameterDefinition> parametersWithDependencies,
            ValidationResult parameterConsistencyResult,
            ValidationResult transmissionConsistencyResult)
        {
            Parameters = parameters;
            ParametersWithDependencies = parametersWithDependencies;
            ParameterConsistencyResult = parameterConsistencyResult;
            TransmissionConsistencyResult = transmissionConsistencyResult;
        }

        public CalculateMechanicalSystemResult Clone()
        {
            // The new result is given the same list and validation result instances, not copies of
            // them.
            return new CalculateMechanicalSystemResult(
                parameters: Parameters,
                parametersWithDependencies: ParametersWithDependencies,
                parameterConsistencyResult: ParameterConsistencyResult,
                transmissionConsistencyResult: TransmissionConsistencyResult);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as CalculateMechanicalSystemResult);
        }

        public bool Equals(CalculateMechanicalSystemResult? other)
        {
            return other != null
                && Parameters.SequenceEqualSafe(other.Parameters)
                && ParametersWithDependencies.SequenceEqualSafe(other.ParametersWithDependencies)
                && ParameterConsistencyResult == other.ParameterConsistencyResult
                && TransmissionConsistencyResult == other.TransmissionConsistencyResult;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                Parameters.GetEnumerableHashCode(),
                ParametersWithDependencies.GetEnumerableHashCode(),
                ParameterConsistencyResult,
                TransmissionConsistencyResult);
        }
    }
}
