namespace Reports
{
    using System;
    using System.Drawing.Printing;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Events;
    
    
    public partial class Report : Stimulsoft.Report.StiReport
    {
        
        /// <summary>
        /// Page, band, text, image, panel and table components. The BeforePrint handlers set
        /// TagValue through these fields directly, so the fields must be assigned before printing
        /// starts.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page1;
        
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        
        public Stimulsoft.Report.Components.StiText Text12;
        
        public Stimulsoft.Report.Components.StiText Text42;
        
        public Stimulsoft.Report.Components.StiImage Image2;
        
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        
        public Stimulsoft.Report.Components.StiText Text13;
        
        public Stimulsoft.Report.Components.StiText Text14;
        
        public Stimulsoft.Report.Components.StiText Text118;
        
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
        
        public Stimulsoft.Report.Components.StiText Text1;
        
        public Stimulsoft.Report.Components.StiImage Image5;
        
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand2;
        
        public Stimulsoft.Report.Components.StiText Text5;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        
        public Stimulsoft.Report.Components.StiPanel Panel4;
        
        public Stimulsoft.Report.Components.StiPanel Panel2;
        
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand6;
        
        public Stimulsoft.Report.Components.StiText Text21;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand6;
        
        public Stimulsoft.Report.Components.Table.StiTable Table1;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell1;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell2;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell3;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell4;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell5;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell6;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell7;
        
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell8;
        
        public Stimulsoft.Report.Components.StiPanel Panel3;
        
        public Stimulsoft.Report.Components.StiImage Image1;
        
        public Stimulsoft.Report.Components.StiPanel Panel1;
        
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        
        public Stimulsoft.Report.Components.StiText Text3;
        
        public Stimulsoft.Report.Components.StiText Text4;
        
        public Stimulsoft.Report.Components.StiText Text9;
        
        public Stimulsoft.Report.Components.StiGroupFooterBand GroupFooterBand1;
        
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand1;
        
        public Stimulsoft.Report.Components.StiText Text2;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand7;
        
        public Stimulsoft.Report.Components.StiPanel Panel9;
        
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand4;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand3;
        
        public Stimulsoft.Report.Components.StiPanel Panel5;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand4;
        
        public Stimulsoft.Report.Components.StiText Text6;
        
        public Stimulsoft.Report.Components.StiText Text7;
        
        public Stimulsoft.Report.Components.StiPanel Panel6;
        
        public Stimulsoft.Report.Components.StiText Text8;
        
        public Stimulsoft.Report.Components.StiPanel Panel10;
        
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand3;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand9;
        
        public Stimulsoft.Report.Components.StiPanel Panel11;
        
        public Stimulsoft.Report.Components.StiDataBand DataBand10;
        
        public Stimulsoft.Report.Components.StiText Text15;
        
        public Stimulsoft.Report.Components.StiText Text22;
        
        public Stimulsoft.Report.Components.StiPanel Panel12;
        
        public Stimulsoft.Report.Components.StiText Text16;
        
        public Stimulsoft.Report.Components.StiWatermark Page1_Watermark;
        
        /// <summary>
        /// Named styles are held as fields alongside the components, and none of the handlers in
        /// this class read or change them.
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
        
        public Report.DataSource1DataSource DataSource1;
        
        /// <summary>
        /// Supplies only IdentifiableText here, which becomes the bookmark of both Text42 and
        /// Text1, so those two entries share one bookmark text.
        /// </summary>
        public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
        
        public Report.LogoDataBusinessObject LogoData;
        
        /// <summary>
        /// The business object nearly every handler walks: GeneralLabels for header and title
        /// texts, MechanicsData for the gears table and parameter list, and the left and right
        /// load-point collections for the two lists.
        /// </summary>
        public Report.SpindlePropertiesDataBusinessObject SpindlePropertiesData;
        
        /// <summary>
        /// The handlers dereference the component fields and business objects, and the
        /// InitializeComponent call here is the only point in this class where they could be set up
        /// before any event fires.
        /// </summary>
        public Report()
        {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// The bookmark for the header text uses the device name and skips CorrectNegativeZero,
        /// unlike the value handlers, and passes false as the last ToString argument.
        /// </summary>
        public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = ToString(sender, SpindlePropertiesData.GeneralLabels.DeviceName, false);
        }

        /// <summary>
        /// Tags are fixed strings assigned just before printing, so this component carries the tag
        /// "PageName" whatever text it shows.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }

