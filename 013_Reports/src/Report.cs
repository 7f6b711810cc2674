/*
 * Defines a Stimulsoft report whose component fields, named styles and business-object data
 * sources are tied to event handlers that supply text, bookmarks, hyperlinks and tags while the
 * report renders. Data moves from OverviewPropertiesData and DevicePropertiesData into e.Value of
 * GetValue and GetBookmark events. Values are passed through
 * StiGeneralFormatService.CorrectNegativeZero and the report's ToString on the way. BeforePrint
 * handlers stamp fixed tag strings on header and footer components. Conditions handlers set
 * Enabled to false on their sender when a section's HeaderText is null or DBNull, or, for the
 * WithMechanics page, when Mode converts to 1. Apart from the current date in the footer, the
 * handlers read only the business-object fields, so those must hold data before rendering.
 */
namespace Reports
{
	using System;
	using System.Web;
	using System.Drawing.Drawing2D;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Engine;
	using System.Drawing.Printing;
	using Stimulsoft.Base.Drawing;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Components.Table;
	using Stimulsoft.Report.Events;
	
	public partial class Report : Stimulsoft.Report.StiReport
	{
		/// <summary>
		/// Components of the WithMechanics page. Handlers such as Text12_BeforePrint and
		/// Image2_BeforePrint write to these fields directly rather than through the sender, so
		/// each field must reference its live component before that component's events fire.
		/// </summary>
		public Stimulsoft.Report.Components.StiPage WithMechanics;
		public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
		public Stimulsoft.Report.Components.StiText Text12;
		public Stimulsoft.Report.Components.StiImage Image2;
		public Stimulsoft.Report.Components.StiText Text42;
		public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
		public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
		public Stimulsoft.Report.Components.StiText Text13;
		public Stimulsoft.Report.Components.StiText Text14;
		public Stimulsoft.Report.Components.StiText Text118;
		public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
		public Stimulsoft.Report.Components.StiText Text1;
		public Stimulsoft.Report.Components.StiImage Image4;
		public Stimulsoft.Report.Components.StiHeaderBand HeaderBand2;
		public Stimulsoft.Report.Components.StiText Text5;
		public Stimulsoft.Report.Components.StiDataBand DataBand2;
		public Stimulsoft.Report.Components.StiPanel Panel4;
		public Stimulsoft.Report.Components.StiPanel Panel1;
		public Stimulsoft.Report.Components.StiDataBand DataBand3;
		public Stimulsoft.Report.Components.StiText Text27;
		public Stimulsoft.Report.Components.StiPanel Panel10;
		public Stimulsoft.Report.Components.Table.StiTable Table2;
		public Stimulsoft.Report.Components.Table.StiTableCell Table2_Cell1;
		public Stimulsoft.Report.Components.Table.StiTableCell Table2_Cell2;
		public Stimulsoft.Report.Components.Table.StiTableCell Table2_Cell3;
		public Stimulsoft.Report.Components.StiPanel Panel2;
		public Stimulsoft.Report.Components.StiDataBand DataBand7;
		public Stimulsoft.Report.Components.StiText Text17;
		public Stimulsoft.Report.Components.StiPanel Panel3;
		public Stimulsoft.Report.Components.Table.StiTable Table4;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell1;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell2;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell3;
		public Stimulsoft.Report.Components.StiDataBand DataBand6;
		public Stimulsoft.Report.Components.StiText Text18;
		public Stimulsoft.Report.Components.StiPanel Panel16;
		public Stimulsoft.Report.Components.Table.StiTable Table1;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell1;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell2;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell3;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell4;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell5;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell6;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell7;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell8;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell9;
		public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell10;
		public Stimulsoft.Report.Components.StiPanel Panel15;
		public Stimulsoft.Report.Components.StiDataBand DataBand11;
		public Stimulsoft.Report.Components.StiText Text19;
		public Stimulsoft.Report.Components.StiPanel Panel17;
		public Stimulsoft.Report.Components.Table.StiTable Table5;
		public Stimulsoft.Report.Components.Table.StiTableCell Table5_Cell1;
		public Stimulsoft.Report.Components.Table.StiTableCell Table5_Cell2;
		public Stimulsoft.Report.Components.StiPanel MotorConverterDataPanel;
		public Stimulsoft.Report.Components.StiPanel Panel11;
		public Stimulsoft.Report.Components.StiText Text6;
		public Stimulsoft.Report.Components.StiText Text2;
		public Stimulsoft.Report.Components.StiPanel Panel8;
		public Stimulsoft.Report.Components.StiImage Image5;
		public Stimulsoft.Report.Components.StiPanel Panel5;
		public Stimulsoft.Report.Components.StiDataBand DataBand1;
		public Stimulsoft.Report.Components.StiText Text7;
		public Stimulsoft.Report.Components.StiPanel Panel6;
		public Stimulsoft.Report.Components.Table.StiTable Table3;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell1;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell2;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell3;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell4;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell5;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell6;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell7;
		public Stimulsoft.Report.Components.Table.StiTableCell Table3_Cell8;
		public Stimulsoft.Report.Components.StiImage Image8;
		public Stimulsoft.Report.Components.StiText Text3;
		public Stimulsoft.Report.Components.StiPanel Panel7;
		public Stimulsoft.Report.Components.StiImage Image6;
		public Stimulsoft.Report.Components.StiPanel Panel9;
		public Stimulsoft.Report.Components.StiDataBand DataBand8;
		public Stimulsoft.Report.Components.StiText Text10;
		public Stimulsoft.Report.Components.StiPanel Panel31;
		public Stimulsoft.Report.Components.Table.StiTable Table10;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell25;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell26;
		public Stimulsoft.Report.Components.StiImage Image7;
		public Stimulsoft.Report.Components.StiText Text4;
		public Stimulsoft.Report.Components.StiPanel MotorCurvePanel;
		public Stimulsoft.Report.Components.StiText Text11;
		public Stimulsoft.Report.Components.StiPanel Panel34;
		public Stimulsoft.Report.Components.StiDataBand DataBand9;
		public Stimulsoft.Report.Components.StiText Text16;
		public Stimulsoft.Report.Components.StiPanel Panel35;
		public Stimulsoft.Report.Components.Table.StiTable Table11;
		public Stimulsoft.Report.Components.Table.StiTableCell Table11_Cell1;
		public Stimulsoft.Report.Components.Table.StiTableCell Table11_Cell2;
		public Stimulsoft.Report.Components.Table.StiTableCell Table11_Cell3;
		public Stimulsoft.Report.Components.Table.StiTableCell Table11_Cell4;
		public Stimulsoft.Report.Components.Table.StiTableCellImage Table11_Cell5;
		public Stimulsoft.Report.Components.Table.StiTableCell Table11_Cell6;
		public Stimulsoft.Report.Components.Table.StiTableCell Table11_Cell7;
		public Stimulsoft.Report.Components.Table.StiTableCell Table11_Cell8;
		public Stimulsoft.Report.Components.StiDataBand DataBand15;
		public Stimulsoft.Report.Components.StiText Text25;
		public Stimulsoft.Report.Components.StiPanel Panel39;
		public Stimulsoft.Report.Components.Table.StiTable Table13;
		public Stimulsoft.Report.Components.Table.StiTableCell Table13_Cell1;
		public Stimulsoft.Report.Components.Table.StiTableCell Table13_Cell2;
		public Stimulsoft.Report.Components.StiImage Image9;
		public Stimulsoft.Report.Components.StiPanel MotorOutputCurvePanel;
		public Stimulsoft.Report.Components.StiImage Image11;
		public Stimulsoft.Report.Components.StiText Text31;
		/// <summary>
		/// Watermark object of the WithMechanics page; no handler below reads or changes it.
		/// </summary>
		public Stimulsoft.Report.Components.StiWatermark WithMechanics_Watermark;
		/// <summary>
		/// Components of the NoMechanics page, with their own header, footer, title and data band
		/// fields. No handler below targets them by field.
		/// </summary>
		public Stimulsoft.Report.Components.StiPage NoMechanics;
		public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand2;
		public Stimulsoft.Report.Components.StiText Text20;
		public Stimulsoft.Report.Components.StiImage Image1;
		public Stimulsoft.Report.Components.StiText Text21;
		public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive1;
		public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand1;
		public Stimulsoft.Report.Components.StiText Text23;
		public Stimulsoft.Report.Components.StiText Text24;
		public Stimulsoft.Report.Components.StiText Text28;
		public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand1;
		public Stimulsoft.Report.Components.StiText Text29;
		public Stimulsoft.Report.Components.StiImage Image3;
		public Stimulsoft.Report.Components.StiHeaderBand HeaderBand6;
		public Stimulsoft.Report.Components.StiText Text30;
		public Stimulsoft.Report.Components.StiDataBand DataBand12;
		public Stimulsoft.Report.Components.StiPanel Panel18;
		public Stimulsoft.Report.Components.StiPanel Panel21;
		public Stimulsoft.Report.Components.StiPanel Panel24;
		public Stimulsoft.Report.Components.StiDataBand DataBand13;
		public Stimulsoft.Report.Components.StiText Text32;
		public Stimulsoft.Report.Components.StiPanel Panel25;
		public Stimulsoft.Report.Components.Table.StiTable Table7;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell4;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell5;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell6;
		public Stimulsoft.Report.Components.StiPanel Panel22;
		public Stimulsoft.Report.Components.StiDataBand DataBand14;
		public Stimulsoft.Report.Components.StiText Text33;
		public Stimulsoft.Report.Components.StiPanel Panel26;
		public Stimulsoft.Report.Components.Table.StiTable Table8;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell7;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell8;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell9;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell10;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell11;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell12;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell13;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell14;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell15;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell16;
		public Stimulsoft.Report.Components.StiPanel Panel23;
		public Stimulsoft.Report.Components.StiPanel Panel14;
		/// <summary>
		/// StiClone components of the NoMechanics page; none of the handlers below set what they
		/// show.
		/// </summary>
		public Stimulsoft.Report.Components.StiClone MotorConverterDataPanelClone;
		public Stimulsoft.Report.Components.StiPanel Panel33;
		public Stimulsoft.Report.Components.StiClone MotorCurvePanelClone;
		public Stimulsoft.Report.Components.StiWatermark NoMechanics_Watermark;
		/// <summary>
		/// Named styles for text, headers and table cells. None of the handlers change a style, so
		/// appearance changes belong in these objects rather than in the event code.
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
		/// <summary>
		/// Business objects that feed the handlers. Most values come from OverviewPropertiesData;
		/// DevicePropertiesData supplies only the bookmark text of Text42 and Text1.
		/// </summary>
		public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
		public Report.LogoDataBusinessObject LogoData;
		public Report.OverviewPropertiesDataBusinessObject OverviewPropertiesData;
		
