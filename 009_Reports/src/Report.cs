/*
 * Declares the pages, bands, texts, tables and styles of a Stimulsoft report as fields, and
 * supplies the event handlers that give those components their text, bookmarks, tag values and
 * visibility while the report renders. Every data handler reads through the
 * MechanicsPropertiesData or DevicePropertiesData business-object fields, so both must be set
 * before rendering starts. Value handlers pass a field through
 * StiGeneralFormatService.CorrectNegativeZero and then this.ToString before giving it to the
 * engine. Bookmark handlers pass the raw field instead. Conditions handlers switch a component off
 * when the field they test is null or DBNull.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Export;

namespace Reports
{
	public partial class Report : Stimulsoft.Report.StiReport
	{

		/// <summary>
		/// This constructor only calls InitializeComponent and sets none of the business-object
		/// fields itself, so the data handlers below would throw NullReferenceException if
		/// rendering began before those fields were assigned.
		/// </summary>
		public Report()
		{
			InitializeComponent();
		}

		#region Fields
		/// <summary>
		/// Components are held as fields so that handlers such as Text12_BeforePrint can reach a
		/// component by name through this, rather than only through the sender argument.
		/// </summary>
		public StiPage Page1;
		public StiPageHeaderBand PageHeaderBand1;
		public StiText Text12;
		public StiText Text42;
		public StiImage Image2;
		public StiHorizontalLinePrimitive HorizontalLinePrimitive2;
		public StiPageFooterBand PageFooterBand2;
		public StiText Text13;
		public StiText Text14;
		public StiText Text118;
		public StiReportTitleBand ReportTitleBand2;
		public StiText Text1;
		public StiImage Image5;
		public StiHeaderBand HeaderBand2;
		public StiText Text5;
		public StiDataBand DataBand2;
		public StiPanel Panel4;
		public StiPanel Panel2;
		public StiHeaderBand HeaderBand6;
		public StiText Text21;
		public StiDataBand DataBand6;
		public StiTable Table1;
		public StiTableCell Table1_Cell1;
		public StiTableCell Table1_Cell2;
		public StiTableCell Table1_Cell3;
		public StiTableCell Table1_Cell4;
		public StiTableCell Table1_Cell5;
		public StiTableCell Table1_Cell6;
		public StiTableCell Table1_Cell7;
		public StiTableCell Table1_Cell8;
		public StiPanel Panel3;
		public StiImage Image1;
		public StiPanel Panel1;
		public StiGroupHeaderBand GroupHeaderBand1;
		public StiText Text2;
		public StiDataBand DataBand1;
		public StiText Text3;
		public StiText Text4;
		public StiText Text9;
		public StiGroupFooterBand GroupFooterBand1;
		public StiWatermark Page1_Watermark;
		public StiPage Page2;
		public StiPageHeaderBand PageHeaderBand3;
		public StiImage Image4;
		public StiText Text6;
		public StiText Text7;
		public StiHorizontalLinePrimitive HorizontalLinePrimitive1;
		public StiPageFooterBand PageFooterBand3;
		public StiText Text8;
		public StiText Text10;
		public StiText Text11;
		public StiHeaderBand HeaderBand3;
		public StiText Text40;
		public StiHeaderBand HeaderBand12;
		public StiText Text15;
		public StiText Text16;
		public StiText Text19;
		public StiText Text22;
		public StiText Text24;
		public StiText Text26;
		public StiText Text28;
		public StiText Text30;
		public StiText Text32;
		public StiText Text34;
		public StiText Text36;
		public StiText Text38;
		public StiHeaderBand HeaderBand1;
		public StiText Text17;
		public StiText Text18;
		public StiText Text20;
		public StiText Text23;
		public StiText Text25;
		public StiText Text27;
		public StiText Text29;
		public StiText Text31;
		public StiText Text33;
		public StiText Text35;
		public StiText Text37;
		public StiText Text39;
		public StiDataBand DataBand3;
		public StiPanel Panel5;
		public StiTable Table4;
		public StiTableCell TableCell25;
		public StiTableCell TableCell26;
		public StiTableCell TableCell27;
		public StiTableCell TableCell28;
		public StiTableCell TableCell29;
		public StiTableCell TableCell30;
		public StiTableCell TableCell31;
		public StiTableCell TableCell32;
		public StiTableCell TableCell33;
		public StiTableCell TableCell34;
		public StiTableCell TableCell35;
		public StiTableCell TableCell36;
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
		#endregion Fields

		#region BusinessObject
        /// <summary>
        /// These business objects are the data source for every handler in this class, which reads
        /// them with no null checks. A null object, or a null nested member such as GeneralLabels,
        /// makes the handler throw during rendering.
        /// </summary>
        public DevicePropertiesDataBusinessObject DevicePropertiesData;

        public LogoDataBusinessObject LogoData;

        public MechanicsPropertiesDataBusinessObject MechanicsPropertiesData;
		#endregion BusinessObject

		#region StiReport Event Methods

	
		/// <summary>
		/// Uses the device name as Text12's bookmark entry. Page1_Rendering adds an anchor under
		/// the same DeviceName value, so the bookmark text and the anchor name match for any given
		/// data.
		/// </summary>
		public void Text12__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, MechanicsPropertiesData.GeneralLabels.DeviceName, false);
		}

		/// <summary>
		/// Stamps a fixed tag value onto the component each time it is about to print. Text6 on the
		/// second page header receives the same "PageName" tag.
		/// </summary>
		public void Text12_BeforePrint(object sender, EventArgs e)
		{
			this.Text12.TagValue = "PageName";
		}

		/// <summary>
		/// The bookmark and the visible text come from different fields: the bookmark uses
		/// DevicePropertiesData.IdentifiableText, while Text42__GetValue shows
		/// GeneralLabels.GroupName.
		/// </summary>
		public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}

		/// <summary>
		/// The same three-step pattern is used by every value handler here: read the field, pass it
		/// through CorrectNegativeZero, then convert it with this.ToString(sender, value, true).
		/// Bookmark handlers differ in two ways: they skip CorrectNegativeZero and they pass false
		/// as the last argument.
		/// </summary>
		public void Text42__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.GeneralLabels.GroupName), true);
		}

		/// <summary>
		/// Tags the header image so that the rendered copy carries a fixed marker. The marker's
		/// value comes from the code, not from data.
		/// </summary>
		public void Image2_BeforePrint(object sender, EventArgs e)
		{
			this.Image2.TagValue = "SiemensLogo";
		}

		public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = "© Siemens " + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(this.Today)), true);
		}

		/// <summary>
		/// Text11 on the second page footer carries the same "ExportDate" tag, so both footers are
		/// marked alike.
		/// </summary>
		public void Text14_BeforePrint(object sender, EventArgs e)
		{
			this.Text14.TagValue = "ExportDate";
		}

		/// <summary>
		/// Text8 on the second page footer carries the same "Page" tag as this text.
		/// </summary>
		public void Text118_BeforePrint(object sender, EventArgs e)
		{
			this.Text118.TagValue = "Page";
		}

		/// <summary>
		/// Like Text42, this text's bookmark comes from IdentifiableText, while its shown value
		/// comes from a different field (DeviceName).
		/// </summary>
		public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}

		public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.GeneralLabels.DeviceName), true);
		}

		/// <summary>
		/// Text1 is the only component in this class tagged "Header".
		/// </summary>
		public void Text1_BeforePrint(object sender, EventArgs e)
		{
			this.Text1.TagValue = "Header";
		}

		public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.GeneralLabels.DetailedInformationText), true);
		}

		/// <summary>
		/// Hides Panel2 when the Gears "HeaderText" column is null or DBNull. The test uses the
		/// indexer, so the raw stored value is compared, not a formatted string. This handler only
		/// ever sets Enabled to false, never to true.
		/// </summary>
		private void Panel2_Conditions(object sender, System.EventArgs e)
		{
			if ((MechanicsPropertiesData.MechanicsData.Gears["HeaderText"] == null) || (MechanicsPropertiesData.MechanicsData.Gears["HeaderText"] == DBNull.Value))
			{
				((StiComponent)sender).Enabled = false;
			}
		}
		/// <summary>
		/// Reads the same Gears HeaderText field that Panel2_Conditions tests, but through its
		/// typed property. When the panel is disabled for a null value, this text is not the one
		/// that decides visibility.
		/// </summary>
		public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.HeaderText), true);
		}

		/// <summary>
		/// Cells 1 to 4 of Table1 read Gears.Headers fields. Cells 5 to 8 read Gears.Rows fields,
		/// which take whatever row Rows is positioned on when each cell is evaluated.
		/// </summary>
		public void Table1_Cell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Headers.Symbol), true);
		}

		public void Table1_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Headers.Description), true);
		}

		public void Table1_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Headers.NearLoad), true);
		}

		public void Table1_Cell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Headers.NearMotor), true);
		}

		/// <summary>
		/// Reads Rows.Symbol. Table1_Cell1 reads the Headers counterpart of this field.
		/// </summary>
		public void Table1_Cell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Rows.Symbol), true);
		}

		public void Table1_Cell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Rows.Name), true);
		}

		public void Table1_Cell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Rows.Value), true);
		}

		public void Table1_Cell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			// ValueSecond sits beside Value from Table1_Cell7, so cells 7 and 8 both show value
			// columns from the same Rows record.
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.Gears.Rows.ValueSecond), true);
		}

		/// <summary>
		/// Returns the raw ParameterGroup value, with no formatting, as this group header's
		/// condition value. The engine compares this value from row to row to decide where a group
		/// starts. Text2 prints the formatted form of the same field.
		/// </summary>
		public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = MechanicsPropertiesData.MechanicsData.ParameterList.DataRows.ParameterGroup;
		}

		/// <summary>
		/// Shows the ParameterGroup value that GroupHeaderBand1__GetValue uses as the group
		/// condition. The printed heading therefore matches the value the rows are grouped on.
		/// </summary>
		public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ParameterList.DataRows.ParameterGroup), true);
		}

		/// <summary>
		/// Text3, Text4 and Text9 read the Symbol, Name and Value fields of the current
		/// ParameterList.DataRows record. They follow the same position that the group condition
		/// reads from.
		/// </summary>
		public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ParameterList.DataRows.Symbol), true);
		}

		public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ParameterList.DataRows.Name), true);
		}

		public void Text9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ParameterList.DataRows.Value), true);
		}

		/// <summary>
		/// Adds an anchor named after the device name while Page1 renders. Text12's bookmark uses
		/// the same DeviceName value.
		/// </summary>
		public void Page1_Rendering(object sender, EventArgs e)
		{
			this.AddAnchor(this.MechanicsPropertiesData.GeneralLabels.DeviceName);
		}

		/// <summary>
		/// Disables all of Page2 when "PolarDistance" is null or DBNull in the row that
		/// ObjectsEditor.Rows is on when this condition runs. When that value is missing, none of
		/// the page's bands print.
		/// </summary>
		private void Page2_Conditions(object sender, System.EventArgs e)
		{
			if ((MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows["PolarDistance"] == null) || (MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows["PolarDistance"] == DBNull.Value))
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		public void Text6_BeforePrint(object sender, EventArgs e)
		{
			this.Text6.TagValue = "PageName";
		}

		/// <summary>
		/// Text7 mirrors Text42 from the first page header: the bookmark comes from
		/// IdentifiableText and the shown value from GroupName.
		/// </summary>
		public void Text7__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}

		public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.GeneralLabels.GroupName), true);
		}

		public void Text8_BeforePrint(object sender, EventArgs e)
		{
			this.Text8.TagValue = "Page";
		}

		public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = "© Siemens " + this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(this.Today)), true);
		}

		public void Text11_BeforePrint(object sender, EventArgs e)
		{
			this.Text11.TagValue = "ExportDate";
		}

		/// <summary>
		/// HeaderBand3, HeaderBand12 and HeaderBand1 all apply the same null/DBNull test to
		/// ObjectsEditor["HeaderText"]. For the same data, all three are disabled together.
		/// </summary>
		private void HeaderBand3_Conditions(object sender, System.EventArgs e)
		{
			if ((MechanicsPropertiesData.MechanicsData.ObjectsEditor["HeaderText"] == null) || (MechanicsPropertiesData.MechanicsData.ObjectsEditor["HeaderText"] == DBNull.Value))
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// Reads SpecialProductPropertiesText from GeneralLabels, not the ObjectsEditor field that
		/// the visibility test above checks.
		/// </summary>
		public void Text40__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.GeneralLabels.SpecialProductPropertiesText), true);
		}

		private void HeaderBand12_Conditions(object sender, System.EventArgs e)
		{
			if ((MechanicsPropertiesData.MechanicsData.ObjectsEditor["HeaderText"] == null) || (MechanicsPropertiesData.MechanicsData.ObjectsEditor["HeaderText"] == DBNull.Value))
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// Text15 through Text38 each read one ObjectsEditor.Headers field. Each of Text18 through
		/// Text39 reads the "_Symbol" counterpart of one of those fields; for example, Text16 reads
		/// PolarDistance and Text18 reads PolarDistance_Symbol.
		/// </summary>
		public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.ObjectName), true);
		}

		public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.PolarDistance), true);
		}

		public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.PolarAngle), true);
		}

		public void Text22__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Mass), true);
		}

		public void Text24__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.MHole), true);
		}

		public void Text26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Outerradius), true);
		}

		public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Innerradius), true);
		}

		public void Text30__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Length), true);
		}

		public void Text32__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Width), true);
		}

		public void Text34__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.InertiaOwn), true);
		}

		public void Text36__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.InertiaParallel), true);
		}

		public void Text38__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.MomentOfInertia), true);
		}

		private void HeaderBand1_Conditions(object sender, System.EventArgs e)
		{
			if ((MechanicsPropertiesData.MechanicsData.ObjectsEditor["HeaderText"] == null) || (MechanicsPropertiesData.MechanicsData.ObjectsEditor["HeaderText"] == DBNull.Value))
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// Reads PolarDistance_Symbol. Text16 reads the PolarDistance field itself.
		/// </summary>
		public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.PolarDistance_Symbol), true);
		}

		public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.PolarAngle_Symbol), true);
		}

		public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Mass_Symbol), true);
		}

		public void Text25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.MHole_Symbol), true);
		}

		public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Outerradius_Symbol), true);
		}

		public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Innerradius_Symbol), true);
		}

		public void Text31__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Length_Symbol), true);
		}

		public void Text33__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.Width_Symbol), true);
		}

		public void Text35__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.InertiaOwn_Symbol), true);
		}

		public void Text37__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.InertiaParallel_Symbol), true);
		}

		public void Text39__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Headers.MomentOfInertia_Symbol), true);
		}

		/// <summary>
		/// TableCell25 through TableCell31 read fields of the current ObjectsEditor.Rows record.
		/// The same record's PolarDistance field decides, through Page2_Conditions, whether the
		/// page is rendered at all.
		/// </summary>
		public void TableCell25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.Name), true);
		}

		public void TableCell26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			// Shows the PolarDistance field whose null/DBNull state Page2_Conditions tests.
			// Wherever this cell prints, the value tested for that same row was not null.
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.PolarDistance), true);
		}

		public void TableCell27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.PolarAngle), true);
		}

		public void TableCell28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.Mass), true);
		}

		public void TableCell29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			// Reads Rows.MassOfMissing. The other Table4 cells read Rows fields whose names match
			// Headers fields; this field's name does not appear among the shown Headers fields.
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.MassOfMissing), true);
		}

		public void TableCell30__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.OuterRadius), true);
		}

		public void TableCell31__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = this.ToString(sender, StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.InnerRadius), true);
		}
		#endregion StiReport Event Methods


	}
}
