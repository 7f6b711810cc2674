/*
 * Defines a Stimulsoft report class whose handlers feed a single business object,
 * LoadFeederProperties, into a page header, a footer, a title table and six group sections about a
 * main switch. The report engine calls these handlers while rendering: BeforePrint handlers put
 * fixed tag strings on components, GetValue handlers return the text or group key to show,
 * GetBookmark handlers supply navigation entries, and Conditions handlers restyle rows after the
 * first. Every data handler reads through LoadFeederProperties, so that object and its nested
 * MainSwitch and settings tables must be set before rendering starts. Each of the six group
 * sections uses the same pattern: a group key from a settings table's SettingsName, a header text
 * with the same name, and two detail texts showing Rows.Value2 and Rows.Value1.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
namespace Reports
{
	public partial class Report : Stimulsoft.Report.StiReport
	{
		public string Name;

		public string Surname;

		public string Email;

		public string Address;

		public System.DateTime BirthDay;

		public bool Sex;

		public string Value1;

		/// <summary>
		/// Handles to the page, bands, table cells, texts and images that the handlers below
		/// reference directly by name, such as Text12.TagValue, or receive as the sender.
		/// </summary>
		public Stimulsoft.Report.Components.StiPage PageCPDReport;
		public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
		public Stimulsoft.Report.Components.StiText Text12;
		public Stimulsoft.Report.Components.StiImage Image2;
		public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
		public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
		public Stimulsoft.Report.Components.StiText Text118;
		public Stimulsoft.Report.Components.StiText Text13;
		public Stimulsoft.Report.Components.StiText Text14;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell3;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell1;
		public Stimulsoft.Report.Components.Table.StiTableCell TableCell5;
		public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
		public Stimulsoft.Report.Components.StiText Text1;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
		public Stimulsoft.Report.Components.StiText Text4;
		public Stimulsoft.Report.Components.StiDataBand DataBand5;
		public Stimulsoft.Report.Components.StiImage Image5;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand2;
		public Stimulsoft.Report.Components.StiText Text7;
		public Stimulsoft.Report.Components.StiDataBand DataBand1;
		public Stimulsoft.Report.Components.StiText Text10;
		public Stimulsoft.Report.Components.StiText Text11;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand4;
		public Stimulsoft.Report.Components.StiText Text3;
		public Stimulsoft.Report.Components.StiDataBand DataBand3;
		public Stimulsoft.Report.Components.StiText Text9;
		public Stimulsoft.Report.Components.StiText Text15;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand3;
		public Stimulsoft.Report.Components.StiText Text2;
		public Stimulsoft.Report.Components.StiDataBand DataBand2;
		public Stimulsoft.Report.Components.StiText Text6;
		public Stimulsoft.Report.Components.StiText Text8;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand5;
		public Stimulsoft.Report.Components.StiText Text5;
		public Stimulsoft.Report.Components.StiDataBand DataBand4;
		public Stimulsoft.Report.Components.StiText Text16;
		public Stimulsoft.Report.Components.StiText Text17;
		public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand6;
		public Stimulsoft.Report.Components.StiText Text18;
		public Stimulsoft.Report.Components.StiDataBand DataBand6;
		public Stimulsoft.Report.Components.StiText Text19;
		public Stimulsoft.Report.Components.StiText Text20;
		public Stimulsoft.Report.Components.StiWatermark PageCPDReport_Watermark;
        /// <summary>
        /// StyleStoneLightHeaderStyle backs the "StoneLightHeaderStyle" name that the Conditions
        /// handlers apply by string, so renaming that style also means changing every string that
        /// names it.
        /// </summary>
        public Stimulsoft.Report.StiStyle StyleTextContentStyle;
		public Stimulsoft.Report.StiStyle StyleHeadlineStyle;
		public Stimulsoft.Report.StiStyle StyleGrayHeaderStyle;
		public Stimulsoft.Report.StiStyle StyleStoneLightHeaderStyle;
		public Stimulsoft.Report.StiStyle StyleTopLeftCellStyle;
		public Stimulsoft.Report.StiStyle StyleLeftCellStyle;
		public Stimulsoft.Report.StiStyle StyleRightCellStyle;
		public Stimulsoft.Report.StiStyle StylePageHeaderStyle;
		public Stimulsoft.Report.StiStyle StylePageFooterStyle;
		public Stimulsoft.Report.StiStyle StyleHierarchicalOrderGroupStyle;
		/// <summary>
		/// Root data object that every value, bookmark and group handler dereferences; if it or its
		/// nested MainSwitch is null when the engine calls a handler, the access throws a
		/// NullReferenceException during rendering.
		/// </summary>
		public LoadFeederPropertiesBusinessObject LoadFeederProperties;

		/// <summary>
		/// Calls InitializeComponent when the report is constructed; the handlers assume the
		/// component fields they touch, such as Text12, are already assigned by that point.
		/// </summary>
		public Report()
		{
			InitializeComponent();
		}
		#region StiReport Event Handlers

		#region Event Handlers for the PageHeaderBand1 Band

		#region Text12_BeforePrint
		/// <summary>
		/// Runs before the page header text is printed and marks it with a fixed tag string,
		/// whatever data is bound.
		/// </summary>
		public void Text12_BeforePrint(object sender, System.EventArgs e)
		{
			Text12.TagValue = "PageName";		
		}
		#endregion Text12_BeforePrint

		#region Image2_BeforePrint
		/// <summary>
		/// Tags the header image with a fixed string just before it prints, in the same way as the
		/// header text.
		/// </summary>
		public void Image2_BeforePrint(object sender, System.EventArgs e)
		{
			Image2.TagValue = "SiemensLogo";		
		}
		#endregion Image2_BeforePrint

		#endregion
			
		#region Event Handlers for the PageFooterBand2 Band

		#region Text118_BeforePrint
		/// <summary>
		/// Tags the footer text with a fixed string, in the same way as the header components.
		/// </summary>
		public void Text118_BeforePrint(object sender, System.EventArgs e)
		{
			  Text118.TagValue = "Page";					
		}
		#endregion Text118_BeforePrint

		#region Text13__GetValue
		public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = "© Siemens AG " + ToString(sender, Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(Today), true);
		}
		#endregion Text13__GetValue

		#region Text14_BeforePrint
		/// <summary>
		/// Tags the footer text with a fixed string; nothing in this handler reads a date.
		/// </summary>
		public void Text14_BeforePrint(object sender, System.EventArgs e)
		{
			  Text14.TagValue = "ExportDate";					
		}
		#endregion Text14_BeforePrint

		#endregion
			
		#region Event Handlers for the ReportTitleBand2 Band

		#region TableCell1__GetValue
		/// <summary>
		/// Fills a title-table cell from Value1 of the global settings table; the neighbouring cell
		/// below reads from a different table.
		/// </summary>
		public void TableCell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.GlobalSettingsTable.Rows.Value1, true);
		}
		#endregion TableCell1__GetValue

		#region TableCell5__GetValue
		/// <summary>
		/// Fills the other title-table cell from Value2 of the electrical load settings table, not
		/// from the global settings table used above.
		/// </summary>
		public void TableCell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadSettingsTable.Rows.Value2, true);
		}
		#endregion TableCell5__GetValue

		#region Text1__GetBookmark
		/// <summary>
		/// Bookmark text for the title comes from LoadFeederProperties.Name, while the title's
		/// printed value comes from MainSwitch.Name, so the bookmark tree and the page can show
		/// different names.
		/// </summary>
		public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.Name, false);
		}
		#endregion Text1__GetBookmark

		#region Text1__GetValue
		/// <summary>
		/// Printed title text is the main switch's name, formatted through the report's ToString
		/// helper with the sender component.
		/// </summary>
		public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.Name, true);
		}
		#endregion Text1__GetValue

		#region Text1_BeforePrint
		/// <summary>
		/// Tags the title text with a fixed string before it prints.
		/// </summary>
		public void Text1_BeforePrint(object sender, System.EventArgs e)
		{
			  Text1.TagValue = "Header";					
		}
		#endregion Text1_BeforePrint

		#endregion
			
		#region Event Handlers for the GroupHeaderBand1 Band

		#region GroupHeaderBand1__GetValue
		/// <summary>
		/// Returns the group key for the first group header; the engine starts a new group when
		/// this value changes between rows, and the raw SettingsName is returned without
		/// formatting.
		/// </summary>
		public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = this.LoadFeederProperties.MainSwitch.MainSwitchSettingsTable.SettingsName;
		}
		#endregion GroupHeaderBand1__GetValue

		#region Text4_Conditions
		/// <summary>
		/// Line is the current row's 1-based position in its band, so the first row keeps its base
		/// style and every later row gets StoneLightHeaderStyle; for rows 1, 2 and 3 only rows 2
		/// and 3 are restyled. Setting Enabled to true keeps a restyled row visible even if the
		/// component was disabled.
		/// </summary>
		private void Text4_Conditions(object sender, System.EventArgs e)
		{
		    if ((Line != 1)) {
		        StiConditionHelper.Apply(((Stimulsoft.Report.Components.StiComponent)(sender)), "StoneLightHeaderStyle");
		        ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = true;
		    }
		}
		#endregion Text4_Conditions

		#region Text4__GetValue
		/// <summary>
		/// Header text repeats the group key, but formatted through ToString instead of returned
		/// raw.
		/// </summary>
		public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchSettingsTable.SettingsName, true);
		}
		#endregion Text4__GetValue

		#endregion
			
		#region Event Handlers for the DataBand5 Band

		#region Image5__GetBookmark
		/// <summary>
		/// Unlike the other handlers, this bookmark uses the ToString overload without a sender, so
		/// no component-specific formatting applies to the bookmark text.
		/// </summary>
		public void Image5__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = ToString(this.LoadFeederProperties.Bookmark);
		}
		#endregion Image5__GetBookmark

		#endregion
			
		#region Event Handlers for the GroupHeaderBand2 Band

		#region GroupHeaderBand2__GetValue
		/// <summary>
		/// Group key for the infeed settings section; rows regroup whenever this SettingsName
		/// changes.
		/// </summary>
		public void GroupHeaderBand2__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = this.LoadFeederProperties.MainSwitch.MainSwitchInfeedSettings.SettingsName;
		}
		#endregion GroupHeaderBand2__GetValue

		#region Text7_Conditions
		/// <summary>
		/// Same first-row rule as Text4_Conditions, applied to the infeed section's header text.
		/// </summary>
		private void Text7_Conditions(object sender, System.EventArgs e)
		{
		    if ((Line != 1)) {
		        StiConditionHelper.Apply(((Stimulsoft.Report.Components.StiComponent)(sender)), "StoneLightHeaderStyle");
		        ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = true;
		    }
		}
		#endregion Text7_Conditions

		#region Text7__GetValue
		/// <summary>
		/// Shows the infeed settings name as the section's header text.
		/// </summary>
		public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchInfeedSettings.SettingsName, true);
		}
		#endregion Text7__GetValue

		#region Text10__GetValue
		/// <summary>
		/// The lower-numbered detail text shows Value2 and the next one shows Value1; this order
		/// repeats in every section below.
		/// </summary>
		public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchInfeedSettings.Rows.Value2, true);
		}
		#endregion Text10__GetValue

		#region Text11__GetValue
		/// <summary>
		/// Shows Value1 of the current infeed settings row.
		/// </summary>
		public void Text11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchInfeedSettings.Rows.Value1, true);
		}
		#endregion Text11__GetValue

		#endregion
			
		#region Event Handlers for the GroupHeaderBand4 Band

		#region GroupHeaderBand4__GetValue
		/// <summary>
		/// Group key for the switch type section, taken from that table's SettingsName.
		/// </summary>
		public void GroupHeaderBand4__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = this.LoadFeederProperties.MainSwitch.MainSwitchType.SettingsName;
		}
		#endregion GroupHeaderBand4__GetValue

		#region Text3_Conditions
		/// <summary>
		/// Restyles every switch type header row after the first with StoneLightHeaderStyle.
		/// </summary>
		private void Text3_Conditions(object sender, System.EventArgs e)
		{
		    if ((Line != 1)) {
		        StiConditionHelper.Apply(((Stimulsoft.Report.Components.StiComponent)(sender)), "StoneLightHeaderStyle");
		        ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = true;
		    }
		}
		#endregion Text3_Conditions

		#region Text3__GetValue
		/// <summary>
		/// Shows the switch type settings name as the header text.
		/// </summary>
		public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchType.SettingsName, true);
		}
		#endregion Text3__GetValue

		#region Text9__GetValue
		/// <summary>
		/// Shows Value2 of the current switch type row.
		/// </summary>
		public void Text9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchType.Rows.Value2, true);
		}
		#endregion Text9__GetValue

		#region Text15__GetValue
		/// <summary>
		/// Shows Value1 of the current switch type row.
		/// </summary>
		public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchType.Rows.Value1, true);
		}
		#endregion Text15__GetValue

		#endregion
			
		#region Event Handlers for the GroupHeaderBand3 Band

		#region GroupHeaderBand3__GetValue
		/// <summary>
		/// Group key for the switch currents section.
		/// </summary>
		public void GroupHeaderBand3__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = this.LoadFeederProperties.MainSwitch.MainSwitchCurrents.SettingsName;
		}
		#endregion GroupHeaderBand3__GetValue

		#region Text2_Conditions
		/// <summary>
		/// Applies StoneLightHeaderStyle to every currents header row after the first.
		/// </summary>
		private void Text2_Conditions(object sender, System.EventArgs e)
		{
		    if ((Line != 1)) {
		        StiConditionHelper.Apply(((Stimulsoft.Report.Components.StiComponent)(sender)), "StoneLightHeaderStyle");
		        ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = true;
		    }
		}
		#endregion Text2_Conditions

		#region Text2__GetValue
		/// <summary>
		/// Shows the currents settings name as the header text.
		/// </summary>
		public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchCurrents.SettingsName, true);
		}
		#endregion Text2__GetValue

		#region Text6__GetValue
		/// <summary>
		/// Shows Value2 of the current currents row.
		/// </summary>
		public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchCurrents.Rows.Value2, true);
		}
		#endregion Text6__GetValue

		#region Text8__GetValue
		/// <summary>
		/// Shows Value1 of the current currents row.
		/// </summary>
		public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchCurrents.Rows.Value1, true);
		}
		#endregion Text8__GetValue

		#endregion
			
		#region Event Handlers for the GroupHeaderBand5 Band

		#region GroupHeaderBand5__GetValue
		/// <summary>
		/// Group key for the switch configuration section.
		/// </summary>
		public void GroupHeaderBand5__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = this.LoadFeederProperties.MainSwitch.MainSwitchConfiguration.SettingsName;
		}
		#endregion GroupHeaderBand5__GetValue

		#region Text5_Conditions
		/// <summary>
		/// Applies StoneLightHeaderStyle to every configuration header row after the first.
		/// </summary>
		private void Text5_Conditions(object sender, System.EventArgs e)
		{
		    if ((Line != 1)) {
		        StiConditionHelper.Apply(((Stimulsoft.Report.Components.StiComponent)(sender)), "StoneLightHeaderStyle");
		        ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = true;
		    }
		}
		#endregion Text5_Conditions

		#region Text5__GetValue
		/// <summary>
		/// Shows the configuration settings name as the header text.
		/// </summary>
		public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchConfiguration.SettingsName, true);
		}
		#endregion Text5__GetValue

		#region Text16__GetValue
		/// <summary>
		/// Shows Value2 of the current configuration row.
		/// </summary>
		public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchConfiguration.Rows.Value2, true);
		}
		#endregion Text16__GetValue

		#region Text17__GetValue
		/// <summary>
		/// Shows Value1 of the current configuration row.
		/// </summary>
		public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchConfiguration.Rows.Value1, true);
		}
		#endregion Text17__GetValue

		#endregion
			
		#region Event Handlers for the GroupHeaderBand6 Band

		#region GroupHeaderBand6__GetValue
		/// <summary>
		/// Group key for the switch device section, the last of the six grouped sections.
		/// </summary>
		public void GroupHeaderBand6__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
		    e.Value = this.LoadFeederProperties.MainSwitch.MainSwitchDevice.SettingsName;
		}
		#endregion GroupHeaderBand6__GetValue

		#region Text18_Conditions
		/// <summary>
		/// Applies StoneLightHeaderStyle to every device header row after the first.
		/// </summary>
		private void Text18_Conditions(object sender, System.EventArgs e)
		{
		    if ((Line != 1)) {
		        StiConditionHelper.Apply(((Stimulsoft.Report.Components.StiComponent)(sender)), "StoneLightHeaderStyle");
		        ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = true;
		    }
		}
		#endregion Text18_Conditions

		#region Text18__GetValue
		/// <summary>
		/// Shows the device settings name as the header text.
		/// </summary>
		public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchDevice.SettingsName, true);
		}
		#endregion Text18__GetValue

		#region Text19__GetValue
		/// <summary>
		/// Shows Value2 of the current device row.
		/// </summary>
		public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchDevice.Rows.Value2, true);
		}
		#endregion Text19__GetValue

		#region Text20__GetValue
		/// <summary>
		/// Shows Value1 of the current device row.
		/// </summary>
		public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
		    e.Value = ToString(sender, this.LoadFeederProperties.MainSwitch.MainSwitchDevice.Rows.Value1, true);
		}
		#endregion Text20__GetValue

		#endregion
			
		#region Event Handlers for the Report Events

        #region CheckEndRenderRuntimes__EndRender
		/// <summary>
		/// Runs when rendering ends and passes this whole report to the library's
		/// StiSimpleText.CheckEndRenderRuntimes, once the bands above have been processed.
		/// </summary>
		public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
		{
			StiSimpleText.CheckEndRenderRuntimes(this);		
		}
		#endregion CheckEndRenderRuntimes__EndRender
		
		#endregion Event Handlers for the Report Events
		
		#endregion StiReport Event Handlers

	}
}
