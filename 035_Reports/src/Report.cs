/*
 * Defines a Stimulsoft report whose event handlers supply the text, bookmarks and group keys for
 * its page, title, group and data components, taking the data from a LoadFeederProperties business
 * object. The rendering engine calls each __GetValue handler to fill a component, each
 * GroupHeaderBand__GetValue handler to get the key a group is split on, and each BeforePrint
 * handler to put a fixed tag on a component just before it prints. Most of the body repeats one
 * block for each settings table under ElectricalLoadProperties: a group header shows the table's
 * SettingsName, a conditions handler restyles that header after the first line, and two text cells
 * show Value2 and Value1 of the current row. The data handlers read the shared
 * LoadFeederProperties field with no null check, so it must be assigned before rendering starts.
 */
namespace Reports
{
	public partial class Report : Stimulsoft.Report.StiReport
	{
        /// <summary>
        /// Building an instance runs the component setup at once, so the component fields below are
        /// ready as soon as the constructor returns.
        /// </summary>
        public Report()
        {
            // This has to run before any handler fires, because the handlers read component fields
            // such as Text12 and Image2, and those would be null without it.
            InitializeComponent();
        }

        #region Fields
        public string Name;
        public string Surname;
        public string Email;
        public string Address;
        public System.DateTime BirthDay;
        public bool Sex;
        /// <summary>
        /// The single page that holds every band below: a page header, a page footer, a report
        /// title, and eight pairs of group header and data bands.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage PageCPDReport;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text12;
        public Stimulsoft.Report.Components.StiImage Image2;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        public Stimulsoft.Report.Components.StiText Text118;
        public Stimulsoft.Report.Components.StiText Text13;
        public Stimulsoft.Report.Components.StiText Text14;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell3;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell1;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell5;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
        public Stimulsoft.Report.Components.StiText Text1;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand2;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        public Stimulsoft.Report.Components.StiImage Image1;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand3;
        public Stimulsoft.Report.Components.StiText Text4;
        public Stimulsoft.Report.Components.StiDataBand DataBand3;
        public Stimulsoft.Report.Components.StiText Text10;
        public Stimulsoft.Report.Components.StiText Text11;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand4;
        public Stimulsoft.Report.Components.StiText Text5;
        public Stimulsoft.Report.Components.StiDataBand DataBand4;
        public Stimulsoft.Report.Components.StiText Text15;
        public Stimulsoft.Report.Components.StiText Text16;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text3;
        public Stimulsoft.Report.Components.StiDataBand DataBand5;
        public Stimulsoft.Report.Components.StiText Text17;
        public Stimulsoft.Report.Components.StiText Text18;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand5;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiText Text8;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand6;
        public Stimulsoft.Report.Components.StiText Text9;
        public Stimulsoft.Report.Components.StiDataBand DataBand6;
        public Stimulsoft.Report.Components.StiText Text19;
        public Stimulsoft.Report.Components.StiText Text20;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand7;
        public Stimulsoft.Report.Components.StiText Text21;
        public Stimulsoft.Report.Components.StiDataBand DataBand7;
        public Stimulsoft.Report.Components.StiText Text22;
        public Stimulsoft.Report.Components.StiText Text23;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand9;
        public Stimulsoft.Report.Components.StiText Text27;
        public Stimulsoft.Report.Components.StiDataBand DataBand9;
        public Stimulsoft.Report.Components.StiText Text28;
        public Stimulsoft.Report.Components.StiText Text29;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand8;
        public Stimulsoft.Report.Components.StiText Text24;
        public Stimulsoft.Report.Components.StiDataBand DataBand8;
        public Stimulsoft.Report.Components.StiText Text25;
        public Stimulsoft.Report.Components.StiText Text26;
        /// <summary>
        /// Watermark attached to PageCPDReport; the event code never changes it.
        /// </summary>
        public Stimulsoft.Report.Components.StiWatermark PageCPDReport_Watermark;
        /// <summary>
        /// Named styles held by the report; the condition handlers look one of them up by its name
        /// string rather than through these fields.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTextContentStyle;
        public Stimulsoft.Report.StiStyle StyleHeadlineStyle;
        public Stimulsoft.Report.StiStyle StyleGrayHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleTopLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle;
        public Stimulsoft.Report.StiStyle StylePageHeaderStyle;
        public Stimulsoft.Report.StiStyle StylePageFooterStyle;
        public Stimulsoft.Report.StiStyle StyleHierarchicalOrderGroupStyle;
        #endregion Fields

