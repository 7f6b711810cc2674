/*
 * Builds report pieces for a user-defined UL load: a symbol control, a main settings table and an
 * advanced settings table. Both table methods draw labels and values from a fresh
 * ElectricalLoadUlSettingsResources and pass them, with the shared headers, to
 * TableReportingObjectCreator.CreateTable. For a null load they return an empty
 * TableReportingObject. The main table is the only one whose row count varies, through one
 * optional phase row.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using System.Collections.Generic;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
   internal class ElectricalLoadUserDefinedUlObjectCreator : ObjectCreatorBase
   {
      private const string m_Header1 = "Settings";
      private const string m_Header2 = "Value";

      public ElectricalLoadUserDefinedUlObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
      { }

      /// <summary>
      /// Outside unit tests, wraps a new UserDefinedLoadUlViewModel for the load in a LoadTypeView.
      /// Under tests a plain Control is returned, so no view model is constructed.
      /// </summary>
      public Control GetLoadSymbol(IElectricalLoadUl loadModelUl)
      {
         if (TestDetector.IsUnitTest)
         {
            return new Control();
         }

         UserDefinedLoadUlViewModel symbolViewModel = new UserDefinedLoadUlViewModel(loadModelUl, CpdService, string.Empty, false);
         return new LoadTypeView { DataContext = symbolViewModel };
      }

      /// <summary>
      /// Rows are added in display order, so the optional phase row lands right after phase-to-line
      /// and before the power and current rows.
      /// </summary>
      public TableReportingObject CreateSettingsTable(ElectricalLoadUlModel load)
      {
         if (load != null)
         {
            ElectricalLoadUlSettingsResources resources = new ElectricalLoadUlSettingsResources(Service, load);
            var tableContent = new List<TableRowReportingObject>
            {
               new TableRowReportingObject(resources.Text_TypeOfLoad, resources.Value_TypeOfLoad),
               new TableRowReportingObject(resources.Text_KindOfLoad, resources.Value_KindOfLoad),
               new TableRowReportingObject(resources.Text_PhaseToLine, resources.Value_PhaseToLine),
            };

            // The null check runs first, so the single-phase helper is only asked about loads that
            // have UserDefinedLoad set. Example: a single-phase load gives seven rows with Phase
            // fourth, and any other load gives six.
            if (load.UserDefinedLoad != null && LoadHelpers.IsSinglePhaseLoad(load))
            {
               tableContent.Add(new TableRowReportingObject(resources.Text_Phase, resources.Value_Phase));
            }

            // These three rows are appended for every non-null load, whatever the phase check
            // decided.
            tableContent.Add(new TableRowReportingObject(resources.Text_MechanicalPower, resources.Value_RatedPower));
            tableContent.Add(new TableRowReportingObject(resources.Text_MechanicalPowerConverted, resources.Value_RatedPowerConverted));
            tableContent.Add(new TableRowReportingObject(resources.Text_RatedCurrent, resources.Value_RatedCurrent));

            return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadSettings, tableContent);
         }

         return new TableReportingObject();
      }

      /// <summary>
      /// Four fixed rows: location, concurrency-group membership, manufacturer and article number.
      /// Unlike the direct-online advanced table, there are no efficiency or cable rows.
      /// </summary>
      public TableReportingObject CreateAdvancedSettings(ElectricalLoadUlModel load)
      {
         if (load != null)
         {
            ElectricalLoadUlSettingsResources resources = new ElectricalLoadUlSettingsResources(Service, load);
            var tableContent = new List<TableRowReportingObject>
            {
               new TableRowReportingObject(resources.Text_LocationOfLoad, resources.Value_LocationOfLoad),
               new TableRowReportingObject(resources.Text_IntegrateInConcurrencyGroup, resources.Value_IntegrateInConcurrencyGroup),
               new TableRowReportingObject(resources.Text_Manufacturer, resources.Value_Manufacturer),
               new TableRowReportingObject(resources.Text_ArticleNumber, resources.Value_ArticleNumber),
            };

            return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadAdvancedSettings, tableContent);
         }

         return new TableReportingObject();
      }
   }
}
