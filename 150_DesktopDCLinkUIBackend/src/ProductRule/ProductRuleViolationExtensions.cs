/*
 * Turns one product rule check for an axis on a DC link into a translation text id, choosing the
 * frequency converter or the motor module wording from the axis drive type.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.ProductRule;

namespace Desktop.DCLink.UI.Backend.ProductRule;

public static class ProductRuleViolationExtensions
{
   /// <summary>
   /// Single-axis drive types take the frequency converter texts; all other types take the motor
   /// module texts.
   /// </summary>
   private static bool IsFrequencyConverter(AxisDriveType type)
   {
      return type.IsSingleAxis();
   }

   public static string MapDcLinkStatusToTextId(this SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult> rule, AxisDriveType axisDriveType)
   {
      var result = string.Empty;
      // Rules that passed map to an empty string, which MapAxisInformation in the DC link
      // controller filters out.
      if (rule.Value == ValidationResult.Ok)
      {
         return result;
      }

      // Two violation kinds use a single text for both drive types, and keys not listed here also
      // return an empty string.
      switch (rule.Key)
      {
         case ProductRuleViolationForDcLink.FreqConvNotSelected:
            return IsFrequencyConverter(axisDriveType)
               ? "Sizer_ID_ValidationOfAxisWithoutFreqConvBasetype_Tooltip_Message"
               : "Sizer_ID_ValidationOfAxisWithoutMomoBasetype_Tooltip_Message";
         case ProductRuleViolationForDcLink.DCLinkLogicalGroupMismatch:
            return IsFrequencyConverter(axisDriveType)
               ? "ID_DcLink_Info_Cannot_Be_Coupled_FreqConv"
               : "ID_DcLink_Info_Cannot_Be_Coupled_MoMo";
         case ProductRuleViolationForDcLink.DCLinkFrameSizeMismatch:
            return IsFrequencyConverter(axisDriveType)
               ? "ID_DcLink_Info_FC_FrameSize_Changed"
               : "ID_DcLink_Info_MoMo_FrameSize_Changed";
         case ProductRuleViolationForDcLink.AssignedProductLimitationMismatch:
            return "ID_DcLink_Info_AssignedProductLimitation";
         case ProductRuleViolationForDcLink.FreqConvBaseTypeMismatch:
            return IsFrequencyConverter(axisDriveType)
               ? "ID_DcLink_FreqConvNotDcLinkCapable"
               : "ID_DcLink_MomoNotDcLinkCapable";
         case ProductRuleViolationForDcLink.DMMPairOutOfScope:
            return "ID_DcLink_Info_Dmm_Pair_Out_Of_Scope";
         default:
            return result;
      }
   }
}
