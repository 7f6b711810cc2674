/*
 * Represents one signal cable dimensioned for the caller: common cable data in Cable4DimCommon
 * plus the signal cable type and the cabinet bushing mounting flange. Two factories build it from
 * a database BaseSignalCable. The fixed-length one takes length and order number from the record.
 * The variable-length one takes the length-coded order number and fitted length from the caller.
 * SS_GetSignalCables picks the factory by FixLength.HasValue, which matches the guard each factory
 * throws on. Clone and value equality cover all three members.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Cable.ApplicationServices.SS_GetSignalCables
{
    public class SignalCable4Dim : EqualityComparerBase<SignalCable4Dim>, ICloneable<SignalCable4Dim>
    {
        public Cable4DimCommon Cable4DimCommon { get; }
        public SignalCableType CableType { get; }
        public string CabinetBushingMountingFlange { get; }

        public SignalCable4Dim(
            Cable4DimCommon cable4DimCommon,
            SignalCableType cableType,
            string cabinetBushingMountingFlange)
        {
            Cable4DimCommon = cable4DimCommon;
            CableType = cableType;
            CabinetBushingMountingFlange = cabinetBushingMountingFlange;
        }

        /// <summary>
        /// refInputOrderNumber is the order number that was requested. It is stored next to the
        /// cable's own order number, so a result can be traced back to its request.
        /// </summary>
        public static SignalCable4Dim CreateFromBaseSignalCableWithFixedLength(BaseSignalCable basicSignalCableFromDb, string refInputOrderNumber)
        {
            if (basicSignalCableFromDb == null)
            {
                throw new ArgumentNullException(nameof(basicSignalCableFromDb));
            }

            // A missing GeneralData is reported with the same parameter name as a missing cable.
            if (basicSignalCableFromDb.GeneralData == null)
            {
                throw new ArgumentNullException(nameof(basicSignalCableFromDb));
            }

            // This factory only accepts fixed-length cables. A variable-length cable has to go
            // through CreateFromBaseSignalCableWithVarLength.
            if (!basicSignalCableFromDb.GeneralData.FixLength.HasValue)
            {
                throw new InvalidOperationException($"{nameof(BaseSignalCable)} expected to has a fixed length, but it does not.");
            }

            // Both the order number and the length come straight from the database record,
            // unchanged.
            return new SignalCable4Dim(
                cable4DimCommon: new Cable4DimCommon(
                    refInputOrderNumber: refInputOrderNumber,
                    orderNumber: basicSignalCableFromDb.OrderNumber,
                    manufacturerName: basicSignalCableFromDb.GeneralData.Manufacturer,
                    description: basicSignalCableFromDb.GeneralData.Description,
                    descriptionCores: basicSignalCableFromDb.GeneralData.CoresDescription,
                    length: basicSignalCableFromDb.GeneralData.FixLength.Value.Value,
                    isTrailable: basicSignalCableFromDb.GeneralData.IsTrailable,
                    isCableDrum: basicSignalCableFromDb.GeneralData.IsCableDrum,
                    isSpeedConnect: basicSignalCableFromDb.GeneralData.IsSpeedConnect,
                    preAssembling: basicSignalCableFromDb.GeneralData.PreAssembledType,
                    connectorMotorSide: basicSignalCableFromDb.GeneralData.ConnectorMotorSide,
                    connectorInverterSide: basicSignalCableFromDb.GeneralData.ConnectorInverterSide),
                cableType: basicSignalCableFromDb.CableType,
                cabinetBushingMountingFlange: basicSignalCableFromDb.CabinetBushingMountingFlange);
        }

        /// <summary>
        /// orderNumberWithLengthCoded and length are expected from CableLengthCoder.TryCodeLength.
        /// They replace the database order number and stand in for the missing fixed length.
        /// </summary>
        public static SignalCable4Dim CreateFromBaseSignalCableWithVarLength(
            BaseSignalCable basicSignalCableFromDb,
            string orderNumberWithLengthCoded,
            double length,
            string refInputOrderNumber)
        {
            if (basicSignalCableFromDb == null)
            {
                throw new ArgumentNullException(nameof(basicSignalCableFromDb));
            }

            if (basicSignalCableFromDb.GeneralData == null)
            {
                throw new ArgumentNullException(nameof(basicSignalCableFromDb));
            }

            // The reverse of the fixed-length guard: a cable with a fixed length is rejected here.
            if (basicSignalCableFromDb.GeneralData.FixLength.HasValue)
            {
                throw new InvalidOperationException($"{nameof(BaseSignalCable)} expected to have a variable length, but it has a fixed length.");
            }

            // All other fields are copied from GeneralData exactly as in the fixed-length factory.
            // Only the order number and the length differ.
            return new SignalCable4Dim(
                cable4DimCommon: new Cable4DimCommon(
                    refInputOrderNumber: refInputOrderNumber,
                    orderNumber: orderNumberWithLengthCoded,
                    manufacturerName: basicSignalCableFromDb.GeneralData.Manufacturer,
                    description: basicSignalCableFromDb.GeneralData.Description,
                    descriptionCores: basicSignalCableFromDb.GeneralData.CoresDescription,
                    length: length,
                    isTrailable: basicSignalCableFromDb.GeneralData.IsTrailable,
                    isCableDrum: basicSignalCableFromDb.GeneralData.IsCableDrum,
                    isSpeedConnect: basicSignalCableFromDb.GeneralData.IsSpeedConnect,
                    preAssembling: basicSignalCableFromDb.GeneralData.PreAssembledType,
                    connectorMotorSide: basicSignalCableFromDb.GeneralData.ConnectorMotorSide,
                    connectorInverterSide: basicSignalCableFromDb.GeneralData.ConnectorInverterSide),
                cableType: basicSignalCableFromDb.CableType,
                cabinetBushingMountingFlange: basicSignalCableFromDb.CabinetBushingMountingFlange);
        }

        #region Equals and GetHashCode Members

        /// <summary>
        /// Cable4DimCommon gets a new instance through its Clone, and the type and flange string
        /// are taken over.
        /// </summary>
        public SignalCable4Dim Clone()
        {
            return new SignalCable4Dim(
                Cable4DimCommon.Clone(),
                cableType: CableType,
                cabinetBushingMountingFlange: CabinetBushingMountingFlange);
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // An exact runtime type check, so a subclass instance is never equal to a base
            // instance even when all members match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            if (obj is not SignalCable4Dim objAsT)
            {
                return false;
            }

            if (!EqualityComparer<Cable4DimCommon>.Default.Equals(Cable4DimCommon, objAsT.Cable4DimCommon))
            {
                return false;
            }

            if (CableType != objAsT.CableType)
            {
                return false;
            }

            // Ordinal string comparison, in which two null flanges count as equal.
            if (!string.Equals(CabinetBushingMountingFlange, objAsT.CabinetBushingMountingFlange))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the same three members that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                Cable4DimCommon.GetHashCode(),
                CableType,
                CabinetBushingMountingFlange);
        }

        #endregion Equals and GetHashCode Members
    }
}
