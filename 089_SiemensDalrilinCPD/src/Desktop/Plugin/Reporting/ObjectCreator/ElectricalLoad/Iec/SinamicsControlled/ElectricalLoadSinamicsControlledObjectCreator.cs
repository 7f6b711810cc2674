/*
 * Builds the report content for an IEC load driven through a Sinamics frequency converter: three
 * settings tables and the load's symbol control. Each table method wraps the load in an
 * ElectricalLoadSettingsResources object and reads label/value pairs from it into rows. It then
 * passes those rows, the shared Settings/Value column headings and a title from the resources to
 * TableReportingObjectCreator.CreateTable. A null load yields an empty TableReportingObject
 * instead of a table. The drive selection table also asks SinamicsLoadHelper for the converter
 * connected to the load's device, and that converter's type decides which rows appear. The symbol
 * method builds a view model through LoadFactory and binds it to a new LoadTypeView.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using System.Collections.Generic;
using System.Windows.Controls;

using Siemens.CPD.LineSideDevices;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;

using Siemens.Dalrilin.CPD.Product.Objects.Load;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using Siemens.Dalrilin.CPD.Product.Reporting;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

using Siemens.Dalrilin.CPD.SLD;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator.ElectricalLoad.Iec.SinamicsControlled
{
    /// <summary>
    /// ObjectCreator for SinamicsControlled ElectricalLoad Iec Objects
    /// </summary>
    internal class ElectricalLoadSinamicsControlledObjectCreator : ObjectCreatorBase
    {
        //// Table header
        private const string m_Header1 = "Settings";
        /// <summary>
        /// Column headings shared by every table in this class; m_Header1 heads the label column
        /// and this one the value column, and both go to CreateTable ahead of the table title.
        /// </summary>
        private const string m_Header2 = "Value";

        /// <summary>
        /// Initializes a new instance of <see cref="ElectricalLoadSinamicsControlledObjectCreator"/> class
        /// </summary>
        /// <param name="service"></param>
        /// <param name="cpdService"></param>
        public ElectricalLoadSinamicsControlledObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
        {
        }

        /// <summary>
        /// Create load advanced settings table
        /// </summary>
        /// <param name="load">ElectricalLoad model</param>
        /// <returns>Table object</returns>
        public TableReportingObject CreateAdvancedSettings(ElectricalLoadIecModel load)
        {
            // A null load gets an empty TableReportingObject rather than an exception, so callers
            // receive a table object in every case.
            if (load != null)
            {
                ElectricalLoadSettingsResources electricalLoadSettingsResources = new(this.Service, load);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                // Four rows in fixed order: location, concurrency group membership, VFD cable
                // length and minimum cable cross section; the cable length label is the VFD
                // variant while its value is the plain Value_CableLength.
                tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_LocationOfLoad, electricalLoadSettingsResources.Value_LocationOfLoad));
                tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_IntegrateInConcurrencyGroup, electricalLoadSettingsResources.Value_IntegrateInConcurrencyGroup));
                tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_CableLengthVFD, electricalLoadSettingsResources.Value_CableLength));
                tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_MinCableCrossSection_mm2, electricalLoadSettingsResources.Value_MinCableCrossSection));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, electricalLoadSettingsResources.Text_ElectricalLoadAdvancedSettings, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// Create SIMOTICS and SINAMICS combined drive selection table
        /// </summary>
        /// <param name="load">ElectricalLoad model</param>
        /// <returns>Table object</returns>
        public TableReportingObject CreateDriveSelectionPropertiesTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                // Unlike the other two tables in this class, the resources object here is also
                // given CpdService.
                ElectricalLoadSettingsResources electricalLoadSettingsResources = new(this.Service, load, this.CpdService);
                // The converter found for load.Device selects one of three row layouts below; a
                // null result leads to the single placeholder row.
                ILineSideDevice connectedFreqConverter = this.CpdService.SinamicsLoadHelper.GetConnectedFrequencyConverter(load.Device);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();

                //// Show manually defined vfd
                if (connectedFreqConverter is ManuallyDefinedVfd || connectedFreqConverter is DtDrive)
                {
                    // Manually defined or DtDrive converters get type, rated power, phase
                    // connection, the phase only for single-phase loads, and line-side current,
                    // giving four or five rows.
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_SupportedVfdType, electricalLoadSettingsResources.Value_SupportedVfdType));
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_RatedPowerVFD_kW, electricalLoadSettingsResources.Value_RatedPower));
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_PhaseConnection, electricalLoadSettingsResources.Value_PhaseConnection));

                    if (LoadHelpers.IsSinglePhaseLoad(load))
                    {
                        tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_Phase, electricalLoadSettingsResources.Value_Phase));
                    }

                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_LineSideCurrentVFD_A, electricalLoadSettingsResources.Value_LineSideCurrentVFD));
                }
                else if (connectedFreqConverter != null)
                {
                    // Any other connected converter is reported as the Sinamics selection, with
                    // its display name in the value column. For a single-phase load the phase row
                    // follows immediately, then article number, rated power, rated current, phase
                    // connection and line-side current: six or seven rows in all.
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_SelectedVfdOption, electricalLoadSettingsResources.Text_SinamicsDisplayName));

                    if (LoadHelpers.IsSinglePhaseLoad(load))
                    {
                        tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_Phase, electricalLoadSettingsResources.Value_Phase));
                    }

                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_ArticleNumber, electricalLoadSettingsResources.Value_SinamicsArticleNumber));
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_RatedPowerVFD_kW, electricalLoadSettingsResources.Value_RatedPower));
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_RatedCurrentVFD_A, electricalLoadSettingsResources.Value_RatedCurrentVFD));
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_PhaseConnection, electricalLoadSettingsResources.Value_PhaseConnection));

                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_LineSideCurrentVFD_A, electricalLoadSettingsResources.Value_LineSideCurrentVFD));
                }
                else
                {
                    // With no converter, one row with "-" as its value is added, so the table
                    // still appears under its title.
                    tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_SelectedVfdOption, "-"));
                }

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, electricalLoadSettingsResources.Text_SinamicsSelection, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// Create "Brief description of the circuit" table for electrical load Iec model
        /// </summary>
        /// <param name="load">load Iec model</param>
        /// <returns></returns>
        public TableReportingObject CreateSettingsTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                ElectricalLoadSettingsResources electricalLoadSettingsResources = new(this.Service, load);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                // The IEC settings table carries only the load type row.
                tableRows.Add(new TableRowReportingObject(electricalLoadSettingsResources.Text_TypeOfLoad, electricalLoadSettingsResources.Value_TypeOfLoad));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, electricalLoadSettingsResources.Text_ElectricalLoadSettings, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// Get load symbol of iec load model
        /// </summary>
        /// <param name="loadModel"></param>
        /// <returns></returns>
        public Control GetLoadSymbol(IElectricalLoadIec loadModel)
        {
            // Under unit tests a bare Control is returned, so no LoadFactory or LoadTypeView is
            // built.
            if (TestDetector.IsUnitTest)
            {
                return new Control();
            }

            //// create StartingDeviceViewModel with factory
            var sldConfigViewModel = new LoadFactory(CpdService).GetLoadTypeSymbol(loadModel);

            //// return UserControlView with data context
            LoadTypeView view = new LoadTypeView();
            // The symbol view model becomes the view's data context, which is where the view's
            // bindings read from.
            view.DataContext = sldConfigViewModel;
            return view;
        }
    }
}
