/*
 * Orders two motor module product data entries for sorting, returning -1, 1 or 0 like a standard
 * comparison. Keys are tried in turn: rated power, then the load type rank from LoadTypeOrder,
 * then single before double module, then product width; the first key that differs decides the
 * result.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.MotorModule.ProductData
{
    public static class MotorModuleProductDataComparer<T, V> where T : MotorModuleGeneralData
                                                             where V : MotorModuleElectricalData
    {
        public static int CompareProductData(BaseProductData<T, V> device1, BaseProductData<T, V> device2)
        {
            if (Double.IsLower(device1.ElectricalData.RatedPower, device2.ElectricalData.RatedPower))
                return -1;
            if (Double.IsGreater(device1.ElectricalData.RatedPower, device2.ElectricalData.RatedPower))
                return 1;
            // Ranks come from LoadTypeOrder, so C_Type sorts before D_Type and D_Type before
            // Normal; a LoadType missing from that table makes the indexer throw
            // KeyNotFoundException.
            if (Double.IsLower(LoadTypeOrder[device1.GeneralData.LoadType], LoadTypeOrder[device2.GeneralData.LoadType]))
                return -1;
            if (Double.IsGreater(LoadTypeOrder[device1.GeneralData.LoadType], LoadTypeOrder[device2.GeneralData.LoadType]))
                return 1;
            // Only a false-versus-true pairing decides here; any other pairing falls through to
            // the width check.
            if (device1.GeneralData.IsDoubleMotorModule == false && device2.GeneralData.IsDoubleMotorModule == true)
                return -1;
            if (device1.GeneralData.IsDoubleMotorModule == true && device2.GeneralData.IsDoubleMotorModule == false)
                return 1;
            // Width is compared only when both devices have one; if either lacks it, the result is
            // 0. Example: equal power, both Normal, both single, with widths 150 and 200, gives
            // -1.
            if (device1.GeneralData.ProductDimensions.Width.HasValue)
            {
                if (device2.GeneralData.ProductDimensions.Width.HasValue)
                {
                    if (Double.IsLower(device1.GeneralData.ProductDimensions.Width.Value, device2.GeneralData.ProductDimensions.Width.Value))
                        return -1;
                    if (Double.IsGreater(device1.GeneralData.ProductDimensions.Width.Value, device2.GeneralData.ProductDimensions.Width.Value))
                        return 1;
                }
            }

            return 0;
        }

        private static readonly Dictionary<LoadType, int> LoadTypeOrder = new()
        {
            { LoadType.C_Type, 0 },
            { LoadType.D_Type, 1 },
            { LoadType.Normal, 2 }
        };
    }
}
