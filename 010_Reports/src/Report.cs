using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;

namespace Reports {
    /// <summary>
    /// Each component and style created in InitializeComponent is kept in a public field, so the
    /// handlers below reach them directly instead of looking them up by name.
    /// </summary>
    public class Report : Stimulsoft.Report.StiReport {
        /// <summary>
        /// The only page is 21 × 29.7 cm with margins of 1.6 cm left and right. That leaves 21 −
        /// 1.6 − 1.6 = 17.8 cm of width, which is the width every band and the table are set to.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page2;
        /// <summary>
        /// Page header band, 1.2 cm tall and 17.8 cm wide. Its four children are positioned by
        /// ClientRectangle relative to the band.
        /// </summary>
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        /// <summary>
        /// Title slot in the top left, 14 cm wide and bottom-aligned. It has no GetValue handler:
        /// it gets a bookmark from GeneralLabels.DeviceName and the tag "PageName" before printing.
        /// </summary>
        public Stimulsoft.Report.Components.StiText Text12;
        /// <summary>
        /// Logo bound to the DevicePropertiesData.HeaderLogoBytes column. It sits at x = 14.6 cm
        /// with width 3.2 cm, so it ends at 17.8 cm, the right edge of the band, and it stretches
        /// while keeping its aspect ratio.
        /// </summary>
        public Stimulsoft.Report.Components.StiImage Image2;
        /// <summary>
        /// Second header line at y = 0.6 cm and 0.5 cm tall, so it ends at 1.1 cm, where
        /// HorizontalLinePrimitive2 is drawn. Its value comes from GeneralLabels.DeviceName, while
        /// its bookmark comes from DevicePropertiesData.IdentifiableText.
        /// </summary>
        public Stimulsoft.Report.Components.StiText Text42;
        /// <summary>
        /// Full-width rule at y = 1.1 cm that separates the header text from the page body.
        /// </summary>
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        /// <summary>
        /// Footer band, 1 cm tall, split into three slots that do not overlap: Text13 from 0 to 5.4
        /// cm, Text14 from 6.2 to 11.6 cm and Text118 from 12 to 17.8 cm.
        /// </summary>
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        /// <summary>
        /// Right-aligned footer slot of DataColumn type with no value handler. It gets the tag
        /// "Page" before printing.
        /// </summary>
        public Stimulsoft.Report.Components.StiText Text118;
        /// <summary>
        /// Left footer slot whose value Text13__GetValue builds from a fixed prefix and the current
        /// year.
        /// </summary>
        public Stimulsoft.Report.Components.StiText Text13;
        /// <summary>
        /// Centred footer slot of Expression type with no value handler. It gets the tag
        /// "ExportDate" before printing.
        /// </summary>
        public Stimulsoft.Report.Components.StiText Text14;
        /// <summary>
        /// Header band at y = 2.4 cm, placed above DataBand1 and holding only the section heading
        /// Text1.
        /// </summary>
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand5;
        /// <summary>
        /// Section heading filled from GeneralLabels.MessagesText. It has a left margin of 8, and
        /// its font and colour repeat HeadlineStyle directly on the component.
        /// </summary>
        public Stimulsoft.Report.Components.StiText Text1;
        /// <summary>
        /// Its BusinessObjectGuid equals the identifier passed to MessageCenterDataBusinessObject's
        /// base constructor, so this band iterates MessageCenterData. Each pass prints Panel1 at a
        /// design height of 0.8 cm.
        /// </summary>
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        /// <summary>
        /// Container docked to fill DataBand1. It spans the band's full 17.8 × 0.8 cm and is
        /// Table3's parent.
        /// </summary>
        public Stimulsoft.Report.Components.StiPanel Panel1;
        /// <summary>
        /// One-row, three-column table bound to MessageList through the identifier that
        /// MessageListBusinessObject passes to its base. The column widths are 0.6 + 4 + 13.2 =
        /// 17.8 cm, matching the band. Changing one width means adjusting the others or the X
        /// offsets of the later cells.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTable Table3;
        /// <summary>
        /// Icon column bound to the MessageList.Icon byte array. CanGrow and GrowToHeight let it
        /// follow the height of the row when text in the other cells grows.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTableCellImage Table3_Cell1;
        /// <summary>
        /// Label column starting at x = 0.6 cm. It can grow, and its fill colour and white bottom
        /// border repeat the settings of LeftCellStyle.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell2;
        /// <summary>
        /// Details column from x = 4.6 cm (0.6 + 4) to the right edge of the band. Its top and left
        /// borders separate each row from the label column and from the row above.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell3;
        /// <summary>
        /// Watermark attached to Page2, with a 100-point font and a text brush whose alpha is 50 of
        /// 255.
        /// </summary>
        public Stimulsoft.Report.Components.StiWatermark Page2_Watermark;
        /// <summary>
        /// Styles link to components by their Name string, not by field. A component's
        /// ComponentStyle, such as "LeftCellStyle", must equal a Name set in InitializeComponent,
        /// so renaming a style's Name silently breaks that link.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTextContentStyle;
        public Stimulsoft.Report.StiStyle StyleTextContentStyleBold;
        /// <summary>
        /// Bold 9-point style that Text42 and Text1 reference by the name "HeadlineStyle".
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleHeadlineStyle;
        public Stimulsoft.Report.StiStyle StyleGrayHeaderStyle;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle;
        /// <summary>
        /// Used by Table3_Cell1. Its border sides are None, so the icon cell draws no border.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTopLeftCellStyle;
        /// <summary>
        /// Used by Table3_Cell2: a filled cell with a white bottom border.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
        /// <summary>
        /// Used by Table3_Cell3: a transparent cell with top and left borders.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleRightCellStyle;
        /// <summary>
        /// Used by Text12. Its bottom vertical alignment matches the component's own setting.
        /// </summary>
        public Stimulsoft.Report.StiStyle StylePageHeaderStyle;
        /// <summary>
        /// Shared by Text13, Text14 and Text118 at 7 points.
        /// </summary>
        public Stimulsoft.Report.StiStyle StylePageFooterStyle;
        /// <summary>
        /// This and the next five RightCellStyle variants differ from RightCellStyle only in
        /// horizontal centring, bold font, or which border sides are drawn.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Center;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_NoBorder;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Center;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Center_NoBorder;
        /// <summary>
        /// Subheader variant that uses Arial bold instead of the YaHei family, with top and bottom
        /// borders.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_BorderTop;
        public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle_TableSubHeader_Left;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Th_Top;
        /// <summary>
        /// Same as TextContentStyle except for a gray text brush.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTextContentStyle2nd;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Inner;
        public Stimulsoft.Report.StiStyle StyleRightCellStyle_Top;
        public Stimulsoft.Report.StiStyle StyleLeftCellStyle_Center_Text;
        /// <summary>
        /// Business object whose columns HeaderLogoBytes and IdentifiableText feed Image2 and the
        /// bookmark of Text42.
        /// </summary>
        public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
        /// <summary>
        /// Business object with a single byte-array Logo column.
        /// </summary>
        public Report.LogoDataBusinessObject LogoData;
        /// <summary>
        /// Root of the message data. DataBand1 iterates it, and its nested GeneralLabels and
        /// DeviceStatusMessages.MessageList supply the heading, the device name and the table rows.
        /// </summary>
        public Report.MessageCenterDataBusinessObject MessageCenterData;
        
