/*
 * Builds the printable information report for an IEC feeder: an optional fuse hint, assumption
 * texts, and tables of cable characteristics outside and inside. The constructor keeps the CPD
 * service and builds the document once. CreateFlowDocument fills one styled section region by
 * region, puts empty spacer sections between the regions, and then adds the section to the
 * document. The service supplies the text provider to the base class and the infeed settings used
 * for the installation-height line. Table cells show "-" unless the related calculation status is
 * Ok.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using Cyravex.Plugin.Product;
using LoadFeeder = Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.Sts;

namespace Siemens.Dalrilin.CPD.Common.CalculationReport
{
    public class InfoCalculationReport : CalculationReportBase
    {
        private readonly ICpdService m_CpdService;

        /// <summary>
        /// cpdService may be null, in which case null is passed to the base constructor as the text
        /// provider.
        /// </summary>
        public InfoCalculationReport(IFeederIec feeder, CableDimensioningSavingResult cableDimensioningResult, ICpdService cpdService) : base(feeder, cableDimensioningResult, cpdService?.TextProvider)
        {
            m_CpdService = cpdService;
            CreateFlowDocument();
        }

        internal sealed override void CreateFlowDocument()
        {
            FlowDocumentInternal = new FlowDocument
            {
                ColumnWidth = CalculationReportBaseStyles.MinimumColumnWidth
            };
            var section = new Section
            {
                FontFamily = CalculationReportBaseStyles.Printing_FontFamily,
                FontSize = CalculationReportBaseStyles.FontSize
            };

            // The fuse hint appears only for Dalrilin fuse protection with a load that is not
            // user-defined. The cast will throw if the feeder does not implement the CPD feeder
            // interface.
            if (((ICpdFeeder)FeederIec)?.ProtectionType == LoadFeeder.ProtectionType.DalrilinFuse && !((ICpdElectricalLoad)FeederIec.AssociatedLoad).IsUserDefinedLoad)
            {
                CreateRegion_FuseInformation(section);
            }

            CreateRegion_InfoAssumptions(section);
            // Empty sections serve as spacing between the regions.
            section.Blocks.Add(new Section(new Paragraph(new Run(string.Empty))));

            CreateRegion_PropertiesOutside(section);
            section.Blocks.Add(new Section(new Paragraph(new Run(string.Empty))));

            CreateRegion_PropertiesInside(section);

            FlowDocument.Blocks.Add(section);
        }

        private void CreateRegion_FuseInformation(Section section)
        {
            string message = GetText("FuseTemperatureNotConsideredHintMessage");
            section.Blocks.Add(new Paragraph(new Run(message)));
        }

        private void CreateRegion_InfoAssumptions(Section section)
        {
            // The header is always written. The bullet list follows only when InfoAssumptionPoints
            // has items.
            var p = new Paragraph(new Run(GetText("InfoAssumptionHeader")));
            section.Blocks.Add(p);

            if (InfoAssumptionPoints != null && InfoAssumptionPoints.Any())
            {
                var l = new List();

                foreach (var item in InfoAssumptionPoints)
                {
                    var listItem = new ListItem(new Paragraph(new Run(item)));
                    l.ListItems.Add(listItem);
                }

                section.Blocks.Add(l);
            }

            // One localized text holding several points, with "Iq" filled in, is split at line
            // breaks and each line is trimmed. For example, "a\n b\n" yields "a", "b" and "", and
            // the empty entry is dropped at output.
            var ulIecPointList = GetText("InfoAssumptionUlIecPoints1", "Iq").Split('\n').Select(x => x.Trim()).ToList();

            // Any step of this chain may be null, in which case no installation-height line is
            // added.
            var infeedSettings = m_CpdService?.CpdDataProvider?.InfeedHelperIec?.GetInfeedSettings(FeederIec);
            if (infeedSettings != null)
            {
                var installationHeigthString = infeedSettings.MaximumInstallationAltitude.AsString(TextProvider.GetCurrentCulture());
                var message = GetText("Cpd_InstallationHeight", installationHeigthString);
                ulIecPointList.Add(message);
            }

            // The current goes through RoundUp(2) before formatting. With no IEC result the string
            // is null, so the message is built but not added. A zero or negative current is also
            // left out.
            var cableDimCurrent = ResultIec?.RatedCurrent.RoundUp(2).ToString(GetCulture());
            var cableDimCurrentMessage = GetText("HintCableDimCurrent", cableDimCurrent);
            if (!string.IsNullOrEmpty(cableDimCurrent) && ResultIec?.RatedCurrent > 0)
            {
                ulIecPointList.Add(cableDimCurrentMessage);
            }

            // The points are written as separate paragraphs rather than as a list, and empty ones
            // are skipped.
            foreach (string element in ulIecPointList)
            {
                if (!string.IsNullOrEmpty(element))
                {
                    section.Blocks.Add(new Paragraph(new Run(element)));
                }
            }
        }

        private void CreateRegion_PropertiesOutside(Section section)
        {
            section.Blocks.Add(new Paragraph(new Underline(new Run(CableCharacteristicsOutside))));

            // The returned table must already contain a row group, because RowGroups[0] is used.
            Table table = ReportBaseHelper.CreateOutsideCharacteristicsTable();

            TableRowGroup rowGroup = table.RowGroups[0];
            var i = 0;

            string length = "-";
            string crossSection = "-";
            string currentCapacity = "-";
            string maximumLength = "-";
            // Values are shown only for an outside load whose outside calculation succeeded.
            // Otherwise all four rows still appear, with "-".
            if (IsOutSideLoad() && ResultIec.OutsideCalculationStatus == CalculationStatus.Ok)
            {
                // The length gets the output length unit text appended, and the current capacity
                // gets the correction text.
                length = CableLengthOutside + " " + OutputLengthText;
                crossSection = CrossSectionOutside.ToString(GetCulture());
                currentCapacity = IzOutside.ToString(GetCulture()) + " " + CorrectionText;
                maximumLength = MaxLength.ToString(GetCulture());
            }

            ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CableLength, length, ref i);
            ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CrossSection, crossSection, ref i);
            ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CurrentCapacity, currentCapacity, ref i);
            ReportBaseHelper.AddRowWithoutAlignment(rowGroup, MaximumLength, maximumLength, ref i);

            section.Blocks.Add(table);
        }

        private void CreateRegion_PropertiesInside(Section section)
        {
            section.Blocks.Add(new Paragraph(new Underline(new Run(CableCharacteristicsInside))));

            Table table = ReportBaseHelper.CreateInsideCharacteristicsTable();

            TableRowGroup rowGroup = table.RowGroups[0];
            var i = 0;

            string length = "-";
            string crossSection = "-";
            string crossSectionMainLine = "-";
            string currentCapacity = "-";
            string currentCapacityMainLine = "-";

            // If the IEC result is missing or its status is not Ok, every value stays "-".
            if (ResultIec?.InsideCalculationStatus == CalculationStatus.Ok)
            {
                length = CableLengthInside + " " + InputLengthText;
                crossSection = CrossSectionInside.ToString(GetCulture());
                crossSectionMainLine = CrossSectionInsideMainLine.ToString(GetCulture());
                currentCapacity = IzInside.ToString(GetCulture()) + " " + CorrectionText;
                currentCapacityMainLine = IzInsideMainLine.ToString(GetCulture()) + " " + CorrectionText;
            }

            ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CableLength, length, ref i);

            // The layout depends on the main-line cross-section, not on the status. A zero value
            // gives two plain rows. Otherwise, main line and delta circuit groups with indented
            // labels give six rows, so the table has three or seven rows including the length row.
            if (CrossSectionInsideMainLine.IsZero())
            {
                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CrossSection, crossSection, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CurrentCapacity, currentCapacity, ref i);
            }
            else
            {
                // The group label rows carry an empty value cell.
                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, MainLineLabel, string.Empty, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CrossSection.PadLeftExtended(4), crossSectionMainLine, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CurrentCapacity.PadLeftExtended(4), currentCapacityMainLine, ref i);

                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, DeltaCircuitLabel, string.Empty, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CrossSection.PadLeftExtended(4), crossSection, ref i);
                ReportBaseHelper.AddRowWithoutAlignment(rowGroup, CurrentCapacity.PadLeftExtended(4), currentCapacity, ref i);
            }

            section.Blocks.Add(table);
        }
    }
}
