/*
 * Builds the report tables and the schematic symbol for an IEC power supply load. The table
 * methods read label/value pairs from a new ElectricalLoadSettingsResources object for the load
 * and pass them to TableReportingObjectCreator.CreateTable with the shared Settings/Value headers.
 * The selection table adds a phase row only for single-phase power supply loads, and it combines
 * two resource values into one article number cell. GetLoadSymbol wraps a
 * PowerSupplyLoadIecViewModel in a LoadTypeView. Null loads give empty tables, and the methods can
 * be called in any order.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.PowerSupplyLoad.ViewModel;
using Siemens.Dalrilin.CPD.SLD.Views;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class ElectricalLoadPowerSupplyIecObjectCreator : ObjectCreatorBase
    {
        #region [Table headers]
        /// <summary>
        /// These are the column headers for every table in this class.
        /// </summary>
        private const string m_Header1 = "Settings";
        private const string m_Header2 = "Value";
        #endregion

        public ElectricalLoadPowerSupplyIecObjectCreator(ICpdServiceContainer service, ICpdService cpdService)
            : base(service, cpdService)
        {
        }

        /// <summary>
        /// Builds a single-row table with the load type.
        /// </summary>
        public TableReportingObject CreateSettingsTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_TypeOfLoad, resources.Value_TypeOfLoad));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds four rows: location, concurrency group membership, cable length and minimum cable
        /// cross-section.
        /// </summary>
        public TableReportingObject CreateAdvancedSettings(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_LocationOfLoad, resources.Value_LocationOfLoad));
                settings.Add(new TableRowReportingObject(resources.Text_IntegrateInConcurrencyGroup, resources.Value_IntegrateInConcurrencyGroup));
                settings.Add(new TableRowReportingObject(resources.Text_CableLength, resources.Value_CableLength));
                settings.Add(new TableRowReportingObject(resources.Text_MinCableCrossSection_mm2, resources.Value_MinCableCrossSection));
                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadAdvancedSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds the power supply selection table with five or six rows, depending on whether the
        /// phase row is included.
        /// </summary>
        public TableReportingObject CreateSitopSelectionTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_SitopSelection, resources.Value_SitopSelection));
                settings.Add(new TableRowReportingObject(resources.Text_PhaseConnection, resources.Value_PhaseConnection));

                // The phase row is added only when the load is flagged as a power supply load and
                // LoadHelpers reports it as single-phase. If either check fails, the row is left
                // out.
                if(load.IsPowerSupplyLoad && LoadHelpers.IsSinglePhaseLoad(load))
                {
                    settings.Add(new TableRowReportingObject(resources.Text_Phase, resources.Value_Phase));
                }

                // The article number and the type are joined into one value cell in the form
                // "article (type)". If either value is empty, the parentheses still appear.
                settings.Add(new TableRowReportingObject(resources.Text_ArticleNumber, $"{resources.Value_ArticleNumber_PowerSupply} ({resources.Value_PowerSupply_TypeOf})"));
                settings.Add(new TableRowReportingObject(resources.Text_PowerSupply_MainCircuit, resources.Value_PowerSupply_MainCircuit));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_SitopConfiguration, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Returns the symbol control for the load, or a bare Control when running under a unit
        /// test.
        /// </summary>
        public Control GetLoadSymbol(IElectricalLoadIec loadModelIec)
        {
            if (TestDetector.IsUnitTest)
            {
                return new();
            }

            // The view model is built from the load and CpdService with an empty string, false and
            // null for its remaining parameters. It becomes the DataContext of a new LoadTypeView.
            var param = new PowerSupplyLoadIecViewModel(loadModelIec, CpdService, string.Empty, false, null);
            var control = new LoadTypeView
            {
                DataContext = param
            };

            return control;
        }
    }
}
