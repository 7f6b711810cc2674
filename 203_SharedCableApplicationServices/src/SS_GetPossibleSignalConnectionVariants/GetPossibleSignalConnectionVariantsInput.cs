/*
 * Holds the request for the signal connection variants query: the connection type, the encoder
 * type, the products selected at both cable ends and an optional encoder evaluation. The object is
 * immutable once built. Clone copies it, and Equals and GetHashCode cover the same four members,
 * so two inputs with equal members compare and hash as equal.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants
{
    public class GetPossibleSignalConnectionVariantsInput : EqualityComparerBase<GetPossibleSignalConnectionVariantsInput>, ICloneable<GetPossibleSignalConnectionVariantsInput>
    {
        public CableConnectionType ConnectionType { get; }

        /// <summary>
        /// DmsEncoderType is needed in case ConnectionType == EncoderPower
        /// </summary>
        public EncoderType DmsEncoderType { get; }

        public SelectedProductInfoAtCableEnds SelectedProductInfo { get; }

        public IEncoderEvaluation EncoderEvaluation { get; }
        public GetPossibleSignalConnectionVariantsInput(
            CableConnectionType connectionType,
            EncoderType dmsEncoderType,
            SelectedProductInfoAtCableEnds selectedProductInfo,
            IEncoderEvaluation encoderEvaluation)
        {
            ConnectionType = connectionType;
            DmsEncoderType = dmsEncoderType;
            // Only the selected product info is mandatory and a null fails here at construction.
            // EncoderEvaluation may be null; Clone handles that with a null-conditional and Equals
            // with EqualityComparer.
            SelectedProductInfo = selectedProductInfo ?? throw new ArgumentNullException(nameof(selectedProductInfo));
            EncoderEvaluation = encoderEvaluation;
        }

        /// <summary>
        /// The copy takes new instances of the two reference members from their own Clone methods.
        /// SelectedProductInfo is always present, so it is always cloned; EncoderEvaluation is
        /// cloned only when set, otherwise the copy keeps null.
        /// </summary>
        public GetPossibleSignalConnectionVariantsInput Clone()
        {
            return new GetPossibleSignalConnectionVariantsInput(
                connectionType: ConnectionType,
                dmsEncoderType: DmsEncoderType,
                selectedProductInfo: SelectedProductInfo.Clone(),
                encoderEvaluation: EncoderEvaluation?.Clone());
        }

        #region Equals and GetHashCode Members

        public override bool Equals(Object obj)
        {
            // The same instance is equal without comparing any member.
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // Rejects objects of any other type and binds the typed reference used by the member
            // checks below.
            if (obj is not GetPossibleSignalConnectionVariantsInput objAsT)
            {
                return false;
            }

            if (ConnectionType != objAsT.ConnectionType)
            {
                return false;
            }

            if (DmsEncoderType != objAsT.DmsEncoderType)
            {
                return false;
            }

            // EqualityComparer.Default uses the member's own Equals and treats two nulls as equal,
            // which lets two inputs without an encoder evaluation match.
            if (!EqualityComparer<SelectedProductInfoAtCableEnds>.Default.Equals(SelectedProductInfo, objAsT.SelectedProductInfo))
            {
                return false;
            }

            if (!EqualityComparer<IEncoderEvaluation>.Default.Equals(EncoderEvaluation, objAsT.EncoderEvaluation))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the same four members that Equals compares, so equal inputs get equal hashes; a
        /// null EncoderEvaluation is accepted by HashCode.Combine.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                ConnectionType,
                DmsEncoderType,
                SelectedProductInfo,
                EncoderEvaluation);
        }

        #endregion Equals and GetHashCode Members
    }
}