		/// <summary>
		/// Runs InitializeComponent first, so the component and style fields are set up before any
		/// caller can render the report.
		/// </summary>
		public Report()
		{
			this.InitializeComponent();
		}
	
		/// <summary>
		/// Conditions handler for the WithMechanics page: it can only switch the page off, never
		/// back on.
		/// </summary>
		private void WithMechanics_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			// Mode is converted to decimal before the compare, so a numeric 1 of any numeric type
			// matches. Mode 1 becomes 1m, equals 1, and the page is disabled; Mode 2 becomes 2m
			// and the page stays enabled.
			if ((System.Decimal)(ChangeType(this.OverviewPropertiesData.Mode, typeof(System.Decimal), true)) == 1) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Bookmark entry for Text12 is GeneralLabels.DeviceName, passed without
		/// CorrectNegativeZero and with false as the last ToString argument, unlike the GetValue
		/// handlers, which pass true.
		/// </summary>
		public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, this.OverviewPropertiesData.GeneralLabels.DeviceName, false);
		}
		
		/// <summary>
		/// Assigns a literal tag each time Text12 is about to print. The value doesn't depend on
		/// data, so every rendered copy carries the same tag.
		/// </summary>
		public void Text12_BeforePrint(object sender, System.EventArgs e)
		{
			Text12.TagValue = "PageName";
		}
		
		/// <summary>
		/// Same fixed-tag pattern for the header image; the tag string is a literal, not taken from
		/// LogoData.
		/// </summary>
		public void Image2_BeforePrint(object sender, System.EventArgs e)
		{
			Image2.TagValue = "SiemensLogo";
		}
		
		/// <summary>
		/// Bookmark text for Text42 comes from DevicePropertiesData.IdentifiableText. Its printed
		/// value, set in the next handler, comes from GeneralLabels.DeviceName, so the bookmark
		/// entry and the visible text can differ.
		/// </summary>
		public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, this.DevicePropertiesData.IdentifiableText, false);
		}
		
		/// <summary>
		/// Printed value of Text42: the device name label, passed through CorrectNegativeZero and
		/// then ToString with true.
		/// </summary>
		public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.GeneralLabels.DeviceName), true);
		}
		
		public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = "© Siemens " + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(Today)), true);
		}
		
		public void Text14_BeforePrint(object sender, System.EventArgs e)
		{
			Text14.TagValue = "ExportDate";
		}
		
		/// <summary>
		/// Fixed tag on the second footer text component; like the others, the tag doesn't depend
		/// on the page number or on data.
		/// </summary>
		public void Text118_BeforePrint(object sender, System.EventArgs e)
		{
			Text118.TagValue = "Page";
		}
		
		/// <summary>
		/// As with Text42, the bookmark comes from DevicePropertiesData.IdentifiableText, while the
		/// printed text below uses GeneralLabels.DeviceNameText.
		/// </summary>
		public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, this.DevicePropertiesData.IdentifiableText, false);
		}
		
		/// <summary>
		/// Title text of the report title band, taken from GeneralLabels.DeviceNameText, a
		/// different label from the DeviceName used in the page header.
		/// </summary>
		public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.GeneralLabels.DeviceNameText), true);
		}
		
		/// <summary>
		/// Fixed tag for the title text, set before each print.
		/// </summary>
		public void Text1_BeforePrint(object sender, System.EventArgs e)
		{
			Text1.TagValue = "Header";
		}
		
		/// <summary>
		/// Caption of the header band, read from GeneralLabels.DetailedInformationText.
		/// </summary>
		public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.GeneralLabels.DetailedInformationText), true);
		}
		
		/// <summary>
		/// Heading of the parameter list section. Unlike the inertia, transmission and
		/// motion-profile sections, this band has no Conditions handler here, so an empty
		/// HeaderText still prints as an empty text rather than disabling the band.
		/// </summary>
		public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.ParameterList.HeaderText), true);
		}
		
		/// <summary>
		/// The three Table2 cells read Symbol, Name and Value of ParameterList.DataRows. A
		/// Stimulsoft business object returns the field of its current row, so each cell shows the
		/// row the surrounding data band is positioned on.
		/// </summary>
		public void Table2_Cell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.ParameterList.DataRows.Symbol), true);
		}
		
		public void Table2_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.ParameterList.DataRows.Name), true);
		}
		
		public void Table2_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.ParameterList.DataRows.Value), true);
		}
		
		/// <summary>
		/// Tests HeaderText through the string indexer, while Text17 reads it through the
		/// HeaderText property. A null or DBNull value disables the band, and with it everything
		/// the band contains, so a missing inertia section leaves no empty heading or table behind.
		/// </summary>
		private void DataBand7_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			if ((this.OverviewPropertiesData.InertiaData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.InertiaData["HeaderText"] == System.DBNull.Value)) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Heading of the inertia section; reached only when the condition above left the band
		/// enabled.
		/// </summary>
		public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.InertiaData.HeaderText), true);
		}
		
		/// <summary>
		/// Inertia row cells: Symbol, Name and Value of InertiaData.Rows, read from the current
		/// business-object row.
		/// </summary>
		public void TableCell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.InertiaData.Rows.Symbol), true);
		}
		
		public void TableCell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.InertiaData.Rows.Name), true);
		}
		
		public void TableCell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.InertiaData.Rows.Value), true);
		}
		
		/// <summary>
		/// Same null-or-DBNull rule as DataBand7, applied to MechanicsData.Transmission. Note the
		/// deeper path: Transmission sits under MechanicsData, not directly under
		/// OverviewPropertiesData.
		/// </summary>
		private void DataBand6_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			if ((this.OverviewPropertiesData.MechanicsData.Transmission["HeaderText"] == null) || 
					(this.OverviewPropertiesData.MechanicsData.Transmission["HeaderText"] == System.DBNull.Value)) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Heading of the transmission section, read through the HeaderText property of the same
		/// object the condition tests through the indexer.
		/// </summary>
		public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.HeaderText), true);
		}
		
		/// <summary>
		/// Table1_Cell2 to Table1_Cell5 take their text from Transmission.Headers: gear ratio,
		/// inertia, Eta_F and friction torque. These are column captions, not per-row values.
		/// </summary>
		public void Table1_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Headers.GearRatio), true);
		}
		
		public void Table1_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Headers.Inertia), true);
		}
		
		public void Table1_Cell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Headers.Eta_F), true);
		}
		
		public void Table1_Cell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Headers.FrictionTorque), true);
		}
		
		/// <summary>
		/// Table1_Cell6 to Table1_Cell10 take per-row values from Transmission.Rows. Cell6 shows
		/// the row's own HeaderText as a row label, and the next four line up with the four column
		/// captions above. For example, Ratio sits under GearRatio and Efficiency under Eta_F.
		/// </summary>
		public void Table1_Cell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Rows.HeaderText), true);
		}
		
		public void Table1_Cell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Rows.Ratio), true);
		}
		
		public void Table1_Cell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Rows.Inertia), true);
		}
		
		public void Table1_Cell9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Rows.Efficiency), true);
		}
		
		public void Table1_Cell10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MechanicsData.Transmission.Rows.FrictionTorque), true);
		}
		
		/// <summary>
		/// Disables the motion-profile band when MotionProfileData has no HeaderText, using the
		/// same null-or-DBNull test as the other section bands.
		/// </summary>
		private void DataBand11_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			if ((this.OverviewPropertiesData.MotionProfileData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.MotionProfileData["HeaderText"] == System.DBNull.Value)) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Heading of the motion-profile section.
		/// </summary>
		public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MotionProfileData.HeaderText), true);
		}
		
		/// <summary>
		/// Key/value pairs from MotionProfileData.DataDictionary. Table5 has just two cells, one
		/// for Key and one for Value of the current entry.
		/// </summary>
		public void Table5_Cell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MotionProfileData.DataDictionary.Key), true);
		}
		
		public void Table5_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MotionProfileData.DataDictionary.Value), true);
		}
		
		/// <summary>
		/// Disables the converter heading only when BOTH ConverterData and MotorData lack
		/// HeaderText. If the motor header exists but the converter header is null, this text stays
		/// enabled and prints whatever ToString makes of the null HeaderText. Text2_Conditions
		/// applies the same test with the operands swapped, so the two headings are always enabled
		/// or disabled together.
		/// </summary>
		private void Text6_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			if (((this.OverviewPropertiesData.ConverterData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.ConverterData["HeaderText"] == System.DBNull.Value)) && 
					((this.OverviewPropertiesData.MotorData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.MotorData["HeaderText"] == System.DBNull.Value))) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Converter heading text, read from ConverterData.HeaderText.
		/// </summary>
		public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.HeaderText), true);
		}
		
		/// <summary>
		/// Mirror of Text6_Conditions. For example, ConverterData header "X" with MotorData header
		/// null gives false &amp;&amp; true, so both headings stay enabled; only null/DBNull on
		/// both sides disables them.
		/// </summary>
		private void Text2_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			if (((this.OverviewPropertiesData.MotorData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.MotorData["HeaderText"] == System.DBNull.Value)) && 
					((this.OverviewPropertiesData.ConverterData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.ConverterData["HeaderText"] == System.DBNull.Value))) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Motor heading text, read from MotorData.HeaderText.
		/// </summary>
		public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MotorData.HeaderText), true);
		}
		
		/// <summary>
		/// Converter table band: disabled when ConverterData.TableData has no HeaderText. This is
		/// independent of the ConverterData header test in Text6_Conditions, so the heading can
		/// print while its table band is off.
		/// </summary>
		private void DataBand1_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			if ((this.OverviewPropertiesData.ConverterData.TableData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.ConverterData.TableData["HeaderText"] == System.DBNull.Value)) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Heading of the converter table.
		/// </summary>
		public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.HeaderText), true);
		}
		
		/// <summary>
		/// Table3_Cell2 to Table3_Cell4 are column captions from TableData.Headers for required,
		/// available and utilization. Table3_Cell5 to Table3_Cell8 below fill the matching per-row
		/// values, with RowHeader as the row label.
		/// </summary>
		public void Table3_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.Headers.Required), true);
		}
		
		public void Table3_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.Headers.Available), true);
		}
		
		public void Table3_Cell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.Headers.Utilization), true);
		}
		
		/// <summary>
		/// First per-row cell of the converter table: the row's label, followed by the required,
		/// available and utilization values in the same column order as the captions.
		/// </summary>
		public void Table3_Cell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.Rows.RowHeader), true);
		}
		
		public void Table3_Cell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.Rows.Required), true);
		}
		
		public void Table3_Cell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.Rows.Available), true);
		}
		
		public void Table3_Cell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.TableData.Rows.Utilization), true);
		}
		
		/// <summary>
		/// Hyperlink of Image8 is the raw DatasheetLink.Url object, assigned without ToString or
		/// CorrectNegativeZero. A null Url therefore gives a null hyperlink rather than a converted
		/// string.
		/// </summary>
		public void Image8__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.OverviewPropertiesData.ConverterData.DatasheetLink.Url;
		}
		
		/// <summary>
		/// Builds an HTML anchor: the link's Url goes in href and its Text in an underlined label.
		/// Both are converted with ToString but inserted as they are, so the markup works as a link
		/// only where this text component renders HTML tags.
		/// </summary>
		public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = "<a href=\"" + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.DatasheetLink.Url), true) + "\"><u>" + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.ConverterData.DatasheetLink.Text), true) + "</u></a>";
		}
		
		/// <summary>
		/// Motor catalog band: disabled when MotorData.CatalogData has no HeaderText. As with
		/// DataBand1, this test is separate from the MotorData header test in Text2_Conditions.
		/// </summary>
		private void DataBand8_Conditions(object sender, System.EventArgs e)
		{
			StiComponent comp = ((StiComponent)(sender));
			
			if ((this.OverviewPropertiesData.MotorData.CatalogData["HeaderText"] == null) || 
					(this.OverviewPropertiesData.MotorData.CatalogData["HeaderText"] == System.DBNull.Value)) 
			{
				comp.Enabled = false;
			}
		}
		
		/// <summary>
		/// Heading of the motor catalog section, read from CatalogData.HeaderText; printed only
		/// when DataBand8_Conditions left the band enabled.
		/// </summary>
		public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(this.OverviewPropertiesData.MotorData.CatalogData.HeaderText), true);
		}
	}
}
