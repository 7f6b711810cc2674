/*
 * Makes the line module product data base type instantiable without adding members of its own.
 */
namespace Shared.Converter.DomainModel.LineModule.ProductData
{
    public class LineModuleProductData : BaseLineModuleProductData
    {
        #region Constructors

        /// <summary>
        /// Hands all three data parts unchanged to the base constructor and does nothing else.
        /// </summary>
        public LineModuleProductData(LineModuleGeneralData generalData, LineModuleElectricalData electricalData, LineModuleDeratingCurveData deratingCurveData) : base(generalData, electricalData, deratingCurveData)
        {
        }

        #endregion
    }
}
