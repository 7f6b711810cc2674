/*
 * Bundles what is needed to list a motor module's 24 V consumers: the module itself, its Smes
 * consumers, motor data and a cable consumption provider. Clone copies each member through
 * CloneSafe or CloneList. Equality compares the members one by one, with Smes compared as a
 * sequence, and the hash is built from the same four members, so inputs with equal contents count
 * as equal and hash alike.
 */
using System;
using System.Collections.Generic;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;


namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers
{
    public sealed class GetMotorModuleConsumersInput : ICloneable<GetMotorModuleConsumersInput>, IEquatable<GetMotorModuleConsumersInput>
    {
        public Converter24VConsumer MotorModule
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as an empty list, so Clone and Equals have a list to work on unless a caller sets
        /// it to null.
        /// </summary>
        public IList<Converter24VConsumer> Smes { get; init; } = new List<Converter24VConsumer>();

        /// <summary>
        /// Backing field for MotorData; it is nullable because the init accessor stores
        /// value?.Clone(), which stays null when null is passed.
        /// </summary>
        private IMotorDataForMomo24V? _motorData;
        /// <summary>
        /// The init accessor keeps a clone, not the caller's object, so later changes to the
        /// instance that was passed in do not reach this input.
        /// </summary>
        public required IMotorDataForMomo24V MotorData
        {
            get => _motorData;
            init => _motorData = value?.Clone();
        }

        public ICable24VConsumptionProviderForMomo Cable24VConsumptionProvider { get; init; }

        #region Clone 

        /// <summary>
        /// MotorModule, Smes and the provider are copied with CloneSafe or CloneList; the MotorData
        /// copy goes through its init accessor and is cloned there once more.
        /// </summary>
        public GetMotorModuleConsumersInput Clone()
            => new()
            {
                MotorModule = MotorModule.CloneSafe(),
                Smes = Smes.CloneList(),
                MotorData = MotorData.CloneSafe(),
                Cable24VConsumptionProvider = Cable24VConsumptionProvider.CloneSafe()
            };

        #endregion Clone 

        #region Equality

        public override bool Equals(object obj)
            => Equals(obj as GetMotorModuleConsumersInput);

        /// <summary>
        /// The same reference is equal at once; otherwise a null other is unequal, and every member
        /// must match, with Smes checked through SequenceEqualSafe.
        /// </summary>
        public bool Equals(GetMotorModuleConsumersInput other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other is not null &&
                   EqualityComparer<Converter24VConsumer>.Default.Equals(MotorModule, other.MotorModule) &&
                   Smes.SequenceEqualSafe(other.Smes) &&
                   EqualityComparer<IMotorDataForMomo24V>.Default.Equals(MotorData, other.MotorData) &&
                   EqualityComparer<ICable24VConsumptionProviderForMomo>.Default.Equals(
                       Cable24VConsumptionProvider,
                       other.Cable24VConsumptionProvider);
        }

        /// <summary>
        /// Hashes the same four members Equals compares; Smes goes through GetEnumerableHashCode to
        /// match the sequence comparison.
        /// </summary>
        public override int GetHashCode()
            => HashCode.Combine(
                MotorModule.GetHashCode(),
                Smes.GetEnumerableHashCode(),
                MotorData.GetHashCode(),
                Cable24VConsumptionProvider);

        #endregion Equality
    }
}
