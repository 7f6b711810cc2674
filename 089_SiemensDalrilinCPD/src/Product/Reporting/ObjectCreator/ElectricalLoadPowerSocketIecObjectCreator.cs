/*
 * Builds three report tables for an IEC power socket load: basic settings with load type and
 * phase, advanced settings with location and part of resulting current, and the selected socket.
 * Each method wraps the load in a new ElectricalLoadSettingsResources object and reads label/value
 * rows from it. It then passes them to TableReportingObjectCreator.CreateTable under the shared
 * Settings/Value headers. A null load gives an empty TableReportingObject, and the methods do not
 * depend on each other.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class ElectricalLoadPowerSocketIecObjectCreator : ObjectCreatorBase
    {
        #region [Table headers]
        /// <summary>
        /// These are the column headers passed to every CreateTable call in this class.
        /// </summary>
        private const string m_Header1 = "Settings";
        private const string m_Header2 = "Value";
        #endregion

        public ElectricalLoadPowerSocketIecObjectCreator(ICpdServiceContainer service, ICpdService cpdService)
            : base(service, cpdService)
        {
        }

        /// <summary>
        /// Builds two rows, load type and phase. Unlike the user-defined and power supply creators,
        /// the phase row here is added with no single-phase check.
        /// </summary>
        public TableReportingObject CreateSettingsTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_TypeOfLoad, resources.Value_TypeOfLoad));
                settings.Add(new TableRowReportingObject(resources.Text_Phase, resources.Value_Phase));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadSettings, settings);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateAdvancedSettings(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_LocationOfLoad, resources.Value_LocationOfLoad));
                settings.Add(new TableRowReportingObject(resources.Text_PartOfResultingCurrent, resources.Value_PartOfResultingCurrent));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadAdvancedSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds a one-row table with the selected power socket, titled by the resources' power
        /// socket selection text.
        /// </summary>
        public TableReportingObject CreatePowerSocketSelectionTable(ElectricalLoadIecModel load)
        {
            if(load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var powerSocketSelection = new System.Collections.Generic.List<TableRowReportingObject>();

                powerSocketSelection.Add(new TableRowReportingObject(resources.Text_SelectedPowerSocket, resources.Value_SelectedPowerSocket));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_PowerSocketSelection, powerSocketSelection);
            }

            return new TableReportingObject();
        }
    }
}
