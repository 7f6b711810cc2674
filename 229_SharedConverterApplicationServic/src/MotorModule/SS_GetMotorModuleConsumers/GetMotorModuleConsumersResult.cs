/*
 * Holds the list of 24 V consumers found for a motor module; Clone copies the list via CloneList,
 * and equality compares lists through SequenceEqualSafe and hashes them with
 * GetEnumerableHashCode.
 */
using System;
using System.Collections.Generic;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers
{
    public sealed class GetMotorModuleConsumersResult : ICloneable<GetMotorModuleConsumersResult>, IEquatable<GetMotorModuleConsumersResult>
    {
        /// <summary>
        /// Defaults to an empty list, so a result with no consumers still works with Clone and
        /// Equals.
        /// </summary>
        public IList<Converter24VConsumer> MotorModuleConsumers { get; init; } = new List<Converter24VConsumer>();

        #region Clone 

        public GetMotorModuleConsumersResult Clone()
            => new()
            {
                MotorModuleConsumers = MotorModuleConsumers.CloneList()
            };

        #endregion Clone 

        #region Equality

        public override bool Equals(object obj)
            => Equals(obj as GetMotorModuleConsumersResult);

        /// <summary>
        /// The same reference is equal at once; otherwise other must be non-null and its consumer
        /// list must match through SequenceEqualSafe.
        /// </summary>
        public bool Equals(GetMotorModuleConsumersResult other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other is not null &&
                   MotorModuleConsumers.SequenceEqualSafe(other.MotorModuleConsumers);
        }

        /// <summary>
        /// Derived only from the consumer list, the single member that Equals compares.
        /// </summary>
        public override int GetHashCode()
            => MotorModuleConsumers.GetEnumerableHashCode();

        #endregion Equality
    }
}
