/*
 * Holds the dimensioning data for one basic power cable: a nested Cable4DimCommon record plus a
 * derated current limit and the references for the extension cable, the extra articles per
 * extension and the cabinet bushing mounting flange. Instances are immutable. Two factories build
 * them from a database BasePowerCable. One is for records that carry a fixed length. The other is
 * for records without one, where the caller supplies the length and the length-coded order number.
 * Equality, hashing and cloning all go through the nested record as well as the own fields.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.Common
{
    public class BasicPowerCable4Dim : EqualityComparerBase<BasicPowerCable4Dim>, ICloneable<BasicPowerCable4Dim>
    {
        #region [public Members]

        public Cable4DimCommon Cable4DimCommon { get; }
        public double MaxContCurrentDerated { get; }

        public string ExtensionCable { get; }
        public IEnumerable<string> AddArticlesPerExtension { get; }
        public string CabinetBushingMountingFlange { get; }

        #endregion

        #region [constructor] 

        /// <summary>
        /// Stores every argument as given, with no null or range checks; the
        /// AddArticlesPerExtension sequence is kept by reference.
        /// </summary>
        public BasicPowerCable4Dim(Cable4DimCommon cable4DimCommon, double maxContCurrentDerated, string extensionCable, IEnumerable<string> addArticlesPerExtension, string cabinetBushingMountingFlange)
        {
            Cable4DimCommon = cable4DimCommon;
            MaxContCurrentDerated = maxContCurrentDerated;
            ExtensionCable = extensionCable;
            AddArticlesPerExtension = addArticlesPerExtension;
            CabinetBushingMountingFlange = cabinetBushingMountingFlange;
        }

        #endregion

        #region [public Instance Methods]

        /// <summary>
        /// Use only for records whose GeneralData carries a fixed length: order number and length
        /// both come from the record, while refInputOrderNumber and the derated current are passed
        /// through from the caller.
        /// </summary>
        public static BasicPowerCable4Dim CreateFromBasePowerCableWithFixedLength(Cable.DomainModel.BasePowerCable basicPowerCableFromDb, double deratedMaxCurrent, string refInputOrderNumber)
        {
            // A null record or missing GeneralData raises ArgumentNullException before any field
            // is read.
            if (basicPowerCableFromDb == null || basicPowerCableFromDb.GeneralData == null)
                throw new ArgumentNullException(nameof(basicPowerCableFromDb));

            // Records without FixLength are rejected here, so the nested Value accesses below
            // never meet an empty nullable.
            if (!basicPowerCableFromDb.GeneralData.FixLength.HasValue)
                throw new InvalidOperationException("BasePowerCable expected to has a fixed length, but it does not.");

            // FixLength is unwrapped twice, FixLength.Value.Value, to reach the length stored in
            // Cable4DimCommon; the remaining common fields are copied straight from GeneralData.
            return new BasicPowerCable4Dim(
                new Cable4DimCommon(refInputOrderNumber,
                    basicPowerCableFromDb.OrderNumber,
                    basicPowerCableFromDb.GeneralData.Manufacturer,
                    basicPowerCableFromDb.GeneralData.Description,
                    basicPowerCableFromDb.GeneralData.CoresDescription,
                    basicPowerCableFromDb.GeneralData.FixLength.Value.Value,
                    basicPowerCableFromDb.GeneralData.IsTrailable,
                    basicPowerCableFromDb.GeneralData.IsCableDrum,
                    basicPowerCableFromDb.GeneralData.IsSpeedConnect,
                    basicPowerCableFromDb.GeneralData.PreAssembledType,
                    basicPowerCableFromDb.GeneralData.ConnectorMotorSide,
                    basicPowerCableFromDb.GeneralData.ConnectorInverterSide),
                deratedMaxCurrent,
                basicPowerCableFromDb.ExtensionCable,
                basicPowerCableFromDb.AddArticlesPerExtension,
                basicPowerCableFromDb.CabinetBushingMountingFlange);
        }

        /// <summary>
        /// Counterpart of the fixed-length factory for records with no fixed length: the caller's
        /// orderNumberWithLengthCoded and length replace the record's own order number and length.
        /// </summary>
        public static BasicPowerCable4Dim CreateFromBasePowerCableWithVarLength(Cable.DomainModel.BasePowerCable basicPowerCableFromDb, string orderNumberWithLengthCoded, double length, double deratedMaxCurrent, string refInputOrderNumber)
        {
            if (basicPowerCableFromDb == null || basicPowerCableFromDb.GeneralData == null)
                throw new ArgumentNullException(nameof(basicPowerCableFromDb));

            // A record that does carry FixLength is refused, so each record can go through only
            // one of the two factories.
            if (basicPowerCableFromDb.GeneralData.FixLength.HasValue)
                throw new InvalidOperationException("BasePowerCable expected to has a fixed length, but it does not.");

            return new BasicPowerCable4Dim(
                new Cable4DimCommon(refInputOrderNumber,
                    orderNumberWithLengthCoded,
                    basicPowerCableFromDb.GeneralData.Manufacturer,
                    basicPowerCableFromDb.GeneralData.Description,
                    basicPowerCableFromDb.GeneralData.CoresDescription,
                    length,
                    basicPowerCableFromDb.GeneralData.IsTrailable,
                    basicPowerCableFromDb.GeneralData.IsCableDrum,
                    basicPowerCableFromDb.GeneralData.IsSpeedConnect,
                    basicPowerCableFromDb.GeneralData.PreAssembledType,
                    basicPowerCableFromDb.GeneralData.ConnectorMotorSide,
                    basicPowerCableFromDb.GeneralData.ConnectorInverterSide),
                deratedMaxCurrent,
                basicPowerCableFromDb.ExtensionCable,
                basicPowerCableFromDb.AddArticlesPerExtension,
                basicPowerCableFromDb.CabinetBushingMountingFlange);
        }


        #endregion

        #region [Not used but important for clone] 

        /// <summary>
        /// The common record is cloned, while the extra-articles sequence reference is shared
        /// between original and copy.
        /// </summary>
        public BasicPowerCable4Dim Clone()
        {
            return new BasicPowerCable4Dim(Cable4DimCommon.Clone(), MaxContCurrentDerated, ExtensionCable, AddArticlesPerExtension, CabinetBushingMountingFlange);
        }

        /// <summary>
        /// Requires the identical runtime type, then compares fields in declaration order and
        /// returns false at the first difference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType())
                return false;
            var other = obj as BasicPowerCable4Dim;
            if (other == null) return false;

            if (!EqualityComparer<Cable4DimCommon>.Default.Equals(Cable4DimCommon, other.Cable4DimCommon)) return false;
            // The current goes through the significance-based double comparison instead of ==, so
            // tiny floating-point differences can still count as equal.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MaxContCurrentDerated, other.MaxContCurrentDerated)) return false;
            if (!string.Equals(ExtensionCable, other.ExtensionCable)) return false;
            if (!AddArticlesPerExtension.SequenceEqualSafe(other.AddArticlesPerExtension)) return false;
            if (!string.Equals(CabinetBushingMountingFlange, other.CabinetBushingMountingFlange)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Cable4DimCommon.GetHashCode(),
                MaxContCurrentDerated,
                ExtensionCable,
                AddArticlesPerExtension.GetEnumerableHashCode(),
                CabinetBushingMountingFlange);
        }

        #endregion
    }
}
