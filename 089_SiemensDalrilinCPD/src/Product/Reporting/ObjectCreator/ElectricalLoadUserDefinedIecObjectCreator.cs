/*
 * Builds the report tables and the schematic symbol for an IEC user-defined load. The table
 * methods read label/value pairs from a new ElectricalLoadSettingsResources object and pass them
 * to TableReportingObjectCreator.CreateTable under the shared Settings/Value headers. The settings
 * table adds rows based on the load's UserDefinedLoad data: a phase row for single-phase loads and
 * an operating-mode row for AC3 motors. GetLoadSymbol wraps a UserDefinedLoadIecViewModel in a
 * LoadTypeView, and null loads give empty tables.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.SLD.UserDefinedLoad.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Views;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class ElectricalLoadUserDefinedIecObjectCreator : ObjectCreatorBase
    {
        #region [Table headers]
        /// <summary>
        /// These are the column headers shared by every table in this class.
        /// </summary>
        private const string m_Header1 = "Settings";
        private const string m_Header2 = "Value";
        #endregion

        public ElectricalLoadUserDefinedIecObjectCreator(ICpdServiceContainer service, ICpdService cpdService)
            : base(service, cpdService)
        {
        }

        /// <summary>
        /// Builds six rows: location, concurrency group, cable length, minimum cross-section,
        /// manufacturer and article number.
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
                settings.Add(new TableRowReportingObject(resources.Text_Manufacturer, resources.Value_Manufacturer));
                settings.Add(new TableRowReportingObject(resources.Text_ArticleNumber, resources.Value_ArticleNumber));
                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadAdvancedSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds the basic settings table with five to seven rows. For example, a single-phase AC3
        /// motor load gets all seven rows.
        /// </summary>
        public TableReportingObject CreateSettingsTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_TypeOfLoad, resources.Value_TypeOfLoad));
                settings.Add(new TableRowReportingObject(resources.Text_KindOfLoad, resources.Value_KindOfLoad));
                settings.Add(new TableRowReportingObject(resources.Text_PhaseToLine, resources.Value_PhaseToLine));

                // The phase row needs UserDefinedLoad to be present and LoadHelpers to report the
                // load as single-phase. A missing UserDefinedLoad skips the row.
                if (load.UserDefinedLoad != null && LoadHelpers.IsSinglePhaseLoad(load))
                {
                    settings.Add(new TableRowReportingObject(resources.Text_Phase, resources.Value_Phase));
                }

                // The line-side rated power label is paired with the same Value_RatedPower used
                // for other load types.
                settings.Add(new TableRowReportingObject(resources.Text_RatedPowerLineSide, resources.Value_RatedPower));
                settings.Add(new TableRowReportingObject(resources.Text_RatedCurrent, resources.Value_RatedCurrent));
                // The null-conditional access makes a missing UserDefinedLoad compare unequal to
                // AC3_Motors, so the operating-mode row is skipped.
                if (load.UserDefinedLoad?.KindOfLoad == KindOfLoad.AC3_Motors)
                {
                    settings.Add(new TableRowReportingObject(resources.Text_MotorOperatingMode, resources.Value_MotorOperatingMode));
                }

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Returns the symbol control for the load, or a bare Control under a unit test without
        /// building the view model.
        /// </summary>
        public Control GetLoadSymbol(IElectricalLoadIec loadModelIec)
        {
            if (TestDetector.IsUnitTest)
            {
                return new();
            }

            // The view model is built from the load and CpdService with an empty string and false,
            // and it becomes the DataContext of a new LoadTypeView on each call.
            var param = new UserDefinedLoadIecViewModel(loadModelIec, CpdService, string.Empty, false);
            var control = new LoadTypeView
            {
                DataContext = param
            };

            return control;
        }
    }
}
