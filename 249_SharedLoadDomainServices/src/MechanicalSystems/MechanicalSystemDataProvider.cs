/*
 * Builds a snapshot of mechanical system information from a fixed set of information factories,
 * with one entry per factory in the order they were supplied. The general and the DC-link
 * interfaces both get their data from the same private builder. Each call therefore runs every
 * factory's Create again and returns a new data object. Cloning and equality work element by
 * element over the factory array.
 */
using Shared.Common.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces.DomainClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public sealed class MechanicalSystemDataProvider : IMechanicalSystemDataProvider, IMechanicalSystemDataProviderForDcLink, IEquatable<MechanicalSystemDataProvider>
    {
        private readonly IMechanicalSystemInformationFactory[] _mechanicalSystemInformationFactories;

        public MechanicalSystemDataProvider(IEnumerable<IMechanicalSystemInformationFactory> mechanicalSystemInformationFactories)
        {
            // ToArray copies the sequence once, so the factory order is fixed and later changes to
            // the caller's collection do not reach this provider.
            _mechanicalSystemInformationFactories = mechanicalSystemInformationFactories.ToArray();
        }

        public IMechanicalSystemData GetMechanicalSystemData()
        {
            return CreateMechanicalSystemData();
        }

        public IMechanicalSystemDataForDcLink GetMechanicalSystemDataForDcLink()
        {
            return CreateMechanicalSystemData();
        }

        private IMechanicalSystemDomainServicesImplementation.MechanicalSystemData CreateMechanicalSystemData()
        {
            // Capacity is preset to the factory count because exactly one entry is added per
            // factory.
            List<MechanicalSystemInformation> mechanicalSystemInformations = new List<MechanicalSystemInformation>(_mechanicalSystemInformationFactories.Length);

            foreach (IMechanicalSystemInformationFactory informationFactory in _mechanicalSystemInformationFactories)
            {
                mechanicalSystemInformations.Add(informationFactory.Create());
            }

            return new IMechanicalSystemDomainServicesImplementation.MechanicalSystemData(mechanicalSystemInformations);
        }

        public IMechanicalSystemDataProvider Clone()
        {
            return CloneInternal();
        }

        /// <summary>
        /// Implemented explicitly so that this Clone and the public Clone, which differ only in
        /// return type, can both exist. Both delegate to CloneInternal.
        /// </summary>
        IMechanicalSystemDataProviderForDcLink ICloneable<IMechanicalSystemDataProviderForDcLink>.Clone()
        {
            return CloneInternal();
        }

        private MechanicalSystemDataProvider CloneInternal()
        {
            // Each factory is cloned, so the copy shares no factory instances with this provider.
            var mechanicalSystemInformationFactoriesClone = _mechanicalSystemInformationFactories.CloneEnumerable();
            return new MechanicalSystemDataProvider(mechanicalSystemInformationFactoriesClone);
        }

        public override bool Equals(object obj) => Equals(obj as MechanicalSystemDataProvider);

        public bool Equals(MechanicalSystemDataProvider other)
        {
            if (other is null)
                return false;

            // Order matters: the same factories in a different order do not compare equal.
            if (!_mechanicalSystemInformationFactories.SequenceEqualSafe(other._mechanicalSystemInformationFactories))
                return false;

            return true;
        }

        public override int GetHashCode() => HashCode.Combine(_mechanicalSystemInformationFactories.GetEnumerableHashCode());
    }
}
