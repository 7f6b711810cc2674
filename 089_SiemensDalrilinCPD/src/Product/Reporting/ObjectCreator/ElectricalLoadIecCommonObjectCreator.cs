/*
 * Builds two-column Settings/Value report tables from IEC infeed and electrical-load models. Each
 * method wraps its model in a resources object that pairs a label text with a value, adds those
 * pairs as rows in a fixed order, and passes them with a caption to TableReportingObjectCreator.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
	internal class ElectricalLoadIecCommonObjectCreator : ObjectCreatorBase
	{
		/// <summary>
		/// Both tables share these column headers.
		/// </summary>
		const string m_Header1 = "Settings";
		const string m_Header2 = "Value";

		public ElectricalLoadIecCommonObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
		{
		}

		public TableReportingObject CreateInfeedSettingsTable(IInfeedIec infeed)
		{
			// A null infeed returns a bare TableReportingObject instead of throwing, so callers
			// always get a table object.
			if (infeed == null)
				return new TableReportingObject();
			// The resources object is built per call from Service and the infeed; the order of the
			// Add calls below sets the row order in the report.
			var res = new InfeedSettingsResources(Service, infeed);
			var rows = new List<TableRowReportingObject>();
			rows.Add(new TableRowReportingObject(res.Text_CPD_SystemConfiguration, res.Value_CPD_SystemConfiguration));
			rows.Add(new TableRowReportingObject(res.Text_CPD_NominalVoltage, res.Value_CPD_NominalVoltage));
			rows.Add(new TableRowReportingObject(res.Text_CPD_Frequency, res.Value_CPD_Frequency));
			rows.Add(new TableRowReportingObject(res.Text_CPD_MaxShortCircuitCurrentRating, res.Value_CPD_MaxShortCircuitCurrentRating));
			rows.Add(new TableRowReportingObject(res.Text_MaximumInstallationAltitudeDescription, res.Value_MaximumInstallationAltitudeDescription));

			// The third argument is the table caption, also taken from the resources.
			return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, res.Text_CPD_InfeedSettings, rows);
		}
		public TableReportingObject CreateCableCharacteristicsOutsideTableIec(IElectricalLoadIec model)
		{
			// Same null handling as the infeed table.
			if (model == null)
				return new TableReportingObject();
			var res = new CableCharacteristicsResources(Service, model);
			var rows = new List<TableRowReportingObject>();
			rows.Add(new TableRowReportingObject(res.Text_AmbientAirTemp, res.Value_AmbientAirTemp));
			rows.Add(new TableRowReportingObject(res.Text_NumOfCableInDuct, res.Value_NumOfCableInDuct));
			rows.Add(new TableRowReportingObject(res.Text_CableInstallationMethod, res.Value_CableInstallationMethod));
			rows.Add(new TableRowReportingObject(res.Text_CableType, res.Value_CableType));

			return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, res.Text_CableCharacteristicsOutside, rows);
		}
	}
}
