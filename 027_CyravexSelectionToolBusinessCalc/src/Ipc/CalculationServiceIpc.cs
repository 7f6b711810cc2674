/*
 * Looks up an IPC device's sketch width or height in two steps: first the article property
 * "BasicMlfb" of the device's product type, then "Width" or "Height" on the article that value
 * names. CalculateAsResult picks the step by value name and throws for any other name. If either
 * lookup yields a null value, the result is a null millimetre value marked Incomplete rather than
 * an exception.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Ipc
{
    /// <summary>
    /// Calculation-Services für IPCs.
    /// </summary>
    internal class CalculationServiceIpc : CalculationServiceBase
    {
        #region ctor

        /// <summary>
        /// Only the product service is handed to the base; its second argument is null.
        /// </summary>
        public CalculationServiceIpc(IProductService productService)
            : base(productService, null)
        {
        }

        #endregion

        #region implementation of ICalculationService

        public override CalculationResult CalculateAsResult(string valueName, Device device, ISolutionGraph solutionGraph)
        {
            // The value name must match exactly, including case, or the default branch throws.
            switch (valueName)
            {
                case "Limits.Sketch.Width": return CalculateIpcDimensionWidth(device, ProductService);
                case "Limits.Sketch.Height": return CalculateIpcDimensionHeight(device, ProductService);

                default: throw new CalculationServiceException($"Calculation for '{valueName}' on '{device.ProductType}' not possible!");
            }
        }

        #endregion

        #region dimension calculation

        protected virtual CalculationResult CalculateIpcDimensionHeight(Device ipc, IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(ipc, nameof(ipc));
            ArgumentNullException.ThrowIfNull(productService, nameof(productService));

            // The device's product type is the key for the first lookup; its BasicMlfb value
            // becomes the key for the second.
            var basicMlfbValue = productService.GetArticlePropertyValue(ipc.ProductType, "BasicMlfb");

            if (basicMlfbValue.IsNull)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            // The BasicMlfb value, read as a string, is used as the article key here.
            var dimensionHeight = productService.GetArticlePropertyValue(basicMlfbValue.AsString(), "Height");

            if (dimensionHeight.IsNull)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            // The Height value is returned as the product service gave it, with no conversion to
            // millimetres.
            return new CalculationResult(dimensionHeight, CalculationStatus.Complete);
        }

        /// <summary>
        /// Same two-step lookup as the height calculation, but it reads the "Width" property.
        /// </summary>
        protected virtual CalculationResult CalculateIpcDimensionWidth(Device ipc, IProductService productService)
        {
            ArgumentNullException.ThrowIfNull(ipc, nameof(ipc));
            ArgumentNullException.ThrowIfNull(productService, nameof(productService));

            var basicMlfbValue = productService.GetArticlePropertyValue(ipc.ProductType, "BasicMlfb");

            if (basicMlfbValue.IsNull)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            var dimensionWidth = productService.GetArticlePropertyValue(basicMlfbValue.AsString(), "Width");

            if (dimensionWidth.IsNull)
            {
                return new CalculationResult(ValueWithUnit.CreateNull(Unit.MilliMeter), CalculationStatus.Incomplete);
            }

            return new CalculationResult(dimensionWidth, CalculationStatus.Complete);
        }

        #endregion
    }
}
