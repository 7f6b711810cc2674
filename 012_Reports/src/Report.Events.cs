/*
 * Supplies the handlers a Stimulsoft report calls while rendering a device-properties document,
 * reading fields from the MotionProfileDevicePropertiesData and DevicePropertiesData sources.
 * GetValue handlers format one field into a text component, and GetBookmark handlers set the
 * bookmark entry for a component. Conditions handlers switch a band or page off when its data is
 * empty, and BeforePrint handlers put marker strings into component TagValue properties. The
 * mechanics, geared and motor load tables each use the same set of handlers: a header band and a
 * data band that both depend on the row count, a header text, and per-row Description, Unit,
 * Symbol and Values.Data cells. A final EndRender handler runs the library's end-of-render pass
 * for simple text components.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Every GetValue handler here works the same way: it reads the field for the current data
        /// row, passes it through CorrectNegativeZero, and formats it with the report's ToString
        /// for the sender component. The result goes into e.Value, which becomes the component's
        /// text.
        /// </summary>
        public void Text67__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.AdditionalData.Rows.Values.Data), true);
        }
        /// <summary>
        /// The header band is hidden by the same row-count test as its data band (DataBand15). If
        /// the mechanics load table has no rows, the title is not printed over an empty table.
        /// </summary>
        private void HeaderBand17_Conditions(object sender, System.EventArgs e)
        {
            // Totals.Count counts the rows of the Values source. A count of 0 sets Enabled to
            // false, so the sender band is left out of this render. Any other count leaves Enabled
            // unchanged.
            if (Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values) == 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        public void Text68__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.HeaderText), true);
        }
        /// <summary>
        /// Repeats the HeaderBand17 check. If only the header test were changed, a title could
        /// print with no rows under it, or rows could print with no title.
        /// </summary>
        private void DataBand15_Conditions(object sender, System.EventArgs e)
        {
            if (Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values) == 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        public void Text70__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Description, Unit and Symbol come from the row level, while the value comes from the
            // nested Values.Data. The cells of one printed row can therefore draw on different
            // levels of the same table.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Description), true);
        }
        public void Text71__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Unit), true);
        }
        public void Text72__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Symbol), true);
        }
        public void Text73__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MechanicsLoadData.Rows.Values.Data), true);
        }
        /// <summary>
        /// Geared load table gate. It follows the mechanics pattern but counts
        /// GearedLoadData.Rows.Values, so each of the three tables is shown or hidden on its own.
        /// </summary>
        private void HeaderBand18_Conditions(object sender, System.EventArgs e)
        {
            if (Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values) == 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        public void Text74__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.GearedLoadData.HeaderText), true);
        }
        /// <summary>
        /// Must stay in step with HeaderBand18_Conditions, because both read the same row count.
        /// </summary>
        private void DataBand16_Conditions(object sender, System.EventArgs e)
        {
            if (Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values) == 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        public void Text76__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Description), true);
        }
        public void Text77__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Unit), true);
        }
        public void Text78__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Symbol), true);
        }
        public void Text79__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.GearedLoadData.Rows.Values.Data), true);
        }
        /// <summary>
        /// Motor load table gate, paired with DataBand17_Conditions below.
        /// </summary>
        private void HeaderBand19_Conditions(object sender, System.EventArgs e)
        {
            if (Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values) == 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        public void Text80__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotorLoadData.HeaderText), true);
        }
        private void DataBand17_Conditions(object sender, System.EventArgs e)
        {
            if (Stimulsoft.Report.Totals.Count(MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values) == 0)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        public void Text82__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Description), true);
        }
        public void Text83__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Unit), true);
        }
        public void Text84__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Symbol), true);
        }
        public void Text85__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableData.MotorLoadData.Rows.Values.Data), true);
        }
        /// <summary>
        /// Hides the whole page, not just a band, when the emergency-stop-by-frequency-converter
        /// source has no header text.
        /// </summary>
        private void Page4_Conditions(object sender, System.EventArgs e)
        {
            // Both a C# null and DBNull.Value count as missing, so a database-style empty field
            // also hides the page. An empty string is not caught and leaves the page enabled.
            if (MotionProfileDevicePropertiesData.EmergencyStopByFreqConv["HeaderText"] == null || MotionProfileDevicePropertiesData.EmergencyStopByFreqConv["HeaderText"] == System.DBNull.Value)
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        /// <summary>
        /// The bookmark uses the device name unformatted, with no CorrectNegativeZero call and
        /// false as the last ToString argument, unlike the GetValue handlers.
        /// </summary>
        public void Text11__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, MotionProfileDevicePropertiesData.GeneralLabels.DeviceName, false);
        }
        /// <summary>
        /// Sets Text11's tag to a fixed marker every time the component prints, so each rendered
        /// copy carries the same tag.
        /// </summary>
        public void Text11_BeforePrint(object sender, System.EventArgs e)
        {
            Text11.TagValue = "PageName";
        }
        /// <summary>
        /// The bookmark entry for Text21 comes from DevicePropertiesData.IdentifiableText, while
        /// the text it shows (Text21__GetValue) is GroupName. The bookmark tree and the page can
        /// therefore show different strings.
        /// </summary>
        public void Text21__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, DevicePropertiesData.IdentifiableText, false);
        }
        public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.GeneralLabels.GroupName), true);
        }
        public void Text21_BeforePrint(object sender, System.EventArgs e)
        {
            Text1.TagValue = "Header";
        }
        /// <summary>
        /// Gives Image1 a fixed tag string before it prints.
        /// </summary>
        public void Image1_BeforePrint(object sender, System.EventArgs e)
        {
            Image1.TagValue = "SiemensLogo";
        }
        public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = "© Siemens " + this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(this.Today)), true);
        }
        /// <summary>
        /// Text16 and Text25 get the fixed markers "Page" and "ExportDate" in their tags each time
        /// they print.
        /// </summary>
        public void Text16_BeforePrint(object sender, System.EventArgs e)
        {
            Text16.TagValue = "Page";
        }
        public void Text25_BeforePrint(object sender, System.EventArgs e)
        {
            Text25.TagValue = "ExportDate";
        }
        /// <summary>
        /// Hides the band unless IsFilled converts to true. ChangeType converts the field to bool,
        /// with true passed as the last argument, before the negated test.
        /// </summary>
        private void HeaderBand3_Conditions(object sender, System.EventArgs e)
        {
            // When ChangeType yields false, the band's Enabled is set to false. When it yields
            // true, Enabled is left as it was.
            if (!(bool)Stimulsoft.Report.StiReport.ChangeType(MotionProfileDevicePropertiesData.IsFilled, typeof(bool), true))
            {
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = false;
            }
        }
        /// <summary>
        /// Text26 to Text33 print fixed column labels from TableLabels rather than row data, so
        /// their values are the same on every row.
        /// </summary>
        public void Text26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.BreakingRequirements), true);
        }
        public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.Symbol), true);
        }
        public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.Description), true);
        }
        public void Text30__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.EmergencyStop), true);
        }
        public void Text33__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.TableLabels.EmergencyStopByFreqConvHeader), true);
        }
        /// <summary>
        /// Text27, Text31 and Text32 read Symbol, Name and Value from the EmergencyStopByFreqConv
        /// rows. They only appear when Page4_Conditions leaves that page enabled.
        /// </summary>
        public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.EmergencyStopByFreqConv.Rows.Symbol), true);
        }
        public void Text31__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.EmergencyStopByFreqConv.Rows.Name), true);
        }
        public void Text32__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotionProfileDevicePropertiesData.EmergencyStopByFreqConv.Rows.Value), true);
        }
        /// <summary>
        /// Runs at the end of rendering and hands the whole report to
        /// StiSimpleText.CheckEndRenderRuntimes, which processes the report's simple text
        /// components in a final pass after all pages are built.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
    }
}
