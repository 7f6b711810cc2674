/*
 * Supplies the printed text for the motor and drive system properties section of the report. Each
 * GetValue handler reads one field of MotorOrDriveSystemDevicePropertiesData and passes it through
 * CorrectNegativeZero. It then converts the value with the report's ToString, passing the sender
 * component, and stores the result in e.Value. Header handlers read a section's HeaderText, while
 * row handlers read fields of that section's DataRows, so all cells of one row share the same
 * current-row state. Apart from these, a conditions handler restyles the chart header band,
 * Page2_Rendering adds an anchor each time Page2 renders, and the EndRender handler passes the
 * finished report to StiSimpleText.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {

        /// <summary>
        /// Every handler below reads from this business object, so it must be bound before
        /// rendering starts. While it is null, each GetValue handler throws instead of printing an
        /// empty cell.
        /// </summary>
        // MotorOrDriveSystemDevicePropertiesData is declared in Report.cs.
        #region Event Handlers
        public void DetailsAndOptionsGroup_HeaderBand__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // This value is the group condition, not printed text. The header band starts a new
            // group whenever GroupName changes between consecutive option rows, so rows must
            // arrive ordered by group or one group is split into several headers.
            e.Value = MotorOrDriveSystemDevicePropertiesData.ConfigurationDetailsAndOptions.OptionWMlfbs.GroupName;
        }

        #region Row 0: Headers

        /// <summary>
        /// The sender is the text component being filled, and it is handed on to ToString together
        /// with the value. Every handler in this file makes the same call with true as the third
        /// argument, so a change to how values are turned into text has to be repeated in each
        /// handler.
        /// </summary>
        public void DetailsAndOptionsGroupHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // The same GroupName is printed as the visible group title. Keep it in step with the
            // group condition above so the title always matches the rows below it.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.ConfigurationDetailsAndOptions.OptionWMlfbs.GroupName), true);
        }
        #endregion

        #region Row 1: @Name, @Value

        /// <summary>
        /// Name and Value both read OptionWMlfbs at the moment the row is rendered, so the two
        /// cells of an option row describe the same option entry.
        /// </summary>
        public void DriveSystemMotorOptionNameText__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Each cell wraps its value in CorrectNegativeZero before converting it to text, so a
            // numeric zero carrying a negative sign is not printed as "-0". Non-numeric values
            // such as names pass through unchanged.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.ConfigurationDetailsAndOptions.OptionWMlfbs.Name), true);
        }
        /// <summary>
        /// No unit, rounding or prefix is added in this handler. The printed value is whatever
        /// OptionWMlfbs.Value holds after the negative-zero correction and the ToString conversion.
        /// </summary>
        public void DriveSystemMotorOptionValueText__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.ConfigurationDetailsAndOptions.OptionWMlfbs.Value), true);
        }
        #endregion

        #region Motor/Drive System Motor Characteristics

        #region Row 0: Header

        /// <summary>
        /// This section heading reads MotorCharacteristicsText from GeneralLabels. Every other
        /// header in this file reads the HeaderText of its own section object, so renaming a
        /// section object does not affect this heading.
        /// </summary>
        public void DimensioningBlockHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GeneralLabels.MotorCharacteristicsText), true);
        }
        /// <summary>
        /// This runs as the band's conditional formatting. The band keeps its designed look unless
        /// the "Chart" entry holds a value, and both null and DBNull count as "no chart data".
        /// </summary>
        private void ChartData_HeaderBand_Conditions(object sender, System.EventArgs e)
        {
            // Styling of the band when chart data is present
            if (!(MotorOrDriveSystemDevicePropertiesData.ChartData["Chart"] == null || MotorOrDriveSystemDevicePropertiesData.ChartData["Chart"] == System.DBNull.Value))
            {
                ((Stimulsoft.Report.Components.IStiBrush)sender).Brush = new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.FromArgb(0, 255, 255, 255));
                ((Stimulsoft.Report.Components.IStiBorder)sender).Border = (Stimulsoft.Base.Drawing.StiBorder)((Stimulsoft.Report.Components.IStiBorder)sender).Border.Clone();
                ((Stimulsoft.Report.Components.IStiBorder)sender).Border.Side = Stimulsoft.Base.Drawing.StiBorderSides.None;
                ((Stimulsoft.Report.Components.StiComponent)sender).Enabled = true;
            }
        }
        #endregion
        #region Row 2: Operation point setup
        #region Row 2.1: Header

        /// <summary>
        /// HeaderText belongs to MotorOperationPoints itself, not to one of its rows, so the same
        /// header is printed above every operation point row.
        /// </summary>
        public void OperationPointsHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.HeaderText), true);
        }
        #endregion
        #region Row 2.2: Name, Speed, Required torque, Available torque, Utilization

        public void OperationPointName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // DataRows points at the current row of the operation point list. The handler is
            // evaluated once per rendered row, so each row shows its own name, speed and torques.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.DataRows.Name), true);
        }
        /// <summary>
        /// Speed is printed as supplied, with no unit conversion here. Whatever unit the data
        /// source delivers is the unit that appears in the column.
        /// </summary>
        public void OperationPointSpeed_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.DataRows.Speed), true);
        }
        public void OperationPointRequiredTorque_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // Required and available torque come from separate fields of the same row. Utilization
            // is read as supplied and is not derived from them here, so changing either torque
            // field does not change the printed utilization.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.DataRows.RequiredTorque), true);
        }
        /// <summary>
        /// Utilization is read from its own DataRows field. For example, a row holding required
        /// torque 40 and available torque 50 prints whatever Utilization contains, not a value
        /// computed from 40 and 50.
        /// </summary>
        public void OperationPointUtilization_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.DataRows.Utilization), true);
        }
        /// <summary>
        /// This handler's name puts Text first and Torque last, unlike its siblings, which end in
        /// _Text. A search for the usual naming pattern will not find it. It reads AvailableTorque
        /// even though it sits after the Utilization handler here.
        /// </summary>
        public void TextOperationPointAvailable_Torque__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorOperationPoints.DataRows.AvailableTorque), true);
        }
        #endregion
        #endregion
        #region Row 3: Motor utilization
        #region Row 3.1: Header

        /// <summary>
        /// The motor utilization section follows the header-then-rows pattern: one HeaderText cell,
        /// then Name, ActualValue and LimitValue for each row of MotorUtilization.DataRows.
        /// </summary>
        public void MotorUtilizationHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorUtilization.HeaderText), true);
        }
        #endregion
        #region Row 3.2: Name, Required, Limit

        public void MotorUtilizationName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorUtilization.DataRows.Name), true);
        }
        public void MotorUtilizationRequired_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // ActualValue is printed in the Required column and LimitValue in the Available or
            // Limit column. The gearbox, brake and braking resistor rows use the same pairing, so
            // a swap in one section would mismatch it against the others.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorUtilization.DataRows.ActualValue), true);
        }
        /// <summary>
        /// Although the handler is named Available, it reads LimitValue. The braking resistor
        /// section prints the same field under a handler named Limit.
        /// </summary>
        public void MotorUtilizationAvailable_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorUtilization.DataRows.LimitValue), true);
        }
        #endregion
        #endregion
        #region Row 4: Gearbox utilization
        #region Row 4.1: Header

        /// <summary>
        /// GearBoxUtilization is a separate section object, and its HeaderText and DataRows are
        /// independent of the motor section. The gearbox handlers read the same field names as the
        /// motor ones, so a renamed field must be changed in every section that reads it.
        /// </summary>
        public void GearBoxUtilizationHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GearBoxUtilization.HeaderText), true);
        }
        #endregion
        #region Row 4.2: Name, Required, Limit

        public void GearBoxUtilizationName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GearBoxUtilization.DataRows.Name), true);
        }
        public void GearBoxUtilizationRequired_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GearBoxUtilization.DataRows.ActualValue), true);
        }
        /// <summary>
        /// LimitValue goes to the Available cell and ActualValue to the Required cell, which is the
        /// same pairing used by the motor utilization rows.
        /// </summary>
        public void GearBoxUtilizationAvailable_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.GearBoxUtilization.DataRows.LimitValue), true);
        }
        #endregion
        #endregion
        #region Row 5: Mechanical Brake utilization
        #region Row 5.1: Header

        /// <summary>
        /// These handler names say MotorBrake, but the data they read comes from
        /// MechanicalBrakeUtilization. When tracing brake values, search by the data member rather
        /// than by the handler name.
        /// </summary>
        public void MotorBrakeUtilizationHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MechanicalBrakeUtilization.HeaderText), true);
        }
        #endregion
        #region Row 5.2: Name, Required, Limit

        public void MotorBrakeUtilizationName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MechanicalBrakeUtilization.DataRows.Name), true);
        }
        /// <summary>
        /// The brake row uses the same Required and Available pairing as the motor and gearbox
        /// rows: ActualValue here and LimitValue in the next handler.
        /// </summary>
        public void MotorBrakeUtilizationRequired_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MechanicalBrakeUtilization.DataRows.ActualValue), true);
        }
        public void MotorBrakeUtilizationAvailable_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MechanicalBrakeUtilization.DataRows.LimitValue), true);
        }
        #endregion
        #endregion
        #region Row 6: Motor currents
        #region Row 6.1: Header

        /// <summary>
        /// The motor currents section reads MotorCurrents.HeaderText for its title and then prints
        /// two cells per row.
        /// </summary>
        public void MotorCurrentsHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorCurrents.HeaderText), true);
        }
        #endregion
        #region Row 6.2: Name, Value (in current)

        public void MotorCurrentsName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorCurrents.DataRows.Name), true);
        }
        /// <summary>
        /// Currents have only Name and Value columns. There is no ActualValue and LimitValue pair,
        /// so nothing in this section prints a current beside a limit.
        /// </summary>
        public void MotorCurrentsValue_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorCurrents.DataRows.Value), true);
        }
        #endregion
        #endregion
        #region Row 7: Motor Speed
        #region Row 7.1: Header

        /// <summary>
        /// The speed section reads MotorSpeed, which is separate from the Speed field of the
        /// operation point rows. Changing one leaves the other untouched.
        /// </summary>
        public void SpeedHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorSpeed.HeaderText), true);
        }
        #endregion
        #region Row 7.2: Value

        public void SpeedValue_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // The speed value and the name are separate cells bound to the same current row. Their
            // order in this file has no effect on layout.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorSpeed.DataRows.Value), true);
        }
        public void SpeedName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorSpeed.DataRows.Name), true);
        }
        #endregion
        #endregion
        #region Row 8: Motor inertia
        #region Row 8.1: Header

        /// <summary>
        /// Inertia rows carry three cells, Name, Value and Symbol, where the currents and speed
        /// rows carry two.
        /// </summary>
        public void InertiaHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorInertia.HeaderText), true);
        }
        #endregion
        #region Row 8.2: Name, Value, Symbol

        public void InertiaName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorInertia.DataRows.Name), true);
        }
        /// <summary>
        /// The value passes through CorrectNegativeZero on its own. The unit comes from the
        /// separate Symbol handler below, so the number is corrected without any unit text
        /// attached.
        /// </summary>
        public void InertiaValue_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorInertia.DataRows.Value), true);
        }
        public void InertiaSymbol_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // The unit symbol is a separate field from the value, so the number and its unit can
            // be formatted or aligned independently. The braking resistor data rows follow the
            // same split.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.MotorInertia.DataRows.Symbol), true);
        }
        #endregion
        #endregion
        #endregion
        #region Braking Resistor
        #region Row 9: Header

        /// <summary>
        /// This handler's name spells Utilisation, while the data member and the row handlers below
        /// spell Utilization. Searches for this section need both spellings.
        /// </summary>
        public void BrakingResistorUtilisationHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorUtilization.HeaderText), true);
        }
        #endregion
        #region Row 10: Braking Resistor Utilisation

        /// <summary>
        /// The braking resistor utilization rows read the same Name, ActualValue and LimitValue
        /// triple as the motor, gearbox and brake rows. Only the handler suffixes differ: Actual
        /// and Limit instead of Required and Available.
        /// </summary>
        public void BrakingResistorUtilizationName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorUtilization.DataRows.Name), true);
        }
        public void BrakingResistorUtilizationActual_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorUtilization.DataRows.ActualValue), true);
        }
        /// <summary>
        /// LimitValue appears in the Limit column here. It is the same field that the other
        /// utilization sections print under Available.
        /// </summary>
        public void BrakingResistorUtilizationLimit_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorUtilization.DataRows.LimitValue), true);
        }
        #endregion
        #region Row 11: Braking Resistor Value
        #region Row 11.1: Header

        /// <summary>
        /// BrakingResistorData is a separate section object from BrakingResistorUtilization above,
        /// with its own HeaderText and its own DataRows.
        /// </summary>
        public void BrakingResistorDataHeader_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorData.HeaderText), true);
        }
        #endregion
        #region Row 11.2: Name, Value, Symbol

        /// <summary>
        /// The three row handlers of this section are listed Value, Symbol, Name. Each reads the
        /// current DataRows entry when its cell is rendered, so their order here does not change
        /// which row they show.
        /// </summary>
        public void BrakingResistorDataValue_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorData.DataRows.Value), true);
        }
        public void BrakingResistorDataSymbol_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorData.DataRows.Symbol), true);
        }
        /// <summary>
        /// Name is passed through CorrectNegativeZero like the numeric fields. A text value goes
        /// through that step unchanged before the ToString conversion.
        /// </summary>
        public void BrakingResistorDataName_Text__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MotorOrDriveSystemDevicePropertiesData.BrakingResistorData.DataRows.Name), true);
        }
        #endregion
        #endregion
        #endregion

        ///<summary>
        ///Bookmarking
        ///</summary>
        public void Page2_Rendering(object sender, System.EventArgs e)
        {
            // DeviceName is used directly as the anchor name. Two devices with the same name
            // produce anchors with identical names.
            this.AddAnchor(MotorOrDriveSystemDevicePropertiesData.GeneralLabels.DeviceName);
        }
        #endregion
        ///<summary>
        ///Starts EndRender event handlers for all runtime variables.
        ///</summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            // This runs once the report has finished rendering, because it is subscribed to
            // EndRender in InitializeComponent2. It passes this report instance to the static
            // StiSimpleText.CheckEndRenderRuntimes. Each subscription made by InitializeComponent2
            // adds one more call here.
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
    }
}
