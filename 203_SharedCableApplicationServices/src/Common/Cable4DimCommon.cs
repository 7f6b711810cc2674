/*
 * Immutable record of the data shared by dimensioned cables: reference and actual order numbers,
 * manufacturer, descriptions, length, three type flags, pre-assembly type and the connectors on
 * the motor and inverter sides. BasicPowerCable4Dim nests one instance and delegates part of its
 * equality, hashing and cloning to it. The constructor fixes all twelve values and stores each
 * argument unchecked.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.Common
{
    public class Cable4DimCommon : EqualityComparerBase<Cable4DimCommon>, ICloneable<Cable4DimCommon>
    {
        public string RefInputOrderNumber { get; }
        public string OrderNumber { get; }
        public string ManufacturerName { get; }
        public string Description { get; }
        public string DescriptionCores { get; }
        /// <summary>
        /// In the power cable factories this is either the record's fixed length or the length
        /// supplied by the caller.
        /// </summary>
        public double Length { get; }
        public bool IsTrailable { get; }
        public bool IsCableDrum { get; }
        public bool IsSpeedConnect { get; }
        public Cable.DomainModel.PreAssemblingType PreAssembling { get; }
        public string ConnectorMotorSide { get; }
        public string ConnectorInverterSide { get; }

        public Cable4DimCommon(string refInputOrderNumber,
            string orderNumber, 
            string manufacturerName, 
            string description, 
            string descriptionCores, 
            double length, 
            bool isTrailable, 
            bool isCableDrum, 
            bool isSpeedConnect,
            Cable.DomainModel.PreAssemblingType preAssembling,
            string connectorMotorSide,
            string connectorInverterSide)
        {
            RefInputOrderNumber = refInputOrderNumber;
            OrderNumber = orderNumber;
            ManufacturerName = manufacturerName;
            Description = description;
            DescriptionCores = descriptionCores;
            Length = length;
            IsTrailable = isTrailable;
            IsCableDrum = isCableDrum;
            IsSpeedConnect = isSpeedConnect;
            PreAssembling = preAssembling;
            ConnectorMotorSide = connectorMotorSide;
            ConnectorInverterSide = connectorInverterSide;
        }

        #region [Not used but important for clone] 

        /// <summary>
        /// Builds a new instance from the same twelve field values.
        /// </summary>
        public Cable4DimCommon Clone()
        {
            return new Cable4DimCommon(RefInputOrderNumber, OrderNumber, ManufacturerName, Description, DescriptionCores, Length, IsTrailable, IsCableDrum, IsSpeedConnect, PreAssembling, ConnectorMotorSide, ConnectorInverterSide);
        }

        /// <summary>
        /// Requires the identical runtime type, then checks all twelve fields in order: strings
        /// with ordinal String.Equals, the length with the significance-based double comparison,
        /// the flags and pre-assembly with !=.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType())
                return false;
            var x = obj as Cable4DimCommon;
            if (x == null) return false;

            if (!String.Equals(RefInputOrderNumber, x.RefInputOrderNumber)) return false;
            if (!String.Equals(OrderNumber, x.OrderNumber)) return false;
            if (!String.Equals(ManufacturerName, x.ManufacturerName)) return false;
            if (!String.Equals(Description, x.Description)) return false;
            if (!String.Equals(DescriptionCores, x.DescriptionCores)) return false;
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(Length, x.Length)) return false;
            if (IsTrailable != x.IsTrailable) return false;
            if (IsCableDrum != x.IsCableDrum) return false;
            if (IsSpeedConnect != x.IsSpeedConnect) return false;
            if (PreAssembling != x.PreAssembling) return false;
            if (!String.Equals(ConnectorMotorSide, x.ConnectorMotorSide)) return false;
            if (!String.Equals(ConnectorInverterSide, x.ConnectorInverterSide)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine accepts at most eight values, so the twelve fields are hashed as a
            // group of seven and a group of five, and the two partial hashes are then combined
            // again.
            var hash1 = HashCode.Combine(RefInputOrderNumber,
                OrderNumber,
                ManufacturerName,
                Description,
                DescriptionCores,
                Length,
                IsTrailable);
            var hash2 = HashCode.Combine(IsCableDrum,
                IsSpeedConnect,
                PreAssembling,
                ConnectorMotorSide,
                ConnectorInverterSide);
            return HashCode.Combine(hash1,
                hash2);
        }

        #endregion
    }
}
