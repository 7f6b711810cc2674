/*
 * Defines a Stimulsoft report whose layout components, named styles and three business-object data
 * sources are exposed as public fields, with event handlers that compute text, bookmarks, tags,
 * sizes and visibility while the report renders. Most text cells read labels or table values from
 * the motion-profile data source and pass them through CorrectNegativeZero and the report's
 * ToString before display. Conditions handlers hide a page, bands or chart headers when the
 * IsFilled flag converts to false, when a chart's "Chart" entry is null or DBNull, or when a row
 * collection counts zero. BeforePrint handlers put fixed marker strings into component tags, and
 * one widens a cross band from a sibling band's width and a sequence count. The handlers read the
 * fields directly, so the constructor's InitializeComponent call has to run before any rendering.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report;

namespace Reports
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Components of Page2, its header and footer bands, title band and header/data band pairs.
        /// The handlers below refer to many of these fields by name, so renaming a component means
        /// renaming its handler references as well.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page2;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text12;
        public Stimulsoft.Report.Components.StiImage Image2;
        public Stimulsoft.Report.Components.StiText Text42;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        public Stimulsoft.Report.Components.StiText Text13;
        public Stimulsoft.Report.Components.StiText Text118;
        public Stimulsoft.Report.Components.StiText Text14;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
        public Stimulsoft.Report.Components.StiText Text1;
        public Stimulsoft.Report.Components.StiImage Image10;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand1;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        public Stimulsoft.Report.Components.StiText Text3;
        public Stimulsoft.Report.Components.StiText Text4;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand7;
        public Stimulsoft.Report.Components.StiText Text18;
        public Stimulsoft.Report.Components.StiImage Image4;
        public Stimulsoft.Report.Components.StiDataBand DataBand7;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand11;
        public Stimulsoft.Report.Components.StiText Text44;
        public Stimulsoft.Report.Components.StiImage Image5;
        public Stimulsoft.Report.Components.StiDataBand DataBand6;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand4;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiImage Image6;
        public Stimulsoft.Report.Components.StiDataBand DataBand5;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand5;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiImage Image8;
        public Stimulsoft.Report.Components.StiDataBand DataBand9;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand6;
        public Stimulsoft.Report.Components.StiText Text8;
        public Stimulsoft.Report.Components.StiImage Image9;
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        /// <summary>
        /// Watermark of Page2; no handler in this class reads or changes it.
        /// </summary>
        public Stimulsoft.Report.Components.StiWatermark Page2_Watermark;
        /// <summary>
        /// Components of Page3, including panels and cross header/data bands that lay the
        /// motion-profile and additional-data tables out in columns as well as rows.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page3;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand2;
        public Stimulsoft.Report.Components.StiText Text9;
        public Stimulsoft.Report.Components.StiImage Image7;
        public Stimulsoft.Report.Components.StiText Text20;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive1;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand3;
        public Stimulsoft.Report.Components.StiText Text17;
        public Stimulsoft.Report.Components.StiText Text19;
        public Stimulsoft.Report.Components.StiText Text24;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand2;
        public Stimulsoft.Report.Components.StiText Text5;
        public Stimulsoft.Report.Components.StiDataBand DataBand8;
        public Stimulsoft.Report.Components.StiPanel Panel3;
        public Stimulsoft.Report.Components.StiDataBand DataBand12;
        public Stimulsoft.Report.Components.StiPanel Panel4;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand13;
        public Stimulsoft.Report.Components.StiPanel Panel1;
        public Stimulsoft.Report.Components.StiText Text46;
        public Stimulsoft.Report.Components.StiText Text47;
        public Stimulsoft.Report.Components.StiText Text48;
        public Stimulsoft.Report.Components.StiPanel Panel5;
        public Stimulsoft.Report.Components.StiText Text45;
        /// <summary>
        /// CrossDataBand11 takes its minimum width from CrossDataBand15 at print time, so these two
        /// bands are coupled through CrossDataBand11_BeforePrint.
        /// </summary>
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand10;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand14;
        public Stimulsoft.Report.Components.StiCrossHeaderBand CrossHeaderBand11;
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand11;
        public Stimulsoft.Report.Components.StiText Text10;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand15;
        public Stimulsoft.Report.Components.StiPanel Panel7;
        public Stimulsoft.Report.Components.StiText Text22;
        public Stimulsoft.Report.Components.StiCrossHeaderBand CrossHeaderBand15;
        public Stimulsoft.Report.Components.StiText Text56;
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand15;
        public Stimulsoft.Report.Components.StiText Text57;
        public Stimulsoft.Report.Components.StiText Text49;
        public Stimulsoft.Report.Components.StiDataBand DataBand13;
        public Stimulsoft.Report.Components.StiCrossHeaderBand CrossHeaderBand16;
        public Stimulsoft.Report.Components.StiText Text58;
        public Stimulsoft.Report.Components.StiText Text59;
        public Stimulsoft.Report.Components.StiText Text60;
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand16;
        public Stimulsoft.Report.Components.StiText Text61;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand16;
        public Stimulsoft.Report.Components.StiText Text62;
        public Stimulsoft.Report.Components.StiDataBand DataBand14;
        public Stimulsoft.Report.Components.StiCrossHeaderBand CrossHeaderBand18;
        public Stimulsoft.Report.Components.StiText Text64;
        public Stimulsoft.Report.Components.StiText Text65;
        public Stimulsoft.Report.Components.StiText Text66;
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand18;
        public Stimulsoft.Report.Components.StiText Text67;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand17;
        public Stimulsoft.Report.Components.StiText Text68;
        public Stimulsoft.Report.Components.StiDataBand DataBand15;
        public Stimulsoft.Report.Components.StiCrossHeaderBand CrossHeaderBand20;
        public Stimulsoft.Report.Components.StiText Text70;
        public Stimulsoft.Report.Components.StiText Text71;
        public Stimulsoft.Report.Components.StiText Text72;
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand20;
        public Stimulsoft.Report.Components.StiText Text73;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand18;
        public Stimulsoft.Report.Components.StiText Text74;
        public Stimulsoft.Report.Components.StiDataBand DataBand16;
        public Stimulsoft.Report.Components.StiCrossHeaderBand CrossHeaderBand22;
        public Stimulsoft.Report.Components.StiText Text76;
        public Stimulsoft.Report.Components.StiText Text77;
        public Stimulsoft.Report.Components.StiText Text78;
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand22;
        public Stimulsoft.Report.Components.StiText Text79;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand19;
        public Stimulsoft.Report.Components.StiText Text80;
        public Stimulsoft.Report.Components.StiDataBand DataBand17;
        public Stimulsoft.Report.Components.StiCrossHeaderBand CrossHeaderBand24;
        public Stimulsoft.Report.Components.StiText Text82;
        public Stimulsoft.Report.Components.StiText Text83;
        public Stimulsoft.Report.Components.StiText Text84;
        public Stimulsoft.Report.Components.StiCrossDataBand CrossDataBand24;
        public Stimulsoft.Report.Components.StiText Text85;
        public Stimulsoft.Report.Components.StiEmptyBand EmptyBand2;
        /// <summary>
        /// Components of Page4; no handler in this class refers to any of them, so their content
        /// comes only from their own settings.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page4;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand3;
        public Stimulsoft.Report.Components.StiText Text11;
        public Stimulsoft.Report.Components.StiText Text21;
        public Stimulsoft.Report.Components.StiImage Image1;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive3;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand1;
        public Stimulsoft.Report.Components.StiText Text15;
        public Stimulsoft.Report.Components.StiText Text16;
        public Stimulsoft.Report.Components.StiText Text25;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand3;
        public Stimulsoft.Report.Components.StiText Text26;
        public Stimulsoft.Report.Components.StiDataBand DataBand4;
        public Stimulsoft.Report.Components.StiPanel Panel6;
        public Stimulsoft.Report.Components.StiPanel Panel2;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand8;
        public Stimulsoft.Report.Components.StiText Text28;
        public Stimulsoft.Report.Components.StiText Text29;
        public Stimulsoft.Report.Components.StiText Text30;
        public Stimulsoft.Report.Components.StiText Text33;
        public Stimulsoft.Report.Components.StiDataBand DataBand3;
        public Stimulsoft.Report.Components.StiText Text27;
        public Stimulsoft.Report.Components.StiText Text31;
        public Stimulsoft.Report.Components.StiText Text32;
        public Stimulsoft.Report.Components.StiImage Image11;
        /// <summary>
        /// Named report styles. Text10_Conditions picks a style by its name string rather than
        /// through these fields, so renaming a style breaks that condition without any compile
        /// error.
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
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Center;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_BorderTop;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader_Left;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Top;
        public Stimulsoft.Report.StiStyle StyleTextContentStyle2nd;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Top;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Center_Text;
        /// <summary>
        /// Business-object data sources read by the handlers. Nearly every value comes from
        /// MotionProfileDevicePropertiesData; bookmarks take IdentifiableText from
        /// DevicePropertiesData, and no handler here reads LogoData.
        /// </summary>
        public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
        public Report.LogoDataBusinessObject LogoData;
        public Report.MotionProfileDevicePropertiesDataBusinessObject MotionProfileDevicePropertiesData;
        
        #region StiReport Designer generated code - do not modify
        /// <summary>
        /// Creates the report by calling InitializeComponent, which must have filled the component
        /// and data-source fields before any handler below runs, since each one dereferences them
        /// without a null check.
        /// </summary>
        public Report()
        {
            InitializeComponent();
        }
        #endregion StiReport Designer generated code - do not modify
        /// <summary>
        /// Bookmark text for Text12 is the device name, the same value Page2_Rendering uses for its
        /// anchor. Like the other bookmark handlers it passes false to ToString and skips
        /// CorrectNegativeZero, unlike the GetValue handlers.
        /// </summary>
        public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, MotionProfileDevicePropertiesData.GeneralLabels.DeviceName, false);
        }
        
        /// <summary>
        /// Sets the tag just before Text12 prints, so every rendered copy carries the same fixed
        /// marker; Text9 on Page3 receives the identical marker.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }
        
        /// <summary>
        /// Marks Image2 with a fixed tag string before it prints; Image7 on Page3 is given the same
        /// string, so both header images can be found by one tag value.
        /// </summary>
        public void Image2_BeforePrint(object sender, System.EventArgs e)
        {
            this.Image2.TagValue = "SiemensLogo";
        }
        
        /// <summary>
        /// Text42's bookmark comes from DevicePropertiesData rather than the motion-profile source,
        /// matching the bookmarks of Text1 and Text20.
        /// </summary>
        public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }
        
        /// <summary>
        /// Shows the group name label in Text42; Text20 on Page3 computes the identical value, so a
        /// change to one usually calls for the same change to the other.
        /// </summary>
        public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.GeneralLabels.GroupName), true);
        }
        
        public void Text42_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }
        
        public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = "© Siemens " + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(this.Today)), true);
        }
        
        /// <summary>
        /// Tags the footer cell with a fixed page marker before printing; Text19 on Page3 uses the
        /// same marker.
        /// </summary>
        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text118.TagValue = "Page";
        }
        
        /// <summary>
        /// Tags the footer cell with a fixed export-date marker; Text24 on Page3 carries the same
        /// one.
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }
        
        /// <summary>
        /// Text1's bookmark uses the identifiable text of DevicePropertiesData, shared with Text42
        /// and Text20.
        /// </summary>
        public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }
        
        /// <summary>
        /// Text1 shows the device-name label text from GeneralLabels, not the device name itself
        /// used by Text12's bookmark and the Page2 anchor.
        /// </summary>
        public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.GeneralLabels.DeviceNameText), true);
        }
        
        public void Text1_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }
        
        /// <summary>
        /// Heading of the special product properties section, read from
        /// SpecialProductProperties.HeaderText.
        /// </summary>
        public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.SpecialProductProperties.HeaderText), true);
        }
        
        /// <summary>
        /// Text3 and Text4 print the Key and Value of the current DataDictionary record, so
        /// together they form one key/value line for each record the enclosing band moves through.
        /// </summary>
        public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.SpecialProductProperties.DataDictionary.Key), true);
        }
        
        public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.SpecialProductProperties.DataDictionary.Value), true);
        }
        
        /// <summary>
        /// Converts IsFilled to bool and disables HeaderBand7 when it is false. The handler only
        /// ever switches the band off, so a true flag leaves whatever Enabled state the layout gave
        /// it; the same test guards HeaderBand11, HeaderBand4, HeaderBand5, HeaderBand6,
        /// HeaderBand2, DataBand12 and Page3.
        /// </summary>
        private void HeaderBand7_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Heading text of the motion-profile data; Text56 shows the same HeaderText.
        /// </summary>
        public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotionProfileData.HeaderText), true);
        }
        
        /// <summary>
        /// Same IsFilled rule as HeaderBand7_Conditions, applied to HeaderBand11.
        /// </summary>
        private void HeaderBand11_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Hides Text44 when the "Chart" entry of Transmission1Chart is missing. Both null and
        /// DBNull.Value count as missing; the casts to object make these reference comparisons,
        /// which works for DBNull because DBNull.Value is one shared instance.
        /// </summary>
        private void Text44_Conditions(object sender, System.EventArgs e)
        {
            if((object)MotionProfileDevicePropertiesData.Transmission1Chart["Chart"] == (object)null || (object)MotionProfileDevicePropertiesData.Transmission1Chart["Chart"] == (object)System.DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Chart heading for Transmission1Chart, printed only when Text44_Conditions has left the
        /// component enabled.
        /// </summary>
        public void Text44__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.Transmission1Chart.HeaderText), true);
        }
        
        /// <summary>
        /// Same IsFilled rule, applied to HeaderBand4.
        /// </summary>
        private void HeaderBand4_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Hides Text6 when Transmission2Chart has no "Chart" entry, using the same null/DBNull
        /// test as Text44_Conditions.
        /// </summary>
        private void Text6_Conditions(object sender, System.EventArgs e)
        {
            if((object)MotionProfileDevicePropertiesData.Transmission2Chart["Chart"] == (object)null || (object)MotionProfileDevicePropertiesData.Transmission2Chart["Chart"] == (object)System.DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Chart heading for Transmission2Chart.
        /// </summary>
        public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.Transmission2Chart.HeaderText), true);
        }
        
        /// <summary>
        /// Same IsFilled rule, applied to HeaderBand5.
        /// </summary>
        private void HeaderBand5_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Hides Text7 when MotorGearOutputChart has no "Chart" entry, by the same null/DBNull
        /// test.
        /// </summary>
        private void Text7_Conditions(object sender, System.EventArgs e)
        {
            if((object)MotionProfileDevicePropertiesData.MotorGearOutputChart["Chart"] == (object)null || (object)MotionProfileDevicePropertiesData.MotorGearOutputChart["Chart"] == (object)System.DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Chart heading for MotorGearOutputChart.
        /// </summary>
        public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.MotorGearOutputChart.HeaderText), true);
        }
        
        /// <summary>
        /// Same IsFilled rule, applied to HeaderBand6.
        /// </summary>
        private void HeaderBand6_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Hides Text8 when MotorOutputChart has no "Chart" entry, by the same null/DBNull test.
        /// </summary>
        private void Text8_Conditions(object sender, System.EventArgs e)
        {
            if((object)MotionProfileDevicePropertiesData.MotorOutputChart["Chart"] == (object)null || (object)MotionProfileDevicePropertiesData.MotorOutputChart["Chart"] == (object)System.DBNull.Value)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Chart heading for MotorOutputChart.
        /// </summary>
        public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.MotorOutputChart.HeaderText), true);
        }
        
        /// <summary>
        /// Adds an anchor named by the device name while Page2 renders; it uses the same value as
        /// Text12's bookmark, so both change together if DeviceName changes.
        /// </summary>
        public void Page2_Rendering(object sender, System.EventArgs e)
        {
            this.AddAnchor(MotionProfileDevicePropertiesData.GeneralLabels.DeviceName);
        }
        
        /// <summary>
        /// Disables all of Page3 when IsFilled is false; HeaderBand2 and DataBand12 repeat the same
        /// test on their own, so changing the flag logic means changing every copy.
        /// </summary>
        private void Page3_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Page3 counterpart of Text12_BeforePrint, giving Text9 the same page-name marker.
        /// </summary>
        public void Text9_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text9.TagValue = "PageName";
        }
        
        /// <summary>
        /// Page3 counterpart of Image2_BeforePrint, giving Image7 the same logo marker.
        /// </summary>
        public void Image7_BeforePrint(object sender, System.EventArgs e)
        {
            this.Image7.TagValue = "SiemensLogo";
        }
        
        /// <summary>
        /// Text20's bookmark uses the same identifiable text as Text1 and Text42.
        /// </summary>
        public void Text20__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }
        
        /// <summary>
        /// Same group name label as Text42 on Page2.
        /// </summary>
        public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.GeneralLabels.GroupName), true);
        }
        
        public void Text20_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }
        
        public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = "© Siemens " + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(this.Today)), true);
        }
        
        /// <summary>
        /// Page3 footer page marker, matching Text118.
        /// </summary>
        public void Text19_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text19.TagValue = "Page";
        }
        
        /// <summary>
        /// Page3 footer export-date marker, matching Text14.
        /// </summary>
        public void Text24_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text24.TagValue = "ExportDate";
        }
        
        /// <summary>
        /// Same IsFilled rule, applied to HeaderBand2.
        /// </summary>
        private void HeaderBand2_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Load-data table label taken from TableLabels.
        /// </summary>
        public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.LoadData), true);
        }
        
        /// <summary>
        /// Same IsFilled rule, applied to DataBand12.
        /// </summary>
        private void DataBand12_Conditions(object sender, System.EventArgs e)
        {
            if((bool)StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true) == false)
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Text46, Text47 and Text48 print the column labels Symbol, Description and Unit from
        /// TableLabels; the motion-profile rows print the matching data in Text58, Text59 and
        /// Text60.
        /// </summary>
        public void Text46__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.Symbol), true);
        }
        
        public void Text47__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.Description), true);
        }
        
        public void Text48__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.Unit), true);
        }
        
        /// <summary>
        /// Label for the movement section, also from TableLabels.
        /// </summary>
        public void Text45__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.Movement_Section), true);
        }
        
        /// <summary>
        /// When SectionId converts to a decimal greater than 1, Text10 gets the inner right-cell
        /// style and is explicitly enabled; for SectionId 1 or less nothing changes. With SectionId
        /// 2 the cell is restyled and, by Text10__GetValue, left empty.
        /// </summary>
        private void Text10_Conditions(object sender, System.EventArgs e)
        {
            if(((decimal)StiReport.ChangeType(MotionProfileDevicePropertiesData.TableData.MotionProfileData.SubHeaders.SectionId, typeof(decimal), true) > 1))
            {
                StiConditionHelper.Apply(sender, "RightCellStyle_Inner");
                ((StiComponent)sender).Enabled = true;
            }
        }
        
        /// <summary>
        /// Shows the sub-header text only for SectionId equal to 1 and an empty string otherwise.
        /// With sub-headers whose SectionId values are 1, 1, 2 the first two print their HeaderText
        /// and the third prints blank with the style applied by Text10_Conditions.
        /// </summary>
        public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.IIF(MotionProfileDevicePropertiesData.TableData.MotionProfileData.SubHeaders.SectionId == 1, MotionProfileDevicePropertiesData.TableData.MotionProfileData.SubHeaders.HeaderText, "")), true);
        }
        
        /// <summary>
        /// Sets CrossDataBand11's minimum width, just before each print, to CrossDataBand15's width
        /// times the sub-header SequenceCount. For example a width of 1.5 and a count of 4 give a
        /// MinWidth of 6, in the report's units; resizing CrossDataBand15 in the layout therefore
        /// resizes this band too.
        /// </summary>
        public void CrossDataBand11_BeforePrint(object sender, System.EventArgs e)
        {
            this.CrossDataBand11.MinWidth = (this.CrossDataBand15.Width * MotionProfileDevicePropertiesData.TableData.MotionProfileData.SubHeaders.SequenceCount);
        }
        
        /// <summary>
        /// Hides HeaderBand15 when the motion-profile Rows.Values collection counts zero, so the
        /// table heading never prints without rows; DataBand13 uses the same test.
        /// </summary>
        private void HeaderBand15_Conditions(object sender, System.EventArgs e)
        {
            if((Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values) == 0))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Table heading for the motion-profile data, the same HeaderText Text18 shows.
        /// </summary>
        public void Text56__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotionProfileData.HeaderText), true);
        }
        
        /// <summary>
        /// Text49 prints the Value of the current Headers record, one per column pass of the
        /// enclosing cross band.
        /// </summary>
        public void Text49__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotionProfileData.Headers.Value), true);
        }
        
        /// <summary>
        /// Same zero-row test as HeaderBand15_Conditions, so the heading and its data band are
        /// hidden together.
        /// </summary>
        private void DataBand13_Conditions(object sender, System.EventArgs e)
        {
            if((Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values) == 0))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Symbol of the current motion-profile row; Text59 and Text60 give its description and
        /// unit.
        /// </summary>
        public void Text58__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Symbol), true);
        }
        
        /// <summary>
        /// Description of the current motion-profile row.
        /// </summary>
        public void Text59__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Description), true);
        }
        
        /// <summary>
        /// Unit of the current motion-profile row.
        /// </summary>
        public void Text60__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Unit), true);
        }
        
        /// <summary>
        /// Prints Data of the current item in the row's Values, giving one cell per value as the
        /// cross data band repeats across columns.
        /// </summary>
        public void Text61__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values.Data), true);
        }
        
        /// <summary>
        /// Hides HeaderBand16 when the additional-data Rows.Values collection counts zero;
        /// DataBand14 repeats the test.
        /// </summary>
        private void HeaderBand16_Conditions(object sender, System.EventArgs e)
        {
            if((Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values) == 0))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Heading of the additional-data table.
        /// </summary>
        public void Text62__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.AdditionalData.HeaderText), true);
        }
        
        /// <summary>
        /// Same zero-row test as HeaderBand16_Conditions, keeping the band and its heading hidden
        /// together.
        /// </summary>
        private void DataBand14_Conditions(object sender, System.EventArgs e)
        {
            if((Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values) == 0))
            {
                ((StiComponent)sender).Enabled = false;
            }
        }
        
        /// <summary>
        /// Description of the current additional-data row. This table's cells are ordered
        /// description, unit, symbol in Text64, Text65 and Text66, unlike the symbol, description,
        /// unit order of Text58 to Text60.
        /// </summary>
        public void Text64__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Description), true);
        }
        
        /// <summary>
        /// Unit of the current additional-data row.
        /// </summary>
        public void Text65__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Unit), true);
        }
        
        /// <summary>
        /// Symbol of the current additional-data row.
        /// </summary>
        public void Text66__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Symbol), true);
        }
    }
}
