/*
 * Supplies the runtime event handlers of a Stimulsoft report that lays out motor, operation-point,
 * operational, inertia and transmission tables plus page header and footer texts. Each GetValue
 * handler reads one field of the current row from OverviewPropertiesData or DevicePropertiesData.
 * It passes that field through CorrectNegativeZero and the report's ToString, then stores the text
 * in e.Value. Conditions handlers switch their sender off when a guarding column holds null or
 * DBNull, and NoMechanics is switched off when Mode converts to zero. Rendering, bookmark,
 * hyperlink and BeforePrint handlers add anchors, bookmark texts, a link target and fixed tag
 * strings. The last handler hands the whole report to StiSimpleText.CheckEndRenderRuntimes.
 */
namespace Reports
{
    #region StiReport.Designer
    
    using System;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;

    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public partial class Report : Stimulsoft.Report.StiReport
    {
        /// <summary>
        /// Gives the row-header column of the current CatalogData row, so the text changes as the
        /// data band moves from row to row.
        /// </summary>
        public void TableCell25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell25__GetValue
        // The trailing true is the same flag every formatted value in this class passes to
        // ToString, while the bookmark handlers pass false.
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.CatalogData.Rows.RowHeader), true);
        #endregion TableCell25__GetValue

        }

        /// <summary>
        /// Gives the Value column of the same CatalogData row that TableCell25 reads, which pairs
        /// each header with its value.
        /// </summary>
        public void TableCell26__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell26__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.CatalogData.Rows.Value), true);
        #endregion TableCell26__GetValue

        }

        /// <summary>
        /// Supplies the hyperlink target of the image.
        /// </summary>
        public void Image7__GetHyperlink(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {

        #region Image7__GetHyperlink
        // The Url is assigned raw, with no CorrectNegativeZero or ToString step, so e.Value
        // carries whatever object the column holds.
        e.Value = OverviewPropertiesData.MotorData.DatasheetLink.Url;
        #endregion Image7__GetHyperlink

        }

        /// <summary>
        /// Produces the text form of the same datasheet link that Image7 uses as its hyperlink
        /// target.
        /// </summary>
        public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text4__GetValue
        // This builds an HTML anchor by concatenation. The Url fills the href attribute and the
        // Text fills the underlined link label. Either part may be empty, which gives an empty
        // href or an empty label rather than hiding the link.
        e.Value = "<a href=\"" + ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.DatasheetLink.Url), true) + "\"><u>" + ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.DatasheetLink.Text), true) + "</u></a>";
        #endregion Text4__GetValue

        }

        /// <summary>
        /// Guards Text11: the header text component is shown only while MotorPropertiesHeaderText
        /// has a value.
        /// </summary>
        private void Text11_Conditions(object sender, System.EventArgs e)
        {

        #region Text11.Conditions
            // Two checks are needed: null covers a missing value and DBNull.Value covers a
            // database null. Reference equality works for the second because DBNull.Value is a
            // single shared instance. An empty string passes both checks and leaves the component
            // enabled.
            if ((OverviewPropertiesData.MotorData["MotorPropertiesHeaderText"] == null) || 
            (OverviewPropertiesData.MotorData["MotorPropertiesHeaderText"] == DBNull.Value)){
                ((StiComponent)sender).Enabled = false;
            }
        #endregion Text11.Conditions

        }

        /// <summary>
        /// Formats the header that Text11_Conditions guards, so it reads the same column through
        /// the typed property rather than the indexer.
        /// </summary>
        public void Text11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text11__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.MotorPropertiesHeaderText), true);
        #endregion Text11__GetValue

        }

        /// <summary>
        /// Turns the whole DataBand9 section off when OperationPointsData has no HeaderText. This
        /// hides Text16 and the Table11 cells that belong to it.
        /// </summary>
        private void DataBand9_Conditions(object sender, System.EventArgs e)
        {

        #region DataBand9.Conditions
            // The column is looked up by its string name here. Renaming HeaderText in the data
            // source would leave this check always null and hide the band.
            if ((OverviewPropertiesData.MotorData.OperationPointsData["HeaderText"] == null) || 
            (OverviewPropertiesData.MotorData.OperationPointsData["HeaderText"] == DBNull.Value)){
                ((StiComponent)sender).Enabled = false;
            }
        #endregion DataBand9.Conditions

        }

        /// <summary>
        /// Shows the operation-points section title that DataBand9_Conditions tests.
        /// </summary>
        public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text16__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationPointsData.HeaderText), true);
        #endregion Text16__GetValue

        }

        /// <summary>
        /// Table11 cells 2 to 4 take their texts from the Headers source and cells 6 to 8 from the
        /// Rows source. Each header is in the same order as the row column beneath it: torque,
        /// speed, utilization.
        /// </summary>
        public void Table11_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table11_Cell2__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationPointsData.Headers.Torque), true);
        #endregion Table11_Cell2__GetValue

        }

        public void Table11_Cell3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table11_Cell3__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationPointsData.Headers.Speed), true);
        #endregion Table11_Cell3__GetValue

        }

        public void Table11_Cell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table11_Cell4__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationPointsData.Headers.Utilization), true);
        #endregion Table11_Cell4__GetValue

        }

        /// <summary>
        /// Gives the torque of the current operation-point row, under the header from
        /// Table11_Cell2.
        /// </summary>
        public void Table11_Cell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table11_Cell6__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationPointsData.Rows.Torque), true);
        #endregion Table11_Cell6__GetValue

        }

        /// <summary>
        /// Gives the speed of the current row, under the header from Table11_Cell3.
        /// </summary>
        public void Table11_Cell7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table11_Cell7__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationPointsData.Rows.Speed), true);
        #endregion Table11_Cell7__GetValue

        }

        /// <summary>
        /// Gives the utilization of the current row, under the header from Table11_Cell4.
        /// </summary>
        public void Table11_Cell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table11_Cell8__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationPointsData.Rows.Utilization), true);
        #endregion Table11_Cell8__GetValue

        }

        /// <summary>
        /// Hides the DataBand15 section, with Text25 and the Table13 key/value cells, when
        /// OperationalData has no HeaderText.
        /// </summary>
        private void DataBand15_Conditions(object sender, System.EventArgs e)
        {

        #region DataBand15.Conditions
            // Same null-or-DBNull rule as the other Conditions handlers; any non-null value, even
            // blank text, keeps the band.
            if ((OverviewPropertiesData.MotorData.OperationalData["HeaderText"] == null) || 
            (OverviewPropertiesData.MotorData.OperationalData["HeaderText"] == DBNull.Value)){
                ((StiComponent)sender).Enabled = false;
            }
        #endregion DataBand15.Conditions

        }

        /// <summary>
        /// Shows the operational-data section title that DataBand15_Conditions tests.
        /// </summary>
        public void Text25__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text25__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationalData.HeaderText), true);
        #endregion Text25__GetValue

        }

        /// <summary>
        /// Table13 lists DataDictionary entries as pairs. Cell1 shows the Key and Cell2 shows the
        /// matching Value from the same row.
        /// </summary>
        public void Table13_Cell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table13_Cell1__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationalData.DataDictionary.Key), true);
        #endregion Table13_Cell1__GetValue

        }

        public void Table13_Cell2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Table13_Cell2__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorData.OperationalData.DataDictionary.Value), true);
        #endregion Table13_Cell2__GetValue

        }

        /// <summary>
        /// Guards Text31 by the Chart column of MotorOutputChart and not by the HeaderText that
        /// Text31 displays. A present header with no chart still hides the text, and a chart with
        /// no header leaves it shown, possibly empty.
        /// </summary>
        private void Text31_Conditions(object sender, System.EventArgs e)
        {

        #region Text31.Conditions
            if ((OverviewPropertiesData.MotorOutputChart["Chart"] == null) || 
            (OverviewPropertiesData.MotorOutputChart["Chart"] == DBNull.Value)){
                ((StiComponent)sender).Enabled = false;
            }
        #endregion Text31.Conditions

        }

        /// <summary>
        /// Shows the chart section title once Text31_Conditions has left the component enabled.
        /// </summary>
        public void Text31__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text31__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MotorOutputChart.HeaderText), true);
        #endregion Text31__GetValue

        }

        /// <summary>
        /// Adds an anchor named by the device name each time WithMechanics renders.
        /// </summary>
        public void WithMechanics_Rendering(object sender, System.EventArgs e)
        {

        #region WithMechanics.Rendering
            // NoMechanics_Rendering adds the same anchor, so whichever section renders, the device
            // name is anchored.
            AddAnchor(OverviewPropertiesData.GeneralLabels.DeviceName);
        #endregion WithMechanics.Rendering

        }

        /// <summary>
        /// Chooses between the two layouts by Mode.
        /// </summary>
        private void NoMechanics_Conditions(object sender, System.EventArgs e)
        {

        #region NoMechanics.Conditions
            // ChangeType turns Mode into a decimal before the compare, so a Mode of 0 hides
            // NoMechanics and a Mode of 1 or 2 leaves it enabled.
            if((decimal)ChangeType(OverviewPropertiesData.Mode, typeof(decimal), true) == 0m){
                ((StiComponent)sender).Enabled = false;
            }
        #endregion NoMechanics.Conditions

        }

        /// <summary>
        /// Supplies the bookmark text for Text20.
        /// </summary>
        public void Text20__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {

        #region Text20__GetBookmark
        // The flag is false here and CorrectNegativeZero is skipped, unlike the value handlers.
        e.Value = ToString(sender, OverviewPropertiesData.GeneralLabels.DeviceName, false);
        #endregion Text20__GetBookmark

        }

        /// <summary>
        /// Marks Text20 with a fixed tag before printing, which other code can read from the
        /// component's TagValue.
        /// </summary>
        public void Text20_BeforePrint(object sender, System.EventArgs e)
        {

        #region Text20.BeforePrint
        // The assignment goes through the Text20 field rather than sender, so it always tags that
        // one component.
        Text20.TagValue = "PageName";
        #endregion Text20.BeforePrint

        }

        /// <summary>
        /// Sets a fixed tag on Image1 before printing.
        /// </summary>
        public void Image1_BeforePrint(object sender, System.EventArgs e)
        {

        #region Image1.BeforePrint
        Image1.TagValue = "SiemensLogo";
        #endregion Image1.BeforePrint

        }

        /// <summary>
        /// Bookmarks Text21 by DevicePropertiesData.IdentifiableText, a different source from the
        /// DeviceName it shows.
        /// </summary>
        public void Text21__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {

        #region Text21__GetBookmark
        e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
        #endregion Text21__GetBookmark

        }

        /// <summary>
        /// Shows the device name text.
        /// </summary>
        public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text21__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.GeneralLabels.DeviceName), true);
        #endregion Text21__GetValue

        }

        public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text23__GetValue
        // The year comes from Today when the footer is evaluated, so the printed year follows the
        // date of rendering and not a fixed value.
        e.Value = "© Siemens " + ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(Stimulsoft.Report.Dictionary.StiFunctionsDateTime.Year(Today)), true);
        #endregion Text23__GetValue

        }

        /// <summary>
        /// Sets a fixed tag on Text24 before printing.
        /// </summary>
        public void Text24_BeforePrint(object sender, System.EventArgs e)
        {

        #region Text24.BeforePrint
        Text24.TagValue = "ExportDate";
        #endregion Text24.BeforePrint

        }

        /// <summary>
        /// Sets a fixed tag on Text28 before printing.
        /// </summary>
        public void Text28_BeforePrint(object sender, System.EventArgs e)
        {

        #region Text28.BeforePrint
        Text28.TagValue = "Page";
        #endregion Text28.BeforePrint

        }

        /// <summary>
        /// Uses the same bookmark text as Text21, so both components lead to one bookmark entry
        /// name.
        /// </summary>
        public void Text29__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {

        #region Text29__GetBookmark
        e.Value = ToString(sender, DevicePropertiesData.IdentifiableText, false);
        #endregion Text29__GetBookmark

        }

        /// <summary>
        /// Shows DeviceNameText, a field separate from DeviceName in the same GeneralLabels source.
        /// </summary>
        public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text29__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.GeneralLabels.DeviceNameText), true);
        #endregion Text29__GetValue

        }

        /// <summary>
        /// Sets a fixed tag on Text29 before printing.
        /// </summary>
        public void Text29_BeforePrint(object sender, System.EventArgs e)
        {

        #region Text29.BeforePrint
        Text29.TagValue = "Header";
        #endregion Text29.BeforePrint

        }

        /// <summary>
        /// Shows the detailed-information label from GeneralLabels.
        /// </summary>
        public void Text30__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text30__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.GeneralLabels.DetailedInformationText), true);
        #endregion Text30__GetValue

        }

        /// <summary>
        /// Hides the DataBand13 section, with Text32 and the inertia cells, when InertiaData has no
        /// HeaderText.
        /// </summary>
        private void DataBand13_Conditions(object sender, System.EventArgs e)
        {

        #region DataBand13.Conditions
            if ((OverviewPropertiesData.InertiaData["HeaderText"] == null) || 
            (OverviewPropertiesData.InertiaData["HeaderText"] == DBNull.Value)){
                ((StiComponent)sender).Enabled = false;
            }
        #endregion DataBand13.Conditions

        }

        /// <summary>
        /// Shows the inertia section title that DataBand13_Conditions tests.
        /// </summary>
        public void Text32__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text32__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.InertiaData.HeaderText), true);
        #endregion Text32__GetValue

        }

        /// <summary>
        /// TableCell4 to TableCell6 give the symbol, name and value of one inertia row, read left
        /// to right from the current row.
        /// </summary>
        public void TableCell4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell4__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.InertiaData.Rows.Symbol), true);
        #endregion TableCell4__GetValue

        }

        public void TableCell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell5__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.InertiaData.Rows.Name), true);
        #endregion TableCell5__GetValue

        }

        public void TableCell6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell6__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.InertiaData.Rows.Value), true);
        #endregion TableCell6__GetValue

        }

        /// <summary>
        /// Hides the DataBand14 transmission section, with Text33 and TableCell8 to TableCell16,
        /// when Transmission has no HeaderText.
        /// </summary>
        private void DataBand14_Conditions(object sender, System.EventArgs e)
        {

        #region DataBand14.Conditions
            // The check goes through MechanicsData.Transmission, one level deeper than the motor
            // sections, and follows the same null-or-DBNull rule.
            if ((OverviewPropertiesData.MechanicsData.Transmission["HeaderText"] == null) || 
            (OverviewPropertiesData.MechanicsData.Transmission["HeaderText"] == DBNull.Value)){
                ((StiComponent)sender).Enabled = false;
            }
        #endregion DataBand14.Conditions

        }

        /// <summary>
        /// Shows the transmission section title that DataBand14_Conditions tests.
        /// </summary>
        public void Text33__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region Text33__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.HeaderText), true);
        #endregion Text33__GetValue

        }

        /// <summary>
        /// TableCell8 to TableCell11 are the transmission column headers: gear ratio, inertia,
        /// Eta_F and friction torque.
        /// </summary>
        public void TableCell8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell8__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Headers.GearRatio), true);
        #endregion TableCell8__GetValue

        }

        public void TableCell9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell9__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Headers.Inertia), true);
        #endregion TableCell9__GetValue

        }

        public void TableCell10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell10__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Headers.Eta_F), true);
        #endregion TableCell10__GetValue

        }

        public void TableCell11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell11__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Headers.FrictionTorque), true);
        #endregion TableCell11__GetValue

        }

        /// <summary>
        /// TableCell12 to TableCell16 fill one transmission row. It starts with the row's own
        /// HeaderText, followed by ratio, inertia, efficiency and friction torque. These four line
        /// up under the headers from TableCell8 to TableCell11.
        /// </summary>
        public void TableCell12__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell12__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Rows.HeaderText), true);
        #endregion TableCell12__GetValue

        }

        public void TableCell13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell13__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Rows.Ratio), true);
        #endregion TableCell13__GetValue

        }

        public void TableCell14__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell14__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Rows.Inertia), true);
        #endregion TableCell14__GetValue

        }

        public void TableCell15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell15__GetValue
        // The Efficiency column sits under the Eta_F header, so the header name and the row field
        // name differ.
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Rows.Efficiency), true);
        #endregion TableCell15__GetValue

        }

        public void TableCell16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {

        #region TableCell16__GetValue
        e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(OverviewPropertiesData.MechanicsData.Transmission.Rows.FrictionTorque), true);
        #endregion TableCell16__GetValue

        }

        /// <summary>
        /// Adds the same device-name anchor as WithMechanics_Rendering when the NoMechanics layout
        /// renders.
        /// </summary>
        public void NoMechanics_Rendering(object sender, System.EventArgs e)
        {

        #region NoMechanics.Rendering
            AddAnchor(OverviewPropertiesData.GeneralLabels.DeviceName);
        #endregion NoMechanics.Rendering

        }

        /// <summary>
        /// Runs when rendering ends and passes the report itself, not the sender, to
        /// StiSimpleText.CheckEndRenderRuntimes.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            StiSimpleText.CheckEndRenderRuntimes(this);
        }
    }
}
#endregion StiReport.Designer
