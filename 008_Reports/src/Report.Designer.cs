using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using System.Collections;

namespace Reports
{
    public class Report : Stimulsoft.Report.StiReport
    {
        public Report()
        {
            //
            // Erforderlich für die Unterstützung des Windows Form-Designers
            //
            InitializeComponent();
        }

        #region StiReport Designer generated code - do not modify
		#region Component Designer generated code
		public Stimulsoft.Report.Components.StiPage Page2;
		public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
		public Stimulsoft.Report.Components.StiText Text12;
		public Stimulsoft.Report.Components.StiImage Image2;
		public Stimulsoft.Report.Components.StiText Text42;
		public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
		public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
		public Stimulsoft.Report.Components.StiText Text118;
		public Stimulsoft.Report.Components.StiText PageFooterLeftBlockText;
		public Stimulsoft.Report.Components.StiText Text14;
		public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
		public Stimulsoft.Report.Components.StiText Text1;
		public Stimulsoft.Report.Components.StiDataBand RampUpTimeContainer_DataBand;
		public Stimulsoft.Report.Components.StiPanel RampUpTime_Panel;
		public Stimulsoft.Report.Components.StiHeaderBand CalculationDetails_HeaderBand;
		public Stimulsoft.Report.Components.StiText CalculationDetailsHeader_Text;
		public Stimulsoft.Report.Components.StiDataBand CalculationDetails_DataBand;
		public Stimulsoft.Report.Components.StiText CalculatedDescription_Text;
		public Stimulsoft.Report.Components.StiText CalculatedUnit_Text;
		public Stimulsoft.Report.Components.StiText CalculatedValue_Text;
		public Stimulsoft.Report.Components.StiText CalculatedSymbol_Text;
		public Stimulsoft.Report.Components.StiDataBand ChartList_DataBand;
		public Stimulsoft.Report.Components.StiImage ChartListChart_Image;
		public Stimulsoft.Report.Components.StiText ChartListHint_Text;
		public Stimulsoft.Report.Components.StiWatermark Page2_Watermark;
		#endregion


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
		
		public DevicePropertiesDataBusinessObject DevicePropertiesData;

		public LogoDataBusinessObject LogoData;

		public ReportObjectBusinessObject ReportObject;

