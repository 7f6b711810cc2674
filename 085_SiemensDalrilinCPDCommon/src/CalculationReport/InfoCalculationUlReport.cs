/*
 * Builds the UL info report as a WPF FlowDocument: a short list of assumptions, a two-column table
 * of load feeder values, then tables for the cable outside and inside the cabinet. The constructor
 * stores the infeed settings and then calls CreateFlowDocument, so the document exists as soon as
 * the object does. InfoBoxTabUlReport relies on this when it reads FlowDocument straight after
 * construction. Each region appends to one Section, and each table keeps a row counter that is
 * passed by ref through ReportBaseHelper.AddRowWithoutAlignment. Cable values show "-" unless the
 * matching calculation status is Ok.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    /// <summary>
    ///   Information Tab for CPD ToolBox for UL Calculation Report Task listInfo_Report
    /// </summary>
    public class InfoCalculationUlReport : CalculationReportUlBase
    {
        /// <summary>
        /// Read by the assumptions region and the inside-cabinet region. When it is null, the
        /// cabinet standard text comes out empty and the UL508 temperature rows are left out.
        /// </summary>
        private readonly IInfeedUl m_InfeedSettings;

        /// <summary>
        ///   Initializes a new instance of the <see cref="InfoCalculationUlReport" /> class.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="cableDimensioningResult">The cable dimensioning settings result.</param>
        /// <param name="textProvider">The text provider.</param>
        /// <param name="infeedSettings">The infeed settings.</param>
        public InfoCalculationUlReport(IFeederUl feeder, CableDimensioningSavingResultUl cableDimensioningResult, ITextProvider textProvider, IInfeedUl infeedSettings)
               : base(feeder, cableDimensioningResult, textProvider)
        {
            // Must be assigned before CreateFlowDocument runs, because the regions read it during
            // construction.
            m_InfeedSettings = infeedSettings;
            CreateFlowDocument();
        }

        /// <summary>
        ///   Creates the flow document.
        /// </summary>
        internal override void CreateFlowDocument()
        {
            // Each run replaces the document with a new one, and the whole report sits in a single
            // Section with the print font and size.
            m_FlowDocument = new FlowDocument
            {
                ColumnWidth = CalculationReportBaseStyles.MinimumColumnWidth
            };

            var section = new Section { FontFamily = CalculationReportBaseStyles.Printing_FontFamily, FontSize = CalculationReportBaseStyles.FontSize };

            CreateRegion_InfoAssumptions(section);
            // Sections holding an empty paragraph act as spacers between the four regions, which
            // are always added in this order.
            section.Blocks.Add(new Section(new Paragraph(new Run(string.Empty))));
            CreateRegion_LoadFeederProperties(section);
            section.Blocks.Add(new Section(new Paragraph(new Run(string.Empty))));
            CreateRegion_PropertiesOutside(section);
            section.Blocks.Add(new Section(new Paragraph(new Run(string.Empty))));
            CreateRegion_UlPropertiesInside(section);

            //Abschluss der Section
            FlowDocument.Blocks.Add(section);
        }

        private void CreateRegion_InfoAssumptions(Section section)
        {
            var paragraphHeader = new Paragraph(new Run(GetText("InfoAssumptionUlHeader")));

            section.Blocks.Add(paragraphHeader);

            var unorderedListInfoAssumption = new List();

            // If the infeed settings or their electrical net is null, the whole chain yields null
            // and string.Format inserts an empty string in its place.
            var info = string.Format(m_CurrentCulture, GetText("InfoAssumptionUlInsideCabinet"), m_InfeedSettings?.ElectricalNet?.ElectricalStandardInsideCabinet.GetDescription());

            unorderedListInfoAssumption.ListItems.Add(new ListItem(new Paragraph(new Run(info))));
            unorderedListInfoAssumption.ListItems.Add(new ListItem(new Paragraph(new Run(GetText("InfoAssumptionUlOutsideCabinet")))));
            section.Blocks.Add(unorderedListInfoAssumption);

            section.Blocks.Add(new Paragraph(new Run(GetText("InfoAssumptionsUl"))));

            var unorderedList = new List();

            // The installation height assumption is given the fixed text 1000.
            var installation = GetText("Cpd_InstallationHeight", "1000");
            unorderedList.ListItems.Add(new ListItem(new Paragraph(new Run(installation))));
            // The SCCR text is placed into the InfoAssumptionUlIecPoints1 format string.
            var scccText = string.Format(m_CurrentCulture, GetText("InfoAssumptionUlIecPoints1"), GetText("SCCR"));
            unorderedList.ListItems.Add(new ListItem(new Paragraph(new Run(scccText))));
            section.Blocks.Add(unorderedList);
        }

        private void CreateRegion_LoadFeederProperties(Section section)
        {
            section.Blocks.Add(new Paragraph(new Underline(new Run(LoadFeederCharacteristics))));
            var table = new Table();
            table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth) });
            table.Columns.Add(new TableColumn { Width = new GridLength(CalculationReportBaseStyles.Printing_TableColumnWidth) });
            table.RowGroups.Add(new TableRowGroup());
            var currentRowGroup = table.RowGroups[0];
            // Row counter passed by ref to every row helper and to AddUsableFusesRows, so all rows
            // of this table continue from the same count.
            var i = 0;

            ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, FlaText, FlaValue, ref i);
            ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, OverloadProtectionInAmpsText, OverloadProtectionDeviceInA + OverloadProtectionInAmpsValueText, ref i);
            ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, LoadPowerFactorText, PowerFactor + LoadPowerFactorValueText, ref i);
            // Fuse rows come last and may add nothing; see AddUsableFusesRows.
            AddUsableFusesRows(currentRowGroup, ref i);
            section.Blocks.Add(table);
        }

        private void CreateRegion_PropertiesOutside(Section section)
        {
            section.Blocks.Add(new Paragraph(new Underline(new Run(CableCharacteristicsOutside))));
            var tableinside = ReportBaseHelper.CreateOutsideCharacteristicsTable();
            var currentRowGroup = tableinside.RowGroups[0];

            var i = 0;

            var cableLengthOutsideValueText = "-";
            var crossSectionOutsideValueText = "-";
            var izOutsideValueText = "-";
            var lengthValueText = "-";
            var voltageDropValueText = "-";

            // CalculationStatus is a flags enum with Ok as 0, so this test passes only when no
            // flag is set. For example, NotCalculated (8) or MissingCurveData (2) leaves every
            // value here as "-".
            if (m_Result is not null && m_Result.OutsideCalculationStatus == CalculationStatus.Ok)
            {
                cableLengthOutsideValueText = CableLengthOutside + " " + OutputLengthText;
                crossSectionOutsideValueText = CrossSectionOutside + CrossSectionOutsideText;
                izOutsideValueText = IzOutside + " " + CorrectionText;
                lengthValueText = MaxLength + " " + MaximumLengthValueText;
                voltageDropValueText = VoltageDropOutside + " " + VoltageDropValueText;
            }

            ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CableLength, cableLengthOutsideValueText, ref i);
            ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CrossSectionOutsideUnit, crossSectionOutsideValueText, ref i);
            ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CurrentCapacity, izOutsideValueText, ref i);

            // These two rows depend only on the voltage drop text, not on the status. Null or
            // exactly "0" hides both, while "0.0" keeps them, and with a status other than Ok they
            // show "-".
            if (VoltageDropOutside is not null && !VoltageDropOutside.Equals("0", StringComparison.InvariantCultureIgnoreCase))
            {
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, VoltageDropText, voltageDropValueText, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, MaximumLengthText, lengthValueText, ref i);
            }

            section.Blocks.Add(tableinside);
        }

        private void CreateRegion_UlPropertiesInside(Section section)
        {
            section.Blocks.Add(new Paragraph(new Underline(new Run(CableCharacteristicsInside))));
            var tableOutside = ReportBaseHelper.CreateInsideCharacteristicsTable();
            var currentRowGroup = tableOutside.RowGroups[0];

            var i = 0;

            var cableLengthInside = "-";
            var crossSectionInsideValueText = "-";
            var crossSectionInsideMainLineValueText = "-";
            var izInsideValueText = "-";
            var izInsideMainLineValueText = "-";

            // Same rule as for the outside table: any status other than Ok keeps every value as
            // "-".
            if (m_Result is not null && m_Result.InsideCalculationStatus == CalculationStatus.Ok)
            {
                cableLengthInside = CableLengthInside + " " + InputLengthText;
                crossSectionInsideValueText = CrossSectionInside;
                crossSectionInsideMainLineValueText = CrossSectionInsideMainLine;
                izInsideValueText = IzInside + " " + CorrectionText;
                izInsideMainLineValueText = IzInsideMainLine + " " + CorrectionText;
            }

            ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CableLength, cableLengthInside, ref i);
            // Only an Ok result with a null or empty CrossSectionInsideMainLine gives the single
            // cross-section and capacity rows. With any other status the main line text stays "-",
            // which is not empty, so the split layout is shown filled with dashes.
            if (string.IsNullOrEmpty(crossSectionInsideMainLineValueText))
            {
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CrossSectionInsideUnit, crossSectionInsideValueText, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CurrentCapacity, izInsideValueText, ref i);
            }
            else
            {
                // Split layout: a MainLineLabel heading and a DeltaCircuitLabel heading, each
                // followed by cross-section and capacity rows whose labels go through
                // PadLeftExtended(4).
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, MainLineLabel, string.Empty, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CrossSectionInsideUnit.PadLeftExtended(4), crossSectionInsideMainLineValueText, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CurrentCapacity.PadLeftExtended(4), izInsideMainLineValueText, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, DeltaCircuitLabel, string.Empty, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CrossSectionInsideUnit.PadLeftExtended(4), crossSectionInsideValueText, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, CurrentCapacity.PadLeftExtended(4), izInsideValueText, ref i);
            }

            // Only for UL508 inside the cabinet: a blank spacer row, then the maximum terminal
            // temperature of the inside cable. That value is null when the feeder or its inside
            // cable is missing.
            if (m_InfeedSettings is not null && m_InfeedSettings.ElectricalNet?.ElectricalStandardInsideCabinet == Standard.UL508)
            {
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, string.Empty, string.Empty, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, InsideCabinetTemperature, m_Feeder?.CableInside?.MaximumTerminalTemperature.ToInt().ToString(m_CurrentCulture), ref i);
            }

            section.Blocks.Add(tableOutside);
        }

        /// <summary>
        /// Adds one row for each fuse class with a positive rated current in the master table
        /// element, and puts the UsableFusesText label only on the first of those rows.
        /// </summary>
        private void AddUsableFusesRows(TableRowGroup currentRowGroup, ref int i)
        {
            // Without a master table element, no fuse rows are added at all.
            if (m_Feeder?.MastertableElement is null)
            {
                return;
            }

            // Also skipped when the fuse operating class text equals None, ignoring case. A null
            // fuse or class does not match, so the list is still built.
            if (string.Equals(m_Feeder.Fuse?.FuseOperatingClass, FuseOperatingClass.None.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var textList = new System.Collections.Generic.List<string>();

            // Fixed order J, CC, RK1, RK5, K5, L, where K5 is passed as a literal string instead
            // of an enum name.
            AddFuseTextToList(textList, m_Feeder.MastertableElement.FuseJRatedCurrent, FuseOperatingClass.J.ToString());
            AddFuseTextToList(textList, m_Feeder.MastertableElement.FuseCCRatedCurrent, FuseOperatingClass.CC.ToString());
            AddFuseTextToList(textList, m_Feeder.MastertableElement.FuseRK1RatedCurrent, FuseOperatingClass.RK1.ToString());
            AddFuseTextToList(textList, m_Feeder.MastertableElement.FuseRK5RatedCurrent, FuseOperatingClass.RK5.ToString());
            AddFuseTextToList(textList, m_Feeder.MastertableElement.FuseK5RatedCurrent, "K5");
            AddFuseTextToList(textList, m_Feeder.MastertableElement.FuseLRatedCurrent, FuseOperatingClass.L.ToString());

            var f = 0;

            // An empty list adds no rows, not even the label row.
            foreach (var fuseText in textList)
            {
                if (f == 0)
                {
                    ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, UsableFusesText, fuseText, ref i);
                }
                else
                {
                    ReportBaseHelper.AddRowWithoutAlignment(currentRowGroup, string.Empty, fuseText, ref i);
                }

                f++;
            }
        }

        /// <summary>
        /// Adds an entry only for a value greater than zero, so a null, zero or negative current,
        /// or a null list, adds nothing. For example, 30 with class J gives "30 A ", then
        /// FuseClassText, a space and "J".
        /// </summary>
        private void AddFuseTextToList(System.Collections.Generic.ICollection<string> strings, double? current, string fuseClassStr)
        {
            if (current.HasValue)
            {
                if (current > 0 && strings is not null)
                {
                    strings.Add(current + " A " + FuseClassText + " " + fuseClassStr);
                }
            }
        }
    }
}
