/*
 * Defines a landscape report that prints a title line, a dark column-header row and one row per
 * PrintObjects record, framed by a page header with a logo and a page footer with three cells. The
 * constructor runs InitializeComponent, which builds the page, bands, cells and styles, subscribes
 * the handler methods below to component events, and registers the SummarizedOrderListData
 * business object in the report dictionary. While rendering, the GetValue handlers read column
 * captions from SummarizedOrderListData and row values from its nested PrintObjects object.
 * BeforePrint handlers only attach fixed tag strings to components.
 */
namespace Reports
{
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Events;
    using System;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Describes the report.
    /// </summary>
    public class Report : Stimulsoft.Report.StiReport
    {
        // Pages
        public StiPage Page11;
        // Bands
        public StiPageHeaderBand PageHeaderBand1;
        /// <summary>
        /// Page header cell. Code sets only its tag in Text12_BeforePrint; it has no GetValue
        /// handler and no text assigned here.
        /// </summary>
        public StiText Text12;
        public StiImage Image2;
        public StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public StiPageFooterBand PageFooterBand2;
        /// <summary>
        /// Right footer cell of type DataColumn with no GetValue handler; code only sets its tag in
        /// Text118_BeforePrint.
        /// </summary>
        public StiText Text118;
        public StiText Text13;
        public StiText Text14;
        public StiReportTitleBand ReportTitleBand12;
        public StiText Text80;
        public StiGroupHeaderBand GroupHeaderBand6;
        public StiText Text81;
        public StiText Text82;
        public StiText Text85;
        public StiText Text86;
        public StiText Text1;
        /// <summary>
        /// Repeats once per PrintObjects row: its BusinessObjectGuid equals the guid passed to the
        /// PrintObjectsBusinessObject constructor, and DataSourceName is null, so the band is bound
        /// through that guid rather than a data source name.
        /// </summary>
        public StiDataBand DataBand20;
        public StiText Text87;
        public StiText Text88;
        public StiText Text91;
        public StiText Text92;
        /// <summary>
        /// Watermark text brush is black with alpha 50 of 255, so any watermark text draws
        /// translucent at 100 pt.
        /// </summary>
        public StiWatermark Page11_Watermark;
        // Styles
        public StiStyle StyleTextContentStyle;
        /// <summary>
        /// Components pick styles by the Name string, such as "RightCellStyle", through
        /// ComponentStyle, so renaming a style's Name without updating those strings detaches it.
        /// </summary>
        public StiStyle StyleHeadlineStyle;
        public StiStyle StyleGrayHeaderStyle;
        public StiStyle StyleStoneLightHeaderStyle;
        public StiStyle StyleTopLeftCellStyle;
        public StiStyle StyleLeftCellStyle;
        public StiStyle StyleRightCellStyle;
        public StiStyle StylePageHeaderStyle;
        public StiStyle StylePageFooterStyle;
        // DataSources
        #region DataSources
        public SummarizedOrderListDataBusinessObject SummarizedOrderListData;
        #endregion DataSources
    
        /// <summary>
        /// Initializing the inherited report.
        /// </summary>
        public Report()
        {
            // All components, styles and the data dictionary exist only after this call; the
            // handler methods dereference fields it assigns.
            this.InitializeComponent();
        }
    
