/*
 * Power-cable variant of UiCable that adds a maximum continuous current and includes it in the
 * ToString text. The constructor passes every other argument on to the base in the base's own
 * order; maxContinuousCurrent sits between cores and connectorMotor in this signature but is kept
 * out of the base call.
 */
using System.Collections.Generic;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Power
{
   public class PowerCable : UiCable
   {
       public NumericOutputValue MaxContinuousCurrent { get; }

       public PowerCable(
         string extensionCable,
         string orderNumber,
         string manufacturerName,
         string description,
         NumericOutputValue length,
         string installation,
         string cores,
         NumericOutputValue maxContinuousCurrent,
         string connectorMotor,
         string connectorConverter,
         bool isTrailable,
         bool isCableDrum,
         string relatedConnectionVariantBasicCable,
         IEnumerable<string> addArticlesPerExtension,
         string cabinetBushingMountingFlange,
         PreAssemblingType preAssemblingType,
         ISizerGlobalization globalization)
         : base(extensionCable, orderNumber, manufacturerName, description, length, installation, cores, connectorMotor, connectorConverter,
              isTrailable, isCableDrum, relatedConnectionVariantBasicCable, addArticlesPerExtension, cabinetBushingMountingFlange, preAssemblingType,
              globalization)
      {
         MaxContinuousCurrent = maxContinuousCurrent;
      }

      /// <summary>
      /// Follows the base layout with the current inserted before the order number: Description;
      /// Cores; length unit; current unit; OrderNumber. Each unit is translated on its own while
      /// the numbers are formatted with the current culture.
      /// </summary>
      public override string ToString()
      {
         var (maxLength, unitLength) = Length.ToString(System.Globalization.CultureInfo.CurrentCulture);
         var (maxCurrent, unitCurrent) = MaxContinuousCurrent.ToString(System.Globalization.CultureInfo.CurrentCulture);
         return $"{Description}; {Cores}; {maxLength} {Globalization.GetTranslatedText(unitLength, true)}; {maxCurrent} {Globalization.GetTranslatedText(unitCurrent, true)}; {OrderNumber}";
      }
   }
}
