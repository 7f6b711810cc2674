/*
 * Bundles a motor module's general data, electrical data and derating curve in the generic base,
 * and adds an optional thermal time constant. A placeholder built from only an order number and
 * series has general data but null electrical data, derating curve and time constant. Clone
 * therefore uses null-conditional calls, so it copies whichever parts exist. Equality adds the
 * time constant to the base comparison.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Shared.Converter.DomainModel.Common.ProductData;

namespace Shared.Converter.DomainModel.MotorModule.ProductData
{
    public class MotorModuleProductData : BaseProductData<MotorModuleGeneralData, MotorModuleElectricalData>, ICloneable<MotorModuleProductData>
    {
        public SZDouble? ThermalTimeConstant { get; }

        public MotorModuleProductData(MotorModuleGeneralData generalData, MotorModuleElectricalData electricalData, DeratingCurveData deratingCurveData, SZDouble? thermalTimeConstant) :
                    base(generalData, electricalData, deratingCurveData)
        {
            this.ThermalTimeConstant = thermalTimeConstant;
        }

        /// <summary>
        /// Constructor only using orderNumber and Series to build a dummy MotorModule
        /// </summary>
        public MotorModuleProductData(string orderNumber, string series) : 
            this(new MotorModuleGeneralData(orderNumber, series), null, null, null)
        {
        }

        public new MotorModuleProductData Clone()
        {
            // Each present part is cloned through its own Clone, while null parts stay null. The
            // time constant is passed as it is.
            return new MotorModuleProductData(GeneralData?.Clone(), ElectricalData?.Clone(), DeratingCurveData?.Clone(), ThermalTimeConstant);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }

            MotorModuleProductData item = obj as MotorModuleProductData;

            if (item == null)
            {
                return false;
            }

            return base.Equals(item) && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.ThermalTimeConstant, item.ThermalTimeConstant);
        }

        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), this.ThermalTimeConstant);
    }
}
