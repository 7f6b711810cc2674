/*
 * Builds the report tables and the schematic symbol for an IEC motor load started direct-on-line.
 * Each table method wraps the load in a new ElectricalLoadSettingsResources object and reads
 * label/value pairs from it into rows in a fixed order. It then passes the rows to
 * TableReportingObjectCreator.CreateTable with the shared Settings/Value headers and a title taken
 * from the resources. The methods do not depend on each other or on call order. Beyond the
 * constants, the only state they read is the Service and CpdService references held by
 * ObjectCreatorBase.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class ElectricalLoadMotorDirectOnlineIecObjectCreator : ObjectCreatorBase
    {
        #region [Table headers]
        /// <summary>
        /// These column headers are passed as the first two arguments of every CreateTable call in
        /// this class, so every table built here shares the same two headings.
        /// </summary>
        private const string m_Header1 = "Settings";
        private const string m_Header2 = "Value";
        #endregion

        public ElectricalLoadMotorDirectOnlineIecObjectCreator(ICpdServiceContainer service, ICpdService cpdService)
            : base(service, cpdService)
        {
        }

        /// <summary>
        /// Builds nine rows that run from the load's location through cable data to manufacturer
        /// and article number. A null load gives an empty TableReportingObject rather than null, so
        /// callers always get an object back.
        /// </summary>
        public TableReportingObject CreateAdvancedSettings(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_LocationOfLoad, resources.Value_LocationOfLoad));
                settings.Add(new TableRowReportingObject(resources.Text_PartOfResultingCurrent, resources.Value_PartOfResultingCurrent));
                settings.Add(new TableRowReportingObject(resources.Text_UtilCategory, resources.Value_UtilCategory));
                settings.Add(new TableRowReportingObject(resources.Text_LoadIecEfficiencyClass, resources.Value_LoadIecEfficiencyClass));
                settings.Add(new TableRowReportingObject(resources.Text_StartingCurrentFactor, resources.Value_StartingCurrentFactor));
                settings.Add(new TableRowReportingObject(resources.Text_CableLength, resources.Value_CableLength));
                settings.Add(new TableRowReportingObject(resources.Text_MinCableCrossSection_mm2, resources.Value_MinCableCrossSection));
                settings.Add(new TableRowReportingObject(resources.Text_Manufacturer, resources.Value_Manufacturer));
                settings.Add(new TableRowReportingObject(resources.Text_ArticleNumber, resources.Value_ArticleNumber));

                // The row order in the list is the order the table shows, because the rows are
                // handed over as built.
                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadAdvancedSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds the basic four-row table: load type, mechanical rated power, rated current and
        /// motor operating mode. A null load gives an empty table.
        /// </summary>
        public TableReportingObject CreateSettingsTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_TypeOfLoad, resources.Value_TypeOfLoad));
                // The label says mechanical rated power, but the value comes from the general
                // Value_RatedPower property, which other load creators also use.
                settings.Add(new TableRowReportingObject(resources.Text_RatedPowerMechanical, resources.Value_RatedPower));
                settings.Add(new TableRowReportingObject(resources.Text_RatedCurrent, resources.Value_RatedCurrent));
                settings.Add(new TableRowReportingObject(resources.Text_MotorOperatingMode, resources.Value_MotorOperatingMode));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Only a load whose OperatingMode is MotorOperatingMode.Periodic gets the five-row table.
        /// Every other operating mode gets an empty TableReportingObject.
        /// </summary>
        public TableReportingObject CreateParameterPeriodecIntermittentOperationTable(ElectricalLoadIecModel load)
        {
            if (load.OperatingMode == MotorOperatingMode.Periodic)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var pio = new System.Collections.Generic.List<TableRowReportingObject>();

                // The starting current factor also appears in CreateAdvancedSettings, so a
                // periodic load shows this row in both tables.
                pio.Add(new TableRowReportingObject(resources.Text_StartingCurrentFactor, resources.Value_StartingCurrentFactor));
                pio.Add(new TableRowReportingObject(resources.Text_ApplicationMotorCurrent, resources.Value_ApplicationMotorCurrent));
                pio.Add(new TableRowReportingObject(resources.Text_SwitchingCyclesPerHour, resources.Value_SwitchingCyclesPerHour));
                pio.Add(new TableRowReportingObject(resources.Text_StartupTime, resources.Value_StartupTime));
                pio.Add(new TableRowReportingObject(resources.Text_OnTimePercentage, resources.Value_OnTimePercentage));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ParameterPeriodecIntermittentOperationSettings, pio);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Returns a control that draws the load symbol, with a new LoadTypeView created on each
        /// call.
        /// </summary>
        public Control GetLoadSymbol(IElectricalLoadIec load)
        {
            // Under a unit test this returns a bare Control and builds neither the LoadFactory nor
            // the view.
            if (TestDetector.IsUnitTest)
            {
                return new();
            }

            // LoadFactory, built from CpdService, picks the symbol parameters for this load type.
            // These become the view's DataContext, so the view draws whatever the factory returns.
            var param = new LoadFactory(CpdService).GetLoadTypeSymbol(load);
            var control = new LoadTypeView
            {
                DataContext = param
            };

            return control;
        }
    }
}