        /// <summary>
        /// Root of all data shown in the report; every band and cell that shows data reads a path
        /// that starts here. It must be set before rendering, because the handlers dereference it
        /// and its ElectricalLoadProperties child without checking for null.
        /// </summary>
        public LoadFeederPropertiesBusinessObject LoadFeederProperties;

        #region Events
        /// <summary>
        /// The tag is a fixed string set just before the component prints, so whatever reads
        /// TagValue sees the same value on every page.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)Text12).TagValue = "PageName";
        }

        /// <summary>
        /// Same tagging step for the page-header logo image: a constant tag, set again each time
        /// the image prints.
        /// </summary>
        public void Image2_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)Image2).TagValue = "SiemensLogo";
        }

        /// <summary>
        /// Tags the footer text that carries the page number, so later processing can find that
        /// component by its tag.
        /// </summary>
        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)Text118).TagValue = "Page";
        }

        #region StiText Text13
        public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = "© Siemens AG " + ToString(sender, Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(Today), true);
        }
        #endregion StiText Text13

        /// <summary>
        /// Tags the export-date text in the footer so it can be found by its tag, in the same way
        /// as the other page-header and page-footer components.
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)Text14).TagValue = "ExportDate";
        }

        #region StiTableCell TableCell1
        public void TableCell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Shows Value1 of the current InfeedSettingsTable row; the value is read each time the
            // cell is evaluated, so it follows whichever row the data source is on at that moment.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value1, true);
        }
        #endregion StiTableCell TableCell1

        #region StiTableCell TableCell5
        public void TableCell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Reads from ElectricalLoadSettingsTable rather than InfeedSettingsTable, so this cell
            // and TableCell1 can sit on the same table line while drawing on two different
            // settings tables.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadSettingsTable.Rows.Value2, true);
        }
        #endregion StiTableCell TableCell5

        /// <summary>
        /// Tags the report title text; this handler only sets TagValue, and the title's content
        /// comes from Text1__GetValue below.
        /// </summary>
        public void Text1_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)Text1).TagValue = "Header";
        }

        #region StiText Text1
        public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // The bookmark and the displayed title both come from LoadFeederProperties.Name, but
            // this call passes false as the last argument to ToString where the value handler
            // passes true.
            e.Value = ToString(sender, LoadFeederProperties.Name, false);
        }
        #endregion StiText Text1

        #region StiText Text1
        public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // The title is the feeder name; if Name is null, the text comes from whatever ToString
            // returns for null, because nothing here substitutes a default.
            e.Value = ToString(sender, LoadFeederProperties.Name, true);
        }
        #endregion StiText Text1

        #region GroupHeaderBand2
        public void GroupHeaderBand2__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // Supplies the group key for GroupHeaderBand2; the band starts a new group when this
            // value changes, and since it is the single ElectricalLoadProperties name it stays the
            // same for the whole render.
            e.Value = LoadFeederProperties.ElectricalLoadProperties.Name;
        }
        #endregion GroupHeaderBand2

        void Text2_Conditions(object sender, System.EventArgs e)
        {
            // Line is the report's running line counter. On the first line the header keeps its
            // designed style, and on every later line (2, 3, and so on) the condition below is
            // applied.
            if (Line != 1)
            {
                // Looks up the style by its name string, so renaming the
                // StyleStoneLightHeaderStyle field does not affect this call, but renaming the
                // style itself would.
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text2
        public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Header text for GroupHeaderBand2, taken from the same Name that serves as the band's
            // group key.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.Name, true);
        }
        #endregion StiText Text2

        #region StiImage Image1
        public void Image1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // Uses the one-argument ToString overload, unlike the text handlers, which also pass
            // the sender and a flag.
            e.Value = ToString(LoadFeederProperties.Bookmark);
        }
        #endregion StiImage Image1

        #region GroupHeaderBand3
        public void GroupHeaderBand3__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = "LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.SettingsName";
        }
        #endregion GroupHeaderBand3

        /// <summary>
        /// Same rule as Text2_Conditions, applied to the infeed settings header: the stone-light
        /// style and Enabled = true only from the second line on.
        /// </summary>
        void Text4_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text4
        public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Heading for the infeed settings block; it shows the SettingsName of
            // InfeedSettingsTable.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.SettingsName, true);
        }
        #endregion StiText Text4

        #region StiText Text10
        public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Value2 and Value1 of each InfeedSettingsTable row are printed by Text10 and Text11
            // respectively, one pair per data line.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value2, true);
        }
        #endregion StiText Text10

        #region StiText Text11
        public void Text11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Paired with Text10 on the same row of InfeedSettingsTable.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value1, true);
        }
        #endregion StiText Text11

        #region GroupHeaderBand4
        public void GroupHeaderBand4__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // Group key for the soft starter basic configuration block: the table's SettingsName,
            // used as it is, without ToString.
            e.Value = LoadFeederProperties.ElectricalLoadProperties.SoftStarterBasicConfigTable.SettingsName;
        }
        #endregion GroupHeaderBand4

        /// <summary>
        /// Restyles the basic-configuration header after the first line, following the same Line !=
        /// 1 rule as the other headers.
        /// </summary>
        void Text5_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text5
        public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Header text is the same SettingsName that GroupHeaderBand4 uses as its key, so the
            // text matches the group it opens.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterBasicConfigTable.SettingsName, true);
        }
        #endregion StiText Text5

        #region StiText Text15
        public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Row cells for SoftStarterBasicConfigTable: Text15 takes Value2 and Text16 takes
            // Value1 of the current row.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterBasicConfigTable.Rows.Value2, true);
        }
        #endregion StiText Text15

        #region StiText Text16
        public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Second cell of the SoftStarterBasicConfigTable row pair.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterBasicConfigTable.Rows.Value1, true);
        }
        #endregion StiText Text16

        #region GroupHeaderBand1
        public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // Group key for the soft starter motor block; GroupHeaderBand1 is placed after
            // GroupHeaderBand4 in this sequence even though its number is lower.
            e.Value = LoadFeederProperties.ElectricalLoadProperties.SoftStarterMotorTable.SettingsName;
        }
        #endregion GroupHeaderBand1

        /// <summary>
        /// Motor settings header: keeps its base style on the first line and takes the stone-light
        /// style and Enabled = true from the second line on.
        /// </summary>
        void Text3_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text3
        public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Heading text for SoftStarterMotorTable, matching its group key.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterMotorTable.SettingsName, true);
        }
        #endregion StiText Text3

        #region StiText Text17
        public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Text17 and Text18 print Value2 and Value1 of each SoftStarterMotorTable row.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterMotorTable.Rows.Value2, true);
        }
        #endregion StiText Text17

        #region StiText Text18
        public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterMotorTable.Rows.Value1, true);
        }
        #endregion StiText Text18

        #region GroupHeaderBand5
        /// <summary>
        /// Group key for the load type block, taken from SoftStarterLoadTypeTable.SettingsName.
        /// </summary>
        public void GroupHeaderBand5__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = LoadFeederProperties.ElectricalLoadProperties.SoftStarterLoadTypeTable.SettingsName;
        }
        #endregion GroupHeaderBand5

        /// <summary>
        /// Load type header restyling, with the same first-line exception as the other header
        /// conditions.
        /// </summary>
        void Text6_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text6
        public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Heading for SoftStarterLoadTypeTable.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterLoadTypeTable.SettingsName, true);
        }
        #endregion StiText Text6

        #region StiText Text7
        public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Value2 of the current load type row; Text8 shows Value1 of the same row.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterLoadTypeTable.Rows.Value2, true);
        }
        #endregion StiText Text7

        #region StiText Text8
        public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterLoadTypeTable.Rows.Value1, true);
        }
        #endregion StiText Text8

        #region GroupHeaderBand6
        /// <summary>
        /// Group key for the application parameter block, taken from
        /// SoftStarterAppParamTable.SettingsName.
        /// </summary>
        public void GroupHeaderBand6__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = LoadFeederProperties.ElectricalLoadProperties.SoftStarterAppParamTable.SettingsName;
        }
        #endregion GroupHeaderBand6

        /// <summary>
        /// Application parameter header: restyled only when Line is not 1.
        /// </summary>
        void Text9_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text9
        public void Text9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Heading for SoftStarterAppParamTable, the same string as its group key.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterAppParamTable.SettingsName, true);
        }
        #endregion StiText Text9

        #region StiText Text19
        public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Text19 and Text20 print Value2 and Value1 of each application parameter row.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterAppParamTable.Rows.Value2, true);
        }
        #endregion StiText Text19

        #region StiText Text20
        public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterAppParamTable.Rows.Value1, true);
        }
        #endregion StiText Text20

        #region GroupHeaderBand7
        /// <summary>
        /// Group key for the additional functions block, taken from
        /// SoftStarterAdditionalFuncTable.SettingsName.
        /// </summary>
        public void GroupHeaderBand7__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = LoadFeederProperties.ElectricalLoadProperties.SoftStarterAdditionalFuncTable.SettingsName;
        }
        #endregion GroupHeaderBand7

        /// <summary>
        /// Additional functions header restyling; from the second line on it also forces Enabled to
        /// true.
        /// </summary>
        void Text21_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text21
        public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterAdditionalFuncTable.SettingsName, true);
        }
        #endregion StiText Text21

        #region StiText Text22
        public void Text22__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Value2 and Value1 of SoftStarterAdditionalFuncTable rows go to Text22 and Text23.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterAdditionalFuncTable.Rows.Value2, true);
        }
        #endregion StiText Text22

        #region StiText Text23
        public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.SoftStarterAdditionalFuncTable.Rows.Value1, true);
        }
        #endregion StiText Text23

        #region GroupHeaderBand9
        /// <summary>
        /// Group key for the advanced electrical load settings block; GroupHeaderBand9 comes before
        /// GroupHeaderBand8 in this sequence.
        /// </summary>
        public void GroupHeaderBand9__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.SettingsName;
        }
        #endregion GroupHeaderBand9

        /// <summary>
        /// Same Line != 1 restyling for the advanced settings header.
        /// </summary>
        void Text27_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text27
        public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.SettingsName, true);
        }
        #endregion StiText Text27

        #region StiText Text28
        public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Text28 and Text29 print Value2 and Value1 of each
            // ElectricalLoadAdvancedSettingsTable row.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.Rows.Value2, true);
        }
        #endregion StiText Text28

        #region StiText Text29
        public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.Rows.Value1, true);
        }
        #endregion StiText Text29

        #region GroupHeaderBand8
        /// <summary>
        /// Group key for the last block, the cable characteristics table.
        /// </summary>
        public void GroupHeaderBand8__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.SettingsName;
        }
        #endregion GroupHeaderBand8

        /// <summary>
        /// Cable characteristics header: restyled from the second line on, like every other group
        /// header here.
        /// </summary>
        void Text24_Conditions(object sender, System.EventArgs e)
        {
            if (Line != 1)
            {
                Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }

        #region StiText Text24
        public void Text24__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.SettingsName, true);
        }
        #endregion StiText Text24

        #region StiText Text25
        public void Text25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Text25 and Text26 print Value2 and Value1 of each CableCharacteristicsOutsideTable
            // row.
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.Rows.Value2, true);
        }
        #endregion StiText Text25

        #region StiText Text26
        public void Text26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.Rows.Value1, true);
        }
        #endregion StiText Text26

        #region StiSimpleText Events
        /// <summary>
        /// End-of-render hook that passes the whole report to the library's static
        /// StiSimpleText.CheckEndRenderRuntimes; it reads no business data, so it does not depend
        /// on LoadFeederProperties.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
        #endregion StiSimpleText Events
        #endregion Events
    }
}
