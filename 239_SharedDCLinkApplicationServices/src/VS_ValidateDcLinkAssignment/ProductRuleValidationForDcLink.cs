using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.DCLink.DomainModel.ProductRule;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.ProductRule;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkAssignment
{
    /// <summary>
    /// This class is for the DCLink product rule validation. 
    /// </summary>
    public static class ProductRuleValidationForDcLink
    {
        /// <summary>
        /// Performs validation of an axis for a DC Link.
        /// </summary>
        /// <param name="axisInfo">An axis information for an input.</param>
        /// <param name="freqConvInfo">A converter information for a product rule validation.</param>
        /// <param name="dcLinkInfo">A DC Link information for an input.</param>
        /// <param name="axisCount">Count of axis in DC link.</param>
        /// <param name="isAlreadyAssigned">If parameter = true then it means that an axis was already assigned to any DC Link.</param>
        /// <returns>Validation result.</returns>
        public static List<SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>> ValidateAxisToDcLink(
            AxisInformationForInput axisInfo,
            ConverterDataForProductRuleValidation freqConvInfo,
            DCLinkInformationForInput dcLinkInfo,
            int axisCount,
            bool isAlreadyAssigned,
            bool isConnectedAxisUnderDcLinkGroup)
        {
            // One entry is added per rule in a fixed order, so callers can read which checks ran;
            // a list cut short means a blocking rule failed.
            List<SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>>
                result = new List<SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>>();

            #region [FreqConvIsSelected]

            var resultValidity = IsFreqConvSelected(freqConvInfo.IsFreqConvSelected);
            var validationRuleData = new SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>(
                ProductRuleViolationForDcLink.FreqConvNotSelected, resultValidity);

            result.Add(validationRuleData); 
            
            // Without a selected converter, the later checks would read data that has no meaning,
            // so the result stops after one entry.
            if (resultValidity == ValidationResult.Error)
            {
                return result;
            }
            #endregion [FreqConvIsSelected]

            #region [FreqConvSupportsDCLink]

            // The selected result is passed in, but this line is only reached on SUCCESS, so the
            // support flag alone decides the outcome here.
            resultValidity = IsFreqConvSupportsDcLink(resultValidity, freqConvInfo.DcLinkSupport);
            validationRuleData = new SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>(
                ProductRuleViolationForDcLink.FreqConvBaseTypeMismatch, resultValidity);

            result.Add(validationRuleData);

            // A converter that cannot join a DC link gets no further checks; the list then holds
            // exactly two entries.
            if (resultValidity == ValidationResult.Error)
            {
                return result;
            }
            #endregion [FreqConvSupportsDCLink]

            #region [AssignedProductLimitation]

            // An exceeded limit is reported as EXCEEDS_LIMIT instead of RULE_VIOLATED, and
            // validation goes on, so the frame size, group and connection checks still run.
            resultValidity = IsAssignedProductLimitationMismatch(axisCount, freqConvInfo.DcLinkAssignmentLimitation);
            validationRuleData = new SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>(
                ProductRuleViolationForDcLink.AssignedProductLimitationMismatch, resultValidity);

            result.Add(validationRuleData);
             
            #endregion [AssignedProductLimitation]

            #region [FrameSize]

            // Item2 of the minimum voltage limits is passed as the highest supply voltage at which
            // the frame size of a three-phase system must match.
            resultValidity = IsFrameSizeEqualsWithDCLinkFrameSize(freqConvInfo.FrameSize, dcLinkInfo.DimSpecProvider, 
                freqConvInfo.LowVoltageFrameSizeRestriction, freqConvInfo.VoltageLimitsMin.Item2);
            validationRuleData = new SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>(
                ProductRuleViolationForDcLink.DCLinkFrameSizeMismatch, resultValidity);

            result.Add(validationRuleData);

            #endregion [FrameSize]

            #region [LogicalGroup]

            resultValidity = IsLogicalGroupEqualsWithDcLinkLogicalGroup(freqConvInfo.DcLinkLogicalGroup, dcLinkInfo.DimSpecProvider);
            validationRuleData = new SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>(
                ProductRuleViolationForDcLink.DCLinkLogicalGroupMismatch, resultValidity);

            result.Add(validationRuleData);

            #endregion [LogicalGroup]

            #region [ConnectedAxis]
            // The caller passes true when the axis has no connected axis, or when its connected
            // axis is itself under a DC link group.
            resultValidity = isConnectedAxisUnderDcLinkGroup
                ? ValidationResult.Ok
                : ValidationResult.Error;
            validationRuleData = new SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>(
                ProductRuleViolationForDcLink.DMMPairOutOfScope, resultValidity);

            result.Add(validationRuleData);

            #endregion [ConnectedAxis]

            return result;
        }

        /// <summary>
        /// Checks if the logical group of the converter matches with logical group of the DC Link
        /// </summary>
        /// <param name="deviceLogicalGroup">The logical group of the converter.</param>
        /// <param name="dimSpecProvider">An interface instance for getting DC Link logical group number.</param>
        /// <returns>Validation result.</returns>
        internal static ValidationResult IsLogicalGroupEqualsWithDcLinkLogicalGroup(int deviceLogicalGroup,
            IDcLinkDimSpecProvider dimSpecProvider)
        {
            int logicalGroup = dimSpecProvider.GetLogicalGroup();

            // DC Link model may be empty. In this case LogicalGroup is 0 -> SUCCESS.
            if (logicalGroup != 0 && deviceLogicalGroup != logicalGroup)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Checks if axisCount exceeds the limit value.
        /// </summary>
        /// <param name="axisCount">The count of axis.</param>
        /// <param name="dcLinkAssignmentLimitation">Value from product db.</param>
        /// <returns> <c> EXCEEDS_LIMIT </c> 
        /// if the limit value is set and axisCount is greater than it; <c> SUCCESS </c> otherwise.</returns>
        internal static ValidationResult IsAssignedProductLimitationMismatch(int axisCount, int? dcLinkAssignmentLimitation)
        {
            // A null limit means no limit. With limit 3, an axis count of 3 passes and 4 exceeds
            // it.
            if (dcLinkAssignmentLimitation != null && axisCount > dcLinkAssignmentLimitation)
            {
                return ValidationResult.Warning;
            }
            
            return ValidationResult.Ok;
        }

        /// <summary>
        /// Checks if the set frequency converter is selected.
        /// </summary>
        /// <param name="isSelected">Variable that shows that the frequency converter is selected.</param>
        /// <returns>Validation result.</returns>
        internal static ValidationResult IsFreqConvSelected(bool isSelected)
        {
            if (!isSelected)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Checks if the set frequency converter is supported to interact with another DC Link.
        /// </summary>
        /// <param name="isFreqConvSelected">Validation result of [FreqConvIsSelected].</param>
        /// <param name="support">Variable that shows that the frequency converter supports DC Link.</param>
        /// <returns>Validation result.</returns>
        internal static ValidationResult IsFreqConvSupportsDcLink(ValidationResult isFreqConvSelected, bool support)
        {
            // If the converter is not selected, this rule reports SUCCESS so the fault is charged
            // only to the selection rule and is not reported twice.
            if (isFreqConvSelected != ValidationResult.Ok)
            {
                return ValidationResult.Ok;
            }

            if (!support)
            {
                return ValidationResult.Error;
            }

            return ValidationResult.Ok;
        }

        /// <summary>
        /// Checks if the frame sizes are equal.
        /// </summary>
        /// <param name="frameSize">Frame size of the device.</param>
        /// <param name="lowVoltageFrameSizeRestriction">Defines if low voltage frame size restriction is applicable.</param> 
        /// <param name="maxVoltageForMin">Maximum voltage for which phases must equal 3 for dc link frame size check.</param> 
        /// <returns>Validation result.</returns>
        internal static ValidationResult IsFrameSizeEqualsWithDCLinkFrameSize(
            string frameSize, 
            IDcLinkDimSpecProvider dimSpecProvider, 
            bool lowVoltageFrameSizeRestriction, 
            int maxVoltageForMin)
        {
            string dcLinkFrameSize = dimSpecProvider.GetFrameSize();
            // A missing DC link frame size accepts any device frame size.
            if (string.IsNullOrEmpty(dcLinkFrameSize))
            {
                // If the DClink frame size is empty, it is a preparatory item. All frame sizes can be added to the DClink.
                return ValidationResult.Ok;
            }
            
            var supplySystem = dimSpecProvider.SupplySystem;
            // With no supply system, there are no phase or voltage values to check against, so any
            // frame size is accepted.
            if (supplySystem == StandardSupplySystem.UNKNOWN)
            {
                return ValidationResult.Ok;
            }
            
            if (!lowVoltageFrameSizeRestriction)
            {
                // For DCL mode all axes with the same supplySystem could be combined.
                return ValidationResult.Ok;
            }
            
            int numPh = supplySystem.GetPhasesFromStandardSupplySystemEnum();
            int vLim = supplySystem.GetVoltageFromStandardSupplySystemEnum();

            // Only three-phase supplies at or below maxVoltageForMin need equal frame sizes, and
            // the comparison is ordinal and case-sensitive. With maxVoltageForMin 480, a
            // three-phase 400 V supply must match, while a 690 V supply need not.
            if (numPh == 3 && vLim <= maxVoltageForMin && !string.Equals(frameSize, dcLinkFrameSize))
            {
                return ValidationResult.Error;
            }
            
            return ValidationResult.Ok;
        }
    }
}
