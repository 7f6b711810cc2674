/*
 * Supplies the event handlers for a Stimulsoft report that shows rotary motor device properties
 * from RotaryMotorDevicePropertiesData. Conditions handlers test a section's HeaderText column and
 * disable the sending component when it holds null or DBNull, so sections without data drop out.
 * GetValue handlers fill text cells from the section's header or from the current child row. Each
 * value goes through CorrectNegativeZero and then the report's ToString with the sender. Page2
 * adds an anchor named after the device, and the end-render handler passes the report to a static
 * StiSimpleText check.
 */
#region Using directives

using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Reports
{
    /// <summary>
    /// Summary description for Stimulsoft.Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        #region Designer generated code. Do not modify
        #region Fields
        // RotaryMotorDevicePropertiesData is declared in Report.cs.
        #endregion
        #region Events
        private void MechanicalBrakeSuitabilityTable_Conditions(object sender, System.EventArgs e)
        {
            // The indexer reads the HeaderText column by name, and both null and DBNull count as
            // missing, because a data column can hold either. Setting Enabled to false on the
            // sender suppresses the whole table, so a device with no brake suitability header
            // prints no empty table.
            if ((this.RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues["HeaderText"] == null) || (this.RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues["HeaderText"] == System.DBNull.Value))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }

        public void Table1_Cell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Table1 columns map as Cell1 name, Cell3 actual value and Cell4 limit value. This
            // puts the limit after the actual value, the reverse of the gearbox table's TableCell2
            // and TableCell3.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues.DataRows.Name), true);
        }

        public void Table1_Cell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues.DataRows.LimitValue), true);
        }

        public void Table1_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.MechanicalBrakeSuitabilityValues.DataRows.ActualValue), true);
        }

        private void Panel5_Conditions(object sender, System.EventArgs e)
        {
            // Panel5 and HeaderBand9 apply the same GearboxUtilization test, so a missing
            // HeaderText hides both the panel and its header band. If only one of the two tests is
            // changed, a header can print over missing rows, or rows can print without a header.
            if ((this.RotaryMotorDevicePropertiesData.GearboxUtilization["HeaderText"] == null) || (this.RotaryMotorDevicePropertiesData.GearboxUtilization["HeaderText"] == System.DBNull.Value))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }

        private void HeaderBand9_Conditions(object sender, System.EventArgs e)
        {
            if ((this.RotaryMotorDevicePropertiesData.GearboxUtilization["HeaderText"] == null) || (this.RotaryMotorDevicePropertiesData.GearboxUtilization["HeaderText"] == System.DBNull.Value))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }

        public void Text20__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // The header text is read from the section's own column, while the table cells below
            // read the current DataRows child row.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.GearboxUtilization.HeaderText), true);
        }

        public void TableCell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Gearbox columns run Name, ActualValue, LimitValue and Unit across TableCell1 to
            // TableCell4. Unit is passed through CorrectNegativeZero like the numeric fields, so
            // every cell takes the same path.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.GearboxUtilization.DataRows.Name), true);
        }

        public void TableCell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.GearboxUtilization.DataRows.ActualValue), true);
        }

        public void TableCell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.GearboxUtilization.DataRows.LimitValue), true);
        }

        public void TableCell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.GearboxUtilization.DataRows.Unit), true);
        }

        private void Panel11_Conditions(object sender, System.EventArgs e)
        {
            // Panel11 and Panel12 both hide when InertiaRatioData has no HeaderText, so the two
            // panels always appear or vanish together.
            if ((this.RotaryMotorDevicePropertiesData.InertiaRatioData["HeaderText"] == null) || (this.RotaryMotorDevicePropertiesData.InertiaRatioData["HeaderText"] == System.DBNull.Value))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }

        public void Text26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.InertiaRatioData.HeaderText), true);
        }

        public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Inertia ratio rows are read through Rows rather than DataRows, with Symbol, Name and
            // Value going to Text27, Text28 and Text29.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.InertiaRatioData.Rows.Symbol), true);
        }

        public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.InertiaRatioData.Rows.Name), true);
        }

        public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.InertiaRatioData.Rows.Value), true);
        }

        private void Panel12_Conditions(object sender, System.EventArgs e)
        {
            // This is the same InertiaRatioData header test as in Panel11, so this panel's
            // visibility depends on that section's header and not on any other data source.
            if ((this.RotaryMotorDevicePropertiesData.InertiaRatioData["HeaderText"] == null) || (this.RotaryMotorDevicePropertiesData.InertiaRatioData["HeaderText"] == System.DBNull.Value))
            {
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = false;
            }
        }

        public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Motor speed fields read MotorSpeedData, with the header here and Name and Value from
            // its Rows. There is no Symbol column, unlike the inertia section.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.MotorSpeedData.HeaderText), true);
        }

        public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.MotorSpeedData.Rows.Name), true);
        }

        public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(this.RotaryMotorDevicePropertiesData.MotorSpeedData.Rows.Value), true);
        }

        public void Page2_Rendering(object sender, System.EventArgs e)
        {
            // Runs when Page2 starts rendering, so the anchor named by the device name marks that
            // point in the rendered output.
            this.AddAnchor(this.RotaryMotorDevicePropertiesData.GeneralLabels.DeviceName);
        }

        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            // Hands the report itself to the static StiSimpleText check once, when rendering ends.
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
        #endregion
        #endregion
    }
}
