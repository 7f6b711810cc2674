/*
 * Defines a one-page Stimulsoft report and the nested business-object tree it reads from. The
 * constructor calls InitializeComponent, which builds the page, bands, text fields, styles and
 * data dictionary. During rendering the engine calls the event handlers, which read strings from
 * the LimitsData object graph to fill text values, a bookmark and a page anchor. DataBand4 and
 * DataBand5 are bound by BusinessObjectGuid to the LimitsObjects and InnerLimitsObjects levels.
 * Each LimitsObjects row therefore gets a description strip, with one two-cell row inside it per
 * InnerLimitsObjects row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Reports
{
    public class Report : Stimulsoft.Report.StiReport
    {
		public Stimulsoft.Report.Components.StiPage Page3;
		public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
		public Stimulsoft.Report.Components.StiText Text12;
		public Stimulsoft.Report.Components.StiImage Image2;
		public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
		public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
		public Stimulsoft.Report.Components.StiText Text118;
		public Stimulsoft.Report.Components.StiText Text13;
		public Stimulsoft.Report.Components.StiText Text14;
		public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand3;
		public Stimulsoft.Report.Components.StiText Text10;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand10;
		public Stimulsoft.Report.Components.StiText Text133;
		public Stimulsoft.Report.Components.StiDataBand DataBand4;
		public Stimulsoft.Report.Components.StiText Text17;
		public Stimulsoft.Report.Components.StiPanel Panel7;
		public Stimulsoft.Report.Components.StiDataBand DataBand5;
		public Stimulsoft.Report.Components.StiText Text18;
		public Stimulsoft.Report.Components.StiText Text19;
		public Stimulsoft.Report.Components.StiWatermark Page3_Watermark;
		public Stimulsoft.Report.StiStyle StyleTextContentStyle;
		public Stimulsoft.Report.StiStyle StyleHeadlineStyle;
		public Stimulsoft.Report.StiStyle StyleGrayHeaderStyle;
		public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle;
		public Stimulsoft.Report.StiStyle StyleTopLeftCellStyle;
		public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
		public Stimulsoft.Report.StiStyle StyleRightCellStyle;
		public Stimulsoft.Report.StiStyle StylePageHeaderStyle;
		public Stimulsoft.Report.StiStyle StylePageFooterStyle;
		/// <summary>
		/// Root of the data tree. Every GetValue handler reads through it, and it is created first
		/// in InitializeComponent and registered in Dictionary.BusinessObjects last.
		/// </summary>
		public Report.LimitsDataBusinessObject LimitsData;

		public Report()
		{
			this.InitializeComponent();
		}

		#region StiReport Designer generated code - do not modify
		/// <summary>
		/// This and the other BeforePrint handlers only set TagValue to a fixed label; they do not
		/// change the text that is printed.
		/// </summary>
		public void Text12_BeforePrint(object sender, System.EventArgs e)
		{
			Text12.TagValue = "PageName";
		}

		public void Text118_BeforePrint(object sender, System.EventArgs e)
		{
			Text118.TagValue = "Page";
		}

		/// <summary>
		/// Appends the year of Today, formatted through ToString with the component as sender, so
		/// the end of the footer's year range follows the current date while its start stays fixed.
		/// </summary>
		public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = "© Siemens 2012 - " + ToString(sender, Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(Today), true);
		}

		public void Text14_BeforePrint(object sender, System.EventArgs e)
		{
			Text14.TagValue = "ExportDate";
		}

		/// <summary>
		/// The bookmark and the displayed text (Text10__GetValue) both come from IdentifiableText;
		/// they differ only in the third ToString argument, false here and true there.
		/// </summary>
		public void Text10__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = ToString(sender, LimitsData.IdentifiableText, false);
		}

		public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, LimitsData.IdentifiableText, true);
		}

		public void Text10_BeforePrint(object sender, System.EventArgs e)
		{
			Text10.TagValue = "Header";
		}

		/// <summary>
		/// The group header's condition is the raw MainDescription string, so a new group starts
		/// whenever that value changes between rows; Text133 prints the same string.
		/// </summary>
		public void GroupHeaderBand10__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = LimitsData.MainDescription;
		}

		public void Text133__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, LimitsData.MainDescription, true);
		}

		/// <summary>
		/// Reads Description from the LimitsObjects row that DataBand4 is iterating, matched
		/// through BusinessObjectGuid.
		/// </summary>
		public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, LimitsData.LimitsObjects.Description, true);
		}

		/// <summary>
		/// Values has no band bound to its GUID, so Data is reached by path from the
		/// InnerLimitsObjects row that DataBand5 is iterating.
		/// </summary>
		public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, LimitsData.LimitsObjects.InnerLimitsObjects.Values.Data, true);
		}

		public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, LimitsData.LimitsObjects.InnerLimitsObjects.Description, true);
		}

		/// <summary>
		/// Adds an anchor named by IdentifiableText each time the page renders; Text10's bookmark
		/// uses the same value.
		/// </summary>
		public void Page3_Rendering(object sender, System.EventArgs e)
		{
			AddAnchor(LimitsData.IdentifiableText);
		}

        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
        #endregion StiReport Designer generated code - do not modify

        #region StiReport Designer generated code - do not modify
		/// <summary>
		/// Sets up objects first, then their Page and Parent links, then each Components
		/// collection. Every collection is cleared before AddRange, so calling this again does not
		/// duplicate children. Each ComponentStyle string, such as "RightCellStyle", must equal the
		/// Name of a style added to Styles.
		/// </summary>
		private void InitializeComponent()
		{
			#region StiReport Initializing

			//
			// LimitsData
			//
			this.LimitsData = new Report.LimitsDataBusinessObject();
			this.NeedsCompiling = false;
			this.CalculationMode = Stimulsoft.Report.StiCalculationMode.Interpretation;
			this.EngineVersion = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
			this.Key = "5d412222d08d458486af589c9da23239";
			this.PreviewSettings = 268435455;
			this.ReferencedAssemblies = new System.String[] {
				"System.Dll",
				"System.Drawing.Dll",
				"System.Windows.Forms.Dll",
				"System.Data.Dll",
				"System.Xml.Dll",
				"Stimulsoft.Controls.Dll",
				"Stimulsoft.Base.Dll",
				"Stimulsoft.Report.Dll"};
			this.ReportAlias = "Report";
			this.ReportChanged = System.DateTime.ParseExact("20221205110817", "yyyyMMddHHmmss", null);
			this.ReportCreated = System.DateTime.ParseExact("20160926085827", "yyyyMMddHHmmss", null);
			this.ReportFile = "D:\\Entwicklung\\TiaSelectionTool\\TiaSelectionTool\\Apps\\Product\\Product\\Data\\Pr" +
				"inting\\Templates\\LimitsData.mrt";
			this.ReportGuid = "895cb8bcd6aa49038bfea6549683160d";
			this.ReportName = "Report";
			this.ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
			this.ReportVersion = "2024.3.3.0";
			this.ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
			//
			// Page3
			//
			this.Page3 = new Stimulsoft.Report.Components.StiPage();
			this.Page3.Guid = "04cbf5abce8042298337c3d9c4b2dc6d";
			this.Page3.Name = "Page3";
			this.Page3.PageHeight = 29.7;
			this.Page3.PageWidth = 21;
			this.Page3.ResetPageNumber = true;
			this.Page3.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Page3.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// PageHeaderBand1
			//
			this.PageHeaderBand1 = new Stimulsoft.Report.Components.StiPageHeaderBand();
			this.PageHeaderBand1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0.0, 0.4, 17.8, 1.2);
			this.PageHeaderBand1.Guid = "4780cbadfc4c4e6388dc5d917ae1b0ee";
			this.PageHeaderBand1.Name = "PageHeaderBand1";
			this.PageHeaderBand1.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.PageHeaderBand1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// Text12
			//
			this.Text12 = new Stimulsoft.Report.Components.StiText();
			this.Text12.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.35, 14, 0.6);
			this.Text12.ComponentStyle = "PageHeaderStyle";
			this.Text12.Guid = "38a237c855bc403b82d39868d176cd04";
			this.Text12.Name = "Text12";
			this.Text12.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text12.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Bottom));
			this.Text12.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(77)), ((System.Byte)(184)), ((System.Byte)(211))), 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Text12.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text12.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
			this.Text12.Indicator = null;
			this.Text12.Interaction = null;
			this.Text12.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text12.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
			//
			// Image2
			//
			this.Image2 = new Stimulsoft.Report.Components.StiImage();
			this.Image2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(14.25, 0.27, 3.57, 0.6);
			this.Image2.DataColumn = "LimitsData.HeaderLogoBytes";
			this.Image2.Guid = "980c607c3a524594b903cb6576095670";
			this.Image2.IconColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(68)), ((System.Byte)(114)), ((System.Byte)(196)));
			this.Image2.Name = "Image2";
			this.Image2.Stretch = true;
			this.Image2.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Image2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Image2.ImageBytes = ((System.Byte[])(null));
			this.Image2.Interaction = null;
			//
			// HorizontalLinePrimitive2
			//
			this.HorizontalLinePrimitive2 = new Stimulsoft.Report.Components.StiHorizontalLinePrimitive();
			this.HorizontalLinePrimitive2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1, 17.8, 0.0254);
			this.HorizontalLinePrimitive2.Guid = "115c4569266c41ab960abd0213664882";
			this.HorizontalLinePrimitive2.Name = "HorizontalLinePrimitive2";
			this.HorizontalLinePrimitive2.EndCap = new Stimulsoft.Base.Drawing.StiCap(10, ((Stimulsoft.Base.Drawing.StiCapStyle)(Stimulsoft.Base.Drawing.StiCapStyle.None)), 10, true, System.Drawing.Color.Black);
			this.HorizontalLinePrimitive2.Interaction = null;
			this.HorizontalLinePrimitive2.StartCap = new Stimulsoft.Base.Drawing.StiCap(10, ((Stimulsoft.Base.Drawing.StiCapStyle)(Stimulsoft.Base.Drawing.StiCapStyle.None)), 10, true, System.Drawing.Color.Black);
			this.PageHeaderBand1.Interaction = null;
			//
			// PageFooterBand2
			//
			this.PageFooterBand2 = new Stimulsoft.Report.Components.StiPageFooterBand();
			this.PageFooterBand2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 25.9, 17.8, 1);
			this.PageFooterBand2.Guid = "602ef9857bdf45d1813192f0fc46f425";
			this.PageFooterBand2.Name = "PageFooterBand2";
			this.PageFooterBand2.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.PageFooterBand2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// Text118
			//
			this.Text118 = new Stimulsoft.Report.Components.StiText();
			this.Text118.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(12.05, 0.45, 5.8, 0.5);
			this.Text118.ComponentStyle = "PageFooterStyle";
			this.Text118.Guid = "57355d3ffe9d4871bf99266e52cec178";
			this.Text118.HorAlignment = ((Stimulsoft.Base.Drawing.StiTextHorAlignment)(Stimulsoft.Base.Drawing.StiTextHorAlignment.Right));
			this.Text118.Name = "Text118";
			this.Text118.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.SystemVariables));
			this.Text118.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text118.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Text118.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text118.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.Text118.Indicator = null;
			this.Text118.Interaction = null;
			this.Text118.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text118.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.Text118.BeforePrint += new System.EventHandler(this.Text118_BeforePrint);
			//
			// Text13
			//
			this.Text13 = new Stimulsoft.Report.Components.StiText();
			this.Text13.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 5.4, 0.6);
			this.Text13.ComponentStyle = "PageFooterStyle";
			this.Text13.Guid = "cdcb72797cb844e5b0edd44d64252d5d";
			this.Text13.Name = "Text13";
			this.Text13.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text13__GetValue);
			this.Text13.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text13.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text13.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Text13.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text13.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.Text13.Indicator = null;
			this.Text13.Interaction = null;
			this.Text13.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text13.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			//
			// Text14
			//
			this.Text14 = new Stimulsoft.Report.Components.StiText();
			this.Text14.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(6.2, 0.4, 5.4, 0.6);
			this.Text14.ComponentStyle = "PageFooterStyle";
			this.Text14.Guid = "0bfeb3b4bfa74bd38fc5020bfdeb9e20";
			this.Text14.HorAlignment = ((Stimulsoft.Base.Drawing.StiTextHorAlignment)(Stimulsoft.Base.Drawing.StiTextHorAlignment.Center));
			this.Text14.Name = "Text14";
			this.Text14.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text14.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text14.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Text14.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text14.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.Text14.Indicator = null;
			this.Text14.Interaction = null;
			this.Text14.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text14.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);
			this.PageFooterBand2.Interaction = null;
			//
			// ReportTitleBand3
			//
			this.ReportTitleBand3 = new Stimulsoft.Report.Components.StiReportTitleBand();
			this.ReportTitleBand3.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 2.4, 17.8, 0.7);
			this.ReportTitleBand3.Name = "ReportTitleBand3";
			this.ReportTitleBand3.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.ReportTitleBand3.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// Text10
			//
			this.Text10 = new Stimulsoft.Report.Components.StiText();
			this.Text10.GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text10__GetBookmark);
			this.Text10.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 17.8, 0.5);
			this.Text10.ComponentStyle = "HeadlineStyle";
			this.Text10.Guid = "91c44ae0df804bb6bc06598ba4f54b1a";
			this.Text10.Name = "Text10";
			this.Text10.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text10__GetValue);
			this.Text10.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text10.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text10.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Text10.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text10.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
			this.Text10.Indicator = null;
			this.Text10.Interaction = null;
			this.Text10.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(95)), ((System.Byte)(135))));
			this.Text10.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.Text10.BeforePrint += new System.EventHandler(this.Text10_BeforePrint);
			this.ReportTitleBand3.Interaction = null;
			//
			// GroupHeaderBand10
			//
			this.GroupHeaderBand10 = new Stimulsoft.Report.Components.StiGroupHeaderBand();
			this.GroupHeaderBand10.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 3.9, 17.8, 0.5);
			this.GroupHeaderBand10.GetValue += new Stimulsoft.Report.Events.StiValueEventHandler(this.GroupHeaderBand10__GetValue);
			this.GroupHeaderBand10.Name = "GroupHeaderBand10";
			this.GroupHeaderBand10.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.GroupHeaderBand10.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// Text133
			//
			this.Text133 = new Stimulsoft.Report.Components.StiText();
			this.Text133.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 17.8, 0.5);
			this.Text133.ComponentStyle = "GrayHeaderStyle";
			this.Text133.Guid = "4bae6da91404479aadb8c7ec736b9c7b";
			this.Text133.Name = "Text133";
			this.Text133.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text133__GetValue);
			this.Text133.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text133.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text133.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.All)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(60)), ((System.Byte)(70)), ((System.Byte)(75))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.Text133.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(60)), ((System.Byte)(70)), ((System.Byte)(75))));
			this.Text133.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.Text133.Indicator = null;
			this.Text133.Interaction = null;
			this.Text133.Margins = new Stimulsoft.Report.Components.StiMargins(8, 0, 0, 0);
			this.Text133.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
			this.Text133.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.GroupHeaderBand10.Interaction = null;
			//
			// DataBand4
			//
			this.DataBand4 = new Stimulsoft.Report.Components.StiDataBand();
			this.DataBand4.BusinessObjectGuid = "25ed76e36822421bb9fdbb145ecb68c7";
			this.DataBand4.CanShrink = true;
			this.DataBand4.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 5.2, 17.8, 2.53);
			this.DataBand4.Name = "DataBand4";
			this.DataBand4.Sort = new string[0];
			this.DataBand4.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.DataBand4.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// Text17
			//
			this.Text17 = new Stimulsoft.Report.Components.StiText();
			this.Text17.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 17.8, 0.5);
			this.Text17.ComponentStyle = "StoneLightHeaderStyle";
			this.Text17.DockStyle = ((Stimulsoft.Report.Components.StiDockStyle)(Stimulsoft.Report.Components.StiDockStyle.Top));
			this.Text17.Name = "Text17";
			this.Text17.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text17__GetValue);
			this.Text17.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text17.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text17.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.All)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.Text17.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))));
			this.Text17.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.Text17.Indicator = null;
			this.Text17.Interaction = null;
			this.Text17.Margins = new Stimulsoft.Report.Components.StiMargins(8, 0, 0, 0);
			this.Text17.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text17.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			//
			// Panel7
			//
			this.Panel7 = new Stimulsoft.Report.Components.StiPanel();
			this.Panel7.CanGrow = true;
			this.Panel7.CanShrink = true;
			this.Panel7.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.5, 17.8, 0.5);
			this.Panel7.DockStyle = ((Stimulsoft.Report.Components.StiDockStyle)(Stimulsoft.Report.Components.StiDockStyle.Top));
			this.Panel7.Name = "Panel7";
			this.Panel7.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Panel7.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// DataBand5
			//
			this.DataBand5 = new Stimulsoft.Report.Components.StiDataBand();
			this.DataBand5.BusinessObjectGuid = "810adf637bae42c0a85c6e2c3283f071";
			this.DataBand5.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 17.8, 0.5);
			this.DataBand5.Name = "DataBand5";
			this.DataBand5.Sort = new string[0];
			this.DataBand5.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.DataBand5.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			//
			// Text18
			//
			this.Text18 = new Stimulsoft.Report.Components.StiText();
			this.Text18.CanGrow = true;
			this.Text18.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(3.5, 0, 14.3, 0.5);
			this.Text18.ComponentStyle = "RightCellStyle";
			this.Text18.GrowToHeight = true;
			this.Text18.Name = "Text18";
			this.Text18.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text18__GetValue);
			this.Text18.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text18.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text18.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.Text18.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text18.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.Text18.Indicator = null;
			this.Text18.Interaction = null;
			this.Text18.Margins = new Stimulsoft.Report.Components.StiMargins(8, 0, 0, 0);
			this.Text18.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text18.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			//
			// Text19
			//
			this.Text19 = new Stimulsoft.Report.Components.StiText();
			this.Text19.CanGrow = true;
			this.Text19.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 3.5, 0.5);
			this.Text19.ComponentStyle = "LeftCellStyle";
			this.Text19.GrowToHeight = true;
			this.Text19.Name = "Text19";
			this.Text19.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text19__GetValue);
			this.Text19.Type = ((Stimulsoft.Report.Components.StiSystemTextType)(Stimulsoft.Report.Components.StiSystemTextType.Expression));
			this.Text19.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.Text19.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.Bottom)), System.Drawing.Color.White, 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.Text19.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
			this.Text19.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.Text19.Indicator = null;
			this.Text19.Interaction = null;
			this.Text19.Margins = new Stimulsoft.Report.Components.StiMargins(8, 0, 0, 0);
			this.Text19.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text19.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.DataBand5.DataSourceName = null;
			this.DataBand5.Interaction = null;
			this.Panel7.Interaction = null;
			this.DataBand4.DataSourceName = null;
			this.DataBand4.Interaction = null;
			this.Page3.Interaction = null;
			this.Page3.Margins = new Stimulsoft.Report.Components.StiMargins(1.6, 1.6, 1.6, 1.2);
			//
			// Page3_Watermark
			//
			this.Page3_Watermark = new Stimulsoft.Report.Components.StiWatermark();
			this.Page3_Watermark.Font = new System.Drawing.Font("Microsoft YaHei", 100F);
			this.Page3_Watermark.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(50)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0))));
			this.Page3.Rendering += new System.EventHandler(this.Page3_Rendering);
			//
			// StyleTextContentStyle
			//
			this.StyleTextContentStyle = new Stimulsoft.Report.StiStyle();
			this.StyleTextContentStyle.Name = "TextContentStyle";
			this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StyleTextContentStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleTextContentStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleTextContentStyle.Image = null;
			this.StyleTextContentStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleTextContentStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			//
			// StyleHeadlineStyle
			//
			this.StyleHeadlineStyle = new Stimulsoft.Report.StiStyle();
			this.StyleHeadlineStyle.AllowUseHorAlignment = true;
			this.StyleHeadlineStyle.AllowUseVertAlignment = true;
			this.StyleHeadlineStyle.Description = "HeadlineStyle";
			this.StyleHeadlineStyle.Name = "HeadlineStyle";
			this.StyleHeadlineStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StyleHeadlineStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleHeadlineStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
			this.StyleHeadlineStyle.Image = null;
			this.StyleHeadlineStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleHeadlineStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(95)), ((System.Byte)(135))));
			//
			// StyleGrayHeaderStyle
			//
			this.StyleGrayHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
			this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
			this.StyleGrayHeaderStyle.Description = "GrayHeaderStyle";
			this.StyleGrayHeaderStyle.Name = "GrayHeaderStyle";
			this.StyleGrayHeaderStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.All)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(60)), ((System.Byte)(70)), ((System.Byte)(75))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleGrayHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(60)), ((System.Byte)(70)), ((System.Byte)(75))));
			this.StyleGrayHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleGrayHeaderStyle.Image = null;
			this.StyleGrayHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleGrayHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
			//
			// StyleStoneLightHeaderStyle
			//
			this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
			this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
			this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
			this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
			this.StyleStoneLightHeaderStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.All)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleStoneLightHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(135)), ((System.Byte)(155)), ((System.Byte)(170))));
			this.StyleStoneLightHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleStoneLightHeaderStyle.Image = null;
			this.StyleStoneLightHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleStoneLightHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			//
			// StyleTopLeftCellStyle
			//
			this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
			this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
			this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
			this.StyleTopLeftCellStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StyleTopLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleTopLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleTopLeftCellStyle.Image = null;
			this.StyleTopLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleTopLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			//
			// StyleLeftCellStyle
			//
			this.StyleLeftCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleLeftCellStyle.AllowUseHorAlignment = true;
			this.StyleLeftCellStyle.AllowUseVertAlignment = true;
			this.StyleLeftCellStyle.Name = "LeftCellStyle";
			this.StyleLeftCellStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.Bottom)), System.Drawing.Color.White, 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))));
			this.StyleLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleLeftCellStyle.Image = null;
			this.StyleLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			//
			// StyleRightCellStyle
			//
			this.StyleRightCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle.AllowUseHorAlignment = true;
			this.StyleRightCellStyle.AllowUseVertAlignment = true;
			this.StyleRightCellStyle.Name = "RightCellStyle";
			this.StyleRightCellStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)((Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left))), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(225)), ((System.Byte)(229))), 2,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StyleRightCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleRightCellStyle.Image = null;
			this.StyleRightCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			//
			// StylePageHeaderStyle
			//
			this.StylePageHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StylePageHeaderStyle.AllowUseHorAlignment = true;
			this.StylePageHeaderStyle.AllowUseVertAlignment = true;
			this.StylePageHeaderStyle.Description = "PageHeaderStyle";
			this.StylePageHeaderStyle.Name = "PageHeaderStyle";
			this.StylePageHeaderStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Bottom));
			this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(77)), ((System.Byte)(184)), ((System.Byte)(211))), 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
			this.StylePageHeaderStyle.Image = null;
			this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			//
			// StylePageFooterStyle
			//
			this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
			this.StylePageFooterStyle.AllowUseVertAlignment = true;
			this.StylePageFooterStyle.Description = "PageFooterStyle";
			this.StylePageFooterStyle.Name = "PageFooterStyle";
			this.StylePageFooterStyle.VertAlignment = ((Stimulsoft.Base.Drawing.StiVertAlignment)(Stimulsoft.Base.Drawing.StiVertAlignment.Center));
			this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(((Stimulsoft.Base.Drawing.StiBorderSides)(Stimulsoft.Base.Drawing.StiBorderSides.None)), System.Drawing.Color.Black, 1,((Stimulsoft.Base.Drawing.StiPenStyle)(Stimulsoft.Base.Drawing.StiPenStyle.Solid)), false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black));
			this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.StylePageFooterStyle.Image = null;
			this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Page3.Report = this;
			this.Page3.Watermark = this.Page3_Watermark;
			this.PageHeaderBand1.Page = this.Page3;
			this.PageHeaderBand1.Parent = this.Page3;
			this.Text12.Page = this.Page3;
			this.Text12.Parent = this.PageHeaderBand1;
			this.Image2.Page = this.Page3;
			this.Image2.Parent = this.PageHeaderBand1;
			this.HorizontalLinePrimitive2.Page = this.Page3;
			this.HorizontalLinePrimitive2.Parent = this.PageHeaderBand1;
			this.PageFooterBand2.Page = this.Page3;
			this.PageFooterBand2.Parent = this.Page3;
			this.Text118.Page = this.Page3;
			this.Text118.Parent = this.PageFooterBand2;
			this.Text13.Page = this.Page3;
			this.Text13.Parent = this.PageFooterBand2;
			this.Text14.Page = this.Page3;
			this.Text14.Parent = this.PageFooterBand2;
			this.ReportTitleBand3.Page = this.Page3;
			this.ReportTitleBand3.Parent = this.Page3;
			this.Text10.Page = this.Page3;
			this.Text10.Parent = this.ReportTitleBand3;
			this.GroupHeaderBand10.Page = this.Page3;
			this.GroupHeaderBand10.Parent = this.Page3;
			this.Text133.Page = this.Page3;
			this.Text133.Parent = this.GroupHeaderBand10;
			this.DataBand4.Page = this.Page3;
			this.DataBand4.Parent = this.Page3;
			this.Text17.Page = this.Page3;
			this.Text17.Parent = this.DataBand4;
			this.Panel7.Page = this.Page3;
			this.Panel7.Parent = this.DataBand4;
			this.DataBand5.Page = this.Page3;
			this.DataBand5.Parent = this.Panel7;
			this.Text18.Page = this.Page3;
			this.Text18.Parent = this.DataBand5;
			this.Text19.Page = this.Page3;
			this.Text19.Parent = this.DataBand5;

			#endregion StiReport Initializing

            this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);

            #region Add collections into Pages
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
			this.ReportTitleBand3.Components.Clear();
			this.ReportTitleBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text10});
			this.GroupHeaderBand10.Components.Clear();
			this.GroupHeaderBand10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text133});
			this.DataBand5.Components.Clear();
			this.DataBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text18,
				this.Text19});
			this.Panel7.Components.Clear();
			this.Panel7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.DataBand5});
			this.DataBand4.Components.Clear();
			this.DataBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text17,
				this.Panel7});
			this.Page3.Components.Clear();
			this.Page3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.PageHeaderBand1,
				this.PageFooterBand2,
				this.ReportTitleBand3,
				this.GroupHeaderBand10,
				this.DataBand4});
            #endregion Add collections into Pages
			this.Pages.Clear();
			this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
				this.Page3});
			this.Styles.Clear();
			this.Styles.AddRange(new Stimulsoft.Report.StiStyle[] {
				this.StyleTextContentStyle,
				this.StyleHeadlineStyle,
				this.StyleGrayHeaderStyle,
				this.StyleStoneLightHeaderStyle,
				this.StyleTopLeftCellStyle,
				this.StyleLeftCellStyle,
				this.StyleRightCellStyle,
				this.StylePageHeaderStyle,
				this.StylePageFooterStyle});
            #region DataSources
			this.LimitsData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
				new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string)),
				new Stimulsoft.Report.Dictionary.StiDataColumn("MainDescription", "MainDescription", "MainDescription", typeof(string)),
				new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]))});
            #endregion DataSources
			this.Dictionary.BusinessObjects.Add(this.LimitsData);
		}
        #endregion StiReport Designer generated code - do not modify

		/// <summary>
		/// Image2 binds to HeaderLogoBytes through the path "LimitsData.HeaderLogoBytes", so the
		/// first name passed to base must keep matching that prefix.
		/// </summary>
		public class LimitsDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
		{
			public Report.LimitsDataBusinessObject.LimitsObjectsBusinessObject LimitsObjects;
			
			public LimitsDataBusinessObject() : 
					base("LimitsData", "LimitsData", "LimitsData", "8798c80586b8454a8e087589e77c876c", null)
			{
				// Each constructor creates its one child, gives it one column and registers it in
				// BusinessObjects. This produces the three-level chain LimitsObjects,
				// InnerLimitsObjects, Values.
				this.LimitsObjects = new Report.LimitsDataBusinessObject.LimitsObjectsBusinessObject();
				this.LimitsObjects.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
						new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string))});
				this.BusinessObjects.Add(this.LimitsObjects);
			}
			
			public virtual string IdentifiableText
			{
				get
				{
					// Reads the column through the indexer, then converts it to string with
					// ChangeType; every typed property in these classes follows this pattern.
					return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["IdentifiableText"], typeof(string), true)));
				}
			}
			
			public virtual string MainDescription
			{
				get
				{
					return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MainDescription"], typeof(string), true)));
				}
			}
			
			/// <summary>
			/// No handler reads this property; Image2 reaches the bytes through its DataColumn path
			/// instead.
			/// </summary>
			public virtual byte[] HeaderLogoBytes
			{
				get
				{
					return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
				}
			}
			
			public class LimitsObjectsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public Report.LimitsDataBusinessObject.LimitsObjectsBusinessObject.InnerLimitsObjectsBusinessObject InnerLimitsObjects;
				
				public LimitsObjectsBusinessObject() : 
						base("", "LimitsObjects", "LimitsObjects", "25ed76e36822421bb9fdbb145ecb68c7", null)
				{
					// This GUID matches DataBand5.BusinessObjectGuid, and the GUID passed to base
					// above matches DataBand4's, which is how the bands find their rows.
					this.InnerLimitsObjects = new Report.LimitsDataBusinessObject.LimitsObjectsBusinessObject.InnerLimitsObjectsBusinessObject();
					this.InnerLimitsObjects.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
							new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string))});
					this.BusinessObjects.Add(this.InnerLimitsObjects);
				}
				
				public virtual string Description
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
					}
				}
				
				public class InnerLimitsObjectsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public Report.LimitsDataBusinessObject.LimitsObjectsBusinessObject.InnerLimitsObjectsBusinessObject.ValuesBusinessObject Values;
					
					public InnerLimitsObjectsBusinessObject() : 
							base("", "InnerLimitsObjects", "InnerLimitsObjects", "810adf637bae42c0a85c6e2c3283f071", null)
					{
						this.Values = new Report.LimitsDataBusinessObject.LimitsObjectsBusinessObject.InnerLimitsObjectsBusinessObject.ValuesBusinessObject();
						this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
								new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string))});
						this.BusinessObjects.Add(this.Values);
					}
					
					public virtual string Description
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
						}
					}
					
					/// <summary>
					/// The leaf level, with a single string column Data that only Text18 reads.
					/// </summary>
					public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
					{
						public ValuesBusinessObject() : 
								base("", "Values", "Values", "d0f8a63822fb444ab00c96a86326d85a", null)
						{
						}
						
						public virtual string Data
						{
							get
							{
								return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
							}
						}
					}
				}
			}
		}
    }
}