		public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
{
e.Value = this.ToString(sender, this.ReportObject.GeneralLabels.DeviceName, false);
}
public void Text12_BeforePrint(object sender, System.EventArgs e)
{
Text12.TagValue = "PageName";
}
public void Image2_BeforePrint(object sender, System.EventArgs e)
{
Image2.TagValue = "SiemensLogo";
}
public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
{
e.Value = this.ToString(sender, this.DevicePropertiesData.IdentifiableText, false);
}
public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.GeneralLabels.GroupName), true);
}
public void Text42_BeforePrint(object sender, System.EventArgs e)
{
Text1.TagValue = "Header";
}
public void Text118_BeforePrint(object sender, System.EventArgs e)
{
Text118.TagValue = "Page";
}
public void PageFooterLeftBlockText__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = "© Siemens AG " + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(System.DateTime.Today)), true);
}
public void Text14_BeforePrint(object sender, System.EventArgs e)
{
Text14.TagValue = "ExportDate";
}
public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
{
e.Value = this.ToString(sender, this.DevicePropertiesData.IdentifiableText, false);
}
public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.GeneralLabels.DeviceNameText), true);
}
public void Text1_BeforePrint(object sender, System.EventArgs e)
{
Text1.TagValue = "Header";
}
public void CalculationDetailsHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.CalculationDetails.HeaderText), true);
}
public void CalculatedDescription_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.CalculationDetails.DataRows.Description), true);
}
public void CalculatedUnit_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.CalculationDetails.DataRows.Unit), true);
}
public void CalculatedValue_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.CalculationDetails.DataRows.Value), true);
}
public void CalculatedSymbol_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.CalculationDetails.DataRows.Symbol), true);
}
public void ChartListHint_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
{
e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.ReportObject.ChartList.DataRows.Hint), true);
}
public void Page2_Rendering(object sender, System.EventArgs e)
{
this.AddAnchor(this.ReportObject.GeneralLabels.DeviceName);
}
public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
{
Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
}
		private void InitializeComponent()
		{
			this.ReportObject = new Reports.Report.ReportObjectBusinessObject();
			this.LogoData = new Reports.Report.LogoDataBusinessObject();
			this.DevicePropertiesData = new Reports.Report.DevicePropertiesDataBusinessObject();
			this.NeedsCompiling = false;
			this.CalculationMode = Stimulsoft.Report.StiCalculationMode.Interpretation;
			this.EngineVersion = Stimulsoft.Report.Engine.StiEngineVersion.EngineV2;
			this.Key = "639ef493af3c4b7e8768ef4d9674a70d";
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
			this.ReportChanged = System.DateTime.Parse("2024-02-04T22:55:35.0000000", null, System.Globalization.DateTimeStyles.RoundtripKind);
			this.ReportCreated = System.DateTime.Parse("2016-09-26T08:58:27.0000000", null, System.Globalization.DateTimeStyles.RoundtripKind);
			this.ReportFile = "C:\\builds\\Sizer\\SizerTST/Sizer4/DevTST/Source/tmp/bin/Release/TSTRelease/data/P" +
    "lugins/SizerPlugin/Templates\\RampUpTimePrintTemplate.mrt";
			this.ReportGuid = "5b8b42b786134da99d2a7efbafaf100c";
			this.ReportName = "Report";
			this.ReportUnit = Stimulsoft.Report.StiReportUnitType.Centimeters;
			this.ReportVersion = "2024.3.3.0";
			this.ScriptLanguage = Stimulsoft.Report.StiReportLanguageType.CSharp;
			// 
			// Page2
			// 
			this.Page2 = new Stimulsoft.Report.Components.StiPage();
			this.Page2.Guid = "04cbf5abce8042298337c3d9c4b2dc6d";
			this.Page2.Name = "Page2";
			this.Page2.Margins = new Stimulsoft.Report.Components.StiMargins(1.6D, 1.6D, 1.6D, 1.2D);
			this.Page2.PageHeight = 29.7D;
			this.Page2.PageWidth = 21D;
			this.Page2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.Page2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Page2.Rendering += new System.EventHandler(this.Page2_Rendering);
			// 
			// PageHeaderBand1
			// 
			this.PageHeaderBand1 = new Stimulsoft.Report.Components.StiPageHeaderBand();
			this.PageHeaderBand1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 17.8, 1.2);
			this.PageHeaderBand1.Guid = "5cde0ddaf981405bbae32f777d9c3477";
			this.PageHeaderBand1.Name = "PageHeaderBand1";
			this.PageHeaderBand1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.PageHeaderBand1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// Text12
			// 
			this.Text12 = new Stimulsoft.Report.Components.StiText();
			this.Text12.GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text12__GetBookmark);
			this.Text12.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 14, 0.6);
			this.Text12.ComponentStyle = "PageHeaderStyle";
			this.Text12.Guid = "24a2aa48fba04ebb9643c801c973068a";
			this.Text12.Name = "Text12";
			this.Text12.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
			this.Text12.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
			this.Text12.BeforePrint += new System.EventHandler(this.Text12_BeforePrint);
			this.Text12.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.Text12.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text12.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
			this.Text12.Indicator = null;
			this.Text12.Interaction = null;
			this.Text12.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text12.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			// 
			// Image2
			// 
			this.Image2 = new Stimulsoft.Report.Components.StiImage();
			this.Image2.BeforePrint += new System.EventHandler(this.Image2_BeforePrint);
			this.Image2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(14.2, 0.47, 3.57, 0.6);
			this.Image2.DataColumn = "DevicePropertiesData.HeaderLogoBytes";
			this.Image2.Guid = "2eef67aef2fb4f429ec72fb1227d1dc9";
			this.Image2.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
			this.Image2.ImageBytes = null;
			this.Image2.Name = "Image2";
			this.Image2.Stretch = true;
			this.Image2.Interaction = null;
			this.Image2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.Image2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// Text42
			// 
			this.Text42 = new Stimulsoft.Report.Components.StiText();
			this.Text42.GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text42__GetBookmark);
			this.Text42.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text42__GetValue);
			this.Text42.BeforePrint += new System.EventHandler(this.Text42_BeforePrint);
			this.Text42.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.6, 14, 0.5);
			this.Text42.ComponentStyle = "HeadlineStyle";
			this.Text42.Guid = "f9f28d02f5314a60939fa761a4e28e0f";
			this.Text42.Name = "Text42";
			this.Text42.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
			this.Text42.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.Text42.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.Text42.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text42.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
			this.Text42.Indicator = null;
			this.Text42.Interaction = null;
			this.Text42.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
			this.Text42.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			// 
			// HorizontalLinePrimitive2
			// 
			this.HorizontalLinePrimitive2 = new Stimulsoft.Report.Components.StiHorizontalLinePrimitive();
			this.HorizontalLinePrimitive2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 1.1, 17.8, 0.0254);
			this.HorizontalLinePrimitive2.Guid = "12b2bae5d9aa4d5e9c975e638a1327b8";
			this.HorizontalLinePrimitive2.Name = "HorizontalLinePrimitive2";
			this.HorizontalLinePrimitive2.EndCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, System.Drawing.Color.Black);
			this.HorizontalLinePrimitive2.Interaction = null;
			this.HorizontalLinePrimitive2.StartCap = new Stimulsoft.Base.Drawing.StiCap(10, Stimulsoft.Base.Drawing.StiCapStyle.None, 10, true, System.Drawing.Color.Black);
			this.PageHeaderBand1.Interaction = null;
			// 
			// PageFooterBand2
			// 
			this.PageFooterBand2 = new Stimulsoft.Report.Components.StiPageFooterBand();
			this.PageFooterBand2.Guid = "fe8737a263bf470bbee746b66920e80b";
			this.PageFooterBand2.Name = "PageFooterBand2";
			this.PageFooterBand2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 25.7, 17.8, 1.2);
			this.PageFooterBand2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.PageFooterBand2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// Text118
			// 
			this.Text118 = new Stimulsoft.Report.Components.StiText();
			this.Text118.BeforePrint += new System.EventHandler(this.Text118_BeforePrint);
			this.Text118.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(12.05, 0.45, 5.7, 0.5);
			this.Text118.ComponentStyle = "PageFooterStyle";
			this.Text118.Guid = "0620bc704c0b4cea9eccb00ebe69d605";
			this.Text118.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Right;
			this.Text118.Name = "Text118";
			this.Text118.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
			this.Text118.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.Text118.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.Text118.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text118.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.Text118.Indicator = null;
			this.Text118.Interaction = null;
			this.Text118.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text118.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			// 
			// PageFooterLeftBlockText
			// 
			this.PageFooterLeftBlockText = new Stimulsoft.Report.Components.StiText();
			this.PageFooterLeftBlockText.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.PageFooterLeftBlockText__GetValue);
			this.PageFooterLeftBlockText.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 5.4, 0.6);
			this.PageFooterLeftBlockText.ComponentStyle = "PageFooterStyle";
			this.PageFooterLeftBlockText.Guid = "ccda0f56eefc4080a1a9ff684ea0296b";
			this.PageFooterLeftBlockText.Name = "PageFooterLeftBlockText";
			this.PageFooterLeftBlockText.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
			this.PageFooterLeftBlockText.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.PageFooterLeftBlockText.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.PageFooterLeftBlockText.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.PageFooterLeftBlockText.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.PageFooterLeftBlockText.Indicator = null;
			this.PageFooterLeftBlockText.Interaction = null;
			this.PageFooterLeftBlockText.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.PageFooterLeftBlockText.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			// 
			// Text14
			// 
			this.Text14 = new Stimulsoft.Report.Components.StiText();
			this.Text14.BeforePrint += new System.EventHandler(this.Text14_BeforePrint);
			this.Text14.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(6.2, 0.4, 5.4, 0.6);
			this.Text14.ComponentStyle = "PageFooterStyle";
			this.Text14.Guid = "c9790f4a197f4f63842b27a36defa4d2";
			this.Text14.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
			this.Text14.Name = "Text14";
			this.Text14.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
			this.Text14.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.Text14.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.Text14.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text14.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.Text14.Indicator = null;
			this.Text14.Interaction = null;
			this.Text14.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.Text14.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.PageFooterBand2.Interaction = null;
			// 
			// ReportTitleBand2
			// 
			this.ReportTitleBand2 = new Stimulsoft.Report.Components.StiReportTitleBand();
			this.ReportTitleBand2.Name = "ReportTitleBand2";
			this.ReportTitleBand2.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 2.4, 17.8, 0.7);
			this.ReportTitleBand2.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.ReportTitleBand2.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// Text1
			// 
			this.Text1 = new Stimulsoft.Report.Components.StiText();
			this.Text1.GetBookmark += new Stimulsoft.Report.Events.StiValueEventHandler(this.Text1__GetBookmark);
			this.Text1.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.Text1__GetValue);
			this.Text1.BeforePrint += new System.EventHandler(this.Text1_BeforePrint);
			this.Text1.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.2, 17.8, 0.5);
			this.Text1.ComponentStyle = "HeadlineStyle";
			this.Text1.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Bottom;
			this.Text1.Guid = "9a8481a28dd5484a8acfca6c78347b14";
			this.Text1.Name = "Text1";
			this.Text1.Type = Stimulsoft.Report.Components.StiSystemTextType.Expression;
			this.Text1.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.Text1.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.Text1.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.Text1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
			this.Text1.Indicator = null;
			this.Text1.Interaction = null;
			this.Text1.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
			this.Text1.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, false, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.ReportTitleBand2.Interaction = null;
			// 
			// RampUpTimeContainer_DataBand
			// 
			this.RampUpTimeContainer_DataBand = new Stimulsoft.Report.Components.StiDataBand();
			this.RampUpTimeContainer_DataBand.CanBreak = true;
			this.RampUpTimeContainer_DataBand.CanShrink = true;
			this.RampUpTimeContainer_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 3.9, 17.8, 25.8);
			this.RampUpTimeContainer_DataBand.Name = "RampUpTimeContainer_DataBand";
			this.RampUpTimeContainer_DataBand.Sort = new string[0];
			this.RampUpTimeContainer_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.RampUpTimeContainer_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// RampUpTime_Panel
			// 
			this.RampUpTime_Panel = new Stimulsoft.Report.Components.StiPanel();
			this.RampUpTime_Panel.CanBreak = true;
			this.RampUpTime_Panel.CanGrow = true;
			this.RampUpTime_Panel.CanShrink = true;
			this.RampUpTime_Panel.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 17.8, 25.8);
			this.RampUpTime_Panel.DockStyle = Stimulsoft.Report.Components.StiDockStyle.Left;
			this.RampUpTime_Panel.GrowToHeight = true;
			this.RampUpTime_Panel.Name = "RampUpTime_Panel";
			this.RampUpTime_Panel.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.RampUpTime_Panel.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// CalculationDetails_HeaderBand
			// 
			this.CalculationDetails_HeaderBand = new Stimulsoft.Report.Components.StiHeaderBand();
			this.CalculationDetails_HeaderBand.Guid = "9bc56a14a5ed46a0be3db8445ca89fbe";
			this.CalculationDetails_HeaderBand.Name = "CalculationDetails_HeaderBand";
			this.CalculationDetails_HeaderBand.PrintOnAllPages = false;
			this.CalculationDetails_HeaderBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 17.8, 0.8);
			this.CalculationDetails_HeaderBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.CalculationDetails_HeaderBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// CalculationDetailsHeader_Text
			// 
			this.CalculationDetailsHeader_Text = new Stimulsoft.Report.Components.StiText();
			this.CalculationDetailsHeader_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.CalculationDetailsHeader_Text__GetValue);
			this.CalculationDetailsHeader_Text.CanGrow = true;
			this.CalculationDetailsHeader_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 17.8, 0.4);
			this.CalculationDetailsHeader_Text.ComponentStyle = "StoneLightHeaderStyle";
			this.CalculationDetailsHeader_Text.GrowToHeight = true;
			this.CalculationDetailsHeader_Text.Guid = "bd3250d8114247ff90ec9771c5b29fb8";
			this.CalculationDetailsHeader_Text.Name = "CalculationDetailsHeader_Text";
			this.CalculationDetailsHeader_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
			this.CalculationDetailsHeader_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.CalculationDetailsHeader_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.CalculationDetailsHeader_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
			this.CalculationDetailsHeader_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.CalculationDetailsHeader_Text.Indicator = null;
			this.CalculationDetailsHeader_Text.Interaction = null;
			this.CalculationDetailsHeader_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
			this.CalculationDetailsHeader_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.CalculationDetailsHeader_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.CalculationDetails_HeaderBand.Interaction = null;
			// 
			// CalculationDetails_DataBand
			// 
			this.CalculationDetails_DataBand = new Stimulsoft.Report.Components.StiDataBand();
			this.CalculationDetails_DataBand.BusinessObjectGuid = "2deae547f4a6486793a0a99e5dbcbc52";
			this.CalculationDetails_DataBand.Guid = "ef143d5e52694657a4d301cfbe0b94b5";
			this.CalculationDetails_DataBand.Name = "CalculationDetails_DataBand";
			this.CalculationDetails_DataBand.Sort = new string[0];
			this.CalculationDetails_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 2, 17.8, 0.5);
			this.CalculationDetails_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.CalculationDetails_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// CalculatedDescription_Text
			// 
			this.CalculatedDescription_Text = new Stimulsoft.Report.Components.StiText();
			this.CalculatedDescription_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.CalculatedDescription_Text__GetValue);
			this.CalculatedDescription_Text.CanGrow = true;
			this.CalculatedDescription_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(2.6, 0, 10.8, 0.5);
			this.CalculatedDescription_Text.ComponentStyle = "LeftCellStyle_Inner";
			this.CalculatedDescription_Text.GrowToHeight = true;
			this.CalculatedDescription_Text.Name = "CalculatedDescription_Text";
			this.CalculatedDescription_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
			this.CalculatedDescription_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.CalculatedDescription_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.CalculatedDescription_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
			this.CalculatedDescription_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.CalculatedDescription_Text.Indicator = null;
			this.CalculatedDescription_Text.Interaction = null;
			this.CalculatedDescription_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
			this.CalculatedDescription_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.CalculatedDescription_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			// 
			// CalculatedUnit_Text
			// 
			this.CalculatedUnit_Text = new Stimulsoft.Report.Components.StiText();
			this.CalculatedUnit_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.CalculatedUnit_Text__GetValue);
			this.CalculatedUnit_Text.CanGrow = true;
			this.CalculatedUnit_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(13.4, 0, 2, 0.5);
			this.CalculatedUnit_Text.ComponentStyle = "RightCellStyle";
			this.CalculatedUnit_Text.GrowToHeight = true;
			this.CalculatedUnit_Text.Guid = "67846f9f859f45a4859779c946e28c69";
			this.CalculatedUnit_Text.Name = "CalculatedUnit_Text";
			this.CalculatedUnit_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
			this.CalculatedUnit_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.CalculatedUnit_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.CalculatedUnit_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.CalculatedUnit_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.CalculatedUnit_Text.Indicator = null;
			this.CalculatedUnit_Text.Interaction = null;
			this.CalculatedUnit_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
			this.CalculatedUnit_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.CalculatedUnit_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			// 
			// CalculatedValue_Text
			// 
			this.CalculatedValue_Text = new Stimulsoft.Report.Components.StiText();
			this.CalculatedValue_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.CalculatedValue_Text__GetValue);
			this.CalculatedValue_Text.CanGrow = true;
			this.CalculatedValue_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(15.4, 0, 2.4, 0.5);
			this.CalculatedValue_Text.ComponentStyle = "RightCellStyle";
			this.CalculatedValue_Text.GrowToHeight = true;
			this.CalculatedValue_Text.Guid = "908fcef902914c9b956985fefe9fb7cf";
			this.CalculatedValue_Text.Name = "CalculatedValue_Text";
			this.CalculatedValue_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
			this.CalculatedValue_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.CalculatedValue_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.CalculatedValue_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.CalculatedValue_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.CalculatedValue_Text.Indicator = null;
			this.CalculatedValue_Text.Interaction = null;
			this.CalculatedValue_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
			this.CalculatedValue_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.CalculatedValue_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			// 
			// CalculatedSymbol_Text
			// 
			this.CalculatedSymbol_Text = new Stimulsoft.Report.Components.StiText();
			this.CalculatedSymbol_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.CalculatedSymbol_Text__GetValue);
			this.CalculatedSymbol_Text.AllowHtmlTags = true;
			this.CalculatedSymbol_Text.CanGrow = true;
			this.CalculatedSymbol_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0, 2.6, 0.5);
			this.CalculatedSymbol_Text.ComponentStyle = "LeftCellStyle";
			this.CalculatedSymbol_Text.GrowToHeight = true;
			this.CalculatedSymbol_Text.Guid = "824041950b694dd899c0051a37ef4e22";
			this.CalculatedSymbol_Text.Name = "CalculatedSymbol_Text";
			this.CalculatedSymbol_Text.TextQuality = Stimulsoft.Report.Components.StiTextQuality.Wysiwyg;
			this.CalculatedSymbol_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
			this.CalculatedSymbol_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.CalculatedSymbol_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.CalculatedSymbol_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
			this.CalculatedSymbol_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.CalculatedSymbol_Text.Indicator = null;
			this.CalculatedSymbol_Text.Interaction = null;
			this.CalculatedSymbol_Text.Margins = new Stimulsoft.Report.Components.StiMargins(2, 0, 0, 0);
			this.CalculatedSymbol_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.CalculatedSymbol_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.CalculationDetails_DataBand.DataSourceName = null;
			this.CalculationDetails_DataBand.Interaction = null;
			// 
			// ChartList_DataBand
			// 
			this.ChartList_DataBand = new Stimulsoft.Report.Components.StiDataBand();
			this.ChartList_DataBand.BusinessObjectGuid = "174cde0d7e6b4fa4bf4e393c34a66caf";
			this.ChartList_DataBand.CanShrink = true;
			this.ChartList_DataBand.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 3.3, 17.8, 7);
			this.ChartList_DataBand.Name = "ChartList_DataBand";
			this.ChartList_DataBand.Sort = new string[0];
			this.ChartList_DataBand.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.ChartList_DataBand.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// ChartListChart_Image
			// 
			this.ChartListChart_Image = new Stimulsoft.Report.Components.StiImage();
			this.ChartListChart_Image.CanShrink = true;
			this.ChartListChart_Image.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.8, 17.8, 7);
			this.ChartListChart_Image.DataColumn = "ReportObject.ChartList.DataRows.Chart";
			this.ChartListChart_Image.GrowToHeight = true;
			this.ChartListChart_Image.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(68)))), ((int)(((byte)(114)))), ((int)(((byte)(196)))));
			this.ChartListChart_Image.ImageBytes = null;
			this.ChartListChart_Image.Name = "ChartListChart_Image";
			this.ChartListChart_Image.Stretch = true;
			this.ChartListChart_Image.Interaction = null;
			this.ChartListChart_Image.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.ChartListChart_Image.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			// 
			// ChartListHint_Text
			// 
			this.ChartListHint_Text = new Stimulsoft.Report.Components.StiText();
			this.ChartListHint_Text.GetValue += new Stimulsoft.Report.Events.StiGetValueEventHandler(this.ChartListHint_Text__GetValue);
			this.ChartListHint_Text.CanGrow = true;
			this.ChartListHint_Text.CanShrink = true;
			this.ChartListHint_Text.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(0, 0.4, 17.8, 0.4);
			this.ChartListHint_Text.ComponentStyle = "TextContentStyle";
			this.ChartListHint_Text.Name = "ChartListHint_Text";
			this.ChartListHint_Text.Type = Stimulsoft.Report.Components.StiSystemTextType.DataColumn;
			this.ChartListHint_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.ChartListHint_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.ChartListHint_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.ChartListHint_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.ChartListHint_Text.Indicator = null;
			this.ChartListHint_Text.Interaction = null;
			this.ChartListHint_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.ChartListHint_Text.TextOptions = new Stimulsoft.Base.Drawing.StiTextOptions(false, false, true, 0F, System.Drawing.Text.HotkeyPrefix.None, System.Drawing.StringTrimming.None);
			this.ChartList_DataBand.DataSourceName = null;
			this.ChartList_DataBand.Interaction = null;
			this.RampUpTime_Panel.Interaction = null;
			this.RampUpTimeContainer_DataBand.Interaction = null;
			this.Page2.Interaction = null;
			// 
			// Page2_Watermark
			// 
			this.Page2_Watermark = new Stimulsoft.Report.Components.StiWatermark();
			this.Page2_Watermark.Font = new System.Drawing.Font("Microsoft Sans Serif", 100F);
			this.Page2_Watermark.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))));
			this.ReportResources.Add(new Stimulsoft.Report.StiReportResource("BrakingResistorDataChart_Image.res", "BrakingResistorDataChart_Image", "Image"));
			// 
			// TextContentStyle
			// 
			this.StyleTextContentStyle = new Stimulsoft.Report.StiStyle();
			this.StyleTextContentStyle.Name = "TextContentStyle";
			this.StyleTextContentStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleTextContentStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleTextContentStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleTextContentStyle.Image = null;
			this.StyleTextContentStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleTextContentStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// TextContentStyleBold
			// 
			this.StyleTextContentStyleBold = new Stimulsoft.Report.StiStyle();
			this.StyleTextContentStyleBold.Name = "TextContentStyleBold";
			this.StyleTextContentStyleBold.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleTextContentStyleBold.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleTextContentStyleBold.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleTextContentStyleBold.Image = null;
			this.StyleTextContentStyleBold.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleTextContentStyleBold.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// HeadlineStyle
			// 
			this.StyleHeadlineStyle = new Stimulsoft.Report.StiStyle();
			this.StyleHeadlineStyle.AllowUseVertAlignment = true;
			this.StyleHeadlineStyle.Description = "HeadlineStyle";
			this.StyleHeadlineStyle.Name = "HeadlineStyle";
			this.StyleHeadlineStyle.AllowUseHorAlignment = true;
			this.StyleHeadlineStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleHeadlineStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleHeadlineStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleHeadlineStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Bold);
			this.StyleHeadlineStyle.Image = null;
			this.StyleHeadlineStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleHeadlineStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(95)))), ((int)(((byte)(135))))));
			// 
			// GrayHeaderStyle
			// 
			this.StyleGrayHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StyleGrayHeaderStyle.AllowUseVertAlignment = true;
			this.StyleGrayHeaderStyle.Description = "GrayHeaderStyle";
			this.StyleGrayHeaderStyle.Name = "GrayHeaderStyle";
			this.StyleGrayHeaderStyle.AllowUseHorAlignment = true;
			this.StyleGrayHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleGrayHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))));
			this.StyleGrayHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(60)))), ((int)(((byte)(70)))), ((int)(((byte)(75))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleGrayHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleGrayHeaderStyle.Image = null;
			this.StyleGrayHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleGrayHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.White);
			// 
			// StoneLightHeaderStyle
			// 
			this.StyleStoneLightHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StyleStoneLightHeaderStyle.AllowUseVertAlignment = true;
			this.StyleStoneLightHeaderStyle.Description = "StoneLightHeaderStyle";
			this.StyleStoneLightHeaderStyle.Name = "StoneLightHeaderStyle";
			this.StyleStoneLightHeaderStyle.AllowUseHorAlignment = true;
			this.StyleStoneLightHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleStoneLightHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
			this.StyleStoneLightHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Right | Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleStoneLightHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleStoneLightHeaderStyle.Image = null;
			this.StyleStoneLightHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleStoneLightHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// TopLeftCellStyle
			// 
			this.StyleTopLeftCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleTopLeftCellStyle.AllowUseVertAlignment = true;
			this.StyleTopLeftCellStyle.Name = "TopLeftCellStyle";
			this.StyleTopLeftCellStyle.AllowUseHorAlignment = true;
			this.StyleTopLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleTopLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleTopLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleTopLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleTopLeftCellStyle.Image = null;
			this.StyleTopLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleTopLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// LeftCellStyle
			// 
			this.StyleLeftCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleLeftCellStyle.AllowUseVertAlignment = true;
			this.StyleLeftCellStyle.Name = "LeftCellStyle";
			this.StyleLeftCellStyle.AllowUseHorAlignment = true;
			this.StyleLeftCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleLeftCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
			this.StyleLeftCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleLeftCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleLeftCellStyle.Image = null;
			this.StyleLeftCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleLeftCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// RightCellStyle
			// 
			this.StyleRightCellStyle = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle.AllowUseVertAlignment = true;
			this.StyleRightCellStyle.Name = "RightCellStyle";
			this.StyleRightCellStyle.AllowUseHorAlignment = true;
			this.StyleRightCellStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleRightCellStyle.Image = null;
			this.StyleRightCellStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// PageHeaderStyle
			// 
			this.StylePageHeaderStyle = new Stimulsoft.Report.StiStyle();
			this.StylePageHeaderStyle.AllowUseVertAlignment = true;
			this.StylePageHeaderStyle.Description = "PageHeaderStyle";
			this.StylePageHeaderStyle.Name = "PageHeaderStyle";
			this.StylePageHeaderStyle.AllowUseHorAlignment = true;
			this.StylePageHeaderStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Bottom;
			this.StylePageHeaderStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StylePageHeaderStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(77)))), ((int)(((byte)(184)))), ((int)(((byte)(211))))), 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StylePageHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 11F);
			this.StylePageHeaderStyle.Image = null;
			this.StylePageHeaderStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StylePageHeaderStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// PageFooterStyle
			// 
			this.StylePageFooterStyle = new Stimulsoft.Report.StiStyle();
			this.StylePageFooterStyle.AllowUseVertAlignment = true;
			this.StylePageFooterStyle.Description = "PageFooterStyle";
			this.StylePageFooterStyle.Name = "PageFooterStyle";
			this.StylePageFooterStyle.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StylePageFooterStyle.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StylePageFooterStyle.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StylePageFooterStyle.Font = new System.Drawing.Font("Microsoft YaHei", 7F);
			this.StylePageFooterStyle.Image = null;
			this.StylePageFooterStyle.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StylePageFooterStyle.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// RightCellStyle_Center
			// 
			this.StyleRightCellStyle_Center = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle_Center.AllowUseVertAlignment = true;
			this.StyleRightCellStyle_Center.Name = "RightCellStyle_Center";
			this.StyleRightCellStyle_Center.AllowUseHorAlignment = true;
			this.StyleRightCellStyle_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
			this.StyleRightCellStyle_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleRightCellStyle_Center.Image = null;
			this.StyleRightCellStyle_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// RightCellStyle_Th
			// 
			this.StyleRightCellStyle_Th = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle_Th.AllowUseVertAlignment = true;
			this.StyleRightCellStyle_Th.Name = "RightCellStyle_Th";
			this.StyleRightCellStyle_Th.AllowUseHorAlignment = true;
			this.StyleRightCellStyle_Th.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle_Th.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle_Th.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle_Th.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleRightCellStyle_Th.Image = null;
			this.StyleRightCellStyle_Th.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle_Th.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// RightCellStyle_Th_Inner
			// 
			this.StyleRightCellStyle_Th_Inner = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle_Th_Inner.AllowUseVertAlignment = true;
			this.StyleRightCellStyle_Th_Inner.Name = "RightCellStyle_Th_Inner";
			this.StyleRightCellStyle_Th_Inner.AllowUseHorAlignment = true;
			this.StyleRightCellStyle_Th_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle_Th_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle_Th_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle_Th_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleRightCellStyle_Th_Inner.Image = null;
			this.StyleRightCellStyle_Th_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle_Th_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// RightCellStyle_Th_Center
			// 
			this.StyleRightCellStyle_Th_Center = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle_Th_Center.AllowUseVertAlignment = true;
			this.StyleRightCellStyle_Th_Center.Name = "RightCellStyle_Th_Center";
			this.StyleRightCellStyle_Th_Center.AllowUseHorAlignment = true;
			this.StyleRightCellStyle_Th_Center.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
			this.StyleRightCellStyle_Th_Center.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle_Th_Center.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle_Th_Center.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle_Th_Center.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleRightCellStyle_Th_Center.Image = null;
			this.StyleRightCellStyle_Th_Center.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle_Th_Center.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// StoneLightHeaderStyle_TableSubHeader
			// 
			this.StyleStoneLightHeaderStyle_TableSubHeader = new Stimulsoft.Report.StiStyle();
			this.StyleStoneLightHeaderStyle_TableSubHeader.Description = "Style for table subheaders";
			this.StyleStoneLightHeaderStyle_TableSubHeader.Name = "StoneLightHeaderStyle_TableSubHeader";
			this.StyleStoneLightHeaderStyle_TableSubHeader.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleStoneLightHeaderStyle_TableSubHeader.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
			this.StyleStoneLightHeaderStyle_TableSubHeader.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleStoneLightHeaderStyle_TableSubHeader.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
			this.StyleStoneLightHeaderStyle_TableSubHeader.Image = null;
			this.StyleStoneLightHeaderStyle_TableSubHeader.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleStoneLightHeaderStyle_TableSubHeader.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// LeftCellStyle_Inner
			// 
			this.StyleLeftCellStyle_Inner = new Stimulsoft.Report.StiStyle();
			this.StyleLeftCellStyle_Inner.AllowUseVertAlignment = true;
			this.StyleLeftCellStyle_Inner.Name = "LeftCellStyle_Inner";
			this.StyleLeftCellStyle_Inner.AllowUseHorAlignment = true;
			this.StyleLeftCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleLeftCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
			this.StyleLeftCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleLeftCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleLeftCellStyle_Inner.Image = null;
			this.StyleLeftCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleLeftCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// LeftCellStyle_BorderTop
			// 
			this.StyleLeftCellStyle_BorderTop = new Stimulsoft.Report.StiStyle();
			this.StyleLeftCellStyle_BorderTop.AllowUseVertAlignment = true;
			this.StyleLeftCellStyle_BorderTop.Name = "LeftCellStyle_BorderTop";
			this.StyleLeftCellStyle_BorderTop.AllowUseHorAlignment = true;
			this.StyleLeftCellStyle_BorderTop.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleLeftCellStyle_BorderTop.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
			this.StyleLeftCellStyle_BorderTop.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleLeftCellStyle_BorderTop.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleLeftCellStyle_BorderTop.Image = null;
			this.StyleLeftCellStyle_BorderTop.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleLeftCellStyle_BorderTop.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// StoneLightHeaderStyle_TableSubHeader_Left
			// 
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left = new Stimulsoft.Report.StiStyle();
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Description = "Style for table subheaders left";
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Name = "StoneLightHeaderStyle_TableSubHeader_Left";
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(135)))), ((int)(((byte)(155)))), ((int)(((byte)(170))))));
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.Image = null;
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleStoneLightHeaderStyle_TableSubHeader_Left.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// RightCellStyle_Th_Top
			// 
			this.StyleRightCellStyle_Th_Top = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle_Th_Top.AllowUseVertAlignment = true;
			this.StyleRightCellStyle_Th_Top.Name = "RightCellStyle_Th_Top";
			this.StyleRightCellStyle_Th_Top.AllowUseHorAlignment = true;
			this.StyleRightCellStyle_Th_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle_Th_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle_Th_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left | Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle_Th_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F, System.Drawing.FontStyle.Bold);
			this.StyleRightCellStyle_Th_Top.Image = null;
			this.StyleRightCellStyle_Th_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle_Th_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// TextContentStyle2nd
			// 
			this.StyleTextContentStyle2nd = new Stimulsoft.Report.StiStyle();
			this.StyleTextContentStyle2nd.Name = "TextContentStyle2nd";
			this.StyleTextContentStyle2nd.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleTextContentStyle2nd.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.None, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleTextContentStyle2nd.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleTextContentStyle2nd.Image = null;
			this.StyleTextContentStyle2nd.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleTextContentStyle2nd.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Gray);
			// 
			// RightCellStyle_Inner
			// 
			this.StyleRightCellStyle_Inner = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle_Inner.AllowUseVertAlignment = true;
			this.StyleRightCellStyle_Inner.Name = "RightCellStyle_Inner";
			this.StyleRightCellStyle_Inner.AllowUseHorAlignment = true;
			this.StyleRightCellStyle_Inner.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle_Inner.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle_Inner.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Top, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle_Inner.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleRightCellStyle_Inner.Image = null;
			this.StyleRightCellStyle_Inner.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle_Inner.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// RightCellStyle_Top
			// 
			this.StyleRightCellStyle_Top = new Stimulsoft.Report.StiStyle();
			this.StyleRightCellStyle_Top.AllowUseVertAlignment = true;
			this.StyleRightCellStyle_Top.Name = "RightCellStyle_Top";
			this.StyleRightCellStyle_Top.AllowUseHorAlignment = true;
			this.StyleRightCellStyle_Top.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleRightCellStyle_Top.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
			this.StyleRightCellStyle_Top.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Left, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))), 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), false);
			this.StyleRightCellStyle_Top.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleRightCellStyle_Top.Image = null;
			this.StyleRightCellStyle_Top.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleRightCellStyle_Top.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			// 
			// LeftCellStyle_Center_Text
			// 
			this.StyleLeftCellStyle_Center_Text = new Stimulsoft.Report.StiStyle();
			this.StyleLeftCellStyle_Center_Text.AllowUseVertAlignment = true;
			this.StyleLeftCellStyle_Center_Text.Name = "LeftCellStyle_Center_Text";
			this.StyleLeftCellStyle_Center_Text.AllowUseHorAlignment = true;
			this.StyleLeftCellStyle_Center_Text.HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center;
			this.StyleLeftCellStyle_Center_Text.VertAlignment = Stimulsoft.Base.Drawing.StiVertAlignment.Center;
			this.StyleLeftCellStyle_Center_Text.Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(215)))), ((int)(((byte)(225)))), ((int)(((byte)(229))))));
			this.StyleLeftCellStyle_Center_Text.Border = new Stimulsoft.Base.Drawing.StiBorder(Stimulsoft.Base.Drawing.StiBorderSides.Bottom, System.Drawing.Color.White, 2, Stimulsoft.Base.Drawing.StiPenStyle.Solid, false, 4, new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black), true);
			this.StyleLeftCellStyle_Center_Text.Font = new System.Drawing.Font("Microsoft YaHei", 8F);
			this.StyleLeftCellStyle_Center_Text.Image = null;
			this.StyleLeftCellStyle_Center_Text.NegativeTextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Red);
			this.StyleLeftCellStyle_Center_Text.TextBrush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black);
			this.DataBandsUsedInPageTotals = new string[] {
        "CommonOverviewData.AxesInformationData.Rows>0",
        "CommonOverviewData.AxesInformationData.Rows==0",
        "MotionProfileDevicePropertiesData.TableData.MotionProfileData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values==0",
        "MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values==0"};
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
			this.PageFooterLeftBlockText.Page = this.Page2;
			this.PageFooterLeftBlockText.Parent = this.PageFooterBand2;
			this.Text14.Page = this.Page2;
			this.Text14.Parent = this.PageFooterBand2;
			this.ReportTitleBand2.Page = this.Page2;
			this.ReportTitleBand2.Parent = this.Page2;
			this.Text1.Page = this.Page2;
			this.Text1.Parent = this.ReportTitleBand2;
			this.RampUpTimeContainer_DataBand.Page = this.Page2;
			this.RampUpTimeContainer_DataBand.Parent = this.Page2;
			this.RampUpTime_Panel.Page = this.Page2;
			this.RampUpTime_Panel.Parent = this.RampUpTimeContainer_DataBand;
			this.CalculationDetails_HeaderBand.Page = this.Page2;
			this.CalculationDetails_HeaderBand.Parent = this.RampUpTime_Panel;
			this.CalculationDetailsHeader_Text.Page = this.Page2;
			this.CalculationDetailsHeader_Text.Parent = this.CalculationDetails_HeaderBand;
			this.CalculationDetails_DataBand.Page = this.Page2;
			this.CalculationDetails_DataBand.Parent = this.RampUpTime_Panel;
			this.CalculatedDescription_Text.Page = this.Page2;
			this.CalculatedDescription_Text.Parent = this.CalculationDetails_DataBand;
			this.CalculatedUnit_Text.Page = this.Page2;
			this.CalculatedUnit_Text.Parent = this.CalculationDetails_DataBand;
			this.CalculatedValue_Text.Page = this.Page2;
			this.CalculatedValue_Text.Parent = this.CalculationDetails_DataBand;
			this.CalculatedSymbol_Text.Page = this.Page2;
			this.CalculatedSymbol_Text.Parent = this.CalculationDetails_DataBand;
			this.ChartList_DataBand.Page = this.Page2;
			this.ChartList_DataBand.Parent = this.RampUpTime_Panel;
			this.ChartListChart_Image.Page = this.Page2;
			this.ChartListChart_Image.Parent = this.ChartList_DataBand;
			this.ChartListHint_Text.Page = this.Page2;
			this.ChartListHint_Text.Parent = this.ChartList_DataBand;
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
            this.PageFooterLeftBlockText,
            this.Text14});
			this.ReportTitleBand2.Components.Clear();
			this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1});
			this.CalculationDetails_HeaderBand.Components.Clear();
			this.CalculationDetails_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CalculationDetailsHeader_Text});
			this.CalculationDetails_DataBand.Components.Clear();
			this.CalculationDetails_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CalculatedDescription_Text,
            this.CalculatedUnit_Text,
            this.CalculatedValue_Text,
            this.CalculatedSymbol_Text});
			this.ChartList_DataBand.Components.Clear();
			this.ChartList_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.ChartListChart_Image,
            this.ChartListHint_Text});
            this.RampUpTime_Panel.Components.Clear();
            this.RampUpTime_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CalculationDetails_HeaderBand,
            this.CalculationDetails_DataBand,
            this.ChartList_DataBand});
			this.RampUpTimeContainer_DataBand.Components.Clear();
			this.RampUpTimeContainer_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.RampUpTime_Panel});
			this.Page2.Components.Clear();
			this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.RampUpTimeContainer_DataBand});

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
            this.StyleRightCellStyle_Th_Inner,
            this.StyleRightCellStyle_Th_Center,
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
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[])),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string))});
			this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
			this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]))});
			this.Dictionary.BusinessObjects.Add(this.LogoData);
			this.ReportObject.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool))});
			this.Dictionary.BusinessObjects.Add(this.ReportObject);
		}
		#endregion

		#region StiReport Designer generated code - do not modify
		public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
		{
			public DevicePropertiesDataBusinessObject()
			: base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null)
			{
			}

			public virtual byte[] HeaderLogoBytes
			{
				get
				{
					return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true)));
				}
			}
		
			public virtual string IdentifiableText
			{
				get
				{
					return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["IdentifiableText"], typeof(string), true)));
				}
			}
		}

		public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
		{
			public LogoDataBusinessObject()
			: base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null)
			{
			}

			public virtual byte[] Logo
			{
				get
				{
					return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Logo"], typeof(byte[]), true)));
				}
			}
		}

		public class ReportObjectBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
		{
			public GeneralLabelsBusinessObject GeneralLabels;

			public ArticleNumbersBusinessObject ArticleNumbers;

			public OverallStateBusinessObject OverallState;

			public ArticleDataBusinessObject ArticleData;

			public CalculationDetailsBusinessObject CalculationDetails;

			public ChartListBusinessObject ChartList;

			public TypeDescriptionBusinessObject TypeDescription;

			public MotorCurrentsBusinessObject MotorCurrents;

			public DeviceStatusMessagesBusinessObject DeviceStatusMessages;

			public SpecialProductPropertiesBusinessObject SpecialProductProperties;

			public ReportObjectBusinessObject()
			: base("ReportObject", "ReportObject", "ReportObject", "0e4b0f46bce54a0aa2292274f1f4d53c", null)
			{
				this.GeneralLabels = new GeneralLabelsBusinessObject();
				this.GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicText", "MotorCharacteristicText", "MotorCharacteristicText", typeof(string))});
				this.BusinessObjects.Add(this.GeneralLabels);
				this.ArticleNumbers = new ArticleNumbersBusinessObject();
				this.ArticleNumbers.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.ArticleNumbers);
				this.OverallState = new OverallStateBusinessObject();
				this.OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(byte[])),
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.OverallState);
				this.ArticleData = new ArticleDataBusinessObject();
				this.ArticleData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.ArticleData);
				this.CalculationDetails = new CalculationDetailsBusinessObject();
				this.CalculationDetails.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.CalculationDetails);
				this.ChartList = new ChartListBusinessObject();
				this.ChartList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.ChartList);
				this.TypeDescription = new TypeDescriptionBusinessObject();
				this.TypeDescription.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("TypeDescription", "TypeDescription", "TypeDescription", typeof(string)),
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.TypeDescription);
				this.MotorCurrents = new MotorCurrentsBusinessObject();
				this.MotorCurrents.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.MotorCurrents);
				this.DeviceStatusMessages = new DeviceStatusMessagesBusinessObject();
				this.DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(string))});
				this.BusinessObjects.Add(this.DeviceStatusMessages);
				this.SpecialProductProperties = new SpecialProductPropertiesBusinessObject();
				this.SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(string))});
				this.BusinessObjects.Add(this.SpecialProductProperties);
			}
			
			public virtual bool IsFilled
			{
				get
				{
					return ((bool)(Stimulsoft.Report.StiReport.ChangeType(this["IsFilled"], typeof(bool), true)));
				}
			}
			
			public class GeneralLabelsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public GeneralLabelsBusinessObject()
				: base("", "GeneralLabels", "GeneralLabels", "1e32bc0782c34c23920f5f6b5c444610", null)
				{
				}
				
				public virtual string GroupName
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["GroupName"], typeof(string), true)));
					}
				}
				
				public virtual string DeviceName
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceName"], typeof(string), true)));
					}
				}
				
				public virtual string DeviceNameText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DeviceNameText"], typeof(string), true)));
					}
				}
				
				public virtual string SpecialProductPropertiesText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["SpecialProductPropertiesText"], typeof(string), true)));
					}
				}
				
				public virtual string DetailedInformationText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailedInformationText"], typeof(string), true)));
					}
				}
				
				public virtual string MessagesText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MessagesText"], typeof(string), true)));
					}
				}
				
				public virtual string MotorCharacteristicsText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicsText"], typeof(string), true)));
					}
				}
				
				public virtual string MechanicalBrakeText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MechanicalBrakeText"], typeof(string), true)));
					}
				}
				
				public virtual string MotorCharacteristicText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["MotorCharacteristicText"], typeof(string), true)));
					}
				}
			}
			
			public class ArticleNumbersBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public DataDictionaryBusinessObject DataDictionary;
				
				public ArticleNumbersBusinessObject()
				: base("", "ArticleNumbers", "ArticleNumbers", "5511595404e040089d544067535468ca", null)
				{
					this.DataDictionary = new DataDictionaryBusinessObject();
					this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Item", "Item", "Item", typeof(string))});
					this.BusinessObjects.Add(this.DataDictionary);
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
				
				public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public ComparerBusinessObject Comparer;
					
					public KeysBusinessObject Keys;
					
					public ValuesBusinessObject Values;
					
					public DataDictionaryBusinessObject()
					: base("", "DataDictionary", "DataDictionary", "c452547184bd4f90a0ad14e68b87c3cc", null)
					{
						this.Comparer = new ComparerBusinessObject();
						this.BusinessObjects.Add(this.Comparer);
						this.Keys = new KeysBusinessObject();
						this.Keys.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
						this.BusinessObjects.Add(this.Keys);
						this.Values = new ValuesBusinessObject();
						this.Values.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Data", "Data", "Data", typeof(string)),
                        new Stimulsoft.Report.Dictionary.StiDataColumn("Count", "Count", "Count", typeof(int))});
						this.BusinessObjects.Add(this.Values);
					}
					
					public virtual string Key
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
						}
					}
					
					public virtual string Value
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
						}
					}
					
					public virtual int Count
					{
						get
						{
							return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
						}
					}
					
					public virtual string Item
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Item"], typeof(string), true)));
						}
					}
					
					public class ComparerBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
					{
						public ComparerBusinessObject()
						: base("", "Comparer", "Comparer", "5915b52a01ff42e89658160de5920778", null)
						{
						}
					}
					
					public class KeysBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
					{
						public KeysBusinessObject()
						: base("", "Keys", "Keys", "488291313f534019b417b10a1f8e46ff", null)
						{
						}
						
						public virtual string Data
						{
							get
							{
								return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
							}
						}
						
						public virtual int Count
						{
							get
							{
								return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
							}
						}
					}
					
					public class ValuesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
					{
						public ValuesBusinessObject()
						: base("", "Values", "Values", "7092038d104e46cbb5fbec87b0f27399", null)
						{
						}
						
						public virtual string Data
						{
							get
							{
								return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Data"], typeof(string), true)));
							}
						}
						
						public virtual int Count
						{
							get
							{
								return ((int)(Stimulsoft.Report.StiReport.ChangeType(this["Count"], typeof(int), true)));
							}
						}
					}
				}
			}
			
			public class OverallStateBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public OverallStateBusinessObject()
				: base("", "OverallState", "OverallState", "df6cf1f415b643a4b9dbc83c2d541e68", null)
				{
				}
				
				public virtual byte[] StateIcon
				{
					get
					{
						return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["StateIcon"], typeof(byte[]), true)));
					}
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
			}
			
			public class ArticleDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public DataRowsBusinessObject DataRows;
				
				public ArticleDataBusinessObject()
				: base("", "ArticleData", "ArticleData", "8a2611e8695143cb80cc6d85a647c56a", null)
				{
					this.DataRows = new DataRowsBusinessObject();
					this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("ArticleNumber", "ArticleNumber", "ArticleNumber", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string))});
					this.BusinessObjects.Add(this.DataRows);
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
				
				public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public DataRowsBusinessObject()
					: base("", "DataRows", "DataRows", "f00087eefed9451a8e4adfc0fd24562a", null)
					{
					}
					
					public virtual byte[] Icon
					{
						get
						{
							return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(byte[]), true)));
						}
					}
					
					public virtual string ArticleNumber
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["ArticleNumber"], typeof(string), true)));
						}
					}
					
					public virtual string Description
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
						}
					}
				}
			}
			
			public class CalculationDetailsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public DataRowsBusinessObject DataRows;
				
				public CalculationDetailsBusinessObject()
				: base("", "CalculationDetails", "CalculationDetails", "0f4ce17a56a34fef80a4c3c1fb95b1e0", null)
				{
					this.DataRows = new DataRowsBusinessObject();
					this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Description", "Description", "Description", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Unit", "Unit", "Unit", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
					this.BusinessObjects.Add(this.DataRows);
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
				
				public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public DataRowsBusinessObject()
					: base("", "DataRows", "DataRows", "2deae547f4a6486793a0a99e5dbcbc52", null)
					{
					}
					
					public virtual string Symbol
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true)));
						}
					}
					
					public virtual string Description
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Description"], typeof(string), true)));
						}
					}
					
					public virtual string Unit
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Unit"], typeof(string), true)));
						}
					}
					
					public virtual string Value
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
						}
					}
				}
			}
			
			public class ChartListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public DataRowsBusinessObject DataRows;
				
				public ChartListBusinessObject()
				: base("", "ChartList", "ChartList", "616c24d63bf74873ad1b82c9c4bda37c", null)
				{
					this.DataRows = new DataRowsBusinessObject();
					this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Hint", "Hint", "Hint", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(byte[]))});
					this.BusinessObjects.Add(this.DataRows);
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
				
				public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public DataRowsBusinessObject()
					: base("", "DataRows", "DataRows", "174cde0d7e6b4fa4bf4e393c34a66caf", null)
					{
					}
					
					public virtual string Hint
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Hint"], typeof(string), true)));
						}
					}
					
					public virtual byte[] Chart
					{
						get
						{
							return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Chart"], typeof(byte[]), true)));
						}
					}
				}
			}
			
			public class TypeDescriptionBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public TypeDescriptionBusinessObject()
				: base("", "TypeDescription", "TypeDescription", "ae99ca2865dd4ac9a83245805b0402a6", null)
				{
				}
				
				public virtual string TypeDescription
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["TypeDescription"], typeof(string), true)));
					}
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
			}
			
			public class MotorCurrentsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public DataRowsBusinessObject DataRows;
				
				public MotorCurrentsBusinessObject()
				: base("", "MotorCurrents", "MotorCurrents", "fcb05ea4515a48b2902a7241bbd89ef5", null)
				{
					this.DataRows = new DataRowsBusinessObject();
					this.DataRows.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Symbol", "Symbol", "Symbol", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Name", "Name", "Name", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
					this.BusinessObjects.Add(this.DataRows);
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
				
				public class DataRowsBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public DataRowsBusinessObject()
					: base("", "DataRows", "DataRows", "fd37beba2cfd4dee9ef9c2bbf8a53984", null)
					{
					}
					
					public virtual string Symbol
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Symbol"], typeof(string), true)));
						}
					}
					
					public virtual string Name
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Name"], typeof(string), true)));
						}
					}
					
					public virtual string Value
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
						}
					}
				}
			}
			
			public class DeviceStatusMessagesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public MessageListBusinessObject MessageList;
				
				public DeviceStatusMessagesBusinessObject()
				: base("", "DeviceStatusMessages", "DeviceStatusMessages", "4481ec1b971549b490ad7118a6bae7f6", null)
				{
					this.MessageList = new MessageListBusinessObject();
					this.MessageList.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Label", "Label", "Label", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Icon", "Icon", "Icon", typeof(byte[])),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Details", "Details", "Details", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Type", "Type", "Type", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Source", "Source", "Source", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Created", "Created", "Created", typeof(string))});
					this.BusinessObjects.Add(this.MessageList);
				}
				
				public virtual string DetailsLabel
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["DetailsLabel"], typeof(string), true)));
					}
				}
				
				public class MessageListBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public MessageListBusinessObject()
					: base("", "MessageList", "MessageList", "8c6b92fac00d413d83387533ec328e2e", null)
					{
					}
					
					public virtual string Label
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Label"], typeof(string), true)));
						}
					}
					
					public virtual byte[] Icon
					{
						get
						{
							return ((byte[])(Stimulsoft.Report.StiReport.ChangeType(this["Icon"], typeof(byte[]), true)));
						}
					}
					
					public virtual string Details
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Details"], typeof(string), true)));
						}
					}
					
					public virtual string Type
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Type"], typeof(string), true)));
						}
					}
					
					public virtual string Source
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Source"], typeof(string), true)));
						}
					}
					
					public virtual string Created
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Created"], typeof(string), true)));
						}
					}
				}
			}
			
			public class SpecialProductPropertiesBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
			{
				public DataDictionaryBusinessObject DataDictionary;
				
				public SpecialProductPropertiesBusinessObject()
				: base("", "SpecialProductProperties", "SpecialProductProperties", "4255ab915d154793abc8be6e358a58fb", null)
				{
					this.DataDictionary = new DataDictionaryBusinessObject();
					this.DataDictionary.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Key", "Key", "Key", typeof(string)),
                    new Stimulsoft.Report.Dictionary.StiDataColumn("Value", "Value", "Value", typeof(string))});
					this.BusinessObjects.Add(this.DataDictionary);
				}
				
				public virtual string HeaderText
				{
					get
					{
						return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["HeaderText"], typeof(string), true)));
					}
				}
				
				public class DataDictionaryBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
				{
					public DataDictionaryBusinessObject()
					: base("", "DataDictionary", "DataDictionary", "6079e0fde0784451b386b12fc2915535", null)
					{
					}
					
					public virtual string Key
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Key"], typeof(string), true)));
						}
					}
					
					public virtual string Value
					{
						get
						{
							return ((string)(Stimulsoft.Report.StiReport.ChangeType(this["Value"], typeof(string), true)));
						}
					}
				}
			}
		}
        #endregion
	}
}
