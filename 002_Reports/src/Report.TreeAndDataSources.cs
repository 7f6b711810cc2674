/*
 * Builds the runtime structure of a one-page Stimulsoft report and declares the typed business
 * objects that supply its data. InitializeComponent3 first gives each component of Page2 its page
 * and its direct container. It then fills every container's Components collection, so the same
 * tree is also described from the top down. Next it makes Page2 the only page, registers the style
 * set, and gives three data sources their columns before adding them to the report dictionary. The
 * nested business-object classes expose typed read-only properties that look up a column value by
 * name and convert it, and the DcLink object also builds and registers eight child business
 * objects in its constructor.
 */
using System;
using System.Drawing.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;
namespace Reports
{
    public partial class Report : StiReport
{
		/// <summary>
		/// Wires existing objects together and creates only StiDataColumn instances. Every
		/// component, style and data-source field it touches must already hold an instance, or the
		/// first dereference throws NullReferenceException.
		/// </summary>
		public void InitializeComponent3()
		{
			// Each component gets two back-references: Page, which is Page2 for every component
			// here, and Parent, its direct container. These must agree with the Components lists
			// filled below, where the same child is listed under the same parent. For example,
			// Text26 is parented to DataBand7 here and appears in DataBand7.Components further
			// down.
			this.Text26.Page = this.Page2;
			this.Text26.Parent = this.DataBand7;
			this.Text27.Page = this.Page2;
			this.Text27.Parent = this.DataBand7;
			this.Text28.Page = this.Page2;
			this.Text28.Parent = this.DataBand7;
			this.Image6.Page = this.Page2;
			this.Image6.Parent = this.DataBand7;
			this.Text29.Page = this.Page2;
			this.Text29.Parent = this.DataBand7;
			this.Text31.Page = this.Page2;
			this.Text31.Parent = this.DataBand7;
			// Panel10 sits inside DataBand6, next to Panel5 and Panel8. Its chain up to the page
			// runs Panel10, DataBand6, Panel3, DataBand2, Page2, as the Components lists below
			// show.
			this.Panel10.Page = this.Page2;
			this.Panel10.Parent = this.DataBand6;
			this.HeaderBand9.Page = this.Page2;
			this.HeaderBand9.Parent = this.Panel10;
			this.Text32.Page = this.Page2;
			this.Text32.Parent = this.HeaderBand9;
			// HeaderBand9, GroupHeaderBand1 and DataBand8 are siblings in Panel10; Text33 is the
			// only child of the group header.
			this.GroupHeaderBand1.Page = this.Page2;
			this.GroupHeaderBand1.Parent = this.Panel10;
			this.Text33.Page = this.Page2;
			this.Text33.Parent = this.GroupHeaderBand1;
			this.DataBand8.Page = this.Page2;
			this.DataBand8.Parent = this.Panel10;
			this.Text30.Page = this.Page2;
			this.Text30.Parent = this.DataBand8;
			this.Text25.Page = this.Page2;
			this.Text25.Parent = this.DataBand8;
			// Panel6 opens a second chain under DataBand2. Panel6 holds HeaderBand11 and
			// DataBand4, DataBand4 holds Panel7, and Panel7 holds HeaderBand10 and DataBand5,
			// whose five children follow.
			this.Panel6.Page = this.Page2;
			this.Panel6.Parent = this.DataBand2;
			this.HeaderBand11.Page = this.Page2;
			this.HeaderBand11.Parent = this.Panel6;
			this.Text11.Page = this.Page2;
			this.Text11.Parent = this.HeaderBand11;
			this.DataBand4.Page = this.Page2;
			this.DataBand4.Parent = this.Panel6;
			this.Panel7.Page = this.Page2;
			this.Panel7.Parent = this.DataBand4;
			this.HeaderBand10.Page = this.Page2;
			this.HeaderBand10.Parent = this.Panel7;
			this.Text15.Page = this.Page2;
			this.Text15.Parent = this.HeaderBand10;
			this.DataBand5.Page = this.Page2;
			this.DataBand5.Parent = this.Panel7;
			this.Text16.Page = this.Page2;
			this.Text16.Parent = this.DataBand5;
			this.Image3.Page = this.Page2;
			this.Image3.Parent = this.DataBand5;
			this.Text18.Page = this.Page2;
			this.Text18.Parent = this.DataBand5;
			this.Text17.Page = this.Page2;
			this.Text17.Parent = this.DataBand5;
			this.Text19.Page = this.Page2;
			this.Text19.Parent = this.DataBand5;
			// HeaderBand6 and DataBand9 sit directly on Page2, outside the DataBand2 tree, so
			// their Page and Parent are the same object.
			this.HeaderBand6.Page = this.Page2;
			this.HeaderBand6.Parent = this.Page2;
			this.Text58.Page = this.Page2;
			this.Text58.Parent = this.HeaderBand6;
			this.DataBand9.Page = this.Page2;
			this.DataBand9.Parent = this.Page2;
			// The table is nested three levels deep: DataBand9 holds Table3_Panel, which holds
			// Table3, which holds the three cells.
			this.Table3_Panel.Page = this.Page2;
			this.Table3_Panel.Parent = this.DataBand9;
			this.Table3.Page = this.Page2;
			this.Table3.Parent = this.Table3_Panel;
			this.Table3_Cell1.Page = this.Page2;
			this.Table3_Cell1.Parent = this.Table3;
			this.Table3_Cell2.Page = this.Page2;
			this.Table3_Cell2.Parent = this.Table3;
			this.Table3_Cell3.Page = this.Page2;
			this.Table3_Cell3.Parent = this.Table3;
			// Subscribes the end-of-render handler. The collections below are cleared before they
			// are refilled, but this subscription is added to any earlier one, so each call of
			// this method adds one more invocation of the handler.
			this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
			#region Components
			// Each container is emptied before AddRange, so running this block again rebuilds the
			// same lists instead of appending duplicates. The order in each array is the order in
			// which the container holds its children.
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
			this.ReportTitleBand2.Components.Clear();
			this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text1,
				this.Image4});
			this.HeaderBand2.Components.Clear();
			this.HeaderBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text5});
			this.HeaderBand4.Components.Clear();
			this.HeaderBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text9});
			this.DataBand1.Components.Clear();
			this.DataBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text3,
				this.Text4,
				this.Text2});
			// Containers are filled from the inside out: HeaderBand4 and DataBand1 are filled
			// before Panel1 receives them, and Panel1 and Panel2 before Panel4. Inside each panel,
			// the header band is listed before the data band it belongs to.
			this.Panel1.Components.Clear();
			this.Panel1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand4,
				this.DataBand1});
			this.HeaderBand1.Components.Clear();
			this.HeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text6});
			this.DataBand3.Components.Clear();
			this.DataBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text7,
				this.Text10});
			this.Panel2.Components.Clear();
			this.Panel2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand1,
				this.DataBand3});
			this.Panel4.Components.Clear();
			this.Panel4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Panel1,
				this.Panel2});
			this.HeaderBand3.Components.Clear();
			this.HeaderBand3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text8});
			this.HeaderBand5.Components.Clear();
			this.HeaderBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text20,
				this.Text21,
				this.Text22,
				this.Image5});
			// Data holds a single component, while Data2 below holds a key component and a value
			// component; each of these bands then becomes the second entry of its panel, after
			// that panel's header band.
			this.Data.Components.Clear();
			this.Data.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.DataArticlesDictionary_Value});
			this.Panel5.Components.Clear();
			this.Panel5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand5,
				this.Data});
			this.HeaderBand7.Components.Clear();
			this.HeaderBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text23});
			this.Data2.Components.Clear();
			this.Data2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.DataDataDictionary_Key,
				this.DataDataDictionary_Value});
			this.Panel9.Components.Clear();
			this.Panel9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand7,
				this.Data2});
			this.HeaderBand8.Components.Clear();
			this.HeaderBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text24});
			this.DataBand7.Components.Clear();
			this.DataBand7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text26,
				this.Text27,
				this.Text28,
				this.Image6,
				this.Text29,
				this.Text31});
			this.Panel11.Components.Clear();
			this.Panel11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand8,
				this.DataBand7});
			this.Panel8.Components.Clear();
			this.Panel8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Panel9,
				this.Panel11});
			this.HeaderBand9.Components.Clear();
			this.HeaderBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text32});
			this.GroupHeaderBand1.Components.Clear();
			this.GroupHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text33});
			this.DataBand8.Components.Clear();
			this.DataBand8.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text30,
				this.Text25});
			// The order here is plain header, then group header, then data band, which keeps
			// GroupHeaderBand1 directly in front of DataBand8.
			this.Panel10.Components.Clear();
			this.Panel10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand9,
				this.GroupHeaderBand1,
				this.DataBand8});
			// DataBand6 holds three sibling panels: Panel5 (HeaderBand5 plus Data), Panel8 (which
			// nests Panel9 and Panel11) and Panel10 (the grouped list).
			this.DataBand6.Components.Clear();
			this.DataBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Panel5,
				this.Panel8,
				this.Panel10});
			this.Panel3.Components.Clear();
			this.Panel3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand3,
				this.DataBand6});
			this.HeaderBand11.Components.Clear();
			this.HeaderBand11.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text11});
			this.HeaderBand10.Components.Clear();
			this.HeaderBand10.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text15});
			this.DataBand5.Components.Clear();
			this.DataBand5.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text16,
				this.Image3,
				this.Text18,
				this.Text17,
				this.Text19});
			this.Panel7.Components.Clear();
			this.Panel7.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand10,
				this.DataBand5});
			this.DataBand4.Components.Clear();
			this.DataBand4.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Panel7});
			this.Panel6.Components.Clear();
			this.Panel6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.HeaderBand11,
				this.DataBand4});
			// DataBand2 holds the three top-level panels, Panel4, Panel3 and Panel6. Every
			// container filled above, except the page header, page footer, report title and
			// HeaderBand2, ends up beneath it.
			this.DataBand2.Components.Clear();
			this.DataBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Panel4,
				this.Panel3,
				this.Panel6});
			this.HeaderBand6.Components.Clear();
			this.HeaderBand6.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Text58});
			// The three cells are listed in column order inside Table3, and the table then becomes
			// the only child of Table3_Panel.
			this.Table3.Components.Clear();
			this.Table3.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Table3_Cell1,
				this.Table3_Cell2,
				this.Table3_Cell3});
			this.Table3_Panel.Components.Clear();
			this.Table3_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Table3});
			this.DataBand9.Components.Clear();
			this.DataBand9.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.Table3_Panel});
			// Page2's list is the root of the tree. It holds the page header and footer, then the
			// report title, HeaderBand2 and DataBand2, and finally the HeaderBand6 and DataBand9
			// pair that carries Table3.
			this.Page2.Components.Clear();
			this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
				this.PageHeaderBand1,
				this.PageFooterBand2,
				this.ReportTitleBand2,
				this.HeaderBand2,
				this.DataBand2,
				this.HeaderBand6,
				this.DataBand9});
			#endregion Components
			
			#region PageCollection
			// After this, the report has exactly one page, Page2, and any page the collection held
			// before is dropped.
			this.Pages.Clear();
			this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
				this.Page2});
			#endregion PageCollection
			
			#region StyleCollection
			// Replaces the report's whole style collection with this list; a style held before and
			// not named here is no longer in the collection.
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
			#endregion StyleCollection
			

			#region DataSources
			#region DataSources.DevicePropertiesData
			// Each StiDataColumn gets the same string three times, so its source name, name and
			// alias are identical. The type argument fixes how the value is treated: a byte array
			// for the logo data and a string for the text. These column lists and the dictionary
			// additions are not cleared first, unlike the component lists above.
			this.DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(System.Byte[])),
									new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(System.String))});
			// The columns are attached before the object is added to Dictionary.BusinessObjects,
			// so it enters the dictionary with its full column set.
			this.Dictionary.BusinessObjects.Add(this.DevicePropertiesData);
			#endregion DataSources.DevicePropertiesData
			#region DataSources.LogoData
			// LogoData has one column, Logo, typed as a byte array and read back through the Logo
			// property of LogoDataBusinessObject.
			this.LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(System.Byte[]))});
			this.Dictionary.BusinessObjects.Add(this.LogoData);
			#endregion DataSources.LogoData
			#region DataSources.DcLinkDevicePropertiesData
			// PowerCalculationMethod (byte) and IsFilled (bool) match the two typed properties of
			// DcLinkDevicePropertiesDataBusinessObject below; ArrangementClusterTitle is
			// registered as a string.
			this.DcLinkDevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
									new Stimulsoft.Report.Dictionary.StiDataColumn("PowerCalculationMethod", "PowerCalculationMethod", "PowerCalculationMethod", typeof(System.Byte)),
									new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool)),
									new Stimulsoft.Report.Dictionary.StiDataColumn("ArrangementClusterTitle", "ArrangementClusterTitle", "ArrangementClusterTitle", typeof(System.String))});
			this.Dictionary.BusinessObjects.Add(this.DcLinkDevicePropertiesData);
			#endregion DataSources.DcLinkDevicePropertiesData
			#endregion DataSources
		}public class DevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
    		{
    			/// <summary>
    			/// Passes the name DevicePropertiesData three times to the StiBusinessObject base
    			/// constructor, together with a fixed identifier string and null. The properties
    			/// below read columns of this object by name.
    			/// </summary>
    			public DevicePropertiesDataBusinessObject() : base("DevicePropertiesData", "DevicePropertiesData", "DevicePropertiesData", "85f9d627cb4f44d3ae76cb65f97de60b", null)
    			{
    			}
			public virtual byte[] HeaderLogoBytes
			{
				get
				{
					// Reads the value stored under "HeaderLogoBytes" through the object's string
					// indexer, converts it with StiReport.ChangeType to byte[] and casts the
					// result. Because the lookup is by string, the name must match the registered
					// column exactly.
					return (byte[])StiReport.ChangeType(this["HeaderLogoBytes"], typeof(byte[]), true);
				}
			}public virtual string IdentifiableText
			{
				get
				{
					// Same pattern as HeaderLogoBytes, converting the "IdentifiableText" value to
					// string before the cast.
					return (string)StiReport.ChangeType(this["IdentifiableText"], typeof(string), true);
				}
			}
    		}public class LogoDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
    		{
    			/// <summary>
    			/// Base constructor receives the name LogoData three times, a fixed identifier
    			/// string and null, in the same layout as the other business objects in this file.
    			/// </summary>
    			public LogoDataBusinessObject() : base("LogoData", "LogoData", "LogoData", "aef10413cd78435282c6647b590934ce", null)
    			{
    			}
			public virtual byte[] Logo
			{
				get
				{
					// Looks up "Logo" by name, converts it to byte[] with StiReport.ChangeType and
					// casts it, so a renamed column would no longer match this lookup.
					return (byte[])StiReport.ChangeType(this["Logo"], typeof(byte[]), true);
				}
			}
    		}public partial class DcLinkDevicePropertiesDataBusinessObject : Stimulsoft.Report.Dictionary.StiBusinessObject
    		{
    			/// <summary>
    			/// Eight public fields hold typed references to the child business objects. The
    			/// constructor assigns each one and also adds it to BusinessObjects, so the same
    			/// instance can be reached through the field and through that collection.
    			/// </summary>
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.GeneralLabelsBusinessObject GeneralLabels;
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject SpecialProductProperties;
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.OverallStateBusinessObject OverallState;
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject DeviceStatusMessages;
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.TableDataBusinessObject TableData;
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.ChartDataBusinessObject ChartData;
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.AllDeviceStatusMessagesBusinessObject AllDeviceStatusMessages;
    			public Reports.Report.DcLinkDevicePropertiesDataBusinessObject.LineModuleReportObjectBusinessObject LineModuleReportObject;
    			/// <summary>
    			/// For each of the eight children, in the order the fields are declared, the
    			/// constructor creates the instance, attaches its columns and adds it to
    			/// this.BusinessObjects. Every field is assigned here, so none is null once
    			/// construction finishes.
    			/// </summary>
    			public DcLinkDevicePropertiesDataBusinessObject() : base("DcLinkDevicePropertiesData", "DcLinkDevicePropertiesData", "DcLinkDevicePropertiesData", "0e4b0f46bce54a0aa2292274f1f4d53c", null)
    			{
						// GeneralLabels has only string columns: GroupName, DeviceName and six
						// label strings whose names end in Text.
						GeneralLabels = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.GeneralLabelsBusinessObject();
						GeneralLabels.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("GroupName", "GroupName", "GroupName", typeof(System.String)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceName", "DeviceName", "DeviceName", typeof(System.String)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("DeviceNameText", "DeviceNameText", "DeviceNameText", typeof(System.String)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("SpecialProductPropertiesText", "SpecialProductPropertiesText", "SpecialProductPropertiesText", typeof(System.String)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("DetailedInformationText", "DetailedInformationText", "DetailedInformationText", typeof(System.String)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("MessagesText", "MessagesText", "MessagesText", typeof(System.String)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("MotorCharacteristicsText", "MotorCharacteristicsText", "MotorCharacteristicsText", typeof(System.String)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("MechanicalBrakeText", "MechanicalBrakeText", "MechanicalBrakeText", typeof(System.String))});
						this.BusinessObjects.Add(GeneralLabels);						SpecialProductProperties = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.SpecialProductPropertiesBusinessObject();
						SpecialProductProperties.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String))});
						// OverallState pairs a byte[] StateIcon with a HeaderText string. Several
						// children reuse column names, such as HeaderText here and in
						// SpecialProductProperties and ChartData, and DetailsLabel in both message
						// objects; each column still belongs to its own child object.
						this.BusinessObjects.Add(SpecialProductProperties);						OverallState = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.OverallStateBusinessObject();
						OverallState.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("StateIcon", "StateIcon", "StateIcon", typeof(System.Byte[])),
															new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String))});
						this.BusinessObjects.Add(OverallState);						DeviceStatusMessages = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.DeviceStatusMessagesBusinessObject();
						DeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(System.String))});
						this.BusinessObjects.Add(DeviceStatusMessages);						TableData = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.TableDataBusinessObject();
						TableData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("ArrangementClusterHeader", "ArrangementClusterHeader", "ArrangementClusterHeader", typeof(System.String))});
						// ChartData keeps the chart as a byte[] next to its HeaderText string.
						this.BusinessObjects.Add(TableData);						ChartData = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.ChartDataBusinessObject();
						ChartData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("Chart", "Chart", "Chart", typeof(System.Byte[])),
															new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderText", "HeaderText", "HeaderText", typeof(System.String))});
						this.BusinessObjects.Add(ChartData);						AllDeviceStatusMessages = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.AllDeviceStatusMessagesBusinessObject();
						AllDeviceStatusMessages.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("DetailsLabel", "DetailsLabel", "DetailsLabel", typeof(System.String))});
						// LineModuleReportObject has its own IsFilled bool column, separate from
						// the IsFilled column of the parent object, plus a byte[] ProductImage.
						this.BusinessObjects.Add(AllDeviceStatusMessages);						LineModuleReportObject = new Reports.Report.DcLinkDevicePropertiesDataBusinessObject.LineModuleReportObjectBusinessObject();
						LineModuleReportObject.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
															new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool)),
															new Stimulsoft.Report.Dictionary.StiDataColumn("ProductImage", "ProductImage", "ProductImage", typeof(System.Byte[]))});
						this.BusinessObjects.Add(LineModuleReportObject);
    			}
			public virtual byte PowerCalculationMethod
			{
				get
				{
					// Looks up "PowerCalculationMethod" by name, converts it to byte and casts it.
					// The byte is returned as is, and this class maps it to no named values.
					return (byte)StiReport.ChangeType(this["PowerCalculationMethod"], typeof(byte), true);
				}
			}public virtual bool IsFilled
			{
				get
				{
					// Reads the parent object's own "IsFilled" column and converts it to bool; the
					// LineModuleReportObject column with the same name is not read here.
					return (bool)StiReport.ChangeType(this["IsFilled"], typeof(bool), true);
				}
			}
    		}
    }
}