        /// <summary>
        /// All setup happens in InitializeComponent, so a new instance already holds its page,
        /// styles and business objects.
        /// </summary>
        public Report() {
            this.InitializeComponent();
        }
        /// <summary>
        /// Looks up key in a Dictionary&lt;string, string&gt; passed in as object. TryGetValue
        /// writes null to value when the key is absent, so a missing key returns null, not
        /// String.Empty. An argument of another type throws InvalidCastException at the cast, and a
        /// null argument throws at TryGetValue.
        /// </summary>
        public string GetLabel(object businessObject, string key) {
            Dictionary<string, string> map = (Dictionary<string, string>)businessObject;
            string value = String.Empty;
            map.TryGetValue(key, out value);
            return value;
        }
        
        /// <summary>
        /// Gives Text12 a bookmark equal to the device name, the same string Page2_Rendering uses
        /// as the page anchor.
        /// </summary>
        public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e) {
            e.Value = this.ToString(sender, this.MessageCenterData.GeneralLabels.DeviceName, false);
        }
        /// <summary>
        /// Tags Text12 with "PageName" each time it is about to print.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e) {
            this.Text12.TagValue = "PageName";
        }
        /// <summary>
        /// Tags the logo image before it prints.
        /// </summary>
        public void Image2_BeforePrint(object sender, System.EventArgs e) {
            this.Image2.TagValue = "SiemensLogo";
        }
        /// <summary>
        /// Uses the identifiable text, not the device name, as Text42's bookmark, so the bookmark
        /// tree and the printed header can show different strings.
        /// </summary>
        public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e) {
            e.Value = this.ToString(sender, this.DevicePropertiesData.IdentifiableText, false);
        }
        /// <summary>
        /// Produces Text42's printed value. The device name goes through the library's
        /// negative-zero correction and is then converted by the report's ToString overload.
        /// </summary>
        public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e) {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.MessageCenterData.GeneralLabels.DeviceName), true);
        }
        public void Text42_BeforePrint(object sender, System.EventArgs e) {
            this.Text1.TagValue = "Header";
        }
        /// <summary>
        /// Tags the right-hand footer text with "Page" before it prints.
        /// </summary>
        public void Text118_BeforePrint(object sender, System.EventArgs e) {
            this.Text118.TagValue = "Page";
        }
        public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e) {
            e.Value = "© Siemens " + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(this.Today)), true);
        }
        /// <summary>
        /// Tags the centre footer text with "ExportDate" before it prints.
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e) {
            this.Text14.TagValue = "ExportDate";
        }
        /// <summary>
        /// Fills the section heading from GeneralLabels.MessagesText through the same
        /// correct-then-convert path as the other value handlers.
        /// </summary>
        public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e) {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.MessageCenterData.GeneralLabels.MessagesText), true);
        }
        /// <summary>
        /// Sets Text1's tag to "Header" before it prints.
        /// </summary>
        public void Text1_BeforePrint(object sender, System.EventArgs e) {
            this.Text1.TagValue = "Header";
        }
        /// <summary>
        /// Supplies the label cell for each table row from the Label column of the current
        /// MessageList row.
        /// </summary>
        public void Table3_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e) {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.MessageCenterData.DeviceStatusMessages.MessageList.Label), true);
        }
        /// <summary>
        /// Same as the label cell, but reads the Details column of the current MessageList row.
        /// </summary>
        public void Table3_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e) {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.MessageCenterData.DeviceStatusMessages.MessageList.Details), true);
        }
        /// <summary>
        /// Adds an anchor named after the device name when Page2 renders, matching the bookmark on
        /// Text12.
        /// </summary>
        public void Page2_Rendering(object sender, System.EventArgs e) {
            this.AddAnchor(this.MessageCenterData.GeneralLabels.DeviceName);
        }
        /// <summary>
        /// Hooked to the report's EndRender event. It passes the finished report to the library's
        /// StiSimpleText.CheckEndRenderRuntimes.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e) {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
        /// <summary>
        /// Builds the report in a fixed order: business objects, then report settings, then each
        /// component with its geometry and event hooks, then styles, then Page and Parent links,
        /// and finally the child collections, pages, styles and dictionary columns. Each collection
        /// is cleared before AddRange, so it holds only the listed children. The += lines here are
        /// the only link between components and the handler methods above, so renaming a handler
        /// means changing its hook too.
        /// </summary>
        private void InitializeComponent() {
            this.MessageCenterData = new Report.MessageCenterDataBusinessObject();
            this.LogoData = new Report.LogoDataBusinessObject();
            this.DevicePropertiesData = new Report.DevicePropertiesDataBusinessObject();
            this.NeedsCompiling = false;
            this.CalculationMode = Stimulsoft.Report.StiCalculationMode.Interpretation;
            this.EngineVersion = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
            this.Key = "6a03a6fbcc394b429ed6d1fe077b264a";
            this.PreviewSettings = 268435455;
            this.ReferencedAssemblies = new string[] {
                    "System.Dll",
                    "System.Drawing.Dll",
                    "System.Windows.Forms.Dll",
                    "System.Data.Dll",
                    "System.Xml.Dll",
                    "Stimulsoft.Controls.Dll",
                    "Stimulsoft.Base.Dll",
                    "Stimulsoft.Report.Dll"};
            this.ReportAlias = "Report";
            this.ReportChanged = System.DateTime.Parse("2024-04-11T21:07:19.422");
            this.ReportCreated = System.DateTime.Parse("2016-09-26T06:58:27");
            this.ReportFile = @"C:\builds\Sizer\SizerTST/Sizer4/DevTST/Source/tmp/bin/Release/TSTRelease/data/Plugins/SizerPlugin/Templates\MessageCenter_NewGen.mrt";
            this.ReportGuid = "b9ac746c6505441c98143ce25dbc82d2";
            this.ReportName = "Report";
            this.ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
            this.ReportVersion = "2024.3.3.0";
            this.ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
            this.Page2 = new Stimulsoft.Report.Components.StiPage();
            this.Page2.Guid = "04cbf5abce8042298337c3d9c4b2dc6d";
            this.Page2.Name = "Page2";
            this.Page2.PageHeight = 29.7D;
            this.Page2.PageWidth = 21D;
            this.Page2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Page2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.PageHeaderBand1 = new Stimulsoft.Report.Components.StiPageHeaderBand();
            this.PageHeaderBand1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4D, 17.8D, 1.2D);
            this.PageHeaderBand1.ComponentPlacement = "ph.Page2";
            this.PageHeaderBand1.Guid = "45d7408482bc4316adf322b04dac3c8b";
            this.PageHeaderBand1.Name = "PageHeaderBand1";
            this.PageHeaderBand1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.PageHeaderBand1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text12 = new Stimulsoft.Report.Components.StiText();
            this.Text12.GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text12__GetBookmark);
            this.Text12.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 14D, 0.6D);
            this.Text12.ComponentPlacement = "ph.PageHeaderBand1";
            this.Text12.ComponentStyle = "PageHeaderStyle";
            this.Text12.Guid = "ba8c49d6b78346a5a3503494ec879c33";
            this.Text12.Name = "Text12";
            this.Text12.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text12.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            this.Text12.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text12.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text12.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.Text12.Indicator = null;
            this.Text12.Interaction = null;
            this.Text12.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text12.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
            this.Image2 = new Stimulsoft.Report.Components.StiImage();
            this.Image2.AspectRatio = true;
            this.Image2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(14.6D, 0.47D, 3.2D, 0.6D);
            this.Image2.ComponentPlacement = "ph.PageHeaderBand1";
            this.Image2.DataColumn = "DevicePropertiesData.HeaderLogoBytes";
            this.Image2.Guid = "a980a5884b6d472fb66a424a0d1dec39";
            this.Image2.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.Image2.Name = "Image2";
            this.Image2.Stretch = true;
            this.Image2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Image2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Image2.ImageBytes = null;
            this.Image2.Interaction = null;
            this.Image2.BeforePrint += new System.EventHandler(this.Image2_BeforePrint);
            this.Text42 = new Stimulsoft.Report.Components.StiText();
            this.Text42.GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text42__GetBookmark);
            this.Text42.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.6D, 14D, 0.5D);
            this.Text42.ComponentPlacement = "ph.PageHeaderBand1";
            this.Text42.ComponentStyle = "HeadlineStyle";
            this.Text42.Guid = "4732568c0d7c4fc3af2b378d72e48482";
            this.Text42.Name = "Text42";
            this.Text42.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text42__GetValue);
            this.Text42.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text42.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text42.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text42.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text42.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
            this.Text42.Indicator = null;
            this.Text42.Interaction = null;
            this.Text42.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
            this.Text42.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text42.BeforePrint += new System.EventHandler(this.Text42_BeforePrint);
            this.HorizontalLinePrimitive2 = new Stimulsoft.Report.Components.StiHorizontalLinePrimitive();
            this.HorizontalLinePrimitive2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1.1D, 17.8D, 0.0254D);
            this.HorizontalLinePrimitive2.ComponentPlacement = "ph.PageHeaderBand1";
            this.HorizontalLinePrimitive2.Guid = "2afd3bf40d9348438646ea135b6d1ca1";
            this.HorizontalLinePrimitive2.Name = "HorizontalLinePrimitive2";
            this.HorizontalLinePrimitive2.EndCap = new Stimulsoft.Base.Drawing.StiCap(10F, Stimulsoft.Base.Drawing.StiCapStyle.None, 10F, true, System.Drawing.Color.Black);
            this.HorizontalLinePrimitive2.Interaction = null;
            this.HorizontalLinePrimitive2.StartCap = new Stimulsoft.Base.Drawing.StiCap(10F, Stimulsoft.Base.Drawing.StiCapStyle.None, 10F, true, System.Drawing.Color.Black);
            this.PageHeaderBand1.Interaction = null;
            this.PageFooterBand2 = new Stimulsoft.Report.Components.StiPageFooterBand();
            this.PageFooterBand2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 25.9D, 17.8D, 1D);
            this.PageFooterBand2.ComponentPlacement = "pf.Page2";
            this.PageFooterBand2.Guid = "fe8737a263bf470bbee746b66920e80b";
            this.PageFooterBand2.Name = "PageFooterBand2";
            this.PageFooterBand2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.PageFooterBand2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text118 = new Stimulsoft.Report.Components.StiText();
            this.Text118.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(12D, 0.45D, 5.8D, 0.5D);
            this.Text118.ComponentPlacement = "pf.PageFooterBand2";
            this.Text118.ComponentStyle = "PageFooterStyle";
            this.Text118.Guid = "0620bc704c0b4cea9eccb00ebe69d605";
            this.Text118.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
            this.Text118.Name = "Text118";
            this.Text118.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
            this.Text118.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text118.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text118.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text118.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.Text118.Indicator = null;
            this.Text118.Interaction = null;
            this.Text118.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text118.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text118.BeforePrint += new System.EventHandler(this.Text118_BeforePrint);
            this.Text13 = new Stimulsoft.Report.Components.StiText();
            this.Text13.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4D, 5.4D, 0.6D);
            this.Text13.ComponentPlacement = "pf.PageFooterBand2";
            this.Text13.ComponentStyle = "PageFooterStyle";
            this.Text13.Guid = "ccda0f56eefc4080a1a9ff684ea0296b";
            this.Text13.Name = "Text13";
            this.Text13.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text13__GetValue);
            this.Text13.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text13.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text13.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text13.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text13.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.Text13.Indicator = null;
            this.Text13.Interaction = null;
            this.Text13.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text13.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text14 = new Stimulsoft.Report.Components.StiText();
            this.Text14.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(6.2D, 0.4D, 5.4D, 0.6D);
            this.Text14.ComponentPlacement = "pf.PageFooterBand2";
            this.Text14.ComponentStyle = "PageFooterStyle";
            this.Text14.Guid = "c9790f4a197f4f63842b27a36defa4d2";
            this.Text14.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.Text14.Name = "Text14";
            this.Text14.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text14.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text14.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text14.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text14.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.Text14.Indicator = null;
            this.Text14.Interaction = null;
            this.Text14.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text14.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);
            this.PageFooterBand2.Interaction = null;
            this.HeaderBand5 = new Stimulsoft.Report.Components.StiHeaderBand();
            this.HeaderBand5.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 2.4D, 17.8D, 1.2D);
            this.HeaderBand5.ComponentPlacement = "h.ap.Page2";
            this.HeaderBand5.Guid = "e29c0a49d921402d9f5098a609f4ddc0";
            this.HeaderBand5.Name = "HeaderBand5";
            this.HeaderBand5.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.HeaderBand5.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text1 = new Stimulsoft.Report.Components.StiText();
            this.Text1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4D, 17.8D, 0.5D);
            this.Text1.ComponentPlacement = "h.ap.HeaderBand5";
            this.Text1.ComponentStyle = "HeadlineStyle";
            this.Text1.Guid = "9ae31c2ea7034090b362cc75829d60e3";
            this.Text1.Name = "Text1";
            this.Text1.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text1__GetValue);
            this.Text1.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
            this.Text1.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
            this.Text1.Indicator = null;
            this.Text1.Interaction = null;
            this.Text1.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 0D, 0D, 0D);
            this.Text1.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
            this.Text1.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text1.BeforePrint += new System.EventHandler(this.Text1_BeforePrint);
            this.HeaderBand5.Interaction = null;
            this.DataBand1 = new Stimulsoft.Report.Components.StiDataBand();
            this.DataBand1.BusinessObjectGuid = "0daccfe925e24a9da6f2cb82e302b08b";
            this.DataBand1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 4.4D, 17.8D, 0.8D);
            this.DataBand1.ComponentPlacement = "d.Page2";
            this.DataBand1.Name = "DataBand1";
            this.DataBand1.Sort = new string[0];
            this.DataBand1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.DataBand1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Panel1 = new Stimulsoft.Report.Components.StiPanel();
            this.Panel1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 17.8D, 0.8D);
            this.Panel1.ComponentPlacement = "d.DataBand1";
            this.Panel1.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Fill;
            this.Panel1.Name = "Panel1";
            this.Panel1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Panel1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Table3 = new Stimulsoft.Report.Components.Table.StiTable();
            this.Table3.BusinessObjectGuid = "6074d38899b244bf99d11e810d7c97ca";
            this.Table3.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4D, 17.8D, 0.8D);
            this.Table3.ColumnCount = 3;
            this.Table3.ComponentPlacement = "d.Panel1";
            this.Table3.Guid = "dd212dec1c1d44c3b8519ffe5d704219";
            this.Table3.MinHeight = 0.2D;
            this.Table3.Name = "Table3";
            this.Table3.NumberID = 25;
            this.Table3.RowCount = 1;
            this.Table3.Sort = new string[0];
            this.Table3.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Table3.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Table3_Cell1 = new Stimulsoft.Report.Components.Table.StiTableCellImage();
            this.Table3_Cell1.AspectRatio = true;
            this.Table3_Cell1.CanGrow = true;
            this.Table3_Cell1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 0.6D, 0.8D);
            this.Table3_Cell1.ComponentPlacement = "d.Table3";
            this.Table3_Cell1.ComponentStyle = "TopLeftCellStyle";
            this.Table3_Cell1.DataColumn = "MessageCenterData.DeviceStatusMessages.MessageList.Icon";
            this.Table3_Cell1.GrowToHeight = true;
            this.Table3_Cell1.Guid = "b1a3f63779b849ceb999fd2783e99345";
            this.Table3_Cell1.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.Table3_Cell1.ID = 0;
            this.Table3_Cell1.JoinCells = new int[0];
            this.Table3_Cell1.MultipleFactor = 0.6;
            this.Table3_Cell1.Name = "Table3_Cell1";
            this.Table3_Cell1.Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) 
            | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
            this.Table3_Cell1.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Table3_Cell1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Table3_Cell1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Table3_Cell1.ImageBytes = null;
            this.Table3_Cell1.Interaction = null;
            this.Table3_Cell2 = new Stimulsoft.Report.Components.Table.StiTableCell();
            this.Table3_Cell2.CanGrow = true;
            this.Table3_Cell2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0.6D, 0, 4D, 0.8D);
            this.Table3_Cell2.ComponentPlacement = "d.Table3";
            this.Table3_Cell2.ComponentStyle = "LeftCellStyle";
            this.Table3_Cell2.GrowToHeight = true;
            this.Table3_Cell2.Guid = "a23dc53ed9664648ad6795adbc34ad1b";
            this.Table3_Cell2.ID = 1;
            this.Table3_Cell2.JoinCells = new int[0];
            this.Table3_Cell2.Name = "Table3_Cell2";
            this.Table3_Cell2.Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) 
            | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
            this.Table3_Cell2.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Table3_Cell2__GetValue);
            this.Table3_Cell2.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
            this.Table3_Cell2.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Table3_Cell2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.Table3_Cell2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.Table3_Cell2.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Table3_Cell2.Indicator = null;
            this.Table3_Cell2.Interaction = null;
            this.Table3_Cell2.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 8D, 4D, 4D);
            this.Table3_Cell2.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Table3_Cell2.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Table3_Cell3 = new Stimulsoft.Report.Components.Table.StiTableCell();
            this.Table3_Cell3.CanGrow = true;
            this.Table3_Cell3.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(4.6D, 0, 13.2D, 0.8D);
            this.Table3_Cell3.ComponentPlacement = "d.Table3";
            this.Table3_Cell3.ComponentStyle = "RightCellStyle";
            this.Table3_Cell3.GrowToHeight = true;
            this.Table3_Cell3.Guid = "2728e448b2d3447a835ade2ab626af16";
            this.Table3_Cell3.ID = 2;
            this.Table3_Cell3.JoinCells = new int[0];
            this.Table3_Cell3.Name = "Table3_Cell3";
            this.Table3_Cell3.Restrictions = ((Stimulsoft.Report.Components.StiRestrictions)(((Stimulsoft.Report.Components.StiRestrictions.AllowMove | Stimulsoft.Report.Components.StiRestrictions.AllowSelect) 
            | Stimulsoft.Report.Components.StiRestrictions.AllowChange)));
            this.Table3_Cell3.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Table3_Cell3__GetValue);
            this.Table3_Cell3.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
            this.Table3_Cell3.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Table3_Cell3.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Table3_Cell3.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Table3_Cell3.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Table3_Cell3.Indicator = null;
            this.Table3_Cell3.Interaction = null;
            this.Table3_Cell3.Margins = new Stimulsoft.Report.Components.StiMargins(8D, 8D, 4D, 4D);
            this.Table3_Cell3.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Table3_Cell3.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Table3.Interaction = null;
            this.Table3.TableStyleFX = null;
            this.Panel1.Interaction = null;
            this.DataBand1.Interaction = null;
            this.Page2.Interaction = null;
            this.Page2.Margins = ((Stimulsoft.Report.Components.StiMargins)(new Stimulsoft.Report.Components.StiMargins(1.6D, 1.6D, 1.6D, 1.2D)));
            this.Page2_Watermark = new Stimulsoft.Report.Components.StiWatermark();
            this.Page2_Watermark.Font = new System.Drawing.Font("Microsoft Sans Serif", 100F);
            this.Page2_Watermark.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))));
            this.Page2.Rendering += new System.EventHandler(this.Page2_Rendering);
            this.ReportResources.Add(new Stimulsoft.Report.StiReportResource("Image3.res", "Image3", "Image"));
            this.StyleTextContentStyle = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle.Name = "TextContentStyle";
            this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle.Image = null;
            this.StyleTextContentStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleTextContentStyleBold = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyleBold.Name = "TextContentStyleBold";
            this.StyleTextContentStyleBold.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyleBold.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyleBold.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleTextContentStyleBold.Image = null;
            this.StyleTextContentStyleBold.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyleBold.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleHeadlineStyle = new Stimulsoft.Report.StiStyle();
            this.StyleHeadlineStyle.AllowUseHorAlignment = true;
            this.StyleHeadlineStyle.AllowUseVertAlignment = true;
            this.StyleHeadlineStyle.Description = "HeadlineStyle";
            this.StyleHeadlineStyle.Name = "HeadlineStyle";
            this.StyleHeadlineStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleHeadlineStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleHeadlineStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
            this.StyleHeadlineStyle.Image = null;
            this.StyleHeadlineStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleHeadlineStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
            this.StyleGrayHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
            this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
            this.StyleGrayHeaderStyle.Description = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.Name = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right) 
            | Stimulsoft.Base.Drawing.StiBorderSides.Top) 
            | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleGrayHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))));
            this.StyleGrayHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleGrayHeaderStyle.Image = null;
            this.StyleGrayHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleGrayHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
            this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
            this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
            this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right) 
            | Stimulsoft.Base.Drawing.StiBorderSides.Top) 
            | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleStoneLightHeaderStyle.Image = null;
            this.StyleStoneLightHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
            this.StyleTopLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTopLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTopLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTopLeftCellStyle.Image = null;
            this.StyleTopLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTopLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleLeftCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle.Name = "LeftCellStyle";
            this.StyleLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle.Image = null;
            this.StyleLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle.AllowUseHorAlignment = true;
            this.StyleRightCellStyle.AllowUseVertAlignment = true;
            this.StyleRightCellStyle.Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle.Image = null;
            this.StyleRightCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StylePageHeaderStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageHeaderStyle.AllowUseHorAlignment = true;
            this.StylePageHeaderStyle.AllowUseVertAlignment = true;
            this.StylePageHeaderStyle.Description = "PageHeaderStyle";
            this.StylePageHeaderStyle.Name = "PageHeaderStyle";
            this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
            this.StyleRightCellStyle_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Center.Image = null;
            this.StyleRightCellStyle_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Th = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
            this.StyleRightCellStyle_Th.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th.Image = null;
            this.StyleRightCellStyle_Th.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Th_NoBorder = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_NoBorder.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_NoBorder.Name = "RightCellStyle_Th_NoBorder";
            this.StyleRightCellStyle_Th_NoBorder.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_NoBorder.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_NoBorder.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_NoBorder.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_NoBorder.Image = null;
            this.StyleRightCellStyle_Th_NoBorder.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_NoBorder.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
            this.StyleRightCellStyle_Th_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Inner.Image = null;
            this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
            this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center.Image = null;
            this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Th_Center_NoBorder = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Center_NoBorder.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder.Name = "RightCellStyle_Th_Center_NoBorder";
            this.StyleRightCellStyle_Th_Center_NoBorder.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Center_NoBorder.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Center_NoBorder.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Center_NoBorder.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Center_NoBorder.Image = null;
            this.StyleRightCellStyle_Th_Center_NoBorder.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Center_NoBorder.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
            this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
            this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
            this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Inner.Image = null;
            this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
            this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_BorderTop.Image = null;
            this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
            this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom))), System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.StyleRightCellStyle_Th_Top.Image = null;
            this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
            this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle2nd.Image = null;
            this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
            this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
            this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Inner.Image = null;
            this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
            this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
            this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
            this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
            this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleRightCellStyle_Top.Image = null;
            this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
            this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
            this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
            this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleLeftCellStyle_Center_Text.Image = null;
            this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.DataBandsUsedInPageTotals = new string[] {
                    "CommonOverviewData.AxesInformationData.Rows>0",
                    "CommonOverviewData.AxesInformationData.Rows==0"};
            this.Page2.Report = this;
            this.Page2.Watermark = this.Page2_Watermark;
            this.PageHeaderBand1.Page = this.Page2;
            this.PageHeaderBand1.Parent = this.Page2;
            this.Text12.Page = this.Page2;
            this.Text12.Parent = this.PageHeaderBand1;
            this.Image2.Page = this.Page2;
            this.Image2.Parent = this.PageHeaderBand1;
            this.Text42.Page = this.Page2;
            this.Text42.Parent = this.PageHeaderBand1;
            this.HorizontalLinePrimitive2.Page = this.Page2;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            this.PageFooterBand2.Page = this.Page2;
            this.PageFooterBand2.Parent = this.Page2;
            this.Text118.Page = this.Page2;
            this.Text118.Parent = this.PageFooterBand2;
            this.Text13.Page = this.Page2;
            this.Text13.Parent = this.PageFooterBand2;
            this.Text14.Page = this.Page2;
            this.Text14.Parent = this.PageFooterBand2;
            this.HeaderBand5.Page = this.Page2;
            this.HeaderBand5.Parent = this.Page2;
            this.Text1.Page = this.Page2;
            this.Text1.Parent = this.HeaderBand5;
            this.DataBand1.Page = this.Page2;
            this.DataBand1.Parent = this.Page2;
            this.Panel1.Page = this.Page2;
            this.Panel1.Parent = this.DataBand1;
            this.Table3.Page = this.Page2;
            this.Table3.Parent = this.Panel1;
            this.Table3_Cell1.Page = this.Page2;
            this.Table3_Cell1.Parent = this.Table3;
            this.Table3_Cell2.Page = this.Page2;
            this.Table3_Cell2.Parent = this.Table3;
            this.Table3_Cell3.Page = this.Page2;
            this.Table3_Cell3.Parent = this.Table3;
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            this.PageHeaderBand1.Components.Clear();
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Text12,
                    this.Image2,
                    this.Text42,
                    this.HorizontalLinePrimitive2});
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Text118,
                    this.Text13,
                    this.Text14});
            this.HeaderBand5.Components.Clear();
            this.HeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Text1});
            this.Table3.Components.Clear();
            this.Table3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Table3_Cell1,
                    this.Table3_Cell2,
                    this.Table3_Cell3});
            this.Panel1.Components.Clear();
            this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Table3});
            this.DataBand1.Components.Clear();
            this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.Panel1});
            this.Page2.Components.Clear();
            this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                    this.PageHeaderBand1,
                    this.PageFooterBand2,
                    this.HeaderBand5,
                    this.DataBand1});
            this.Pages.Clear();
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
                    this.Page2});
            this.Styles.Clear();
            this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
                    this.StyleTextContentStyle,
                    this.StyleTextContentStyleBold,
                    this.StyleHeadlineStyle,
                    this.StyleGrayHeaderStyle,
                    this.StyleStoneLightHeaderStyle,
                    this.StyleTopLeftCellStyle,
                    this.StyleLeftCellStyle,
                    this.StyleRightCellStyle,
                    this.StylePageHeaderStyle,
                    this.StylePageFooterStyle,
                    this.StyleRightCellStyle_Center,
                    this.StyleRightCellStyle_Th,
                    this.StyleRightCellStyle_Th_NoBorder,
                    this.StyleRightCellStyle_Th_Inner,
                    this.StyleRightCellStyle_Th_Center,
                    this.StyleRightCellStyle_Th_Center_NoBorder,
                    this.StyleStoneLightHeaderStyle_TableSubHeader,
                    this.StyleLeftCellStyle_Inner,
                    this.StyleLeftCellStyle_BorderTop,
                    this.StyleStoneLightHeaderStyle_TableSubHeader_Left,
                    this.StyleRightCellStyle_Th_Top,
                    this.StyleTextContentStyle2nd,
                    this.StyleRightCellStyle_Inner,
                    this.StyleRightCellStyle_Top,
                    this.StyleLeftCellStyle_Center_Text});
            this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string), null)});
            this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
            this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null)});
            this.Dictionary.BusinessObjects.Add(this.LogoData);
            this.MessageCenterData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null)});
            this.Dictionary.BusinessObjects.Add(this.MessageCenterData);
        }
        
        /// <summary>
        /// Flat business object. Each property reads the column of the same name through the
        /// indexer and converts it with StiReport.ChangeType, so a property yields data only if a
        /// column with that exact name was added in InitializeComponent.
        /// </summary>
        public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
            
            public DevicePropertiesDataBusinessObject() : 
                    base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null) {
            }
            
            #region StiBusinessObject.Properties
            /// <summary>
            /// Byte array that Image2 reads through the DataColumn path
            /// DevicePropertiesData.HeaderLogoBytes.
            /// </summary>
            public virtual byte[] HeaderLogoBytes {
                get {
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
                }
            }
            
            /// <summary>
            /// String used as the bookmark of Text42.
            /// </summary>
            public virtual string IdentifiableText {
                get {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["IdentifiableText"], typeof(string), true)));
                }
            }
            #endregion StiBusinessObject.Properties
        }
        
        /// <summary>
        /// Single-column business object holding a Logo byte array.
        /// </summary>
        public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
            
            public LogoDataBusinessObject() : 
                    base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null) {
            }
            
            #region StiBusinessObject.Properties
            public virtual byte[] Logo {
                get {
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Logo"], typeof(byte[]), true)));
                }
            }
            #endregion StiBusinessObject.Properties
        }
        
        /// <summary>
        /// Root business object. Its constructor creates four children, adds a column set to each
        /// and registers them in BusinessObjects, which lets dotted paths such as
        /// MessageCenterData.DeviceStatusMessages.MessageList.Icon resolve.
        /// </summary>
        public class MessageCenterDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
            public Report.MessageCenterDataBusinessObject.DeviceStatusMessagesBusinessObject DeviceStatusMessages;
            public Report.MessageCenterDataBusinessObject.GeneralLabelsBusinessObject GeneralLabels;
            public Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject SpecialProductProperties;
            public Report.MessageCenterDataBusinessObject.OverallStateBusinessObject OverallState;
            
            /// <summary>
            /// Unlike the nested objects, this passes a non-empty first argument and a non-null
            /// last argument to the base constructor. Its identifier is the one DataBand1 binds to.
            /// </summary>
            public MessageCenterDataBusinessObject() : 
                    base("MessageCenterData", "MessageCenterData", "MessageCenterData", "0daccfe925e24a9da6f2cb82e302b08b", "c9c58fdcc4a84e45a708e7687bd305aa") {
                this.DeviceStatusMessages = new Report.MessageCenterDataBusinessObject.DeviceStatusMessagesBusinessObject();
                this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string), null)});
                this.BusinessObjects.Add(this.DeviceStatusMessages);
                this.GeneralLabels = new Report.MessageCenterDataBusinessObject.GeneralLabelsBusinessObject();
                this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string), "7b2e99983418406096aed0696d8de637"),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string), null)});
                this.BusinessObjects.Add(this.GeneralLabels);
                this.SpecialProductProperties = new Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject();
                this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                this.BusinessObjects.Add(this.SpecialProductProperties);
                this.OverallState = new Report.MessageCenterDataBusinessObject.OverallStateBusinessObject();
                this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[]), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null)});
                this.BusinessObjects.Add(this.OverallState);
            }
            
            #region StiBusinessObject.Properties
            /// <summary>
            /// Boolean column registered on MessageCenterData itself in InitializeComponent,
            /// converted with ChangeType like the other properties.
            /// </summary>
            public virtual bool IsFilled {
                get {
                    return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsFilled"], typeof(bool), true)));
                }
            }
            #endregion StiBusinessObject.Properties
            
            /// <summary>
            /// Intermediate object that holds the MessageList rows and a DetailsLabel string. Like
            /// the other nested objects, it passes an empty first argument to the base constructor.
            /// </summary>
            public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                public Report.MessageCenterDataBusinessObject.DeviceStatusMessagesBusinessObject.MessageListBusinessObject MessageList;
                
                public DeviceStatusMessagesBusinessObject() : 
                        base("", "DeviceStatusMessages", "DeviceStatusMessages", "fb07653afaaf43b7a075b4f3fbc217a0", null) {
                    // MessageList gets exactly the Label, Icon and Details columns that Table3's
                    // cells and handlers read.
                    this.MessageList = new Report.MessageCenterDataBusinessObject.DeviceStatusMessagesBusinessObject.MessageListBusinessObject();
                    this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[]), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string), null)});
                    this.BusinessObjects.Add(this.MessageList);
                }
                
                #region StiBusinessObject.Properties
                public virtual string DetailsLabel {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailsLabel"], typeof(string), true)));
                    }
                }
                #endregion StiBusinessObject.Properties
                
                /// <summary>
                /// Row source for Table3, which binds to it through the identifier passed to this
                /// constructor. Each property returns the matching column of the current row.
                /// </summary>
                public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    
                    public MessageListBusinessObject() : 
                            base("", "MessageList", "MessageList", "6074d38899b244bf99d11e810d7c97ca", null) {
                    }
                    
                    #region StiBusinessObject.Properties
                    public virtual string Label {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Label"], typeof(string), true)));
                        }
                    }
                    
                    /// <summary>
                    /// Byte array drawn by Table3_Cell1.
                    /// </summary>
                    public virtual byte[] Icon {
                        get {
                            return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(byte[]), true)));
                        }
                    }
                    
                    public virtual string Details {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(string), true)));
                        }
                    }
                    #endregion StiBusinessObject.Properties
                }
            }
            
            /// <summary>
            /// Label strings for the report. This report's handlers read DeviceName and
            /// MessagesText, and the other six columns are declared as part of the data shape.
            /// </summary>
            public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                
                public GeneralLabelsBusinessObject() : 
                        base("", "GeneralLabels", "GeneralLabels", "82b91fbd875943548f1104f14b3eac6a", null) {
                }
                
                #region StiBusinessObject.Properties
                public virtual string GroupName {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Read in three places: Text12's bookmark, Text42's value and the page anchor.
                /// </summary>
                public virtual string DeviceName {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceName"], typeof(string), true)));
                    }
                }
                
                public virtual string DeviceNameText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceNameText"], typeof(string), true)));
                    }
                }
                
                public virtual string SpecialProductPropertiesText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true)));
                    }
                }
                
                public virtual string DetailedInformationText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true)));
                    }
                }
                
                /// <summary>
                /// Source of the section heading Text1.
                /// </summary>
                public virtual string MessagesText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MessagesText"], typeof(string), true)));
                    }
                }
                
                public virtual string MotorCharacteristicsText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true)));
                    }
                }
                
                public virtual string MechanicalBrakeText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true)));
                    }
                }
                #endregion StiBusinessObject.Properties
            }
            
            /// <summary>
            /// Holds a HeaderText string and the nested DataDictionary object.
            /// </summary>
            public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                public Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject DataDictionary;
                
                public SpecialProductPropertiesBusinessObject() : 
                        base("", "SpecialProductProperties", "SpecialProductProperties", "a3483c95b5004fa2bd276e69ea714f84", null) {
                    this.DataDictionary = new Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject();
                    this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null),
                            new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string), null)});
                    this.BusinessObjects.Add(this.DataDictionary);
                }
                
                #region StiBusinessObject.Properties
                public virtual string HeaderText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion StiBusinessObject.Properties
                
                /// <summary>
                /// Object with Count and Item columns and three children, Comparer, Keys and
                /// Values. Keys and Values each get only a Count column.
                /// </summary>
                public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                    public Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject Comparer;
                    public Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject Keys;
                    public Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject Values;
                    
                    public DataDictionaryBusinessObject() : 
                            base("", "DataDictionary", "DataDictionary", "2fa6364f41f5469b9eaffd5063c866c4", null) {
                        this.Comparer = new Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ComparerBusinessObject();
                        this.BusinessObjects.Add(this.Comparer);
                        this.Keys = new Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.KeysBusinessObject();
                        this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Keys);
                        this.Values = new Report.MessageCenterDataBusinessObject.SpecialProductPropertiesBusinessObject.DataDictionaryBusinessObject.ValuesBusinessObject();
                        this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int), null)});
                        this.BusinessObjects.Add(this.Values);
                    }
                    
                    #region StiBusinessObject.Properties
                    public virtual int Count {
                        get {
                            return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                        }
                    }
                    
                    public virtual string Item {
                        get {
                            return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
                        }
                    }
                    #endregion StiBusinessObject.Properties
                    
                    /// <summary>
                    /// Child with no columns, registered under DataDictionary.
                    /// </summary>
                    public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public ComparerBusinessObject() : 
                                base("", "Comparer", "Comparer", "c1355d6aafc74cefbf0ba24afb84ec85", null) {
                        }
                    }
                    
                    public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public KeysBusinessObject() : 
                                base("", "Keys", "Keys", "ac7c23c440ac405890eac78856f7e257", null) {
                        }
                        
                        #region StiBusinessObject.Properties
                        public virtual int Count {
                            get {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        #endregion StiBusinessObject.Properties
                    }
                    
                    public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                        
                        public ValuesBusinessObject() : 
                                base("", "Values", "Values", "dbf75399b9214c7691c2f5706dabeec6", null) {
                        }
                        
                        #region StiBusinessObject.Properties
                        public virtual int Count {
                            get {
                                return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
                            }
                        }
                        #endregion StiBusinessObject.Properties
                    }
                }
            }
            
            /// <summary>
            /// Holds a StateIcon byte array and a HeaderText string, and is registered under
            /// MessageCenterData in its constructor.
            /// </summary>
            public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject {
                
                public OverallStateBusinessObject() : 
                        base("", "OverallState", "OverallState", "35ba6b2d8a4e490aa88e8e7361330443", null) {
                }
                
                #region StiBusinessObject.Properties
                public virtual byte[] StateIcon {
                    get {
                        return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true)));
                    }
                }
                
                public virtual string HeaderText {
                    get {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                    }
                }
                #endregion StiBusinessObject.Properties
            }
        }
    }
}
