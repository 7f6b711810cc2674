/*
 * Builds an overview report from the CommonOverviewData business object. Texts show device and
 * group labels, column captions come from AxesInformationData.Headers, and two group header bands
 * plus a data band walk AxesInformationData.Rows. Each GetValue handler passes one field through
 * StiGeneralFormatService.CorrectNegativeZero and then the report's ToString. The bookmark
 * handlers and the page anchor all use GeneralLabels.DeviceName. Two Conditions handlers choose
 * between Panel1 and Image2 depending on whether Rows is empty, and BeforePrint handlers stamp
 * fixed tag keys on several components.
 */
namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Component fields are public so the handlers below can reach a component through this, as
        /// in this.Text12. Each handler is named after the component it serves, so renaming a
        /// component field means renaming its handlers to keep the pairing readable.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page2;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text12;
        public Stimulsoft.Report.Components.StiText Text42;
        public Stimulsoft.Report.Components.StiImage Image1;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        public Stimulsoft.Report.Components.StiText Text118;
        public Stimulsoft.Report.Components.StiText Text13;
        public Stimulsoft.Report.Components.StiText Text14;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
        public Stimulsoft.Report.Components.StiText Text11;
        public Stimulsoft.Report.Components.StiImage Image2;
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        public Stimulsoft.Report.Components.StiPanel Panel1;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand5;
        public Stimulsoft.Report.Components.StiText Text1;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiText Text4;
        public Stimulsoft.Report.Components.StiText Text15;
        public Stimulsoft.Report.Components.StiText Text17;
        public Stimulsoft.Report.Components.StiText Text18;
        public Stimulsoft.Report.Components.StiText Text19;
        public Stimulsoft.Report.Components.StiText Text20;
        public Stimulsoft.Report.Components.StiText Text25;
        public Stimulsoft.Report.Components.StiText Text5;
        public Stimulsoft.Report.Components.StiText Text28;
        public Stimulsoft.Report.Components.StiText Text30;
        public Stimulsoft.Report.Components.StiText Text32;
        public Stimulsoft.Report.Components.StiText Text35;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand2;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        public Stimulsoft.Report.Components.StiText Text8;
        public Stimulsoft.Report.Components.StiText Text9;
        public Stimulsoft.Report.Components.StiText Text10;
        public Stimulsoft.Report.Components.StiText Text16;
        public Stimulsoft.Report.Components.StiText Text21;
        public Stimulsoft.Report.Components.StiText Text22;
        public Stimulsoft.Report.Components.StiText Text23;
        public Stimulsoft.Report.Components.StiText Text24;
        public Stimulsoft.Report.Components.StiText Text26;
        public Stimulsoft.Report.Components.StiText Text27;
        public Stimulsoft.Report.Components.StiText Text29;
        public Stimulsoft.Report.Components.StiText Text31;
        public Stimulsoft.Report.Components.StiText Text33;
        public Stimulsoft.Report.Components.StiText Text34;
        public Stimulsoft.Report.Components.StiWatermark Page2_Watermark;
        /// <summary>
        /// Style fields: none of the handlers in this class reads or changes any of them.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTextContentStyle;
        public Stimulsoft.Report.StiStyle StyleTextContentStyleBold;
        public Stimulsoft.Report.StiStyle StyleHeadlineStyle;
        public Stimulsoft.Report.StiStyle StyleGrayHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleTopLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle;
        public Stimulsoft.Report.StiStyle StylePageHeaderStyle;
        public Stimulsoft.Report.StiStyle StylePageFooterStyle;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Center;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_NoBorder;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Center;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Center_NoBorder;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_BorderTop;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader_Left;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Top;
        public Stimulsoft.Report.StiStyle StyleTextContentStyle2nd;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Top;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Center_Text;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Center_NoBorder_Small;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_NoBorder_Small;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Small;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Small;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Center_Small;

        public Report()
        {
            // Must run before rendering. The BeforePrint handlers cast fields such as this.Text12
            // and set TagValue on the result, and a field still null at that point would make the
            // property access throw NullReferenceException.
            InitializeComponent();
        }

        /// <summary>
        /// Shared input for every value, bookmark, condition and anchor handler. Each handler
        /// reaches through it (GeneralLabels, AxesInformationData), so a null here throws
        /// NullReferenceException on the first handler that runs.
        /// </summary>
        public Report.CommonOverviewDataBusinessObject CommonOverviewData;
        public Report.LogoDataBusinessObject LogoData;

        /// <summary>
        /// Text12, Text42 and Text11 all bookmark the same DeviceName value that Page2_Rendering
        /// registers as an anchor, so the three bookmarks and the anchor share one key. Bookmark
        /// handlers pass false as ToString's last argument, while the display-value handlers pass
        /// true, and they skip CorrectNegativeZero.
        /// </summary>
        public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = ToString(sender, CommonOverviewData.GeneralLabels.DeviceName, false);
        }

        /// <summary>
        /// Runs before each print of Text12, so the fixed tag key is reapplied every time rather
        /// than set once. Any component-wide tag change made elsewhere between prints is
        /// overwritten here.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)this.Text12).TagValue = "PageName";
        }

        public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = ToString(sender, CommonOverviewData.GeneralLabels.DeviceName, false);
        }

        /// <summary>
        /// Shows GroupName while the bookmark for the same component uses DeviceName, so what the
        /// reader sees and what the bookmark tree lists can differ.
        /// </summary>
        public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.GeneralLabels.GroupName), true);
        }

        /// <summary>
        /// Same fixed-tag pattern as Text12_BeforePrint, applied to the image component.
        /// </summary>
        public void Image1_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)this.Image1).TagValue = "SiemensLogo";
        }

        /// <summary>
        /// Gives Text118 a fixed tag key on each print. The text's content is not set by any
        /// handler in this class.
        /// </summary>
        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)this.Text118).TagValue = "Page";
        }

        public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = "© Siemens " + ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(this.Today)), true);
            return;
        }

        /// <summary>
        /// Text14 also gets only a tag key here; its displayed content is not produced by any
        /// handler in this class.
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)this.Text14).TagValue = "ExportDate";
        }

        public void Text11__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = ToString(sender, CommonOverviewData.GeneralLabels.DeviceName, false);
        }

        /// <summary>
        /// Displays DeviceNameText, while Text11__GetBookmark above uses DeviceName, so the title
        /// text and its bookmark come from two different fields.
        /// </summary>
        public void Text11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.GeneralLabels.DeviceNameText), true);
        }

        /// <summary>
        /// Fixed tag key for the title text, reapplied on each print like the other BeforePrint
        /// handlers.
        /// </summary>
        public void Text11_BeforePrint(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiComponent)this.Text11).TagValue = "Header";
        }

        /// <summary>
        /// Hides Image2 whenever Rows has at least one item. Panel1_Conditions uses the opposite
        /// test, so exactly one of the two stays enabled. For example, 3 rows disables Image2 and
        /// keeps Panel1, while 0 rows keeps Image2 and disables Panel1. Changing one threshold
        /// without the other can show both or neither.
        /// </summary>
        private void Image2_Conditions(object sender, System.EventArgs e)
        {
            // Totals.Count counts the items of the Rows data source, so the result is never
            // negative and the test reduces to whether Rows is empty.
            if (Stimulsoft.Report.Totals.Count(CommonOverviewData.AxesInformationData.Rows) > 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of Image2_Conditions: Panel1 is disabled only when Rows has no items, so the
        /// panel and whatever it holds appear only when there is data.
        /// </summary>
        private void Panel1_Conditions(object sender, System.EventArgs e)
        {
            if (Stimulsoft.Report.Totals.Count(CommonOverviewData.AxesInformationData.Rows) == 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Text1 through Text35 read captions from Headers, which holds one value per caption, so
        /// they print the same text wherever the band repeats. Their row counterparts (Text8 to
        /// Text34) read the current item of Rows, pairing mostly by name, e.g. AxisName with
        /// AxisName and PowerUnit with PowerUnitType.
        /// </summary>
        public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.AxisName), true);
        }

        public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.PowerUnit), true);
        }

        /// <summary>
        /// The caption field is Current, while its row counterpart in Text10 reads RatedCurrent.
        /// </summary>
        public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.Current), true);
        }

        public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.DimensioningMethod), true);
        }

        public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // The caption field is MotorType, while the row value in Text21 reads MotorSeries.
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.MotorType), true);
        }

        public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.StaticTorque), true);
        }

        public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.RatedTorque), true);
        }

        public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.RatedSpeed), true);
        }

        public void Text25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.RatedPower), true);
        }

        /// <summary>
        /// The caption field is ControlUnit, while the row value in Text27 reads the combined
        /// ControlUnitNameAndType field.
        /// </summary>
        public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.ControlUnit), true);
        }

        public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.ControllerName), true);
        }

        public void Text30__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.ControlType), true);
        }

        public void Text32__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.CycleClock), true);
        }

        public void Text35__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Headers.Safety), true);
        }

        /// <summary>
        /// Group condition for GroupHeaderBand2: a new group header prints when MainGroupHeaderText
        /// differs from the previous row's value. Text6 prints this same field, so the visible
        /// heading always matches the grouping key.
        /// </summary>
        public void GroupHeaderBand2__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = CommonOverviewData.AxesInformationData.Rows.MainGroupHeaderText;
        }

        public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.MainGroupHeaderText), true);
        }

        /// <summary>
        /// Group condition for GroupHeaderBand1 joins ConverterHeaderText with ConverterHeaderFlag.
        /// With string values, rows "A" + "1" and "A" + "2" form two groups even though Text7
        /// prints only the text, so two consecutive headings can both read "A".
        /// </summary>
        public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = CommonOverviewData.AxesInformationData.Rows.ConverterHeaderText + CommonOverviewData.AxesInformationData.Rows.ConverterHeaderFlag;
        }

        public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.ConverterHeaderText), true);
        }

        /// <summary>
        /// Row values from here to Text34 read the current item of Rows, so they change on every
        /// pass of the data band. Each one goes through the same CorrectNegativeZero and
        /// ToString(..., true) chain as the captions.
        /// </summary>
        public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.AxisName), true);
        }

        public void Text9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.PowerUnitType), true);
        }

        public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.RatedCurrent), true);
        }

        public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.DimensioningMethod), true);
        }

        public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.MotorSeries), true);
        }

        public void Text22__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.MotorStaticTorque), true);
        }

        public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.MotorRatedTorque), true);
        }

        public void Text24__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.MotorRatedSpeed), true);
        }

        public void Text26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.MotorRatedPower), true);
        }

        public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.ControlUnitNameAndType), true);
        }

        public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.ControllerName), true);
        }

        public void Text31__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.ControlType), true);
        }

        public void Text33__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.CycleClock), true);
        }

        public void Text34__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(CommonOverviewData.AxesInformationData.Rows.Safety), true);
        }

        /// <summary>
        /// Registers DeviceName as an anchor when Page2 renders. This is the same value the three
        /// bookmark handlers return, so their bookmarks and this anchor share one key.
        /// </summary>
        public void Page2_Rendering(object sender, System.EventArgs e)
        {
            AddAnchor(CommonOverviewData.GeneralLabels.DeviceName);
        }

        /// <summary>
        /// EndRender handler that hands the whole report (this) to
        /// StiSimpleText.CheckEndRenderRuntimes once rendering completes.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this); // Do not remove this line!
        }
    }
}