        #region StiReport.Script
        #region Event handlers
        /// <summary>
        /// Runs before each print of Text12 and stores the tag "PageName" on the component; this
        /// handler leaves the displayed text unchanged.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            ((StiComponent)(this.Text12)).TagValue = "PageName";
        }
        
        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            ((StiComponent)(this.Text118)).TagValue = "Page";
        }
        
        public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ("© Siemens 2012 - " + this.ToString(sender, Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(this.Today), true));
        }
        
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            ((StiComponent)(this.Text14)).TagValue = "ExportDate";
        }
        
        /// <summary>
        /// Bookmark and displayed title both come from HeaderText, so the navigation tree shows the
        /// same words as the title cell.
        /// </summary>
        public void Text80__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // Passes false as the last ToString argument, unlike the GetValue handlers, which pass
            // true.
            e.Value = this.ToString(sender, this.SummarizedOrderListData.HeaderText, false);
        }
        
        public void Text80__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.HeaderText, true);
        }
        
        public void Text80_BeforePrint(object sender, System.EventArgs e)
        {
            ((StiComponent)(this.Text80)).TagValue = "Header";
        }
        
        /// <summary>
        /// Supplies the group condition for GroupHeaderBand6.
        /// </summary>
        public void GroupHeaderBand6__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // The condition is the parent object's AllCountHeader caption rather than a
            // PrintObjects field, so it does not vary from row to row.
            e.Value = this.SummarizedOrderListData.AllCountHeader;
        }
        
        /// <summary>
        /// Header captions such as this one come from SummarizedOrderListData, so the column titles
        /// are data supplied at run time rather than fixed text.
        /// </summary>
        public void Text81__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.ArticleNumberHeader, true);
        }
        
        public void Text82__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.DescriptionHeader, true);
        }
        
        public void Text85__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.QuantityHeader, true);
        }
        
        public void Text86__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.SinglePartsHeader, true);
        }
        
        /// <summary>
        /// Row cells read the current PrintObjects record each time DataBand20 advances, so every
        /// printed row shows that record's values.
        /// </summary>
        public void Text87__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.PrintObjects.ArticleNumber, true);
        }
        
        public void Text88__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.PrintObjects.Description, true);
        }
        
        public void Text91__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.PrintObjects.Quantity, true);
        }
        
        public void Text92__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.SummarizedOrderListData.PrintObjects.SingleParts, true);
        }
        
        /// <summary>
        /// Subscribed to EndRender in InitializeComponent; it hands the whole report to
        /// StiSimpleText.CheckEndRenderRuntimes once rendering ends.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
        #endregion Event handlers
        #endregion StiReport.Script
    
        #region StiReport.InitializeComponent
        /// <summary>
        /// Page 29.7 cm wide with left and right margins of 1.6 cm leaves 26.5 cm, the width of
        /// every band. Header cells and data cells share the x-ranges 0–3.15, 3.15–22.5, 22.5–24.5
        /// and 24.5–26.5, so captions line up over values. Each component gets Page and Parent
        /// first, then each container's Components list is cleared and refilled. Styles and
        /// business-object columns are added last.
        /// </summary>
        private void InitializeComponent()
        {
            #region StiReport Initialize
            this.SummarizedOrderListData = new Report.SummarizedOrderListDataBusinessObject();
            this.NeedsCompiling = false;
            this.CalculationMode = Stimulsoft.Report.StiCalculationMode.Interpretation;
            this.EngineVersion = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
            this.Key = "0ed634b4543f4b6e95173f2800b8d236";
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
            this.ReportChanged = System.DateTime.Parse("2022-12-05T10:37:41", null);
            this.ReportCreated = System.DateTime.Parse("2016-09-26T08:58:27", null);
            this.ReportFile = "D:\\Entwicklung\\TiaSelectionTool\\TiaSelectionTool\\Apps\\Base\\Base.Prism.SelectionTo" +
                "ol\\data\\Printing\\Templates\\SummarizedOrderListData.mrt";
            this.ReportGuid = "028aeade83ac4a378a0a169fd0650236";
            this.ReportName = "Report";
            this.ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
            this.ReportVersion = "2024.3.3.0";
            this.ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
            #endregion StiReport Initialize
            
            #region StiReport.ComponentsInitialize
            #region Pages
            this.Page11 = new Stimulsoft.Report.Components.StiPage();
            this.Page11.Guid = "04cbf5abce8042298337c3d9c4b2dc6d";
            this.Page11.Name = "Page11";
            this.Page11.Orientation = StiPageOrientation.Landscape;
            this.Page11.PageHeight = 21D;
            this.Page11.PageWidth = 29.7D;
            this.Page11.ResetPageNumber = true;
            this.Page11_Watermark = new Stimulsoft.Report.Components.StiWatermark();
            this.Page11_Watermark.Font = new System.Drawing.Font("Microsoft YaHei", 100F);
            this.Page11_Watermark.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))));
            this.Page11.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Page11.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Page11.Interaction = null;
            this.Page11.Margins = new Stimulsoft.Report.Components.StiMargins(1.6, 1.6, 1.6, 1.2);
            #endregion Pages
            #region Bands
            #region PageHeaderBand1
            this.PageHeaderBand1 = new Stimulsoft.Report.Components.StiPageHeaderBand();
            this.PageHeaderBand1.Guid = "8b1cca28c15c480e8c46d35ce9d871b2";
            this.PageHeaderBand1.Name = "PageHeaderBand1";
            this.PageHeaderBand1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4D, 26.5D, 1.2D);
            this.PageHeaderBand1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.PageHeaderBand1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.PageHeaderBand1.Interaction = null;
            #region Text12
            this.Text12 = new Stimulsoft.Report.Components.StiText();
            this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
            this.Text12.Guid = "5ca9b4111fc84dc69422739faa3c9596";
            this.Text12.Name = "Text12";
            this.Text12.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.45D, 14, 0.4D);
            this.Text12.ComponentStyle = "PageHeaderStyle";
            this.Text12.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text12.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.Text12.Interaction = null;
            this.Text12.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text12.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text12.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text12.Indicator = null;
            this.Text12.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            #endregion Text12
            #region Image2
            this.Image2 = new Stimulsoft.Report.Components.StiImage();
            this.Image2.Guid = "4db3bb4b6983496d88b98c57c97cbf80";
            this.Image2.Name = "Image2";
            this.Image2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(22.7D, 0.3D, 3.6D, 0.6D);
            this.Image2.Stretch = true;
            this.Image2.DataColumn = "SummarizedOrderListData.HeaderLogoBytes";
            this.Image2.ImageBytes = null;
            this.Image2.Interaction = null;
            this.Image2.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
            this.Image2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Image2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            #endregion Image2
            #region HorizontalLinePrimitive2
            this.HorizontalLinePrimitive2 = new Stimulsoft.Report.Components.StiHorizontalLinePrimitive();
            this.HorizontalLinePrimitive2.Guid = "8fe4d003956a46ef9e32c9a2d065d12d";
            this.HorizontalLinePrimitive2.Name = "HorizontalLinePrimitive2";
            this.HorizontalLinePrimitive2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1D, 26.5D, 0.0254D);
            this.HorizontalLinePrimitive2.Interaction = null;
            this.HorizontalLinePrimitive2.EndCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, System.Drawing.Color.Black);
            this.HorizontalLinePrimitive2.StartCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, System.Drawing.Color.Black);
            #endregion HorizontalLinePrimitive2
            #endregion PageHeaderBand1
            #region PageFooterBand2
            this.PageFooterBand2 = new Stimulsoft.Report.Components.StiPageFooterBand();
            this.PageFooterBand2.Guid = "bbb86e22f1bc4c68a9ed9a827965c6f8";
            this.PageFooterBand2.Name = "PageFooterBand2";
            this.PageFooterBand2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 17.2D, 26.5D, 1D);
            this.PageFooterBand2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.PageFooterBand2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.PageFooterBand2.Interaction = null;
            #region Text118
            this.Text118 = new Stimulsoft.Report.Components.StiText();
            this.Text118.BeforePrint += new System.EventHandler(this.Text118_BeforePrint);
            this.Text118.Guid = "bd6e78416149493eb297d835b016261b";
            this.Text118.Name = "Text118";
            this.Text118.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(20.65D, 0.45D, 5.8D, 0.5D);
            this.Text118.ComponentStyle = "PageFooterStyle";
            this.Text118.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
            this.Text118.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.Text118.Interaction = null;
            this.Text118.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text118.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text118.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text118.Indicator = null;
            this.Text118.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text118.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text118
            #region Text13
            this.Text13 = new Stimulsoft.Report.Components.StiText();
            this.Text13.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text13__GetValue);
            this.Text13.Guid = "e519e0545c6443b59053100becd126e3";
            this.Text13.Name = "Text13";
            this.Text13.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4D, 5.4D, 0.6D);
            this.Text13.ComponentStyle = "PageFooterStyle";
            this.Text13.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text13.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.Text13.Interaction = null;
            this.Text13.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text13.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text13.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text13.Indicator = null;
            this.Text13.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text13.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text13
            #region Text14
            this.Text14 = new Stimulsoft.Report.Components.StiText();
            this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);
            this.Text14.Guid = "06adfdcc0c4c42488dd987289b938f22";
            this.Text14.Name = "Text14";
            this.Text14.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(10.55D, 0.4D, 5.4D, 0.6D);
            this.Text14.ComponentStyle = "PageFooterStyle";
            this.Text14.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text14.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
            this.Text14.Interaction = null;
            this.Text14.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text14.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text14.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text14.Indicator = null;
            this.Text14.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text14.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text14
            #endregion PageFooterBand2
            #region ReportTitleBand12
            this.ReportTitleBand12 = new Stimulsoft.Report.Components.StiReportTitleBand();
            this.ReportTitleBand12.Name = "ReportTitleBand12";
            this.ReportTitleBand12.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 2.4D, 26.5D, 0.7D);
            this.ReportTitleBand12.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.ReportTitleBand12.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.ReportTitleBand12.Interaction = null;
            #region Text80
            this.Text80 = new Stimulsoft.Report.Components.StiText();
            this.Text80.GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text80__GetBookmark);
            this.Text80.BeforePrint += new System.EventHandler(this.Text80_BeforePrint);
            this.Text80.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text80__GetValue);
            this.Text80.Guid = "036a2895d85143a883746c3b512f2111";
            this.Text80.Name = "Text80";
            this.Text80.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 26.5D, 0.5D);
            this.Text80.ComponentStyle = "HeadlineStyle";
            this.Text80.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text80.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
            this.Text80.Interaction = null;
            this.Text80.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
            this.Text80.Indicator = null;
            this.Text80.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text80.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text80.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text80.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text80
            #endregion ReportTitleBand12
            #region GroupHeaderBand6
            this.GroupHeaderBand6 = new Stimulsoft.Report.Components.StiGroupHeaderBand();
            this.GroupHeaderBand6.GetValue += new Stimulsoft.Report.Events.StiValueEventHandler(this.GroupHeaderBand6__GetValue);
            this.GroupHeaderBand6.Name = "GroupHeaderBand6";
            this.GroupHeaderBand6.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 3.9D, 26.5D, 1D);
            this.GroupHeaderBand6.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.GroupHeaderBand6.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.GroupHeaderBand6.Interaction = null;
            #region Text81
            this.Text81 = new Stimulsoft.Report.Components.StiText();
            this.Text81.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text81__GetValue);
            this.Text81.Name = "Text81";
            this.Text81.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.5D, 3.15D, 0.5D);
            this.Text81.ComponentStyle = "TopLeftCellStyle";
            this.Text81.GrowToHeight = true;
            this.Text81.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text81.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text81.Interaction = null;
            this.Text81.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text81.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text81.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text81.Indicator = null;
            this.Text81.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text81.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text81
            #region Text82
            this.Text82 = new Stimulsoft.Report.Components.StiText();
            this.Text82.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text82__GetValue);
            this.Text82.Guid = "b68c0047c79e4434884d9b33aee09507";
            this.Text82.Name = "Text82";
            this.Text82.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(3.15D, 0.5D, 19.35D, 0.5D);
            this.Text82.ComponentStyle = "RightCellStyle";
            this.Text82.GrowToHeight = true;
            this.Text82.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text82.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text82.Interaction = null;
            this.Text82.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text82.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text82.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text82.Indicator = null;
            this.Text82.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text82.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text82
            #region Text85
            this.Text85 = new Stimulsoft.Report.Components.StiText();
            this.Text85.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text85__GetValue);
            this.Text85.Guid = "f420fb2a6f60473691f2f40bde16b820";
            this.Text85.Name = "Text85";
            this.Text85.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(22.5D, 0.5D, 2D, 0.5D);
            this.Text85.ComponentStyle = "RightCellStyle";
            this.Text85.GrowToHeight = true;
            this.Text85.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text85.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text85.Interaction = null;
            this.Text85.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text85.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text85.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text85.Indicator = null;
            this.Text85.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text85.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text85
            #region Text86
            this.Text86 = new Stimulsoft.Report.Components.StiText();
            this.Text86.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text86__GetValue);
            this.Text86.Guid = "847c5e6c4cfd4dc0a6210db48cd966d4";
            this.Text86.Name = "Text86";
            this.Text86.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(24.5D, 0.5D, 2D, 0.5D);
            this.Text86.ComponentStyle = "RightCellStyle";
            this.Text86.GrowToHeight = true;
            this.Text86.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text86.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text86.Interaction = null;
            this.Text86.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text86.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text86.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text86.Indicator = null;
            this.Text86.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text86.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text86
            #region Text1
            this.Text1 = new Stimulsoft.Report.Components.StiText();
            this.Text1.Name = "Text1";
            this.Text1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 26.5D, 0.5D);
            this.Text1.ComponentStyle = "GrayHeaderStyle";
            this.Text1.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Top;
            this.Text1.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text1.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
            this.Text1.Interaction = null;
            this.Text1.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
            this.Text1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
            this.Text1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))));
            this.Text1.Indicator = null;
            this.Text1.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text1.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text1
            #endregion GroupHeaderBand6
            #region DataBand20
            this.DataBand20 = new Stimulsoft.Report.Components.StiDataBand();
            this.DataBand20.BusinessObjectGuid = "6fa046792b21473988e988949c9a09cb";
            this.DataBand20.Name = "DataBand20";
            this.DataBand20.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 5.7D, 26.5D, 0.6D);
            this.DataBand20.Sort = new string[0];
            this.DataBand20.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.DarkGray, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.DataBand20.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            #region Text87
            this.Text87 = new Stimulsoft.Report.Components.StiText();
            this.Text87.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text87__GetValue);
            this.Text87.Name = "Text87";
            this.Text87.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.05D, 3.15D, 0.5D);
            this.Text87.CanGrow = true;
            this.Text87.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text87.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text87.Interaction = null;
            this.Text87.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Typographic;
            this.Text87.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text87.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text87.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text87.Indicator = null;
            this.Text87.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text87.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text87
            #region Text88
            this.Text88 = new Stimulsoft.Report.Components.StiText();
            this.Text88.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text88__GetValue);
            this.Text88.Guid = "7fac9324399b413c8558623d3890ade9";
            this.Text88.Name = "Text88";
            this.Text88.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(3.15D, 0.05D, 19.35D, 0.5D);
            this.Text88.CanGrow = true;
            this.Text88.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text88.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text88.Interaction = null;
            this.Text88.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text88.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text88.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text88.Indicator = null;
            this.Text88.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text88.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text88
            #region Text91
            this.Text91 = new Stimulsoft.Report.Components.StiText();
            this.Text91.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text91__GetValue);
            this.Text91.Guid = "6c3ac9dd4e454d92b95caeaacbc8f6ce";
            this.Text91.Name = "Text91";
            this.Text91.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(22.5D, 0.05D, 2D, 0.5D);
            this.Text91.CanGrow = true;
            this.Text91.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text91.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text91.Interaction = null;
            this.Text91.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text91.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text91.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text91.Indicator = null;
            this.Text91.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text91.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text91
            #region Text92
            this.Text92 = new Stimulsoft.Report.Components.StiText();
            this.Text92.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text92__GetValue);
            this.Text92.Guid = "2193ac9f375942619ca17c31d230c47d";
            this.Text92.Name = "Text92";
            this.Text92.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(24.5D, 0.05D, 2D, 0.5D);
            this.Text92.CanGrow = true;
            this.Text92.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
            this.Text92.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.Text92.Interaction = null;
            this.Text92.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.Text92.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.Text92.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.Text92.Indicator = null;
            this.Text92.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
            this.Text92.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
            #endregion Text92
            this.DataBand20.DataSourceName = null;
            this.DataBand20.Interaction = null;
            #endregion DataBand20
            #endregion Bands
            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
            this.Page11.Report = this;
            this.Page11.Watermark = Page11_Watermark;
            this.PageHeaderBand1.Page = this.Page11;
            this.PageHeaderBand1.Parent = this.Page11;
            this.Text12.Page = this.Page11;
            this.Text12.Parent = this.PageHeaderBand1;
            this.Image2.Page = this.Page11;
            this.Image2.Parent = this.PageHeaderBand1;
            this.HorizontalLinePrimitive2.Page = this.Page11;
            this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
            this.PageFooterBand2.Page = this.Page11;
            this.PageFooterBand2.Parent = this.Page11;
            this.Text118.Page = this.Page11;
            this.Text118.Parent = this.PageFooterBand2;
            this.Text13.Page = this.Page11;
            this.Text13.Parent = this.PageFooterBand2;
            this.Text14.Page = this.Page11;
            this.Text14.Parent = this.PageFooterBand2;
            this.ReportTitleBand12.Page = this.Page11;
            this.ReportTitleBand12.Parent = this.Page11;
            this.Text80.Page = this.Page11;
            this.Text80.Parent = this.ReportTitleBand12;
            this.GroupHeaderBand6.Page = this.Page11;
            this.GroupHeaderBand6.Parent = this.Page11;
            this.Text81.Page = this.Page11;
            this.Text81.Parent = this.GroupHeaderBand6;
            this.Text82.Page = this.Page11;
            this.Text82.Parent = this.GroupHeaderBand6;
            this.Text85.Page = this.Page11;
            this.Text85.Parent = this.GroupHeaderBand6;
            this.Text86.Page = this.Page11;
            this.Text86.Parent = this.GroupHeaderBand6;
            this.Text1.Page = this.Page11;
            this.Text1.Parent = this.GroupHeaderBand6;
            this.DataBand20.Page = this.Page11;
            this.DataBand20.Parent = this.Page11;
            this.Text87.Page = this.Page11;
            this.Text87.Parent = this.DataBand20;
            this.Text88.Page = this.Page11;
            this.Text88.Parent = this.DataBand20;
            this.Text91.Page = this.Page11;
            this.Text91.Parent = this.DataBand20;
            this.Text92.Page = this.Page11;
            this.Text92.Parent = this.DataBand20;
            this.PageHeaderBand1.Components.Clear();
            this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                        this.Text12,
                        this.Image2,
                        this.HorizontalLinePrimitive2});
            this.PageFooterBand2.Components.Clear();
            this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                        this.Text118,
                        this.Text13,
                        this.Text14});
            this.ReportTitleBand12.Components.Clear();
            this.ReportTitleBand12.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                        this.Text80});
            this.GroupHeaderBand6.Components.Clear();
            this.GroupHeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                        this.Text81,
                        this.Text82,
                        this.Text85,
                        this.Text86,
                        this.Text1});
            this.DataBand20.Components.Clear();
            this.DataBand20.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                        this.Text87,
                        this.Text88,
                        this.Text91,
                        this.Text92});
            this.Page11.Components.Clear();
            this.Page11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
                        this.PageHeaderBand1,
                        this.PageFooterBand2,
                        this.ReportTitleBand12,
                        this.GroupHeaderBand6,
                        this.DataBand20});
            this.Pages.Clear();
            this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
                        this.Page11});
            #region Styles
            this.StyleTextContentStyle = new Stimulsoft.Report.StiStyle();
            this.StyleTextContentStyle.Name = "TextContentStyle";
            this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StyleTextContentStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StyleTextContentStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
            this.StyleTextContentStyle.Image = null;
            this.StyleTextContentStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StyleTextContentStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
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
            this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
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
            this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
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
            this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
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
            this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1D, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
            this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
            this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
            this.StylePageHeaderStyle.Image = null;
            this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
            this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
            this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
            this.StylePageFooterStyle.AllowUseHorAlignment = true;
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
            this.Styles.Clear();
            this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
                        this.StyleTextContentStyle,
                        this.StyleHeadlineStyle,
                        this.StyleGrayHeaderStyle,
                        this.StyleStoneLightHeaderStyle,
                        this.StyleTopLeftCellStyle,
                        this.StyleLeftCellStyle,
                        this.StyleRightCellStyle,
                        this.StylePageHeaderStyle,
                        this.StylePageFooterStyle});
            #endregion Styles
            #region DataSources
            this.SummarizedOrderListData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("AllCountHeader", "AllCountHeader", "AllCountHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("ArticleNumberHeader", "ArticleNumberHeader", "ArticleNumberHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("ConfiguredCountHeader", "ConfiguredCountHeader", "ConfiguredCountHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("DescriptionHeader", "DescriptionHeader", "DescriptionHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("ListPriceHeader", "ListPriceHeader", "ListPriceHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("QuantityHeader", "QuantityHeader", "QuantityHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("SinglePartsHeader", "SinglePartsHeader", "SinglePartsHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("SumPrizeHeader", "SumPrizeHeader", "SumPrizeHeader", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string), null),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null)});
            this.Dictionary.BusinessObjects.Add(this.SummarizedOrderListData);
            #endregion DataSources
            #endregion StiReport.ComponentsInitialize
        }
        #endregion StiReport.InitializeComponent

        /// <summary>
        /// Top-level business object. Each property reads the current value by column name through
        /// the base indexer.
        /// </summary>
        public class SummarizedOrderListDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
        {
            #region Properties
            public virtual string AllCountHeader
            {
                get
                {
                    // ChangeType converts whatever the indexer returns to string; the column name
                    // must match the StiDataColumn name registered in InitializeComponent.
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["AllCountHeader"], typeof(string), true)));
                }
            }
            public virtual string ArticleNumberHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ArticleNumberHeader"], typeof(string), true)));
                }
            }
            public virtual string ConfiguredCountHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ConfiguredCountHeader"], typeof(string), true)));
                }
            }
            public virtual string DescriptionHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DescriptionHeader"], typeof(string), true)));
                }
            }
            public virtual string ListPriceHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ListPriceHeader"], typeof(string), true)));
                }
            }
            public virtual string QuantityHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["QuantityHeader"], typeof(string), true)));
                }
            }
            public virtual string SinglePartsHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SinglePartsHeader"], typeof(string), true)));
                }
            }
            public virtual string SumPrizeHeader
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SumPrizeHeader"], typeof(string), true)));
                }
            }
            public virtual string HeaderText
            {
                get
                {
                    return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
                }
            }
            public virtual byte[] HeaderLogoBytes
            {
                get
                {
                    // Converted to byte[]; Image2 binds to this column through DataColumn
                    // "SummarizedOrderListData.HeaderLogoBytes".
                    return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
                }
            }
            #endregion Properties
            
            /// <summary>
            /// Created together with its parent, so the Text87–Text92 handlers can dereference
            /// PrintObjects without a null check on it.
            /// </summary>
            public PrintObjectsBusinessObject PrintObjects = new PrintObjectsBusinessObject();
    
            /// <summary>
            /// Registers the object under the name "SummarizedOrderListData", the prefix used in
            /// Image2's DataColumn path.
            /// </summary>
            public SummarizedOrderListDataBusinessObject() : 
                    base("SummarizedOrderListData", "SummarizedOrderListData", "SummarizedOrderListData", "97e970bf379d44cda9fbf99fb4257958", null)
            {
                // Declares the row columns so the dictionary knows each name and type. Properties
                // below read only these names.
                this.PrintObjects.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                                new Stimulsoft.Report.Dictionary.StiDataColumn("AllCount", "AllCount", "AllCount", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ArticleNumber", "ArticleNumber", "ArticleNumber", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ConfiguredCount", "ConfiguredCount", "ConfiguredCount", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("ListPrice", "ListPrice", "ListPrice", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("Quantity", "Quantity", "Quantity", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SingleParts", "SingleParts", "SingleParts", typeof(string), null),
                                new Stimulsoft.Report.Dictionary.StiDataColumn("SumPrize", "SumPrize", "SumPrize", typeof(string), null)});
                // Nests PrintObjects as a child business object, which lets DataBand20 enumerate
                // it as the detail rows.
                this.BusinessObjects.Add(this.PrintObjects);
            }
            
            public class PrintObjectsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
            {
                #region Properties
                public virtual string AllCount
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["AllCount"], typeof(string), true)));
                    }
                }
                public virtual string ArticleNumber
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ArticleNumber"], typeof(string), true)));
                    }
                }
                public virtual string ConfiguredCount
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ConfiguredCount"], typeof(string), true)));
                    }
                }
                public virtual string Description
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
                    }
                }
                public virtual string ListPrice
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ListPrice"], typeof(string), true)));
                    }
                }
                public virtual string Quantity
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Quantity"], typeof(string), true)));
                    }
                }
                public virtual string SingleParts
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SingleParts"], typeof(string), true)));
                    }
                }
                public virtual string SumPrize
                {
                    get
                    {
                        return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SumPrize"], typeof(string), true)));
                    }
                }
                #endregion Properties
                /// <summary>
                /// The guid here is the one DataBand20 uses in BusinessObjectGuid; changing either
                /// alone breaks the binding of rows to the band.
                /// </summary>
                public PrintObjectsBusinessObject() : 
                        base("", "PrintObjects", "PrintObjects", "6fa046792b21473988e988949c9a09cb", null)
                {
                }
            }
        }
    }
}
