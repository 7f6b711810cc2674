/*
 * Signal-cable variant of UiCable that adds no members of its own and only fixes the extension
 * cable text.
 */
using System.Collections.Generic;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Signal
{
   public class SignalCable : UiCable
   {
      /// <summary>
      /// The signature mirrors UiCable without extensionCable, which is passed as string.Empty, so
      /// ExtensionCable always reads empty for signal cables while ToString and ConnectorText
      /// behave as in the base.
      /// </summary>
      public SignalCable(
         string orderNumber,
         string manufacturerName,
         string description,
         NumericOutputValue length,
         string installation,
         string cores,
         string connectorMotor,
         string connectorConverter,
         bool isTrailable,
         bool isCableDrum,
         string relatedConnectionVariantBasicCable,
         IEnumerable<string> addArticlesPerExtension,
         string cabinetBushingMountingFlange,
         PreAssemblingType preAssemblingType,
         ISizerGlobalization globalization)
         : base(string.Empty, orderNumber, manufacturerName, description, length, installation, cores, connectorMotor,
              connectorConverter, isTrailable, isCableDrum, relatedConnectionVariantBasicCable, addArticlesPerExtension,
              cabinetBushingMountingFlange, preAssemblingType, globalization)
      {
      }
   }
}
