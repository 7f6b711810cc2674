/*
 * Defines a report made of three pages (LoadCycle, LoadCycleImport and ConstantLoad) on top of the
 * Stimulsoft StiReport class. The public fields hold every page, band, panel, table, text, image
 * and style, and InitializeComponent fills them in, which the constructor calls. The event
 * handlers below are the report's expressions: _GetValue handlers supply displayed text,
 * _GetBookmark handlers supply navigation labels, and BeforePrint handlers attach tag strings. The
 * _Conditions handlers hide bands or pages, or restyle cells, based on values in
 * LoadCycleDevicePropertiesData. The rendering engine calls these handlers as it processes each
 * component, so they read whatever row their business object is positioned on at that moment.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Events;
#endregion

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// From here to LoadCycle_Watermark are the components of the LoadCycle page, which is the
        /// only page the handlers in this class refer to. They are public fields so the handlers
        /// can reach them by name, as Text12_BeforePrint does with this.Text12. Each one stays null
        /// until InitializeComponent has run.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage LoadCycle;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text12;
        public Stimulsoft.Report.Components.StiImage Image2;
        public Stimulsoft.Report.Components.StiText Text42;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive2;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand2;
        public Stimulsoft.Report.Components.StiText Text118;
        public Stimulsoft.Report.Components.StiText Text13;
        public Stimulsoft.Report.Components.StiText Text14;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand2;
        public Stimulsoft.Report.Components.StiText Text1;
        public Stimulsoft.Report.Components.StiImage Image4;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand2;
        public Stimulsoft.Report.Components.StiText Text5;
        public Stimulsoft.Report.Components.StiDataBand DataBand5;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiImage Image1;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand3;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand7;
        public Stimulsoft.Report.Components.StiPanel Panel1;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand4;
        public Stimulsoft.Report.Components.StiText Text9;
        public Stimulsoft.Report.Components.StiDataBand DataBand3;
        public Stimulsoft.Report.Components.StiText Text10;
        public Stimulsoft.Report.Components.StiText Text11;
        public Stimulsoft.Report.Components.StiCheckBox CheckBox1;
        public Stimulsoft.Report.Components.StiPanel Panel2;
        public Stimulsoft.Report.Components.StiPanel TransmissionPanel;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand15;
        public Stimulsoft.Report.Components.StiText Text40;
        public Stimulsoft.Report.Components.StiDataBand DataBand11;
        public Stimulsoft.Report.Components.Table.StiTable Table2;
        /// <summary>
        /// The cells of Table2 keep the Table1_ prefix. Cells 1 to 4 show labels from
        /// MechanicsData.Gears.Headers and cells 5 to 8 show values from MechanicsData.Gears.Rows,
        /// so the first four act as a header row for the last four.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell3;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell4;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell5;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell6;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell7;
        public Stimulsoft.Report.Components.Table.StiTableCell Table1_Cell8;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand6;
        public Stimulsoft.Report.Components.StiText Text15;
        public Stimulsoft.Report.Components.StiDataBand DataBand4;
        /// <summary>
        /// In the handlers below, TableRows cells 1 to 9 take header labels from TableData.Headers,
        /// and cells 10 and 11 take values from TableData.Rows. Cell 18 is a check-box cell rather
        /// than a text cell.
        /// </summary>
        public Stimulsoft.Report.Components.Table.StiTable TableRows;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell1;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell2;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell3;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell4;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell5;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell6;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell7;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell8;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell9;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell10;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell11;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell12;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell13;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell14;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell15;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell16;
        public Stimulsoft.Report.Components.Table.StiTableCell TableRows_Cell17;
        public Stimulsoft.Report.Components.Table.StiTableCellCheckBox TableRows_Cell18;
        public Stimulsoft.Report.Components.StiWatermark LoadCycle_Watermark;
        /// <summary>
        /// From here to LoadCycleImport_Watermark are the components of the LoadCycleImport page.
        /// Its sequence of bands, texts, panels and tables has the same structure as the LoadCycle
        /// page, but each component has its own numbered name.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage LoadCycleImport;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand2;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiImage Image3;
        public Stimulsoft.Report.Components.StiText Text3;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive1;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand1;
        public Stimulsoft.Report.Components.StiText Text4;
        public Stimulsoft.Report.Components.StiText Text8;
        public Stimulsoft.Report.Components.StiText Text16;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand1;
        public Stimulsoft.Report.Components.StiText Text17;
        public Stimulsoft.Report.Components.StiImage Image5;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand1;
        public Stimulsoft.Report.Components.StiText Text18;
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        public Stimulsoft.Report.Components.StiText Text19;
        public Stimulsoft.Report.Components.StiImage Image6;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand5;
        public Stimulsoft.Report.Components.StiText Text20;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand8;
        public Stimulsoft.Report.Components.StiPanel Panel3;
        public Stimulsoft.Report.Components.StiClone Clone1;
        public Stimulsoft.Report.Components.StiPanel Panel4;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand10;
        public Stimulsoft.Report.Components.StiText Text21;
        public Stimulsoft.Report.Components.StiDataBand DataBand6;
        public Stimulsoft.Report.Components.StiText Text22;
        public Stimulsoft.Report.Components.StiText Text23;
        public Stimulsoft.Report.Components.StiCheckBox CheckBox2;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand9;
        public Stimulsoft.Report.Components.StiText Text24;
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        public Stimulsoft.Report.Components.Table.StiTable Table1;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell1;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell2;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell3;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell4;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell5;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell6;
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
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell17;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell18;
        public Stimulsoft.Report.Components.Table.StiTableCell TableCell19;
        public Stimulsoft.Report.Components.Table.StiTableCellCheckBox TableCellCheckBox1;
        public Stimulsoft.Report.Components.StiWatermark LoadCycleImport_Watermark;
        /// <summary>
        /// From here to ConstantLoad_Watermark are the components of the ConstantLoad page, again
        /// with their own numbered names.
        /// </summary>
        public Stimulsoft.Report.Components.StiPage ConstantLoad;
        public Stimulsoft.Report.Components.StiPageHeaderBand PageHeaderBand3;
        public Stimulsoft.Report.Components.StiText Text25;
        public Stimulsoft.Report.Components.StiImage Image7;
        public Stimulsoft.Report.Components.StiText Text26;
        public Stimulsoft.Report.Components.StiHorizontalLinePrimitive HorizontalLinePrimitive3;
        public Stimulsoft.Report.Components.StiPageFooterBand PageFooterBand3;
        public Stimulsoft.Report.Components.StiText Text27;
        public Stimulsoft.Report.Components.StiText Text28;
        public Stimulsoft.Report.Components.StiText Text29;
        public Stimulsoft.Report.Components.StiReportTitleBand ReportTitleBand3;
        public Stimulsoft.Report.Components.StiText Text30;
        public Stimulsoft.Report.Components.StiImage Image8;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand11;
        public Stimulsoft.Report.Components.StiText Text31;
        public Stimulsoft.Report.Components.StiDataBand DataBand7;
        public Stimulsoft.Report.Components.StiText Text32;
        public Stimulsoft.Report.Components.StiImage Image9;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand12;
        public Stimulsoft.Report.Components.StiText Text33;
        public Stimulsoft.Report.Components.StiDataBand DataBand8;
        public Stimulsoft.Report.Components.StiPanel Panel5;
        public Stimulsoft.Report.Components.StiPanel Panel6;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand13;
        public Stimulsoft.Report.Components.StiText Text34;
        public Stimulsoft.Report.Components.StiDataBand DataBand9;
        public Stimulsoft.Report.Components.StiText Text35;
        public Stimulsoft.Report.Components.StiText Text36;
        public Stimulsoft.Report.Components.StiHeaderBand HeaderBand14;
        public Stimulsoft.Report.Components.StiText Text37;
        public Stimulsoft.Report.Components.StiDataBand DataBand10;
        public Stimulsoft.Report.Components.StiText Text38;
        public Stimulsoft.Report.Components.StiText Text39;
        public Stimulsoft.Report.Components.StiCheckBox CheckBox3;
        public Stimulsoft.Report.Components.StiPanel Panel7;
        public Stimulsoft.Report.Components.StiClone Clone2;
        public Stimulsoft.Report.Components.StiWatermark ConstantLoad_Watermark;
        /// <summary>
        /// These are the report's named styles. Text11_Conditions applies a style by passing the
        /// string "RightCellStyle" to StiConditionHelper.Apply, so that lookup uses the style name
        /// and not these fields.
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
        /// <summary>
        /// These are the data sources the handlers read. LoadCycleDevicePropertiesData feeds almost
        /// every value and condition below, while DevicePropertiesData is read only by the Text42
        /// and Text1 bookmark handlers.
        /// </summary>
        public Report.DevicePropertiesDataBusinessObject DevicePropertiesData;
        public Report.LogoDataBusinessObject LogoData;
        public Report.LoadCycleDevicePropertiesDataBusinessObject LoadCycleDevicePropertiesData;
        
        /// <summary>
        /// The constructor only builds the component tree. Data has to be registered and the report
        /// rendered by the calling code afterwards.
        /// </summary>
        public Report()
        {
            // This must run before rendering, because every handler dereferences component fields
            // and business-object fields that it sets up.
            this.InitializeComponent();
        }

        /// <summary>
        /// Hides the whole LoadCycle page when the load cycle's Mode is anything other than zero.
        /// </summary>
        private void LoadCycle_Conditions(object sender, System.EventArgs e)
        {
                                                       // Mode is converted to decimal, so the test is
                                                       // numeric. A Mode of 0 (or text that converts to 0)
                                                       // leaves the page enabled, while a Mode of 2 makes
                                                       // the decimal 2, which is not 0, so the page is
                                                       // disabled. This handler only ever disables the page
                                                       // and never re-enables it.
                                                       if ((decimal)StiReport.ChangeType(LoadCycleDevicePropertiesData.Mode, typeof(decimal), true) != 0)
                             {
                                 ((StiComponent)sender).Enabled = false;
                             }
        }

        /// <summary>
        /// Gives Text12 a bookmark equal to the device name, so navigation shows one entry per
        /// rendered Text12 with that label.
        /// </summary>
        public void Text12__GetBookmark(object sender, StiValueEventArgs e)
        {
                                    // Unlike the _GetValue handlers, the bookmark value is passed
                                    // straight to ToString without CorrectNegativeZero, and with
                                    // false as the last argument.
                                    e.Value = this.ToString(sender, LoadCycleDevicePropertiesData.GeneralLabels.DeviceName, false);
        }

        /// <summary>
        /// Attaches the tag "PageName" to Text12 just before it is rendered.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
                        ((StiComponent)this.Text12).TagValue = "PageName";
        }

        /// <summary>
        /// Attaches a fixed tag string to Image2 just before it is rendered.
        /// </summary>
        public void Image2_BeforePrint(object sender, System.EventArgs e)
        {
                        ((StiComponent)this.Image2).TagValue = "SiemensLogo";
        }

        /// <summary>
        /// The bookmark label comes from DevicePropertiesData.IdentifiableText, a different
        /// business object from the one Text42 displays in Text42__GetValue.
        /// </summary>
        public void Text42__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// Shows the load cycle's GroupName label. CorrectNegativeZero is applied before
        /// formatting, as in every _GetValue handler here except Text13.
        /// </summary>
        public void Text42__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.GroupName), true);
        }

        /// <summary>
        /// Runs when Text42 is about to print, but the component it tags is this.Text1, which gets
        /// the tag "Header".
        /// </summary>
        public void Text42_BeforePrint(object sender, System.EventArgs e)
        {
                        ((StiComponent)this.Text1).TagValue = "Header";
        }

        /// <summary>
        /// Attaches the tag "Page" to Text118 in the page footer.
        /// </summary>
        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
                        ((StiComponent)this.Text118).TagValue = "Page";
        }

        public void Text13__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    // Year(Today) returns the year number of the current date,
                                    // which passes through CorrectNegativeZero and ToString before
                                    // being appended to the literal prefix.
                                    e.Value = "© Siemens " + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(Today)), true);
        }

        /// <summary>
        /// Attaches the tag "ExportDate" to Text14 in the page footer.
        /// </summary>
        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
                        ((StiComponent)this.Text14).TagValue = "ExportDate";
        }

        /// <summary>
        /// Uses the same bookmark source as Text42: DevicePropertiesData.IdentifiableText.
        /// </summary>
        public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }

        /// <summary>
        /// Shows the device-name label text from GeneralLabels.DeviceNameText. Text5 shows
        /// GeneralLabels.DeviceName.
        /// </summary>
        public void Text1__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.DeviceNameText), true);
        }

        /// <summary>
        /// Attaches the tag "Header" to Text1, the same tag Text42_BeforePrint also sets on Text1.
        /// </summary>
        public void Text1_BeforePrint(object sender, System.EventArgs e)
        {
                        ((StiComponent)this.Text1).TagValue = "Header";
        }

        /// <summary>
        /// Hides HeaderBand2 when the load cycle data reports it is not filled.
        /// </summary>
        private void HeaderBand2_Conditions(object sender, System.EventArgs e)
        {
                                                       // IsFilled is converted to bool before it is
                                                       // negated, so any value that converts to false
                                                       // disables the band. If it converts to true, nothing
                                                       // changes.
                                                       if (!(bool)StiReport.ChangeType(LoadCycleDevicePropertiesData.IsFilled, typeof(bool), true))
                             {
                                 ((StiComponent)sender).Enabled = false;
                             }
        }

        public void Text5__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.DeviceName), true);
        }

        /// <summary>
        /// Repeats the IsFilled test from HeaderBand2_Conditions so the data band under that header
        /// is hidden along with it, and no header appears without data or data without a header.
        /// </summary>
        private void DataBand5_Conditions(object sender, System.EventArgs e)
        {
                                                       if (!(bool)StiReport.ChangeType(LoadCycleDevicePropertiesData.IsFilled, typeof(bool), true))
                             {
                                 ((StiComponent)sender).Enabled = false;
                             }
        }

        /// <summary>
        /// Shows the header text of ChartData in DataBand5's text.
        /// </summary>
        public void Text6__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.ChartData.HeaderText), true);
        }

        /// <summary>
        /// Shows the LoadCycleData label from GeneralLabels.
        /// </summary>
        public void Text7__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.GeneralLabels.LoadCycleData), true);
        }

        /// <summary>
        /// Shows the section heading for the optional values list.
        /// </summary>
        public void Text9__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.HeaderText), true);
        }

        /// <summary>
        /// Shows the symbol of the current OptionalValues row. The engine calls this once per row
        /// as DataBand3 iterates.
        /// </summary>
        public void Text10__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.Rows.Symbol), true);
        }

        /// <summary>
        /// Applies two independent rules to Text11 for the current OptionalValues row. Both rules
        /// can fire on the same row, first the style and then the bold font.
        /// </summary>
        private void Text11_Conditions(object sender, System.EventArgs e)
        {
                                                       // The comparison is an exact, case-sensitive string
                                                       // match. A row value of "True" or "False" counts as
                                                       // boolean, but "true" or "1" does not, and such
                                                       // values keep the default style.
                                                       if (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True" || LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")
                             {
                                 // This style is applied by name here, while
                                 // Text11_ConditionsTextValue blanks the text for the same boolean
                                 // rows.
                                 Stimulsoft.Report.Components.StiConditionHelper.Apply(sender, "RightCellStyle");
                                 ((StiComponent)sender).Enabled = true;
                             }
                            
                             // HasWarning is converted to bool, so a row flagged this way shows
                             // its value in bold.
                             if ((bool)StiReport.ChangeType(LoadCycleDevicePropertiesData.OptionalValues.Rows.HasWarning, typeof(bool), true) == true)
                             {
                                 // Arial 8 is passed along with the FontStyleBold permission,
                                 // which is the part of the font this condition carries over to
                                 // the component.
                                 Stimulsoft.Report.Components.StiConditionHelper.ApplyFont(sender, new System.Drawing.Font("Arial", 8f), Stimulsoft.Report.Components.StiConditionPermissions.FontStyleBold);
                                 ((StiComponent)sender).Enabled = true;
                             }
        }

        /// <summary>
        /// For rows whose value is "True" or "False", replaces Text11's text with a single space.
        /// In those rows CheckBox1 (bound to the same value) shows the state, and the literal words
        /// are not printed.
        /// </summary>
        private void Text11_ConditionsTextValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
                        string Value = (string)e.Value;
             string TagValue = ((StiComponent)sender).TagValue as string;
             string ToolTipValue = ((StiComponent)sender).ToolTipValue as string;
             string HyperlinkValue = ((StiComponent)sender).HyperlinkValue as string;
             
                                                           // This uses the same exact-match test as
                                                           // Text11_Conditions, so the restyling and the
                                                           // blanking always apply to the same rows.
                                                           if (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True" || LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")
                             {
                                 ((Stimulsoft.Report.Components.StiSimpleText)((Stimulsoft.Report.Components.StiText)sender)).TextValue = this.ToString(sender, " ", true);
                             }
        }

        /// <summary>
        /// Shows the raw value of the current OptionalValues row. For boolean rows,
        /// Text11_ConditionsTextValue then replaces this text with a space.
        /// </summary>
        public void Text11__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.Rows.Value), true);
        }

        /// <summary>
        /// Passes the row's value string straight to the check box as its checked state, so "True"
        /// and "False" drive the box. The check box's condition only restyles it for those two
        /// values.
        /// </summary>
        public void CheckBox1__GetChecked(object sender, StiValueEventArgs e)
        {
                                    e.Value = LoadCycleDevicePropertiesData.OptionalValues.Rows.Value;
        }

        /// <summary>
        /// Styles CheckBox1 for boolean rows with black text, a transparent background and no
        /// border. The border is cloned before Side is set to None, so the change is made on a copy
        /// and not on the Border object that was read from the component.
        /// </summary>
        private void CheckBox1_Conditions(object sender, System.EventArgs e)
        {
                                                       if (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True" || LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")
                             {
                                 ((Stimulsoft.Report.Components.IStiTextBrush)sender).TextBrush = (StiBrush)new StiSolidBrush(System.Drawing.Color.Black);
                                 ((Stimulsoft.Report.Components.IStiBrush)sender).Brush = (StiBrush)new StiSolidBrush(System.Drawing.Color.Transparent);
                                 ((Stimulsoft.Report.Components.IStiBorder)sender).Border = (StiBorder)((Stimulsoft.Report.Components.IStiBorder)sender).Border.Clone();
                                 ((Stimulsoft.Report.Components.IStiBorder)sender).Border.Side = StiBorderSides.None;
                                 ((StiComponent)sender).Enabled = true;
                             }
        }

        /// <summary>
        /// Hides the transmission panel when the Gears source has no HeaderText. This covers both a
        /// missing value (null) and a database null (DBNull.Value), which the indexer by column
        /// name can return.
        /// </summary>
        private void TransmissionPanel_Conditions(object sender, System.EventArgs e)
        {
                                                       if (LoadCycleDevicePropertiesData.MechanicsData.Gears["HeaderText"] == null || LoadCycleDevicePropertiesData.MechanicsData.Gears["HeaderText"] == DBNull.Value)
                             {
                                 ((StiComponent)sender).Enabled = false;
                             }
        }

        /// <summary>
        /// Shows the Gears section heading, which appears only when TransmissionPanel_Conditions
        /// has left the panel enabled.
        /// </summary>
        public void Text40__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.HeaderText), true);
        }

        /// <summary>
        /// Header label for the symbol column of the gears table.
        /// </summary>
        public void Table1_Cell1__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Headers.Symbol), true);
        }

        public void Table1_Cell2__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Headers.Description), true);
        }

        /// <summary>
        /// Header label for the near-load column. Cell 7 shows the matching Rows.Value.
        /// </summary>
        public void Table1_Cell3__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Headers.NearLoad), true);
        }

        /// <summary>
        /// Header label for the near-motor column. Cell 8 shows the matching Rows.ValueSecond.
        /// </summary>
        public void Table1_Cell4__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Headers.NearMotor), true);
        }

        public void Table1_Cell5__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    // From this cell on, the values come from Gears.Rows and are
                                    // re-evaluated for each gear row the engine iterates.
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Rows.Symbol), true);
        }

        public void Table1_Cell6__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Rows.Name), true);
        }

        public void Table1_Cell7__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Rows.Value), true);
        }

        public void Table1_Cell8__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.MechanicsData.Gears.Rows.ValueSecond), true);
        }

        /// <summary>
        /// Hides HeaderBand6 when TableData has no HeaderText, using the same null and DBNull test
        /// as TransmissionPanel_Conditions.
        /// </summary>
        private void HeaderBand6_Conditions(object sender, System.EventArgs e)
        {
                                                       if (LoadCycleDevicePropertiesData.TableData["HeaderText"] == null || LoadCycleDevicePropertiesData.TableData["HeaderText"] == DBNull.Value)
                             {
                                 ((StiComponent)sender).Enabled = false;
                             }
        }

        /// <summary>
        /// Shows the TableData section heading in HeaderBand6.
        /// </summary>
        public void Text15__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.HeaderText), true);
        }

        /// <summary>
        /// Repeats HeaderBand6's test so the data band is hidden together with its header.
        /// </summary>
        private void DataBand4_Conditions(object sender, System.EventArgs e)
        {
                                                       if (LoadCycleDevicePropertiesData.TableData["HeaderText"] == null || LoadCycleDevicePropertiesData.TableData["HeaderText"] == DBNull.Value)
                             {
                                 ((StiComponent)sender).Enabled = false;
                             }
        }

        /// <summary>
        /// Adds a third check on the same field. The table itself is disabled when HeaderText
        /// equals the empty string, so a present but empty heading hides the table even though the
        /// two band conditions above leave their bands enabled.
        /// </summary>
        private void TableRows_Conditions(object sender, System.EventArgs e)
        {
                                                       if (LoadCycleDevicePropertiesData.TableData.HeaderText == "")
                             {
                                 ((StiComponent)sender).Enabled = false;
                             }
        }

        /// <summary>
        /// TableRows cells 1 to 9 show column labels from TableData.Headers.
        /// </summary>
        public void TableRows_Cell1__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.Section), true);
        }

        /// <summary>
        /// Column label for the section duration.
        /// </summary>
        public void TableRows_Cell2__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.Duration), true);
        }

        public void TableRows_Cell3__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.EndSpeed), true);
        }

        public void TableRows_Cell4__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    // Column label for the static start torque.
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.StaticStartTorque), true);
        }

        public void TableRows_Cell5__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.StaticEndTorque), true);
        }

        public void TableRows_Cell6__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    // Column label for the start acceleration.
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.StartAcceleration), true);
        }

        public void TableRows_Cell7__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.EndAcceleration), true);
        }

        public void TableRows_Cell8__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    // Column label for the mass inertia.
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.MassInertia), true);
        }

        public void TableRows_Cell9__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    // Column label for the torque-off column, the last of the
                                    // header cells.
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Headers.TorqueOff), true);
        }

        /// <summary>
        /// TableRows cell 10 is the first value cell. It takes Section from TableData.Rows for the
        /// current row, which lines up with the Section label in cell 1.
        /// </summary>
        public void TableRows_Cell10__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.Section), true);
        }

        /// <summary>
        /// Takes Duration from the current TableData row, which lines up with the Duration label in
        /// cell 2.
        /// </summary>
        public void TableRows_Cell11__GetValue(object sender, StiGetValueEventArgs e)
        {
                                    e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.TableData.Rows.Duration), true);
        }

    }
}
