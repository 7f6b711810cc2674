/*
 * Base display model for one cable row in the selection lists, implementing
 * ISelectableCableFilter; PowerCable and SignalCable derive from it. The constructor stores the
 * catalogue values as given and derives IsPreAssembled once from the pre-assembling type.
 * Connector and pre-assembling texts are translated through the globalization service on every
 * read, and ToString builds a semicolon-separated summary with a translated length unit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Cable.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Frontend.Models;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Common.ConnectionSelection.Common;

public class UiCable : ISelectableCableFilter
{
   public UiCable(string extensionCable,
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
   {
      ExtensionCable = extensionCable;
      OrderNumber = orderNumber;
      ManufacturerName = manufacturerName;
      Description = description;
      Length = length;
      Installation = installation;
      Cores = cores;
      ConnectorMotor = connectorMotor;
      ConnectorConverter = connectorConverter;
      IsTrailable = isTrailable;
      IsCableDrum = isCableDrum;
      RelatedConnectionVariantBasicCable = relatedConnectionVariantBasicCable;
      AddArticlesPerExtension = addArticlesPerExtension;
      CabinetBushingMountingFlange = cabinetBushingMountingFlange;
      PreAssemblingType = preAssemblingType;
      Globalization = globalization;
      // Computed once from the constructor argument: PAT_NO gives false, any other
      // PreAssemblingType gives true.
      IsPreAssembled = PreAssemblingType != PreAssemblingType.PAT_NO;
   }

   public string ExtensionCable { get; }

   public string OrderNumber { get; }

   public string ManufacturerName { get; }

   public string Description { get; }

   public NumericOutputValue Length { get; }

   public string Installation { get; }

   public string Cores { get; }
   public string ConnectorMotor { get; }
   public string ConnectorConverter { get; }

   public bool IsTrailable { get; }

   public bool IsCableDrum { get; }

   public string RelatedConnectionVariantBasicCable { get; }

   public IEnumerable<string> AddArticlesPerExtension { get; }

   public string CabinetBushingMountingFlange { get; }

   public bool IsPreAssembled { get; }

   public string ConnectorText
   {
      get
      {
         // Both connectors are translated on every read with the current culture of the
         // globalization service; if Globalization is null each part becomes empty, so the result
         // is just " / ".
         string connectorMotor = Globalization?.GetTranslatedText(ConnectorMotor, Globalization.GetCurrentCulture(), true) ?? String.Empty;
         string connectorConverter = Globalization?.GetTranslatedText(ConnectorConverter, Globalization.GetCurrentCulture(), true) ?? String.Empty;
         return connectorMotor + " / " + connectorConverter;
      }
   }

   public PreAssemblingType PreAssemblingType { get; }

   public ISizerGlobalization Globalization { get; }

   /// <summary>
   /// Translated on every read through an extension method on PreAssemblingType, using the stored
   /// globalization service.
   /// </summary>
   public string PreAssemblingTypeText => PreAssemblingType.GetTranslatedText(Globalization);

   public override string ToString()
   {
      // Length.ToString returns the number and its unit separately so that only the unit goes
      // through translation; the result reads Description; Cores; length unit; OrderNumber.
      var (maxLength, unitLength) = Length.ToString(CultureInfo.CurrentCulture);
      return $"{Description}; {Cores}; {maxLength} {Globalization.GetTranslatedText(unitLength, true)}; {OrderNumber}";
   }
}
