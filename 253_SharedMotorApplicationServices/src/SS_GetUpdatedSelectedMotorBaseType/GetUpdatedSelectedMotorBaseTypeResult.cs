/*
 * Wraps the outcome of re-resolving the selected motor base type: one MotorBasetypeInformation, or
 * null when the job could not resolve it. The result is immutable, and Clone copies the
 * information only when it is present. Equality and hashing depend only on that one member, so two
 * results with equal information are interchangeable.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType
{
    /// <summary>
    ///     Result of <see cref="GetUpdatedSelectedMotorBaseTypeServiceJob" />.
    /// </summary>
    public class GetUpdatedSelectedMotorBaseTypeResult : EqualityComparerBase<GetUpdatedSelectedMotorBaseTypeResult>, ICloneable<GetUpdatedSelectedMotorBaseTypeResult>
    {
        public GetUpdatedSelectedMotorBaseTypeResult(MotorBasetypeInformation motorBaseTypeInformation)
        {
            MotorBaseTypeInformation = motorBaseTypeInformation;
        }

        public MotorBasetypeInformation MotorBaseTypeInformation { get; }

        public GetUpdatedSelectedMotorBaseTypeResult Clone()
        {
            // Null-conditional clone keeps a null result null instead of throwing.
            return new GetUpdatedSelectedMotorBaseTypeResult(MotorBaseTypeInformation?.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (!(obj is GetUpdatedSelectedMotorBaseTypeResult objAsInput))
                return false;

            // Two results that both carry null information count as equal.
            if (!EqualityComparer<MotorBasetypeInformation>.Default.Equals(MotorBaseTypeInformation, objAsInput.MotorBaseTypeInformation))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine accepts a null member, so a null-information result still has a
            // stable hash.
            return HashCode.Combine(MotorBaseTypeInformation);
        }
    }
}
