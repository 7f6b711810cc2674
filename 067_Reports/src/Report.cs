/*
 * Defines a Stimulsoft report that prints a priced order list on one landscape page measured in
 * centimetres. The page has a header, a footer and a title, followed by a table grouped by a group
 * name with one row per grouped item. InitializeComponent creates every band, text, image and
 * style, wires the value and print handlers, links each component to its page and parent, and
 * registers the page, the styles and a nested business-object tree on the report. At render time
 * the engine calls the handlers, which read the current row of OrderListPriceData,
 * GroupDataObjects or GroupedObjects and turn it into text. Data bands find their source by
 * matching BusinessObjectGuid against the guids passed to those business-object constructors.
 */
namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Events;
    using System;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// Holds each component and style as a public field; the handlers below read these fields and
    /// OrderListPriceData, so they work only after the constructor has run InitializeComponent.
    /// </summary>
    public class Report : StiReport
    {
        /// <summary>
        /// The single page; its printable width is 29.7 - 1.6 - 1.6 = 26.5 cm, which is the width
        /// every full-width band and table row uses.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage Page9;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text12;
        public Stimulsoft.Report.Components.StiImage Image2;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        public Stimulsoft.Report.Components.StiText Text118;
        public Stimulsoft.Report.Components.StiText Text21;
        public Stimulsoft.Report.Components.StiText Text13;
        public Stimulsoft.Report.Components.StiText Text14;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand11;
        public Stimulsoft.Report.Components.StiText Text50;
        /// <summary>
        /// Bound to OrderListPriceData because its BusinessObjectGuid equals the guid passed in
        /// that business object's constructor.
        /// </summary>
        public Stimulsoft.Report.Components.StiDataBand DataBand15;
        public Stimulsoft.Report.Components.StiText Text1;
        /// <summary>
        /// Opens a group for each GroupDataObjects.Group value, printing the group name and then
        /// the column captions above that group's rows.
        /// </summary>
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand5;
        public Stimulsoft.Report.Components.StiText Text69;
        public Stimulsoft.Report.Components.StiText Text52;
        public Stimulsoft.Report.Components.StiText Text53;
        public Stimulsoft.Report.Components.StiText Text58;
        public Stimulsoft.Report.Components.StiText Text59;
        public Stimulsoft.Report.Components.StiText Text67;
        /// <summary>
        /// Prints one row per GroupedObjects item, found through the GroupedObjects guid; its cells
        /// use the same x offsets and widths as the captions in GroupHeaderBand5, so values sit
        /// under their headings.
        /// </summary>
        public Stimulsoft.Report.Components.StiDataBand DataBand19;
        public Stimulsoft.Report.Components.StiText Text70;
        public Stimulsoft.Report.Components.StiText Text71;
        public Stimulsoft.Report.Components.StiText Text76;
        public Stimulsoft.Report.Components.StiText Text77;
        public Stimulsoft.Report.Components.StiText Text78;
        /// <summary>
        /// Has zero height, so it closes each group without adding vertical space.
        /// </summary>
        public Stimulsoft.Report.Components.StiGroupFooterBand GroupFooterBand2;
        public Stimulsoft.Report.Components.StiWatermark Page9_Watermark;
        /// <summary>
        /// Components refer to a style by the Name string set in ComponentStyle, not by this field,
        /// so changing a style's Name breaks that link even if the field keeps its name.
        /// </summary>
        public StiStyle StyleTextContentStyle;
        public StiStyle StyleHeadlineStyle;
        public StiStyle StyleGrayHeaderStyle;
        public StiStyle StyleStoneLightHeaderStyle;
        public StiStyle StyleTopLeftCellStyle;
        public StiStyle StyleLeftCellStyle;
        public StiStyle StyleRightCellStyle;
        public StiStyle StylePageHeaderStyle;
        public StiStyle StylePageFooterStyle;
        public StiStyle StyleHierarchicalOrderGroupStyle;

        /// <summary>
        /// All layout and data wiring happen in InitializeComponent, so a new instance needs only
        /// data before it is rendered.
        /// </summary>
        public Report()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Tag strings are assigned in BeforePrint, so each is set every time the component is
        /// about to print, not once at construction; Text118, Text14 and Text50 follow the same
        /// pattern.
        /// </summary>
        public void Text12_BeforePrint(object sender, EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }

        public void Text118_BeforePrint(object sender, EventArgs e)
        {
            this.Text118.TagValue = "Page";
        }

        /// <summary>
        /// Footer footnote taken from the PriceFootNote column; Text21 can grow and wraps text, so
        /// a long note makes the footer taller.
        /// </summary>
        public void Text21__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.PriceFootNote, true);
        }

        /// <summary>
        /// Builds the footer notice by appending the year of the report's Today to a fixed prefix,
        /// so the year comes from the render date rather than from stored data.
        /// </summary>
        public void Text13__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = "© Siemens 2012 - " + this.ToString(sender, Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(base.Today), true);
        }

        public void Text14_BeforePrint(object sender, EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }

        /// <summary>
        /// The bookmark and the printed title both come from HeaderText and differ only in the last
        /// ToString argument, which is false here and true in Text50__GetValue.
        /// </summary>
        public void Text50__GetBookmark(object sender, StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.HeaderText, false);
        }

        public void Text50__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.HeaderText, true);
        }

        public void Text50_BeforePrint(object sender, EventArgs e)
        {
            this.Text50.TagValue = "Header";
        }

        /// <summary>
        /// Supplies the grouping key; the engine compares this value from row to row to decide
        /// where one group ends and the next begins.
        /// </summary>
        public void GroupHeaderBand5__GetValue(object sender, StiValueEventArgs e)
        {
            e.Value = this.OrderListPriceData.GroupDataObjects.Group;
        }

        /// <summary>
        /// Reads the same Group column as the grouping key, so the printed group title always
        /// matches the value the band groups on.
        /// </summary>
        public void Text69__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.GroupDataObjects.Group, true);
        }

        /// <summary>
        /// Column captions come from OrderListPriceData columns rather than literals, so their
        /// wording is set by whatever data is supplied.
        /// </summary>
        public void Text52__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.ArticleNumberHeader, true);
        }

        public void Text53__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.DescriptionHeader, true);
        }

        public void Text58__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.QuantityHeader, true);
        }

        public void Text59__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.SinglePartsHeader, true);
        }

        public void Text67__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.ListPriceHeader, true);
        }

        /// <summary>
        /// Row cells read the current GroupedObjects item; these fields are declared as strings and
        /// are printed as given, with no number format applied in this class.
        /// </summary>
        public void Text70__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.GroupDataObjects.GroupedObjects.ArticleNumber, true);
        }

        public void Text71__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.GroupDataObjects.GroupedObjects.Description, true);
        }

        public void Text76__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.GroupDataObjects.GroupedObjects.Quantity, true);
        }

        public void Text77__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.GroupDataObjects.GroupedObjects.SingleParts, true);
        }

        public void Text78__GetValue(object sender, StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.OrderListPriceData.GroupDataObjects.GroupedObjects.ListPrice, true);
        }

        /// <summary>
        /// Hooked to the report's EndRender event, so it runs once after rendering finishes rather
        /// than once per component.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }

        /// <summary>
        /// Works in three phases. It first creates and styles each component and attaches its
        /// handlers, then sets each component's Page and Parent, then clears and refills the
        /// Components, Pages and Styles lists before adding the data columns and registering
        /// OrderListPriceData. Positions are in centimetres within the parent band: table columns
        /// start at 0, 6.15, 20.5, 22.5 and 24.5 with widths 6.15 + 14.35 + 2 + 2 + 2 = 26.5. The
        /// order of Page9.Components sets the band order. The footer's top of 17.2 plus its height
        /// of 1.0 gives 18.2, which is 21 - 1.6 - 1.2.
        /// </summary>
        private void InitializeComponent()
        {
            this.OrderListPriceData = new OrderListPriceDataBusinessObject();
            base.NeedsCompiling = false;
            base.CalculationMode = Stimulsoft.Report.StiCalculationMode.Interpretation;
            base.EngineVersion = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
            base.Key = "efa1a8547a314944b8d6fd372857e94f";
            base.PreviewSettings = 0xfffffff;
            base.ReferencedAssemblies = new string[] { 
                "System.Dll", "System.Drawing.Dll", "System.Windows.Forms.Dll", "System.Data.Dll", "System.Xml.Dll", "Stimulsoft.Controls.Dll", "Stimulsoft.Base.Dll", "Stimulsoft.Report.Dll"
             };
            base.ReportAlias = "Report";
            base.ReportChanged = new DateTime(0x7e7, 8, 0x15, 10, 0, 10);
            base.ReportCreated = new DateTime(0x7e0, 9, 0x1a, 8, 0x3a, 0x1b);
            base.ReportFile = @"D:\Entwicklung\TiaSelectionTool\TiaSelectionTool\Apps\Base\Base.Prism.SelectionTool\data\Printing\Templates\OrderListPriceData.mrt";
            base.ReportGuid = "05fbcc10045c4238b9b45e5ab24755ea";
            base.ReportName = "Report";
            base.ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
            base.ReportVersion = "2024.3.3.0";
            base.ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
            this.Page9 = new Stimulsoft.Report.Components.StiPage();
            this.Page9.Guid = "04cbf5abce8042298337c3d9c4b2dc6d";
            this.Page9.Name = "Page9";
            this.Page9.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            this.Page9.PageHeight = 21.0;
            this.Page9.PageWidth = 29.7;
            this.Page9.ResetPageNumber = true;
            this.Page9.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Page9.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.PageHeaderBand1 = new Stimulsoft.Report.Components.StiPageHeaderBand();
            this.PageHeaderBand1.ClientRectangle = new RectangleD(0.0, 0.4, 26.5, 1.2);
            this.PageHeaderBand1.Guid = "bb92414752a842e698cfe0b1ce878515";
            this.PageHeaderBand1.Name = "PageHeaderBand1";
            this.PageHeaderBand1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.PageHeaderBand1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text12 = new Stimulsoft.Report.Components.StiText();
            this.Text12.ClientRectangle = new RectangleD(0.0, 0.45, 14.0, 0.4);
            this.Text12.ComponentStyle = "PageHeaderStyle";
            this.Text12.Guid = "b8c89749ccc34495875840d46caac47f";
            this.Text12.Name = "Text12";
            this.Text12.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text12.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            this.Text12.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 0x4d, 0xb8, 0xd3), 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text12.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text12.Font = new Font("Microsoft YaHei", 11f);
            this.Text12.Indicator = null;
            this.Text12.Interaction = null;
            this.Text12.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text12.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text12.BeforePrint += new EventHandler(this.Text12_BeforePrint);
            this.Image2 = new Stimulsoft.Report.Components.StiImage();
            this.Image2.ClientRectangle = new RectangleD(22.7, 0.3, 3.6, 0.6);
            this.Image2.DataColumn = "OrderListPriceData.HeaderLogoBytes";
            this.Image2.Guid = "aeb9e200eb524951bad7b4f7d9f4a154";
            this.Image2.IconColor = Color.FromArgb(255, 0x44, 0x72, 0xc4);
            this.Image2.Name = "Image2";
            this.Image2.Stretch = true;
            this.Image2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Image2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Image2.ImageBytes = null;
            this.Image2.Interaction = null;
            this.HorizontalLinePrimitive2 = new Stimulsoft.Report.Components.StiHorizontalLinePrimitive();
            this.HorizontalLinePrimitive2.ClientRectangle = new RectangleD(0.0, 1.0, 26.5, 0.0254);
            this.HorizontalLinePrimitive2.Guid = "6b0c02c5abe740a884092998425b1b8c";
            this.HorizontalLinePrimitive2.Name = "HorizontalLinePrimitive2";
            this.HorizontalLinePrimitive2.EndCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, Color.Black);
            this.HorizontalLinePrimitive2.Interaction = null;
            this.HorizontalLinePrimitive2.StartCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, Color.Black);
            this.PageHeaderBand1.Interaction = null;
            this.PageFooterBand2 = new Stimulsoft.Report.Components.StiPageFooterBand();
            this.PageFooterBand2.ClientRectangle = new RectangleD(0.0, 17.2, 26.5, 1.0);
            this.PageFooterBand2.Guid = "b9af0ef3df30439c83e9116c9418b7c7";
            this.PageFooterBand2.Name = "PageFooterBand2";
            this.PageFooterBand2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.PageFooterBand2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text118 = new Stimulsoft.Report.Components.StiText();
            this.Text118.ClientRectangle = new RectangleD(20.65, 0.45, 5.8, 0.5);
            this.Text118.ComponentStyle = "PageFooterStyle";
            this.Text118.Guid = "af85a2dd40984b21a683f5b831dbb604";
            this.Text118.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
            this.Text118.Name = "Text118";
            this.Text118.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text118.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text118.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text118.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text118.Font = new Font("Microsoft YaHei", 7f);
            this.Text118.Indicator = null;
            this.Text118.Interaction = null;
            this.Text118.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text118.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text118.BeforePrint += new EventHandler(this.Text118_BeforePrint);
            this.Text21 = new Stimulsoft.Report.Components.StiText();
            this.Text21.CanGrow = true;
            this.Text21.ClientRectangle = new RectangleD(0.0, 0.0, 26.4, 0.4);
            this.Text21.Guid = "9cd5b87afe434858979487e0099a4497";
            this.Text21.Name = "Text21";
            this.Text21.GetValue += new StiGetValueEventHandler(this.Text21__GetValue);
            this.Text21.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text21.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text21.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text21.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text21.Font = new Font("Microsoft YaHei", 7f);
            this.Text21.Indicator = null;
            this.Text21.Interaction = null;
            this.Text21.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text21.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text13 = new Stimulsoft.Report.Components.StiText();
            this.Text13.ClientRectangle = new RectangleD(0.0, 0.4, 5.4, 0.6);
            this.Text13.ComponentStyle = "PageFooterStyle";
            this.Text13.Guid = "edb806336fa8402880549815e84e8827";
            this.Text13.Name = "Text13";
            this.Text13.GetValue += new StiGetValueEventHandler(this.Text13__GetValue);
            this.Text13.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text13.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text13.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text13.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text13.Font = new Font("Microsoft YaHei", 7f);
            this.Text13.Indicator = null;
            this.Text13.Interaction = null;
            this.Text13.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text13.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text14 = new Stimulsoft.Report.Components.StiText();
            this.Text14.ClientRectangle = new RectangleD(10.55, 0.4, 5.4, 0.6);
            this.Text14.ComponentStyle = "PageFooterStyle";
            this.Text14.Guid = "a7bf837dd6474363a448217cd6785192";
            this.Text14.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
            this.Text14.Name = "Text14";
            this.Text14.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text14.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text14.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text14.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text14.Font = new Font("Microsoft YaHei", 7f);
            this.Text14.Indicator = null;
            this.Text14.Interaction = null;
            this.Text14.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text14.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text14.BeforePrint += new EventHandler(this.Text14_BeforePrint);
            this.PageFooterBand2.Interaction = null;
            this.ReportTitleBand11 = new Stimulsoft.Report.Components.StiReportTitleBand();
            this.ReportTitleBand11.ClientRectangle = new RectangleD(0.0, 2.4, 26.5, 0.7);
            this.ReportTitleBand11.Name = "ReportTitleBand11";
            this.ReportTitleBand11.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.ReportTitleBand11.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text50 = new Stimulsoft.Report.Components.StiText();
            this.Text50.GetBookmark += new StiValueEventHandler(this.Text50__GetBookmark);
            this.Text50.ClientRectangle = new RectangleD(0.0, 0.0, 26.5, 0.5);
            this.Text50.ComponentStyle = "HeadlineStyle";
            this.Text50.Guid = "6405503eac1d405f9de89489dffccd18";
            this.Text50.Name = "Text50";
            this.Text50.GetValue += new StiGetValueEventHandler(this.Text50__GetValue);
            this.Text50.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text50.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text50.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text50.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text50.Font = new Font("Microsoft YaHei", 9f, FontStyle.Bold);
            this.Text50.Indicator = null;
            this.Text50.Interaction = null;
            this.Text50.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text50.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0, 95, 0x87));
            this.Text50.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text50.BeforePrint += new EventHandler(this.Text50_BeforePrint);
            this.ReportTitleBand11.Interaction = null;
            this.DataBand15 = new Stimulsoft.Report.Components.StiDataBand();
            this.DataBand15.BusinessObjectGuid = "6f2780cb099a41379bc99f334c97b03b";
            this.DataBand15.ClientRectangle = new RectangleD(0.0, 3.9, 26.5, 0.5);
            this.DataBand15.Name = "DataBand15";
            this.DataBand15.Sort = new string[0];
            this.DataBand15.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.DataBand15.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text1 = new Stimulsoft.Report.Components.StiText();
            this.Text1.ClientRectangle = new RectangleD(0.0, 0.0, 26.5, 0.5);
            this.Text1.ComponentStyle = "GrayHeaderStyle";
            this.Text1.Name = "Text1";
            this.Text1.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text1.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Top, Color.FromArgb(255, 60, 70, 0x4b), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.Text1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 60, 70, 0x4b));
            this.Text1.Font = new Font("Microsoft YaHei", 8f, FontStyle.Bold);
            this.Text1.Indicator = null;
            this.Text1.Interaction = null;
            this.Text1.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.White);
            this.Text1.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.DataBand15.DataSourceName = null;
            this.DataBand15.Interaction = null;
            this.GroupHeaderBand5 = new Stimulsoft.Report.Components.StiGroupHeaderBand();
            this.GroupHeaderBand5.ClientRectangle = new RectangleD(0.0, 5.2, 26.5, 1.0);
            this.GroupHeaderBand5.GetValue += new StiValueEventHandler(this.GroupHeaderBand5__GetValue);
            this.GroupHeaderBand5.Name = "GroupHeaderBand5";
            this.GroupHeaderBand5.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.GroupHeaderBand5.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text69 = new Stimulsoft.Report.Components.StiText();
            this.Text69.CanGrow = true;
            this.Text69.ClientRectangle = new RectangleD(0.0, 0.0, 26.5, 0.5);
            this.Text69.ComponentStyle = "StoneLightHeaderStyle";
            this.Text69.Guid = "8a8f9830d7b44e37b0d8bb6330a10732";
            this.Text69.Name = "Text69";
            this.Text69.GetValue += new StiGetValueEventHandler(this.Text69__GetValue);
            this.Text69.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text69.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text69.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Top, Color.FromArgb(255, 0x87, 0x9b, 170), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.Text69.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0x87, 0x9b, 170));
            this.Text69.Font = new Font("Microsoft YaHei", 8f);
            this.Text69.Indicator = null;
            this.Text69.Interaction = null;
            this.Text69.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text69.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text69.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text52 = new Stimulsoft.Report.Components.StiText();
            this.Text52.CanGrow = true;
            this.Text52.ClientRectangle = new RectangleD(0.0, 0.5, 6.15, 0.5);
            this.Text52.ComponentStyle = "TopLeftCellStyle";
            this.Text52.GrowToHeight = true;
            this.Text52.Guid = "c7e032d98ea74897857852a4305c9c98";
            this.Text52.Name = "Text52";
            this.Text52.GetValue += new StiGetValueEventHandler(this.Text52__GetValue);
            this.Text52.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text52.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text52.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text52.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text52.Font = new Font("Microsoft YaHei", 8f);
            this.Text52.Indicator = null;
            this.Text52.Interaction = null;
            this.Text52.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text52.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text52.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text53 = new Stimulsoft.Report.Components.StiText();
            this.Text53.CanGrow = true;
            this.Text53.ClientRectangle = new RectangleD(6.15, 0.5, 14.35, 0.5);
            this.Text53.ComponentStyle = "RightCellStyle";
            this.Text53.GrowToHeight = true;
            this.Text53.Guid = "9f67102b8c944f099fc2de63c888fac7";
            this.Text53.Name = "Text53";
            this.Text53.GetValue += new StiGetValueEventHandler(this.Text53__GetValue);
            this.Text53.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text53.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text53.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text53.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text53.Font = new Font("Microsoft YaHei", 8f);
            this.Text53.Indicator = null;
            this.Text53.Interaction = null;
            this.Text53.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text53.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text53.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text58 = new Stimulsoft.Report.Components.StiText();
            this.Text58.CanGrow = true;
            this.Text58.ClientRectangle = new RectangleD(20.5, 0.5, 2.0, 0.5);
            this.Text58.ComponentStyle = "RightCellStyle";
            this.Text58.GrowToHeight = true;
            this.Text58.Guid = "3dd045396a3e4d05a5d06920251a56cd";
            this.Text58.Name = "Text58";
            this.Text58.GetValue += new StiGetValueEventHandler(this.Text58__GetValue);
            this.Text58.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text58.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text58.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text58.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text58.Font = new Font("Microsoft YaHei", 8f);
            this.Text58.Indicator = null;
            this.Text58.Interaction = null;
            this.Text58.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text58.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text58.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text59 = new Stimulsoft.Report.Components.StiText();
            this.Text59.ClientRectangle = new RectangleD(22.5, 0.5, 2.0, 0.5);
            this.Text59.ComponentStyle = "RightCellStyle";
            this.Text59.GrowToHeight = true;
            this.Text59.Guid = "150feb804935452dbb2ab7079647e20f";
            this.Text59.Name = "Text59";
            this.Text59.GetValue += new StiGetValueEventHandler(this.Text59__GetValue);
            this.Text59.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text59.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text59.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text59.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text59.Font = new Font("Microsoft YaHei", 8f);
            this.Text59.Indicator = null;
            this.Text59.Interaction = null;
            this.Text59.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text59.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text59.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text67 = new Stimulsoft.Report.Components.StiText();
            this.Text67.ClientRectangle = new RectangleD(24.5, 0.5, 2.0, 0.5);
            this.Text67.ComponentStyle = "RightCellStyle";
            this.Text67.GrowToHeight = true;
            this.Text67.Guid = "1edc20d44d55460a9c3e008a50d0c3b3";
            this.Text67.Name = "Text67";
            this.Text67.GetValue += new StiGetValueEventHandler(this.Text67__GetValue);
            this.Text67.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text67.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text67.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text67.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text67.Font = new Font("Microsoft YaHei", 8f);
            this.Text67.Indicator = null;
            this.Text67.Interaction = null;
            this.Text67.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text67.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text67.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.GroupHeaderBand5.Interaction = null;
            this.DataBand19 = new Stimulsoft.Report.Components.StiDataBand();
            this.DataBand19.BusinessObjectGuid = "038ebded358e42c985773a43a2214353";
            this.DataBand19.ClientRectangle = new RectangleD(0.0, 7.0, 26.5, 0.5);
            this.DataBand19.Name = "DataBand19";
            this.DataBand19.Sort = new string[0];
            this.DataBand19.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.DataBand19.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text70 = new Stimulsoft.Report.Components.StiText();
            this.Text70.CanGrow = true;
            this.Text70.ClientRectangle = new RectangleD(0.0, 0.0, 6.15, 0.5);
            this.Text70.ComponentStyle = "LeftCellStyle";
            this.Text70.GrowToHeight = true;
            this.Text70.Guid = "1cd6b1f962d942d9b2ba1972ec0199ef";
            this.Text70.MinSize = new SizeD(6.15, 0.0);
            this.Text70.Name = "Text70";
            this.Text70.GetValue += new StiGetValueEventHandler(this.Text70__GetValue);
            this.Text70.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Typographic;
            this.Text70.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text70.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text70.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, Color.White, 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.Text70.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0xd7, 0xe1, 0xe5));
            this.Text70.Font = new Font("Microsoft YaHei", 8f);
            this.Text70.Indicator = null;
            this.Text70.Interaction = null;
            this.Text70.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text70.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text70.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text71 = new Stimulsoft.Report.Components.StiText();
            this.Text71.CanGrow = true;
            this.Text71.ClientRectangle = new RectangleD(6.15, 0.0, 14.35, 0.5);
            this.Text71.ComponentStyle = "RightCellStyle";
            this.Text71.GrowToHeight = true;
            this.Text71.Guid = "9c0298a40d444be595fad6c547f7c1db";
            this.Text71.Name = "Text71";
            this.Text71.GetValue += new StiGetValueEventHandler(this.Text71__GetValue);
            this.Text71.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text71.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text71.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text71.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text71.Font = new Font("Microsoft YaHei", 8f);
            this.Text71.Indicator = null;
            this.Text71.Interaction = null;
            this.Text71.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text71.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text71.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text76 = new Stimulsoft.Report.Components.StiText();
            this.Text76.CanGrow = true;
            this.Text76.ClientRectangle = new RectangleD(20.5, 0.0, 2.0, 0.5);
            this.Text76.ComponentStyle = "RightCellStyle";
            this.Text76.GrowToHeight = true;
            this.Text76.Guid = "560df38d981849c2877743a6bb440d90";
            this.Text76.Name = "Text76";
            this.Text76.GetValue += new StiGetValueEventHandler(this.Text76__GetValue);
            this.Text76.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text76.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text76.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text76.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text76.Font = new Font("Microsoft YaHei", 8f);
            this.Text76.Indicator = null;
            this.Text76.Interaction = null;
            this.Text76.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text76.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text76.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text77 = new Stimulsoft.Report.Components.StiText();
            this.Text77.CanGrow = true;
            this.Text77.ClientRectangle = new RectangleD(22.5, 0.0, 2.0, 0.5);
            this.Text77.ComponentStyle = "RightCellStyle";
            this.Text77.GrowToHeight = true;
            this.Text77.Guid = "9b570e2c7c3343c790d16b4d5edcf585";
            this.Text77.Name = "Text77";
            this.Text77.GetValue += new StiGetValueEventHandler(this.Text77__GetValue);
            this.Text77.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text77.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text77.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text77.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text77.Font = new Font("Microsoft YaHei", 8f);
            this.Text77.Indicator = null;
            this.Text77.Interaction = null;
            this.Text77.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text77.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text77.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text78 = new Stimulsoft.Report.Components.StiText();
            this.Text78.CanGrow = true;
            this.Text78.ClientRectangle = new RectangleD(24.5, 0.0, 2.0, 0.5);
            this.Text78.ComponentStyle = "RightCellStyle";
            this.Text78.GrowToHeight = true;
            this.Text78.Guid = "090d8588784b43329b553b0d69305c6b";
            this.Text78.Name = "Text78";
            this.Text78.GetValue += new StiGetValueEventHandler(this.Text78__GetValue);
            this.Text78.Type = Stimulsoft.Report.Components.StiSystemTextType.SystemVariables;
            this.Text78.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.Text78.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.Text78.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.Text78.Font = new Font("Microsoft YaHei", 8f);
            this.Text78.Indicator = null;
            this.Text78.Interaction = null;
            this.Text78.Margins = new Stimulsoft.Report.Components.StiMargins(8.0, 0.0, 0.0, 0.0);
            this.Text78.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Text78.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0f, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.DataBand19.DataSourceName = null;
            this.DataBand19.Interaction = null;
            this.GroupFooterBand2 = new Stimulsoft.Report.Components.StiGroupFooterBand();
            this.GroupFooterBand2.ClientRectangle = new RectangleD(0.0, 8.3, 26.5, 0.0);
            this.GroupFooterBand2.Name = "GroupFooterBand2";
            this.GroupFooterBand2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.GroupFooterBand2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.GroupFooterBand2.Interaction = null;
            this.Page9.Interaction = null;
            this.Page9.Margins = new Stimulsoft.Report.Components.StiMargins(1.6, 1.6, 1.6, 1.2);
            this.Page9_Watermark = new Stimulsoft.Report.Components.StiWatermark();
            this.Page9_Watermark.Font = new Font("Microsoft YaHei", 100f);
            this.Page9_Watermark.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(50, 0, 0, 0));
            this.StyleTextContentStyle = new StiStyle();
            this.StyleTextContentStyle.Name = "TextContentStyle";
            this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleTextContentStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.StyleTextContentStyle.Font = new Font("Microsoft YaHei", 8f);
            this.StyleTextContentStyle.Image = null;
            this.StyleTextContentStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleTextContentStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleHeadlineStyle = new StiStyle();
            this.StyleHeadlineStyle.AllowUseHorAlignment = true;
            this.StyleHeadlineStyle.AllowUseVertAlignment = true;
            this.StyleHeadlineStyle.Description = "HeadlineStyle";
            this.StyleHeadlineStyle.Name = "HeadlineStyle";
            this.StyleHeadlineStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleHeadlineStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.StyleHeadlineStyle.Font = new Font("Microsoft YaHei", 9f, FontStyle.Bold);
            this.StyleHeadlineStyle.Image = null;
            this.StyleHeadlineStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleHeadlineStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0, 95, 0x87));
            this.StyleGrayHeaderStyle = new StiStyle();
            this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
            this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
            this.StyleGrayHeaderStyle.Description = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.Name = "GrayHeaderStyle";
            this.StyleGrayHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Top, Color.FromArgb(255, 60, 70, 0x4b), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.StyleGrayHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 60, 70, 0x4b));
            this.StyleGrayHeaderStyle.Font = new Font("Microsoft YaHei", 8f, FontStyle.Bold);
            this.StyleGrayHeaderStyle.Image = null;
            this.StyleGrayHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleGrayHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.White);
            this.StyleStoneLightHeaderStyle = new StiStyle();
            this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
            this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
            this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
            this.StyleStoneLightHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Top, Color.FromArgb(255, 0x87, 0x9b, 170), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.StyleStoneLightHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0x87, 0x9b, 170));
            this.StyleStoneLightHeaderStyle.Font = new Font("Microsoft YaHei", 8f);
            this.StyleStoneLightHeaderStyle.Image = null;
            this.StyleStoneLightHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleStoneLightHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleTopLeftCellStyle = new StiStyle();
            this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
            this.StyleTopLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleTopLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.StyleTopLeftCellStyle.Font = new Font("Microsoft YaHei", 8f);
            this.StyleTopLeftCellStyle.Image = null;
            this.StyleTopLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleTopLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleLeftCellStyle = new StiStyle();
            this.StyleLeftCellStyle.AllowUseHorAlignment = true;
            this.StyleLeftCellStyle.AllowUseVertAlignment = true;
            this.StyleLeftCellStyle.Name = "LeftCellStyle";
            this.StyleLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, Color.White, 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.StyleLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0xd7, 0xe1, 0xe5));
            this.StyleLeftCellStyle.Font = new Font("Microsoft YaHei", 8f);
            this.StyleLeftCellStyle.Image = null;
            this.StyleLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleRightCellStyle = new StiStyle();
            this.StyleRightCellStyle.AllowUseHorAlignment = true;
            this.StyleRightCellStyle.AllowUseVertAlignment = true;
            this.StyleRightCellStyle.Name = "RightCellStyle";
            this.StyleRightCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StyleRightCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.StyleRightCellStyle.Font = new Font("Microsoft YaHei", 8f);
            this.StyleRightCellStyle.Image = null;
            this.StyleRightCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleRightCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StylePageHeaderStyle = new StiStyle();
            this.StylePageHeaderStyle.AllowUseHorAlignment = true;
            this.StylePageHeaderStyle.AllowUseVertAlignment = true;
            this.StylePageHeaderStyle.Description = "PageHeaderStyle";
            this.StylePageHeaderStyle.Name = "PageHeaderStyle";
            this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.FromArgb(255, 0x4d, 0xb8, 0xd3), 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.StylePageHeaderStyle.Font = new Font("Microsoft YaHei", 11f);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StylePageFooterStyle = new StiStyle();
            this.StylePageFooterStyle.AllowUseVertAlignment = true;
            this.StylePageFooterStyle.Description = "PageFooterStyle";
            this.StylePageFooterStyle.Name = "PageFooterStyle";
            this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, Color.Black, 1.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), false);
            this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Transparent);
            this.StylePageFooterStyle.Font = new Font("Microsoft YaHei", 7f);
            this.StylePageFooterStyle.Image = null;
            this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.StyleHierarchicalOrderGroupStyle = new StiStyle();
            this.StyleHierarchicalOrderGroupStyle.AllowUseHorAlignment = true;
            this.StyleHierarchicalOrderGroupStyle.AllowUseVertAlignment = true;
            this.StyleHierarchicalOrderGroupStyle.Description = "HierarchicalOrderGroupStyle";
            this.StyleHierarchicalOrderGroupStyle.Name = "HierarchicalOrderGroupStyle";
            this.StyleHierarchicalOrderGroupStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            this.StyleHierarchicalOrderGroupStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom | Stimulsoft.Base.Drawing.StiBorderSides.Top, Color.FromArgb(255, 0xd7, 0xe1, 0xe5), 2.0, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black), true);
            this.StyleHierarchicalOrderGroupStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.FromArgb(255, 0x87, 0x9b, 170));
            this.StyleHierarchicalOrderGroupStyle.Font = new Font("Microsoft YaHei", 8f);
            this.StyleHierarchicalOrderGroupStyle.Image = null;
            this.StyleHierarchicalOrderGroupStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Red);
            this.StyleHierarchicalOrderGroupStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(Color.Black);
            this.Page9.Report = this;
            this.Page9.Watermark = this.Page9_Watermark;
            this.PageHeaderBand1.Page = this.Page9;
            this.PageHeaderBand1.Parent = this.Page9;
            this.Text12.Page = this.Page9;
            this.Text12.Parent = this.PageHeaderBand1;
            this.Image2.Page = this.Page9;
            this.Image2.Parent = this.PageHeaderBand1;
            this.HorizontalLinePrimitive2.Page = this.Page9;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            this.PageFooterBand2.Page = this.Page9;
            this.PageFooterBand2.Parent = this.Page9;
            this.Text118.Page = this.Page9;
            this.Text118.Parent = this.PageFooterBand2;
            this.Text21.Page = this.Page9;
            this.Text21.Parent = this.PageFooterBand2;
            this.Text13.Page = this.Page9;
            this.Text13.Parent = this.PageFooterBand2;
            this.Text14.Page = this.Page9;
            this.Text14.Parent = this.PageFooterBand2;
            this.ReportTitleBand11.Page = this.Page9;
            this.ReportTitleBand11.Parent = this.Page9;
            this.Text50.Page = this.Page9;
            this.Text50.Parent = this.ReportTitleBand11;
            this.DataBand15.Page = this.Page9;
            this.DataBand15.Parent = this.Page9;
            this.Text1.Page = this.Page9;
            this.Text1.Parent = this.DataBand15;
            this.GroupHeaderBand5.Page = this.Page9;
            this.GroupHeaderBand5.Parent = this.Page9;
            this.Text69.Page = this.Page9;
            this.Text69.Parent = this.GroupHeaderBand5;
            this.Text52.Page = this.Page9;
            this.Text52.Parent = this.GroupHeaderBand5;
            this.Text53.Page = this.Page9;
            this.Text53.Parent = this.GroupHeaderBand5;
            this.Text58.Page = this.Page9;
            this.Text58.Parent = this.GroupHeaderBand5;
            this.Text59.Page = this.Page9;
            this.Text59.Parent = this.GroupHeaderBand5;
            this.Text67.Page = this.Page9;
            this.Text67.Parent = this.GroupHeaderBand5;
            this.DataBand19.Page = this.Page9;
            this.DataBand19.Parent = this.Page9;
            this.Text70.Page = this.Page9;
            this.Text70.Parent = this.DataBand19;
            this.Text71.Page = this.Page9;
            this.Text71.Parent = this.DataBand19;
            this.Text76.Page = this.Page9;
            this.Text76.Parent = this.DataBand19;
            this.Text77.Page = this.Page9;
            this.Text77.Parent = this.DataBand19;
            this.Text78.Page = this.Page9;
            this.Text78.Parent = this.DataBand19;
            this.GroupFooterBand2.Page = this.Page9;
            this.GroupFooterBand2.Parent = this.Page9;
            this.EndRender += new EventHandler(this.CheckEndRenderRuntimes__EndRender);
            this.PageHeaderBand1.Components.Clear();
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] { this.Text12, this.Image2, this.HorizontalLinePrimitive2 });
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] { this.Text118, this.Text21, this.Text13, this.Text14 });
            this.ReportTitleBand11.Components.Clear();
            this.ReportTitleBand11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] { this.Text50 });
            this.DataBand15.Components.Clear();
            this.DataBand15.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] { this.Text1 });
            this.GroupHeaderBand5.Components.Clear();
            this.GroupHeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] { this.Text69, this.Text52, this.Text53, this.Text58, this.Text59, this.Text67 });
            this.DataBand19.Components.Clear();
            this.DataBand19.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] { this.Text70, this.Text71, this.Text76, this.Text77, this.Text78 });
            this.Page9.Components.Clear();
            this.Page9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] { this.PageHeaderBand1, this.PageFooterBand2, this.ReportTitleBand11, this.DataBand15, this.GroupHeaderBand5, this.DataBand19, this.GroupFooterBand2 });
            base.Pages.Clear();
            base.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] { this.Page9 });
            base.Styles.Clear();
            base.Styles.AddRange(new StiBaseStyle[] { this.StyleTextContentStyle, this.StyleHeadlineStyle, this.StyleGrayHeaderStyle, this.StyleStoneLightHeaderStyle, this.StyleTopLeftCellStyle, this.StyleLeftCellStyle, this.StyleRightCellStyle, this.StylePageHeaderStyle, this.StylePageFooterStyle, this.StyleHierarchicalOrderGroupStyle });
            this.OrderListPriceData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("ArticleNumberHeader", "ArticleNumberHeader", "ArticleNumberHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("DescriptionHeader", "DescriptionHeader", "DescriptionHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("ConfiguredCountHeader", "ConfiguredCountHeader", "ConfiguredCountHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("AllCountHeader", "AllCountHeader", "AllCountHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("QuantityHeader", "QuantityHeader", "QuantityHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("SinglePartsHeader", "SinglePartsHeader", "SinglePartsHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("ListPriceHeader", "ListPriceHeader", "ListPriceHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("SumPrizeHeader", "SumPrizeHeader", "SumPrizeHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceHeader", "DeviceHeader", "DeviceHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("GroupHeader", "GroupHeader", "GroupHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("ProjectHeader", "ProjectHeader", "ProjectHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("TotalPriceHeader", "TotalPriceHeader", "TotalPriceHeader", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("SumPrice", "SumPrice", "SumPrice", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("PriceOnRequest", "PriceOnRequest", "PriceOnRequest", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null), new Stimulsoft.Report.Dictionary.StiDataColumn("PriceFootNote", "PriceFootNote", "PriceFootNote", typeof(string), null) });
            base.Dictionary.BusinessObjects.Add(this.OrderListPriceData);
        }

        /// <summary>
        /// Root business object, created at the start of InitializeComponent; every value handler
        /// dereferences it, directly or through its children.
        /// </summary>
        public OrderListPriceDataBusinessObject OrderListPriceData;

        /// <summary>
        /// Top of a three-level data tree. This level carries report-wide captions, the footnote
        /// and the logo bytes, GroupDataObjects carries the Group key, and GroupedObjects below it
        /// carries the item fields that table rows print.
        /// </summary>
        public class OrderListPriceDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            public GroupDataObjectsBusinessObject GroupDataObjects;

            /// <summary>
            /// The guid passed here is the one DataBand15 uses as BusinessObjectGuid, which ties
            /// that band to this object.
            /// </summary>
            public OrderListPriceDataBusinessObject() : 
                    base("OrderListPriceData", "OrderListPriceData", "OrderListPriceData", "6f2780cb099a41379bc99f334c97b03b", null)
            {
                this.GroupDataObjects = new GroupDataObjectsBusinessObject();
                // Each column name must equal the string the matching property passes to the
                // indexer: the Columns collection describes the schema, and the properties fetch
                // the current value by that name.
                this.GroupDataObjects.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Group", "Group", "Group", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("GroupPrice", "GroupPrice", "GroupPrice", typeof(double), null), new Stimulsoft.Report.Dictionary.StiDataColumn("PriceOnRequest", "PriceOnRequest", "PriceOnRequest", typeof(bool), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Currency", "Currency", "Currency", typeof(string), null) });
                base.BusinessObjects.Add(this.GroupDataObjects);
            }

            /// <summary>
            /// Every property reads the current value by column name, converts it with ChangeType
            /// to the declared type, and then casts the result.
            /// </summary>
            public virtual string ArticleNumberHeader =>
                    (string) Stimulsoft.Report.StiReport.ChangeType(this["ArticleNumberHeader"], typeof(string), true);

            public virtual string DescriptionHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["DescriptionHeader"], typeof(string), true);

            public virtual string ConfiguredCountHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["ConfiguredCountHeader"], typeof(string), true);

            public virtual string AllCountHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["AllCountHeader"], typeof(string), true);

            public virtual string QuantityHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["QuantityHeader"], typeof(string), true);

            public virtual string SinglePartsHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["SinglePartsHeader"], typeof(string), true);

            public virtual string ListPriceHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["ListPriceHeader"], typeof(string), true);

            public virtual string SumPrizeHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["SumPrizeHeader"], typeof(string), true);

            public virtual string DeviceHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["DeviceHeader"], typeof(string), true);

            public virtual string GroupHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["GroupHeader"], typeof(string), true);

            public virtual string ProjectHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["ProjectHeader"], typeof(string), true);

            public virtual string HeaderText =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true);

            public virtual string TotalPriceHeader =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["TotalPriceHeader"], typeof(string), true);

            public virtual string SumPrice =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["SumPrice"], typeof(string), true);

            /// <summary>
            /// Declared as a string at this level; GroupDataObjects has its own PriceOnRequest
            /// column, typed bool.
            /// </summary>
            public virtual string PriceOnRequest =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["PriceOnRequest"], typeof(string), true);

            /// <summary>
            /// Image2 reads this through its DataColumn path "OrderListPriceData.HeaderLogoBytes"
            /// rather than through a handler, and Stretch fits the image into its 3.6 by 0.6 area.
            /// </summary>
            public virtual byte[] HeaderLogoBytes =>
                (byte[]) Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);

            public virtual string PriceFootNote =>
                (string) Stimulsoft.Report.StiReport.ChangeType(this["PriceFootNote"], typeof(string), true);

            public class GroupDataObjectsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                public GroupedObjectsBusinessObject GroupedObjects;

                public GroupDataObjectsBusinessObject() : 
                        base("", "GroupDataObjects", "GroupDataObjects", "dfbb65fc821340faafc2dca01ce1d923", null)
                {
                    this.GroupedObjects = new GroupedObjectsBusinessObject();
                    this.GroupedObjects.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] { new Stimulsoft.Report.Dictionary.StiDataColumn("Device", "Device", "Device", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Project", "Project", "Project", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("AllCount", "AllCount", "AllCount", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("ArticleNumber", "ArticleNumber", "ArticleNumber", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("ConfiguredCount", "ConfiguredCount", "ConfiguredCount", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("ListPrice", "ListPrice", "ListPrice", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("Quantity", "Quantity", "Quantity", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("SingleParts", "SingleParts", "SingleParts", typeof(string), null), new Stimulsoft.Report.Dictionary.StiDataColumn("SumPrize", "SumPrize", "SumPrize", typeof(string), null) });
                    base.BusinessObjects.Add(this.GroupedObjects);
                }

                /// <summary>
                /// Used both as the grouping key in GroupHeaderBand5__GetValue and as the printed
                /// group title in Text69.
                /// </summary>
                public virtual string Group =>
                        (string) Stimulsoft.Report.StiReport.ChangeType(this["Group"], typeof(string), true);

                public virtual double GroupPrice =>
                        (double) Stimulsoft.Report.StiReport.ChangeType(this["GroupPrice"], typeof(double), true);

                public virtual bool PriceOnRequest =>
                        (bool) Stimulsoft.Report.StiReport.ChangeType(this["PriceOnRequest"], typeof(bool), true);

                public virtual string Currency =>
                        (string) Stimulsoft.Report.StiReport.ChangeType(this["Currency"], typeof(string), true);

                public class GroupedObjectsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
                {
                    /// <summary>
                    /// Its guid matches DataBand19's BusinessObjectGuid, so that band iterates
                    /// these items within the current group.
                    /// </summary>
                    public GroupedObjectsBusinessObject() : 
                            base("", "GroupedObjects", "GroupedObjects", "038ebded358e42c985773a43a2214353", null)
                    {
                    }

                    /// <summary>
                    /// Every field at this level is typed string, including counts and prices, so
                    /// values print exactly as the data supplies them.
                    /// </summary>
                    public virtual string Device =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["Device"], typeof(string), true);

                    public virtual string Project =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["Project"], typeof(string), true);

                    public virtual string AllCount =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["AllCount"], typeof(string), true);

                    public virtual string ArticleNumber =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["ArticleNumber"], typeof(string), true);

                    public virtual string ConfiguredCount =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["ConfiguredCount"], typeof(string), true);

                    public virtual string Description =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true);

                    public virtual string ListPrice =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["ListPrice"], typeof(string), true);

                    public virtual string Quantity =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["Quantity"], typeof(string), true);

                    public virtual string SingleParts =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["SingleParts"], typeof(string), true);

                    public virtual string SumPrize =>
                            (string) Stimulsoft.Report.StiReport.ChangeType(this["SumPrize"], typeof(string), true);
                }
            }
        }
    }
}
