/*
 * Builds report pieces for a direct-online UL motor load: two two-column tables of label/value
 * rows and a symbol control for the load. Each table method wraps the load in a fresh
 * ElectricalLoadUlSettingsResources, lists its rows in a fixed order and hands them, with the
 * shared headers and a title from the same resources object, to
 * TableReportingObjectCreator.CreateTable. The symbol method shares no state with the table
 * methods and can be called on its own.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using System.Collections.Generic;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
   internal class ElectricalLoadMotorDirectOnlineUlObjectCreator : ObjectCreatorBase
   {
      /// <summary>
      /// Column headers shared by both tables of this creator: the first column holds the resource
      /// labels, the second their values.
      /// </summary>
      private const string m_Header1 = "Settings";
      private const string m_Header2 = "Value";

      public ElectricalLoadMotorDirectOnlineUlObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
      { }

      /// <summary>
      /// Returns the advanced-settings table with six rows in the order listed. A null load yields
      /// an empty, default-constructed TableReportingObject instead of throwing.
      /// </summary>
      public TableReportingObject CreateAdvancedSettings(ElectricalLoadUlModel load)
      {
         if (load != null)
         {
            ElectricalLoadUlSettingsResources resources = new ElectricalLoadUlSettingsResources(Service, load);
            var tableContent = new List<TableRowReportingObject>
            {
               new TableRowReportingObject(resources.Text_EfficiencyFactorPercent, resources.Value_EfficiencyFactorPercent),
               new TableRowReportingObject(resources.Text_IntegrateInConcurrencyGroup, resources.Value_IntegrateInConcurrencyGroup),
               new TableRowReportingObject(resources.Text_CableLength, resources.Value_CableLength),
               new TableRowReportingObject(resources.Text_MinCableCrossSection, resources.Value_MinCableCrossSection),
               new TableRowReportingObject(resources.Text_Manufacturer, resources.Value_Manufacturer),
               new TableRowReportingObject(resources.Text_ArticleNumber, resources.Value_ArticleNumber),
            };

            // The title comes from the same resources object as the rows, so title and rows are
            // resolved for the same load.
            return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadAdvancedSettings, tableContent);
         }

         return new TableReportingObject();
      }

      /// <summary>
      /// Six rows, ending with FLC, FLA and service factor. The mechanical-power labels are paired
      /// with the rated-power values, and the converted row follows the unconverted one.
      /// </summary>
      public TableReportingObject CreateSettingsTable(ElectricalLoadUlModel load)
      {
         if (load != null)
         {
            ElectricalLoadUlSettingsResources resources = new ElectricalLoadUlSettingsResources(Service, load);
            var tableContent = new List<TableRowReportingObject>
            {
               new TableRowReportingObject(resources.Text_TypeOfLoad, resources.Value_TypeOfLoad),
               new TableRowReportingObject(resources.Text_MechanicalPower, resources.Value_RatedPower),
               new TableRowReportingObject(resources.Text_MechanicalPowerConverted, resources.Value_RatedPowerConverted),
               new TableRowReportingObject(resources.Text_StandardCurrentFLC, resources.Value_StandardCurrentFLC),
               new TableRowReportingObject(resources.Text_CurrentFLA, resources.Value_CurrentFLA),
               new TableRowReportingObject(resources.Text_ServiceFactor, resources.Value_ServiceFactor)
            };

            return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadSettings, tableContent);
         }

         return new TableReportingObject();
      }

      public Control GetUlLoadSymbol(IElectricalLoadUl load)
      {
         // Under unit tests a bare Control is returned, so neither LoadFactory nor LoadTypeView is
         // created.
         if (TestDetector.IsUnitTest)
         {
            return new Control();
         }

         // The factory is built on CpdService, and the view model it returns for this load becomes
         // the DataContext of a new LoadTypeView.
         LoadFactory factory = new LoadFactory(CpdService);
         SldConfigViewModel symbolViewModel = factory.GetLoadTypeSymbol(load);
         return new LoadTypeView { DataContext = symbolViewModel };
      }
   }
}
