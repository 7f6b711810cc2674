/*
 * Gives the adjusted maximum drive line-up for one line module product by passing each request to
 * LineModuleComplexChecks. It builds the checks object again on each call from the product record
 * that the constructor stored. The ambient conditions, parallel count and voltages reach it
 * unchanged.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using Shared.Converter.DomainServices.LineModule.Checks;

namespace Shared.Converter.DomainServices.LineModule
{
    public class MaxDriveLineUpProvider : IMaxDriveLineUpProvider
    {
        private readonly BaseLineModuleProductData _lineModuleProductData;
        
        public MaxDriveLineUpProvider(BaseLineModuleProductData lineModuleProductData) => _lineModuleProductData = lineModuleProductData;
        public double GetAdjustedMaxDriveLineUp(AmbientConditions ambientConditions, int numberOfParallelConnections,
            double? calculatedMinUnderVoltage, double? lineVoltage)
        {
            // A new checks object is made for each call, so no state carries over between calls.
            var lm = new LineModuleComplexChecks(_lineModuleProductData);
            return lm.GetAdjustedMaxDriveLineUp(ambientConditions, numberOfParallelConnections, 
                calculatedMinUnderVoltage, lineVoltage);
        }
    }
}
