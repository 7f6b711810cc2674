/*
 * Gives the permissible length for a DMS signal cable. It asks a SignalConnectionProvider, built
 * without motor info, for the DMS connection matching the stored encoder type and basic cable
 * order number, and returns that connection's SignalMaxLength. All inputs are fixed at
 * construction. Equality and hashing cover the converter info, encoder type and order number. The
 * database adapter is excluded from both and is shared by clones.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation
{
    /// <summary>
    /// Cable length provider for DMS signal cables.
    /// </summary>
    public class PermissibleSignalCableLengthProviderForDms : EqualityComparerBase<PermissibleSignalCableLengthProviderForDms>, IPermissibleCableLengthProvider, ICloneable<IPermissibleCableLengthProvider>
    {
        public PermissibleSignalCableLengthProviderForDms(
            IDBAdapterForCables dbAdapter,
            ISelectedConverterInfo converterInfo,
            EncoderType encoderType,
            string basicCableOrderNumber)
        {
            this.DbAdapter = dbAdapter;
            this.ConverterInfo = converterInfo;
            this.EncoderType = encoderType;
            this.BasicCableOrderNumber = basicCableOrderNumber;
        }

        public IDBAdapterForCables DbAdapter { get; }

        public ISelectedConverterInfo ConverterInfo { get; }

        public EncoderType EncoderType { get; }

        /// <summary>
        /// Gets order number of the basic cable.
        /// </summary>
        public string BasicCableOrderNumber { get; }

        /// <summary>
        /// Returns Clone.
        /// </summary>
        /// <returns>Clone.</returns>
        public IPermissibleCableLengthProvider Clone()
        {
            // The null-conditional call lets a null ConverterInfo pass through as null. A non-null
            // ConverterInfo that does not implement ICloneable<ISelectedConverterInfo> makes the
            // cast throw.
            return new PermissibleSignalCableLengthProviderForDms(
                this.DbAdapter,
                ((ICloneable<ISelectedConverterInfo>)this.ConverterInfo)?.Clone(),
                this.EncoderType,
                this.BasicCableOrderNumber);
        }

        /// <summary>
        /// Returns the permissible total cable length.
        /// </summary>
        /// <param name="isShielded">
        /// If true: Only shielded cables are available for permissible cable length.
        /// If false: shield cable is always allowed to be used.
        /// </param>
        /// <returns>Permissible cable length in meters.</returns>
        /// <remarks>"isShielded" will get ignored in this provider.</remarks>
        public SZDouble? GetPermissibleCableLength(bool isShielded)
        {
            // Motor info is passed as null; the DMS lookup receives only the encoder type and the
            // order number, and isShielded plays no part. If no connection matches, the method
            // returns null.
            var signalConnectionType = ((ISignalConnectionProvider)new SignalConnectionProvider(this.DbAdapter, null, this.ConverterInfo))
                .GetSignalConnectionDmsForCable(this.EncoderType, this.BasicCableOrderNumber);

            return signalConnectionType?.SignalMaxLength;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (!(obj is PermissibleSignalCableLengthProviderForDms))
            {
                return false;
            }

            PermissibleSignalCableLengthProviderForDms comparee = obj as PermissibleSignalCableLengthProviderForDms;

            if (!EqualityComparer<ISelectedConverterInfo>.Default.Equals(this.ConverterInfo, comparee.ConverterInfo))
            {
                return false;
            }

            // Enum comparison by value, so two providers that differ only in encoder type are
            // unequal and may yield different lengths.
            if (this.EncoderType != comparee.EncoderType)
            {
                return false;
            }

            if (!string.Equals(this.BasicCableOrderNumber, comparee.BasicCableOrderNumber))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines the same three members that Equals checks. For example, two providers with
            // equal converter info, encoder type and order number but different adapters get the
            // same hash.
            int hashCode = HashCode.Combine(this.ConverterInfo, this.EncoderType, this.BasicCableOrderNumber);

            return hashCode;
        }
    }
}
