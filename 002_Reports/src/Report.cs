/*
 * Defines a Stimulsoft report that lays out device data taken from business objects: a page header
 * and footer, a title, and a series of bands, panels and a table. The class keeps public
 * references to its pages, bands, texts, panels, images, table cells and styles, and the event
 * handlers below fill or adjust those components while the report renders. Most GetValue handlers
 * read one property of the DcLinkDevicePropertiesData business object, pass it through
 * CorrectNegativeZero and format it with ToString. Conditions handlers switch a band or panel off
 * when its data is reported as not filled. BeforePrint handlers stamp tag strings, and two render
 * events add an anchor and complete end-of-render text.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Events;
namespace Reports
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : StiReport
    {
        /// <summary>
        /// References to the layout components. The BeforePrint handlers write TagValue through
        /// Text12, Image2, Text1, Text118 and Text14, so those fields must point at the live
        /// components when printing starts.
        /// </summary>
        public StiPage Page2;
        public StiPageHeaderBand PageHeaderBand1;
        public StiText Text12;
        public StiImage Image2;
        public StiText Text42;
        public StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public StiPageFooterBand PageFooterBand2;
        public StiText Text118;
        public StiText Text13;
        public StiText Text14;
        public StiReportTitleBand ReportTitleBand2;
        public StiText Text1;
        public StiImage Image4;
        public StiHeaderBand HeaderBand2;
        public StiText Text5;
        public StiDataBand DataBand2;
        public StiPanel Panel4;
        public StiPanel Panel1;
        public StiHeaderBand HeaderBand4;
        public StiText Text9;
        public StiDataBand DataBand1;
        public StiText Text3;
        public StiText Text4;
        public StiText Text2;
        public StiPanel Panel2;
        public StiHeaderBand HeaderBand1;
        public StiText Text6;
        public StiDataBand DataBand3;
        public StiText Text7;
        public StiText Text10;
        public StiPanel Panel3;
        public StiHeaderBand HeaderBand3;
        public StiText Text8;
        public StiDataBand DataBand6;
        public StiPanel Panel5;
        public StiHeaderBand HeaderBand5;
        public StiText Text20;
        public StiText Text21;
        public StiText Text22;
        public StiImage Image5;
        public StiDataBand Data;
        public StiText DataArticlesDictionary_Value;
        public StiPanel Panel8;
        public StiPanel Panel9;
        public StiHeaderBand HeaderBand7;
        public StiText Text23;
        public StiDataBand Data2;
        public StiText DataDataDictionary_Key;
        public StiText DataDataDictionary_Value;
        public StiPanel Panel11;
        public StiHeaderBand HeaderBand8;
        public StiText Text24;
        public StiDataBand DataBand7;
        public StiText Text26;
        public StiText Text27;
        public StiText Text28;
        public StiImage Image6;
        public StiText Text29;
        public StiText Text31;
        public StiPanel Panel10;
        public StiHeaderBand HeaderBand9;
        public StiText Text32;
        public StiGroupHeaderBand GroupHeaderBand1;
        public StiText Text33;
        public StiDataBand DataBand8;
        public StiText Text30;
        public StiText Text25;
        public StiPanel Panel6;
        public StiHeaderBand HeaderBand11;
        public StiText Text11;
        public StiDataBand DataBand4;
        public StiPanel Panel7;
        public StiHeaderBand HeaderBand10;
        public StiText Text15;
        public StiDataBand DataBand5;
        public StiText Text16;
        public StiImage Image3;
        public StiText Text18;
        public StiText Text17;
        public StiText Text19;
        public StiHeaderBand HeaderBand6;
        public StiText Text58;
        public StiDataBand DataBand9;
        public StiPanel Table3_Panel;
        public Stimulsoft.Report.Components.Table.StiTable Table3;
        public Stimulsoft.Report.Components.Table.StiTableCellImage Table3_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell3;
        public StiWatermark Page2_Watermark;
        public StiStyle StyleTextContentStyle;
        public StiStyle StyleTextContentStyleBold;
        public StiStyle StyleHeadlineStyle;
        public StiStyle StyleGrayHeaderStyle;
        public StiStyle StyleStoneLightHeaderStyle;
        public StiStyle StyleTopLeftCellStyle;
        public StiStyle StyleLeftCellStyle;
        public StiStyle StyleRightCellStyle;
        public StiStyle StylePageHeaderStyle;
        public StiStyle StylePageFooterStyle;
        public StiStyle StyleRightCellStyle_Center;
        public StiStyle StyleRightCellStyle_Th;
        public StiStyle StyleRightCellStyle_Th_NoBorder;
        public StiStyle StyleRightCellStyle_Th_Inner;
        public StiStyle StyleRightCellStyle_Th_Center;
        public StiStyle StyleRightCellStyle_Th_Center_NoBorder;
        public StiStyle StyleStoneLightHeaderStyle_TableSubHeader;
        public StiStyle StyleLeftCellStyle_Inner;
        public StiStyle StyleLeftCellStyle_BorderTop;
        public StiStyle StyleStoneLightHeaderStyle_TableSubHeader_Left;
        public StiStyle StyleRightCellStyle_Th_Top;
        public StiStyle StyleTextContentStyle2nd;
        public StiStyle StyleRightCellStyle_Inner;
        public StiStyle StyleRightCellStyle_Top;
        public StiStyle StyleLeftCellStyle_Center_Text;
        /// <summary>
        /// Business objects that feed the report. DcLinkDevicePropertiesData is read by nearly
        /// every value, condition and rendering handler. DevicePropertiesData only supplies
        /// IdentifiableText for the bookmarks of Text42 and Text1.
        /// </summary>
        public DevicePropertiesDataBusinessObject DevicePropertiesData;
        public LogoDataBusinessObject LogoData;
        public DcLinkDevicePropertiesDataBusinessObject DcLinkDevicePropertiesData;
        
        /// <summary>
        /// The handlers dereference the component and business-object fields. InitializeComponent
        /// is called here so those fields are set before any rendering event fires.
        /// </summary>
        public Report()
        {
            InitializeComponent();
        }

        #region Events
        /// <summary>
        /// Bookmark text for Text12 is the device name, formatted with false as the third ToString
        /// argument, where the GetValue handlers pass true. Page2_Rendering adds an anchor from the
        /// same DeviceName, so the bookmark and the anchor carry matching text.
        /// </summary>
        public void Text12__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DcLinkDevicePropertiesData.GeneralLabels.DeviceName, false);
        }

        /// <summary>
        /// Runs before each print of Text12 and sets its tag to "PageName", so every rendered copy
        /// of the header text carries that tag.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }

        /// <summary>
        /// Gives the header image a fixed tag string each time it is printed.
        /// </summary>
        public void Image2_BeforePrint(object sender, System.EventArgs e)
        {
            this.Image2.TagValue = "SiemensLogo";
        }

        /// <summary>
        /// The bookmark comes from DevicePropertiesData, while the displayed value below comes from
        /// DcLinkDevicePropertiesData. The two objects can therefore differ between the navigation
        /// tree and the page.
        /// </summary>
        public void Text42__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// Shows the group name. A numeric negative zero is normalized first by
        /// CorrectNegativeZero, and other values reach ToString unchanged.
        /// </summary>
        public void Text42__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.GeneralLabels.GroupName), true);
        }

        public void Text42_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }

        /// <summary>
        /// Tags the page-number text in the footer as "Page".
        /// </summary>
        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text118.TagValue = "Page";
        }

        public void Text13__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = "© Siemens " + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(this.Today)), true);
        }

        /// <summary>
        /// Tags the footer text that carries the export date as "ExportDate".
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }

        /// <summary>
        /// Uses the same IdentifiableText as the Text42 bookmark, so both header texts produce
        /// identical bookmark entries.
        /// </summary>
        public void Text1__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// Title text showing the device name label from the general labels.
        /// </summary>
        public void Text1__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.GeneralLabels.DeviceNameText), true);
        }

        /// <summary>
        /// Sets the "Header" tag on Text1 each time it prints.
        /// </summary>
        public void Text1_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }

        /// <summary>
        /// ChangeType converts IsFilled to bool. When the result is false, the component raising
        /// the event is disabled and is left out of the output. DataBand2_Conditions applies the
        /// same test, so the header and its data band appear or vanish together.
        /// </summary>
        private void HeaderBand2_Conditions(object sender, System.EventArgs e)
        {
            if (!((bool)StiReport.ChangeType(this.DcLinkDevicePropertiesData.IsFilled, typeof(bool), true)))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Heading for the detailed-information section that HeaderBand2 and DataBand2 guard.
        /// </summary>
        public void Text5__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.GeneralLabels.DetailedInformationText), true);
        }

        /// <summary>
        /// Same IsFilled test as HeaderBand2_Conditions. Change both together, or the heading could
        /// print without its rows, or the rows without their heading.
        /// </summary>
        private void DataBand2_Conditions(object sender, System.EventArgs e)
        {
            if (!((bool)StiReport.ChangeType(this.DcLinkDevicePropertiesData.IsFilled, typeof(bool), true)))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Heading for the assigned-axes list.
        /// </summary>
        public void Text9__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.AssignedAxesData.HeaderText), true);
        }

        /// <summary>
        /// Text3, Text4 and Text2 read the current row of AssignedAxesData.DataRows. On each pass
        /// of their data band, they show Key, AxisName and FCRatedPower from the same row.
        /// </summary>
        public void Text3__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.AssignedAxesData.DataRows.Key), true);
        }

        public void Text4__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.AssignedAxesData.DataRows.AxisName), true);
        }

        public void Text2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.AssignedAxesData.DataRows.FCRatedPower), true);
        }

        /// <summary>
        /// Heading for the power table. Text7 and Text10 below print the Name and Power of its
        /// current row.
        /// </summary>
        public void Text6__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.PowerTableData.HeaderText), true);
        }

        public void Text7__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.PowerTableData.DataRows.Name), true);
        }

        public void Text10__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.PowerTableData.DataRows.Power), true);
        }

        /// <summary>
        /// Gated by LineModuleReportObject.IsFilled rather than the top-level IsFilled. The
        /// line-module section can therefore be hidden while the DC link sections above still
        /// print.
        /// </summary>
        private void HeaderBand3_Conditions(object sender, System.EventArgs e)
        {
            if (!((bool)StiReport.ChangeType(this.DcLinkDevicePropertiesData.LineModuleReportObject.IsFilled, typeof(bool), true)))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Heading of the line-module section, taken from that object's own general labels.
        /// </summary>
        public void Text8__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.GeneralLabels.DetailedInformationText), true);
        }

        /// <summary>
        /// Same line-module IsFilled test as HeaderBand3_Conditions, so heading and band stay in
        /// step.
        /// </summary>
        private void DataBand6_Conditions(object sender, System.EventArgs e)
        {
            if (!((bool)StiReport.ChangeType(this.DcLinkDevicePropertiesData.LineModuleReportObject.IsFilled, typeof(bool), true)))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Text20 and Text21 print the header and the text of the line module's type description.
        /// </summary>
        public void Text20__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.TypeDescription.HeaderText), true);
        }

        public void Text21__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.TypeDescription.TypeDescription), true);
        }

        /// <summary>
        /// Heading for the article numbers. The data text below prints Value from the current
        /// DataDictionary entry.
        /// </summary>
        public void Text22__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.ArticleNumbers.HeaderText), true);
        }

        public void DataArticlesDictionary_Value__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.ArticleNumbers.DataDictionary.Value), true);
        }

        /// <summary>
        /// Heading for the catalog data. The two cells below print Name and Value of the current
        /// catalog row as a key/value pair.
        /// </summary>
        public void Text23__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.CatalogData.HeaderText), true);
        }

        /// <summary>
        /// The component is named as a dictionary key but reads the row's Name property.
        /// </summary>
        public void DataDataDictionary_Key__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.CatalogData.DataRows.Name), true);
        }

        public void DataDataDictionary_Value__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.CatalogData.DataRows.Value), true);
        }

        /// <summary>
        /// Heading for the utilization table. Its rows show Name, ActualValue, LimitValue and Unit
        /// side by side.
        /// </summary>
        public void Text24__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.Utilization.HeaderText), true);
        }

        public void Text26__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.Utilization.DataRows.Name), true);
        }

        public void Text27__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.Utilization.DataRows.ActualValue), true);
        }

        public void Text29__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.Utilization.DataRows.LimitValue), true);
        }

        public void Text31__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.Utilization.DataRows.Unit), true);
        }

        /// <summary>
        /// Looks up "HeaderText" through the DetailsAndOptions indexer and treats both null and
        /// DBNull.Value as missing, in which case the sender panel is disabled. An empty string
        /// passes this test, so the panel stays visible with a blank heading.
        /// </summary>
        private void Panel10_Conditions(object sender, System.EventArgs e)
        {
            if (this.DcLinkDevicePropertiesData.LineModuleReportObject.DetailsAndOptions["HeaderText"] == (object)null || this.DcLinkDevicePropertiesData.LineModuleReportObject.DetailsAndOptions["HeaderText"] == DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }

        /// <summary>
        /// Heading for the details-and-options panel that Panel10_Conditions guards.
        /// </summary>
        public void Text32__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.DetailsAndOptions.HeaderText), true);
        }

        /// <summary>
        /// Group condition for GroupHeaderBand1. The raw GroupName is returned without ToString
        /// formatting, and a new group starts whenever this value changes from one row to the next.
        /// Rows with the same group name must therefore arrive consecutively, or the group repeats.
        /// Text33 prints the same GroupName formatted.
        /// </summary>
        public void GroupHeaderBand1__GetValue(object sender, StiValueEventArgs e)
        {
            e.Value = this.DcLinkDevicePropertiesData.LineModuleReportObject.DetailsAndOptions.OptionWMlfbs.GroupName;
        }

        public void Text33__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.DetailsAndOptions.OptionWMlfbs.GroupName), true);
        }

        /// <summary>
        /// Text30 and Text25 print Value and Name of the current option row within its group.
        /// </summary>
        public void Text30__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.DetailsAndOptions.OptionWMlfbs.Value), true);
        }

        public void Text25__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.LineModuleReportObject.DetailsAndOptions.OptionWMlfbs.Name), true);
        }

        /// <summary>
        /// Cluster heading read directly from TableData, above the arrangement table's own
        /// HeaderText.
        /// </summary>
        public void Text11__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.ArrangementClusterHeader), true);
        }

        public void Text15__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.ArrangementData.HeaderText), true);
        }

        /// <summary>
        /// Text16, Text18, Text17 and Text19 print RowHeader, UnitColumn, TotalColumn and
        /// RequireColumn of the current arrangement row.
        /// </summary>
        public void Text16__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.ArrangementData.DataRows.RowHeader), true);
        }

        public void Text18__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.ArrangementData.DataRows.UnitColumn), true);
        }

        public void Text17__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.ArrangementData.DataRows.TotalColumn), true);
        }

        public void Text19__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.TableData.ArrangementData.DataRows.RequireColumn), true);
        }

        /// <summary>
        /// Label above the status-message table.
        /// </summary>
        public void Text58__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.AllDeviceStatusMessages.DetailsLabel), true);
        }

        /// <summary>
        /// Table3_Cell2 and Table3_Cell3 print Label and Details of the current entry in
        /// MessageList, one table row per message.
        /// </summary>
        public void Table3_Cell2__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.AllDeviceStatusMessages.MessageList.Label), true);
        }

        public void Table3_Cell3__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.DcLinkDevicePropertiesData.AllDeviceStatusMessages.MessageList.Details), true);
        }

        /// <summary>
        /// Adds an anchor named after the device name when Page2 renders. Its text matches the
        /// Text12 bookmark, so links and bookmarks that use the device name lead to this page.
        /// </summary>
        public void Page2_Rendering(object sender, System.EventArgs e)
        {
            this.AddAnchor(this.DcLinkDevicePropertiesData.GeneralLabels.DeviceName);
        }

        /// <summary>
        /// Passes the report to StiSimpleText.CheckEndRenderRuntimes once rendering ends. Text
        /// components whose values are computed at the end of rendering are resolved here, after
        /// the page content already exists.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            StiSimpleText.CheckEndRenderRuntimes(this);
        }
        #endregion
    }
}
