/*
 * Answers the permissible signal cable length for one basic cable. It asks a
 * SignalConnectionProvider, built from the stored adapter, motor info and converter info, for the
 * cable's signal connection and returns that connection's SignalMaxLength. Everything the answer
 * depends on is fixed at construction. Equality and hashing use the motor info, the converter info
 * and the order number but leave out the database adapter. Clone shares the adapter while copying
 * the motor and converter info.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;

namespace Shared.Cable.DomainServices.CableDomainServicesInterfaceImplementation
{
    public class PermissibleSignalCableLengthProvider : EqualityComparerBase<PermissibleSignalCableLengthProvider>, IPermissibleCableLengthProvider, ICloneable<IPermissibleCableLengthProvider>
    {
        public IDBAdapterForCables DbAdapter { get; }

        public ISelectedMotorInfo MotorInfo { get; }

        public ISelectedConverterInfo ConverterInfo { get; }

        /// <summary>
        /// Gets order number of the basic cable.
        /// </summary>
        public string BasicCableOrderNumber { get; }

        public PermissibleSignalCableLengthProvider(
            IDBAdapterForCables dbAdapter,
            ISelectedMotorInfo motorInfo,
            ISelectedConverterInfo converterInfo,
            string basicCableOrderNumber)
        {
            this.DbAdapter = dbAdapter;
            this.MotorInfo = motorInfo;
            this.ConverterInfo = converterInfo;
            this.BasicCableOrderNumber = basicCableOrderNumber;
        }

        /// <summary>
        /// Returns the permissible total cable length.
        /// </summary>
        /// <param name="isShielded">
        /// If true: Only shielded cables are available for permissible cable length.
        /// If false: shield cable is always allowed to be used.
        /// </param>
        /// <returns>Permissible cable length in meters.</returns>
        public SZDouble? GetPermissibleCableLength(bool isShielded)
        {
            // Builds a new provider on every call, so nothing is cached between calls. The
            // isShielded argument is not read. A null connection from the lookup produces a null
            // length rather than an exception.
            var signalConnectionType = ((ISignalConnectionProvider)new SignalConnectionProvider(this.DbAdapter, this.MotorInfo, this.ConverterInfo))
                .GetSignalConnectionForCable(this.BasicCableOrderNumber);

            return signalConnectionType?.SignalMaxLength;
        }

        /// <summary>
        /// MotorInfo and ConverterInfo must be non-null and must implement the matching ICloneable
        /// interface; otherwise the cast or the Clone call throws. The order number string is
        /// passed along unchanged.
        /// </summary>
        public IPermissibleCableLengthProvider Clone()
        {
            return new PermissibleSignalCableLengthProvider(
                this.DbAdapter,
                ((ICloneable<ISelectedMotorInfo>)this.MotorInfo).Clone(),
                ((ICloneable<ISelectedConverterInfo>)this.ConverterInfo).Clone(),
                this.BasicCableOrderNumber);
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

            if (!(obj is PermissibleSignalCableLengthProvider))
            {
                return false;
            }

            PermissibleSignalCableLengthProvider comparee = obj as PermissibleSignalCableLengthProvider;

            if (!EqualityComparer<ISelectedMotorInfo>.Default.Equals(this.MotorInfo, comparee.MotorInfo))
            {
                return false;
            }

            if (!EqualityComparer<ISelectedConverterInfo>.Default.Equals(this.ConverterInfo, comparee.ConverterInfo))
            {
                return false;
            }

            if (!string.Equals(this.BasicCableOrderNumber, comparee.BasicCableOrderNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same three members that Equals compares, so equal instances always get the
        /// same hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = HashCode.Combine(this.MotorInfo, this.ConverterInfo, this.BasicCableOrderNumber);

            return hashCode;
        }
    }
}
