/*
 * Supplies the event handlers that a Stimulsoft report calls while it renders load-cycle device
 * data. Value, bookmark and checkbox handlers read fields of LoadCycleDevicePropertiesData or
 * DevicePropertiesData and hand the result back through the event arguments. Two page layouts are
 * served by near-identical handler sets: one page stays enabled only when Mode converts to 1
 * (LoadCycleImport), the other only when it converts to 2 (ConstantLoad). Condition handlers
 * choose, per band or cell, whether it stays enabled and which font or style it gets, based on
 * flags and header texts in the current data. The handlers keep no state of their own; BeforePrint
 * handlers only write fixed TagValue strings on components they name directly.
 */
namespace Reports
{
	using Stimulsoft.Base;
	using Stimulsoft.Base.Drawing;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.Components.TextFormats;
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Printing;
	using Stimulsoft.Report.Dictionary;
	
	public partial class Report : Stimulsoft.Report.StiReport
	{
		/// <summary>
		/// Runs for each table row. When HasSpeedWarning converts to true, the speed cell gets an 8
		/// pt Arial font that is both bold and underlined. ChangeType is called with true as its
		/// last argument, so the raw field is converted before the cast to bool, whatever type it
		/// is stored as.
		/// </summary>
		void TableRows_Cell12_Conditions(object sender, EventArgs e)
		{
			if ((bool)ChangeType(LoadCycleDevicePropertiesData.TableData.Rows.HasSpeedWarning, typeof(System.Boolean), true) == true)
			{
				StiConditionHelper.ApplyFont(sender, new Font("Arial", 8F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline), StiConditionPermissions.FontStyleBold);
				((StiComponent)sender).Enabled = true;
			}
		}
		
