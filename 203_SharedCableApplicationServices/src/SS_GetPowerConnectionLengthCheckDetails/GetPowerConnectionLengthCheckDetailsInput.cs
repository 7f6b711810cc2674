/*
 * Holds the request for the power connection length check: the lengths chosen for the connection,
 * the products at the cable ends and the provider of permissible cable lengths.
 * SS_GetPowerConnectionLengthCheckDetails reads all three. It requires the provider to be set and
 * throws otherwise. Clone and member-wise equality let two requests with the same content be
 * treated as equal.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails
{
    public class GetPowerConnectionLengthCheckDetailsInput : EqualityComparerBase<GetPowerConnectionLengthCheckDetailsInput>, ICloneable<GetPowerConnectionLengthCheckDetailsInput>
    {
        public ConnectionLengthInfos ConnectionLengthInfos { get; }

        public SelectedProductInfoAtCableEnds SelectedProductInfoAtCableEnds { get; }

        public IPermissibleCableLengthProvider PermissibleCableLengthProvider { get; }

        /// <summary>
        /// Nothing is checked here. A null provider is only rejected later, by the service's
        /// CheckInputParameters.
        /// </summary>
        public GetPowerConnectionLengthCheckDetailsInput(
            ConnectionLengthInfos connectionLengthInfos,
            SelectedProductInfoAtCableEnds selectedProductInfoAtCableEnds,
            IPermissibleCableLengthProvider permissibleCableLengthProvider)
        {
            ConnectionLengthInfos = connectionLengthInfos;
            SelectedProductInfoAtCableEnds = selectedProductInfoAtCableEnds;
            PermissibleCableLengthProvider = permissibleCableLengthProvider;
        }

        /// <summary>
        /// ConnectionLengthInfos and PermissibleCableLengthProvider are copied through their Clone
        /// methods, so both must be non-null here. The copy shares the same
        /// SelectedProductInfoAtCableEnds instance as the source.
        /// </summary>
        public GetPowerConnectionLengthCheckDetailsInput Clone()
        {
            return new GetPowerConnectionLengthCheckDetailsInput(
                ConnectionLengthInfos.Clone(),
                SelectedProductInfoAtCableEnds,
                PermissibleCableLengthProvider.Clone());
        }

        #region Equals and GetHashCode Members

        public override bool Equals(Object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj is not GetPowerConnectionLengthCheckDetailsInput objAsT)
            {
                return false;
            }

            // Each member goes through EqualityComparer.Default, so two null members count as
            // equal and otherwise the member type's Equals decides.
            if (!EqualityComparer<ConnectionLengthInfos>.Default.Equals(ConnectionLengthInfos, objAsT.ConnectionLengthInfos))
            {
                return false;
            }

            if (!EqualityComparer<SelectedProductInfoAtCableEnds>.Default.Equals(SelectedProductInfoAtCableEnds, objAsT.SelectedProductInfoAtCableEnds))
            {
                return false;
            }

            if (!EqualityComparer<IPermissibleCableLengthProvider>.Default.Equals(PermissibleCableLengthProvider, objAsT.PermissibleCableLengthProvider))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes exactly the members Equals compares, keeping equal requests on equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                ConnectionLengthInfos,
                SelectedProductInfoAtCableEnds,
                PermissibleCableLengthProvider);
        }

        #endregion Equals and GetHashCode Members
    }
}
