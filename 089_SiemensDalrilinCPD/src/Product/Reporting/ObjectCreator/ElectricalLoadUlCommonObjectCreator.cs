/*
 * Builds the two-column report tables shared by UL load reports: one from an IInfeedUl and one
 * from an ElectricalLoadUlModel. Each method wraps its input in its own resources helper, lists
 * the rows in a fixed order and passes them, with the "Settings"/"Value" headers and a resource
 * title, to TableReportingObjectCreator.CreateTable. A null input gives an empty
 * TableReportingObject and skips the resources helper.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
   internal class ElectricalLoadUlCommonObjectCreator : ObjectCreatorBase
   {
      private const string m_Header1 = "Settings";
      private const string m_Header2 = "Value";

      public ElectricalLoadUlCommonObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
      { }

      /// <summary>
      /// Four rows in order: system configuration, nominal voltage, frequency and maximum
      /// short-circuit current rating. The table title is taken from the same infeed resources.
      /// </summary>
      public TableReportingObject CreateInfeedSettingsTable(IInfeedUl infeed)
      {
         if (infeed != null)
         {
            InfeedUlSettingsResources resources = new InfeedUlSettingsResources(Service, infeed);
            var tableContent = new List<TableRowReportingObject>
            {
               new TableRowReportingObject(resources.Text_CPD_SystemConfiguration, resources.Value_CPD_SystemConfiguration),
               new TableRowReportingObject(resources.Text_CPD_NominalVoltage, resources.Value_CPD_NominalVoltage),
               new TableRowReportingObject(resources.Text_CPD_Frequency, resources.Value_CPD_Frequency),
               new TableRowReportingObject(resources.Text_CPD_MaxShortCircuitCurrentRating, resources.Value_CPD_MaxShortCircuitCurrentRating)
            };

            return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_CPD_InfeedSettings, tableContent);
         }

         return new TableReportingObject();
      }

      /// <summary>
      /// Three rows from CableCharacteristicsUlResources built on the load: ambient air
      /// temperature, number of cables in duct and maximum terminal temperature, under the
      /// outside-characteristics title.
      /// </summary>
      public TableReportingObject CreateCableCharacteristicsOutsideTableUl(CPD.Common.Models.ElectricalLoadUlModel load)
      {
         if (load != null)
         {
            CableCharacteristicsUlResources resources = new CableCharacteristicsUlResources(Service, load);
            var tableContent = new List<TableRowReportingObject>
            {
               new TableRowReportingObject(resources.Text_AmbientAirTemp, resources.Value_AmbientAirTemp),
               new TableRowReportingObject(resources.Text_NumOfCableInDuct, resources.Value_NumOfCableInDuct),
               new TableRowReportingObject(resources.Text_MaxTerminalTemperature, resources.Value_MaxTerminalTemperature)
            };

            return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_CableCharacteristicsOutside, tableContent);
         }

         return new TableReportingObject();
      }
   }
}