		/// <summary>
		/// Row value handlers all follow the same two steps: the field passes through
		/// CorrectNegativeZero, then ToString formats it using sender, so the cell's own format
		/// settings apply. This one formats EndSpeed.
		/// </summary>
		public void TableRows_Cell12__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.EndSpeed), true);
		}
		
		public void TableRows_Cell13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.StaticStartTorque), true);
		}
		
		public void TableRows_Cell14__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.StaticEndTorque), true);
		}

		/// <summary>
		/// Cell15 and Cell16 test the same HasAccelerationWarning flag, so one warning on a row
		/// bolds the start and end acceleration cells together. Unlike the speed cell, these cells
		/// get no underline.
		/// </summary>
		void TableRows_Cell15_Conditions(object sender, EventArgs e)
		{
			if ((bool)ChangeType(LoadCycleDevicePropertiesData.TableData.Rows.HasAccelerationWarning, typeof(System.Boolean), true) == true)
			{
				StiConditionHelper.ApplyFont(sender, new Font("Arial", 8F, System.Drawing.FontStyle.Bold), StiConditionPermissions.FontStyleBold);
				((StiComponent)sender).Enabled = true;
			}
		}

		public void TableRows_Cell15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.StartAcceleration), true);
		}

		void TableRows_Cell16_Conditions(object sender, EventArgs e)
		{
			if ((bool)ChangeType(LoadCycleDevicePropertiesData.TableData.Rows.HasAccelerationWarning, typeof(System.Boolean), true) == true)
			{
				StiConditionHelper.ApplyFont(sender, new Font("Arial", 8F, System.Drawing.FontStyle.Bold), StiConditionPermissions.FontStyleBold);
				((StiComponent)sender).Enabled = true;
			}
		}
		
		public void TableRows_Cell16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.EndAcceleration), true);
		}
		
		public void TableRows_Cell17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.MassInertia), true);
		}

		/// <summary>
		/// The checkbox receives TorqueOff as it is, with no ChangeType or formatting, so the
		/// checkbox component interprets the raw value itself.
		/// </summary>
		public void TableRows_Cell18__GetChecked(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = LoadCycleDevicePropertiesData.TableData.Rows.TorqueOff;
		}

		/// <summary>
		/// Each time the LoadCycle page renders, it registers an anchor named by the device name.
		/// LoadCycleImport_Rendering adds an anchor with the same name.
		/// </summary>
		public void LoadCycle_Rendering(object sender, EventArgs e)
		{
			this.AddAnchor(LoadCycleDevicePropertiesData.GeneralLabels.DeviceName);
		}

		/// <summary>
		/// Keeps the LoadCycleImport component only when Mode converts to decimal 1. For example,
		/// Mode 2 fails this test and disables it, while ConstantLoad_Conditions keeps its own
		/// page. Any mode other than 1 or 2 disables both pages.
		/// </summary>
		void LoadCycleImport_Conditions(object sender, EventArgs e)
		{
			if ((System.Decimal)ChangeType(LoadCycleDevicePropertiesData.Mode, typeof(System.Decimal), true) != new System.Decimal(1))
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// Bookmark text is the plain device name. ToString gets false as its last argument here,
		/// unlike the value handlers, which pass true, and CorrectNegativeZero is not applied.
		/// </summary>
		public void Text2__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = ToString(sender, LoadCycleDevicePropertiesData.GeneralLabels.DeviceName, false);
		}

		/// <summary>
		/// Sets a fixed tag just before printing. The component that receives the tag is named in
		/// the body rather than taken from sender.
		/// </summary>
		public void Text2_BeforePrint(object sender, EventArgs e)
		{
			Text2.TagValue = "PageName";
		}
		
		/// <summary>
		/// The tag goes on Image2 by name. Image7_BeforePrint writes the same value to the same
		/// component.
		/// </summary>
		public void Image3_BeforePrint(object sender, EventArgs e)
		{
			Image2.TagValue = "SiemensLogo";
		}
		
		/// <summary>
		/// Bookmark text comes from DevicePropertiesData rather than LoadCycleDevicePropertiesData;
		/// Text17, Text26 and Text30 use the same source.
		/// </summary>
		public void Text3__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}
		
		/// <summary>
		/// Shows GroupName; the bookmark for this text comes from a different data source.
		/// </summary>
		public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.GroupName), true);
		}
		
		/// <summary>
		/// Writes the tag to Text1, not to sender; Text26_BeforePrint writes the same tag to the
		/// same component.
		/// </summary>
		public void Text3_BeforePrint(object sender, EventArgs e)
		{
			Text1.TagValue = "Header";
		}
		
		public void Text4_BeforePrint(object sender, EventArgs e)
		{
			Text118.TagValue = "Page";
		}
		
		public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = @"© Siemens " + ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(Today)), true);
		}
		
		public void Text16_BeforePrint(object sender, EventArgs e)
		{
			Text14.TagValue = "ExportDate";
		}
		
		public void Text17__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}

		public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.DeviceNameText), true);
		}
		
		public void Text17_BeforePrint(object sender, EventArgs e)
		{
			Text17.TagValue = "Header";
		}

		/// <summary>
		/// Disables the header band when IsFilled does not convert to true. DataBand1_Conditions
		/// applies the same test, so the header and its data band disappear together. Neither
		/// handler ever sets Enabled back to true.
		/// </summary>
		void HeaderBand1_Conditions(object sender, EventArgs e)
		{
			if ((bool)ChangeType(LoadCycleDevicePropertiesData.IsFilled, typeof(System.Boolean), true) != true)
			{
				((StiComponent)sender).Enabled = false;
			}
		}
		
		public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.DetailedInformationText), true);
		}

		void DataBand1_Conditions(object sender, EventArgs e)
		{
			if ((bool)ChangeType(LoadCycleDevicePropertiesData.IsFilled, typeof(System.Boolean), true) != true)
			{
				((StiComponent)sender).Enabled = false;
			}
		}
		
		public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.ChartData.HeaderText), true);
		}
		
		public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.LoadCylceImportData), true);
		}

		public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.HeaderText), true);
		}
		
		public void Text22__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.Rows.Name), true);
		}

		/// <summary>
		/// Text23, Text23_ConditionsTextValue and CheckBox2_Conditions share one test. A row value
		/// that is exactly "True" or "False" (ordinal and case-sensitive) counts as a boolean row.
		/// For such rows this handler applies the RightCellStyle style.
		/// </summary>
		void Text23_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True" || LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")
			{
				StiConditionHelper.Apply(sender, "RightCellStyle");
				((StiComponent)sender).Enabled = true;
			}
		}

		/// <summary>
		/// For a boolean row, the cell's text is replaced by a single space formatted through
		/// ToString, so the words "True" or "False" do not print. Any other value, such as "Yes" or
		/// "true", fails the test and leaves the text as it was.
		/// </summary>
		void Text23_ConditionsTextValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			
			// Make temporary copies of values for some properties that can be used in expressions.
			string textCopyValue = (string)e.Value;
			string tagCopyValue = ((StiComponent)sender).TagValue as string;
			string toolTipCopyValue = ((StiComponent)sender).ToolTipValue as string;
			string hyperlinkCopyValue = ((StiComponent)sender).HyperlinkValue as string;

			if (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True" || LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")
			{
				((StiSimpleText)(StiText)sender).TextValue = ToString(sender, " ", true);
			}
		}
		
		/// <summary>
		/// Formats the optional row value; for boolean rows this text is later replaced by
		/// Text23_ConditionsTextValue.
		/// </summary>
		public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.Rows.Value), true);
		}

		/// <summary>
		/// Passes the raw row value string to the checkbox. For boolean rows this is "True" or
		/// "False".
		/// </summary>
		public void CheckBox2__GetChecked(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = LoadCycleDevicePropertiesData.OptionalValues.Rows.Value;
		}
		
		/// <summary>
		/// For a boolean row, the checkbox gets black text, a transparent background and no border.
		/// The border is cloned before Side is changed, so the change lands on a new copy assigned
		/// to this component rather than on the object it held before.
		/// </summary>
		void CheckBox2_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True" || LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")
			{
				((IStiTextBrush)sender).TextBrush = new StiSolidBrush(System.Drawing.Color.Black);
				((IStiBrush)sender).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent);
				((IStiBorder)sender).Border = (StiBorder)((IStiBorder)sender).Border.Clone();
				((IStiBorder)sender).Border.Side = StiBorderSides.None;
				
				((StiComponent)sender).Enabled = true;
			}
		}

		/// <summary>
		/// Header band, data band and table all hide when the table header text equals the empty
		/// string. A null header text does not match this test and leaves them enabled.
		/// </summary>
		void HeaderBand9_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.TableData.HeaderText == "")
			{
				((StiComponent)sender).Enabled = false;
			}
		}
		
		public void Text24__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.HeaderText), true);
		}

		void DataBand2_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.TableData.HeaderText == "")
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		void Table1_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.TableData.HeaderText == "")
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// Header cells set StoreToPrinted and return the raw header text behind a fixed prefix.
		/// The matching TableCell1_GetValue_End reads the same Headers field and returns it
		/// corrected and formatted with the component. TableCell2 through TableCell10 repeat this
		/// pair for the other columns.
		/// </summary>
		public void TableCell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.Section);
		}
		/// <summary>
		/// Returns the formatted header text without the prefix. It takes the component directly
		/// rather than through event arguments.
		/// </summary>
		public string TableCell1_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.Section), true);
		}
		
		public void TableCell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.Duration);
		}
		public string TableCell2_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.Duration), true);
		}
		
		public void TableCell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.EndSpeed);
		}
		public string TableCell3_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.EndSpeed), true);
		}
		
		public void TableCell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.TotalStartTorque);
		}
		public string TableCell4_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.TotalStartTorque), true);
		}
		
		public void TableCell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.TotalEndTorque);
		}
		public string TableCell5_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.TotalEndTorque), true);
		}
		
		public void TableCell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.AccelerationType);
		}
		public string TableCell6_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.AccelerationType), true);
		}
		
		public void TableCell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.StartAcceleration);
		}
		public string TableCell7_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.StartAcceleration), true);
		}
		
		public void TableCell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.EndAcceleration);
		}
		public string TableCell8_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.EndAcceleration), true);
		}

		public void TableCell9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.MassInertia);
		}
		public string TableCell9_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.MassInertia), true);
		}

		public void TableCell10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.StoreToPrinted = true;
			e.Value = @"#%#" + ToString(LoadCycleDevicePropertiesData.TableData.Headers.TorqueOff);
		}
		public string TableCell10_GetValue_End(Stimulsoft.Report.Components.StiComponent sender)
		{
			return ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.TorqueOff), true);
		}
		
		/// <summary>
		/// Body cells TableCell11 to TableCell19 each format one Rows field, in the same column
		/// order as the header cells (Section through MassInertia). TorqueOff is the last column
		/// and is shown as a checkbox. These cells use neither the prefix nor StoreToPrinted.
		/// </summary>
		public void TableCell11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.Section), true);
		}
		
		public void TableCell12__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.Duration), true);
		}
		
		public void TableCell13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.EndSpeed), true);
		}
		
		public void TableCell14__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.TotalStartTorque), true);
		}
		
		public void TableCell15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.TotalEndTorque), true);
		}
		
		public void TableCell16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.AccelerationType), true);
		}
		
		public void TableCell17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.StartAcceleration), true);
		}
		
		public void TableCell18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.EndAcceleration), true);
		}
		
		public void TableCell19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.MassInertia), true);
		}

		/// <summary>
		/// Feeds the TorqueOff column's checkbox the raw field, the same way
		/// TableRows_Cell18__GetChecked does.
		/// </summary>
		public void TableCellCheckBox1__GetChecked(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = LoadCycleDevicePropertiesData.TableData.Rows.TorqueOff;
		}

		/// <summary>
		/// Registers the same device-name anchor as LoadCycle_Rendering, this time when the
		/// LoadCycleImport component renders.
		/// </summary>
		public void LoadCycleImport_Rendering(object sender, EventArgs e)
		{
			this.AddAnchor(LoadCycleDevicePropertiesData.GeneralLabels.DeviceName);
		}

		/// <summary>
		/// Keeps the ConstantLoad page only when Mode converts to decimal 2. This test and the one
		/// in LoadCycleImport_Conditions cannot both pass for the same Mode.
		/// </summary>
		void ConstantLoad_Conditions(object sender, EventArgs e)
		{
			if ((System.Decimal)ChangeType(LoadCycleDevicePropertiesData.Mode, typeof(System.Decimal), true) != new System.Decimal(2))
			{
				((StiComponent)sender).Enabled = false;
			}
		}
		
		/// <summary>
		/// The ConstantLoad page header handlers, Text25 to Text30, mirror Text2 to Text17 field
		/// for field, tags included.
		/// </summary>
		public void Text25__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = ToString(sender, LoadCycleDevicePropertiesData.GeneralLabels.DeviceName, false);
		}
		
		public void Text25_BeforePrint(object sender, EventArgs e)
		{
			Text25.TagValue = "PageName";
		}
		
		public void Image7_BeforePrint(object sender, EventArgs e)
		{
			Image2.TagValue = "SiemensLogo";
		}
		
		public void Text26__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}
		
		public void Text26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.GroupName), true);
		}
		
		public void Text26_BeforePrint(object sender, EventArgs e)
		{
			Text1.TagValue = "Header";
		}
		
		public void Text27_BeforePrint(object sender, EventArgs e)
		{
			Text118.TagValue = "Page";
		}
		
		public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = @"© Siemens " + ToString(sender, StiGeneralFormatService.CorrectNegativeZero(StiFunctionsDateTime.Year(Today)), true);
		}
		
		public void Text29_BeforePrint(object sender, EventArgs e)
		{
			Text14.TagValue = "ExportDate";
		}
		
		public void Text30__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
		{
			e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
		}
		
		public void Text30__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.DeviceNameText), true);
		}
		
		public void Text30_BeforePrint(object sender, EventArgs e)
		{
			Text30.TagValue = "Header";
		}

		/// <summary>
		/// Chart header band hides when the HeaderText column, read through the indexer, is null or
		/// DBNull. An empty string passes this test and keeps the band, which differs from the
		/// empty-string tests used for the table sections. DataBand7_Conditions applies the same
		/// test.
		/// </summary>
		void HeaderBand11_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.ChartData["HeaderText"] == null || LoadCycleDevicePropertiesData.ChartData["HeaderText"] == System.DBNull.Value)
			{
				((StiComponent)sender).Enabled = false;
			}
		}

		/// <summary>
		/// Shows DeviceName rather than DeviceNameText, which Text30 shows.
		/// </summary>
		public void Text31__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.DeviceName), true);
		}

		void DataBand7_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.ChartData["HeaderText"] == null || LoadCycleDevicePropertiesData.ChartData["HeaderText"] == System.DBNull.Value)
			{
				((StiComponent)sender).Enabled = false;
			}
		}
		
		public void Text32__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.ChartData.HeaderText), true);
		}

		/// <summary>
		/// Hides the ConstantLoad header band when ConstantLoadValues.HeaderText is exactly empty.
		/// The heading it shows comes from GeneralLabels.ConstantLoadDataHeader, not from the field
		/// being tested.
		/// </summary>
		void HeaderBand12_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.ConstantLoadValues.HeaderText == "")
			{
				((StiComponent)sender).Enabled = false;
			}
		}
		
		public void Text33__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.ConstantLoadDataHeader), true);
		}

		public void Text34__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.InputParameters), true);
		}
		
		public void Text35__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.ConstantLoadValues.Rows.Name), true);
		}
		
		public void Text36__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.ConstantLoadValues.Rows.Value), true);
		}
		
		public void Text37__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.HeaderText), true);
		}
		
		public void Text38__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
		{
			e.Value = ToString(sender, StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.Rows.Name), true);
		}

		/// <summary>
		/// Two independent tests, and both run. A boolean value applies RightCellStyle; then, if
		/// HasWarning converts to true, a bold 8 pt Arial font is applied. A boolean row with a
		/// warning therefore gets both, with the font applied after the style. Unlike Text23, no
		/// handler blanks this cell's text.
		/// </summary>
		void Text39_Conditions(object sender, EventArgs e)
		{
			if (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True" || LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")
			{
				StiConditionHelper.Apply(sender, "RightCellStyle");
				((StiComponent)sender).Enabled = true;
			}
			if ((bool)ChangeType(LoadCycleDevicePropertiesData.OptionalValues.Rows.HasWarning, typeof(System.Boolean), true) == true)
			{
				StiConditionHelper.ApplyFont(sender, new Font("Arial", 8F, System.Drawing.FontStyle.Bold), StiConditionPermissions.FontStyleBold);
				((StiComponent)sender).Enabled = true;
			}
		}
	}
}