        /// <summary>
        /// Bookmarks under IdentifiableText from DevicePropertiesData, while the text shown comes
        /// from a different object.
        /// </summary>
        public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// Displays the group name from GeneralLabels, so the visible text and the bookmark of this
        /// component come from two different business objects.
        /// </summary>
        public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.GeneralLabels.GroupName), true);
        }

        /// <summary>
        /// Gives the logo image a fixed tag before it prints, so it can be picked out by tag in the
        /// output.
        /// </summary>
        public void Image2_BeforePrint(object sender, System.EventArgs e)
        {
            this.Image2.TagValue = "SiemensLogo";
        }

        public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = "© Siemens " + ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(Today)), true);
        }

        /// <summary>
        /// Fixed tag for the footer text that carries the export date.
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }

        /// <summary>
        /// Fixed tag for the footer page text.
        /// </summary>
        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text118.TagValue = "Page";
        }

        /// <summary>
        /// Same bookmark source as Text42, so both produce an entry with the same IdentifiableText.
        /// </summary>
        public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// Shows DeviceName, the same value Text12 uses as its bookmark and Page1_Rendering
        /// registers as an anchor.
        /// </summary>
        public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.GeneralLabels.DeviceName), true);
        }

        /// <summary>
        /// Fixed tag marking the title text as the header.
        /// </summary>
        public void Text1_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }

        /// <summary>
        /// Detailed information text shown under HeaderBand2, formatted like every other value
        /// handler.
        /// </summary>
        public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.GeneralLabels.DetailedInformationText), true);
        }

        /// <summary>
        /// Condition handler for Panel2. When the Gears entry under the key HeaderText is null or
        /// DBNull, the sender is cast to StiComponent and disabled. For example, a record with
        /// DBNull.Value there switches the panel off, and any other value leaves it alone. It only
        /// ever sets Enabled to false and never sets it back to true, and the cast assumes the
        /// sender is a component.
        /// </summary>
        private void Panel2_Conditions(object sender, System.EventArgs e)
        {
            // Uses the string indexer so both a null reference and DBNull.Value can be tested.
            // Text21 reads the same header text through the HeaderText property.
            if ((SpindlePropertiesData.MechanicsData.Gears["HeaderText"] == null) 
                        || (SpindlePropertiesData.MechanicsData.Gears["HeaderText"] == System.DBNull.Value))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }

        /// <summary>
        /// Header text of the gears section, the same value whose absence disables Panel2.
        /// </summary>
        public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.HeaderText), true);
        }

        /// <summary>
        /// Cells 1 to 4 read Gears.Headers and cells 5 to 8 read Gears.Rows, in matching order:
        /// Symbol with Symbol, Description with Name, NearLoad with Value, NearMotor with
        /// ValueSecond.
        /// </summary>
        public void Table1_Cell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Headers.Symbol), true);
        }

        public void Table1_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Headers.Description), true);
        }

        /// <summary>
        /// Header caption for the third column, which holds Rows.Value in the body cell.
        /// </summary>
        public void Table1_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Headers.NearLoad), true);
        }

        /// <summary>
        /// Header caption for the fourth column, which holds Rows.ValueSecond in the body cell.
        /// </summary>
        public void Table1_Cell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Headers.NearMotor), true);
        }

        /// <summary>
        /// First body cell, read from the current Gears.Rows record, so it changes per row while
        /// cells 1 to 4 read Headers.
        /// </summary>
        public void Table1_Cell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Rows.Symbol), true);
        }

        public void Table1_Cell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Rows.Name), true);
        }

        public void Table1_Cell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Rows.Value), true);
        }

        /// <summary>
        /// Fourth body cell takes ValueSecond, the counterpart of the NearMotor header in cell 4.
        /// </summary>
        public void Table1_Cell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.Gears.Rows.ValueSecond), true);
        }

        /// <summary>
        /// Group condition for the parameter list. It returns the raw ParameterGroup object without
        /// ToString or CorrectNegativeZero, so grouping compares the value itself rather than
        /// formatted text.
        /// </summary>
        public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = SpindlePropertiesData.MechanicsData.ParameterList.DataRows.ParameterGroup;
        }

        /// <summary>
        /// Symbol of the current ParameterList row. Text4 and Text9 read Name and Value from the
        /// same row beneath the group header.
        /// </summary>
        public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.ParameterList.DataRows.Symbol), true);
        }

        public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.ParameterList.DataRows.Name), true);
        }

        public void Text9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.MechanicsData.ParameterList.DataRows.Value), true);
        }

        /// <summary>
        /// Header text for the left load-point list, read from the collection itself rather than
        /// from a row.
        /// </summary>
        public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.LeftColumnLoadPoints.HeaderText), true);
        }

        /// <summary>
        /// Value and Name come from the inner Rows.Rows level, while Text8 reads Index from the
        /// outer Rows level. The right column repeats this with Text15, Text22 and Text16.
        /// </summary>
        public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.LeftColumnLoadPoints.Rows.Rows.Value), true);
        }

        public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.LeftColumnLoadPoints.Rows.Rows.Name), true);
        }

        /// <summary>
        /// Index sits one level above the Value and Name texts, so it follows the outer Rows
        /// record.
        /// </summary>
        public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.LeftColumnLoadPoints.Rows.Index), true);
        }

        /// <summary>
        /// Right-column counterpart of Text6, reading Value from RightColumnLoadPoints.Rows.Rows.
        /// </summary>
        public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.RightColumnLoadPoints.Rows.Rows.Value), true);
        }

        public void Text22__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.RightColumnLoadPoints.Rows.Rows.Name), true);
        }

        /// <summary>
        /// Right-column counterpart of Text8, reading Index from the outer
        /// RightColumnLoadPoints.Rows level.
        /// </summary>
        public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(SpindlePropertiesData.RightColumnLoadPoints.Rows.Index), true);
        }

        /// <summary>
        /// On page rendering the device name is registered as an anchor, the same value Text1
        /// displays and Text12 uses as its bookmark.
        /// </summary>
        public void Page1_Rendering(object sender, System.EventArgs e)
        {
            this.AddAnchor(SpindlePropertiesData.GeneralLabels.DeviceName);
        }

        /// <summary>
        /// The end-render hook passes the whole report to StiSimpleText.CheckEndRenderRuntimes, so
        /// it runs once for the report rather than once per component.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
    }
}
