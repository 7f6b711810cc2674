/*
 * Builds a Stimulsoft report of load feeder properties, with methods shaped as the engine's
 * BeforePrint, GetValue, GetBookmark, Conditions and EndRender handlers. Each value handler reads
 * through the LoadFeederProperties business object, so what a text shows depends on the current
 * row of ElectricalLoadProperties and its settings tables. After a title built from the feeder
 * name comes a group on the electrical load name. Then several blocks repeat, each with a group
 * header keyed on a table's SettingsName and a data band showing each row's Value2 and Value1.
 * After the first line, header texts take a lighter header style.
 */
using System;
using System.Drawing.Printing;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {
        public string Name;
        public string Surname;
        public string Email;
        public string Address;
        public DateTime BirthDay;
        public bool Sex;

        /// <summary>
        /// Component fields that the handlers below reach directly, for example Text12_BeforePrint
        /// writing Text12.TagValue; a handler raised while its field is still null would throw
        /// NullReferenceException.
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
        public Stimulsoft.Report.Components.StiImage Image3;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand2;
        public Stimulsoft.Report.Components.StiText Text2;
        public Stimulsoft.Report.Components.StiDataBand DataBand1;
        public Stimulsoft.Report.Components.StiImage Image1;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand3;
        public Stimulsoft.Report.Components.StiText Text4;
        public Stimulsoft.Report.Components.StiDataBand DataBand3;
        public Stimulsoft.Report.Components.StiText Text10;
        public Stimulsoft.Report.Components.StiText Text11;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand4;
        public Stimulsoft.Report.Components.StiText Text5;
        public Stimulsoft.Report.Components.StiDataBand DataBand4;
        public Stimulsoft.Report.Components.StiText Text15;
        public Stimulsoft.Report.Components.StiText Text16;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand8;
        public Stimulsoft.Report.Components.StiText Text22;
        public Stimulsoft.Report.Components.StiDataBand DataBand7;
        public Stimulsoft.Report.Components.StiText Text23;
        public Stimulsoft.Report.Components.StiText Text24;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand1;
        public Stimulsoft.Report.Components.StiText Text3;
        public Stimulsoft.Report.Components.StiDataBand DataBand6;
        public Stimulsoft.Report.Components.StiText Text7;
        public Stimulsoft.Report.Components.StiText Text19;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand7;
        public Stimulsoft.Report.Components.StiText Text8;
        public Stimulsoft.Report.Components.StiDataBand DataBand2;
        public Stimulsoft.Report.Components.StiText Text9;
        public Stimulsoft.Report.Components.StiText Text21;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand9;
        public Stimulsoft.Report.Components.StiText Text27;
        public Stimulsoft.Report.Components.StiDataBand DataBand9;
        public Stimulsoft.Report.Components.StiText Text28;
        public Stimulsoft.Report.Components.StiText Text29;
        public Stimulsoft.Report.Components.StiGroupHeaderBand GroupHeaderBand5;
        public Stimulsoft.Report.Components.StiText Text6;
        public Stimulsoft.Report.Components.StiDataBand DataBand5;
        public Stimulsoft.Report.Components.StiText Text17;
        public Stimulsoft.Report.Components.StiText Text18;
        public Stimulsoft.Report.Components.StiWatermark PageCPDReport_Watermark;
        /// <summary>
        /// Style fields for the report; the Conditions handlers further down pick a style by the
        /// name string passed to StiConditionHelper.Apply, not through these fields.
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
        /// Root of every data path used below, e.g.
        /// LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value1; a null at
        /// any step of such a chain makes the handler that reads it throw during rendering.
        /// </summary>
        public Reports.Report.LoadFeederPropertiesBusinessObject LoadFeederProperties;

        /// <summary>
        /// Calls InitializeComponent first, since the handlers below dereference component fields
        /// and LoadFeederProperties and do no null checks of their own.
        /// </summary>
        public Report()
        {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Writes a constant tag onto Text12 each time before it prints; Image2, Text118, Text14
        /// and Text1 follow the same pattern, each with its own fixed string.
        /// </summary>
        public void Text12_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text12.TagValue = "PageName";
        }

        public void Image2_BeforePrint(object sender, System.EventArgs e)
        {
            this.Image2.TagValue = "SiemensLogo";
        }

        public void Text118_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text118.TagValue = "Page";
        }
        
        public void Text13__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = "© Siemens AG " + this.ToString(sender, StiFunctionsDateTime.Year(this.Today), true);
        }

        public void Text14_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text14.TagValue = "ExportDate";
        }
        
        /// <summary>
        /// Shows Value1 of the current InfeedSettingsTable row, while TableCell5 shows Value2 of
        /// the current ElectricalLoadSettingsTable row, so the two cells read from different
        /// tables.
        /// </summary>
        public void TableCell1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value1, true);
        }

        public void TableCell5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadSettingsTable.Rows.Value2, true);
        }

        /// <summary>
        /// The bookmark and the displayed text of Text1 both come from LoadFeederProperties.Name,
        /// but this call passes false as the last argument where Text1__GetValue passes true; keep
        /// that difference when editing either one.
        /// </summary>
        public void Text1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.Name, false);
        }

        public void Text1__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.Name, true);
        }

        public void Text1_BeforePrint(object sender, System.EventArgs e)
        {
            this.Text1.TagValue = "Header";
        }
        
        /// <summary>
        /// Group condition: hands back ElectricalLoadProperties.Name as is, not converted to a
        /// string, so a new group begins whenever the name differs from the one before; Text2
        /// prints the same name as the group's header.
        /// </summary>
        public void GroupHeaderBand2__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.LoadFeederProperties.ElectricalLoadProperties.Name;
        }

        private void Text2_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        /// <summary>
        /// Header text of the name group; it reads the same property as GroupHeaderBand2__GetValue,
        /// so header and grouping stay in agreement.
        /// </summary>
        public void Text2__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.Name, true);
        }
        
        /// <summary>
        /// Unlike the other handlers, this one calls the one-argument ToString without the sender,
        /// converting the business object's Bookmark value for Image1.
        /// </summary>
        public void Image1__GetBookmark(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.ToString(this.LoadFeederProperties.Bookmark);
        }
        
        public void GroupHeaderBand3__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = "LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.SettingsName";
        }

        private void Text4_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        /// <summary>
        /// Header text for the infeed settings block, printing SettingsName of InfeedSettingsTable
        /// once per group.
        /// </summary>
        public void Text4__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.SettingsName, true);
        }

        /// <summary>
        /// Text10 takes Value2 and Text11 takes Value1 of the same row; every data band below keeps
        /// this Value2-then-Value1 order.
        /// </summary>
        public void Text10__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value2, true);
        }

        public void Text11__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.InfeedSettingsTable.Rows.Value1, true);
        }

        /// <summary>
        /// Groups the electrical load settings rows by their table's SettingsName, returning the
        /// raw value; Text5 shows it as the header.
        /// </summary>
        public void GroupHeaderBand4__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadSettingsTable.SettingsName;
        }

        private void Text5_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        public void Text5__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadSettingsTable.SettingsName, true);
        }

        /// <summary>
        /// Data band texts of the electrical load settings block: Text15 shows Value2, Text16 shows
        /// Value1.
        /// </summary>
        public void Text15__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadSettingsTable.Rows.Value2, true);
        }

        public void Text16__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadSettingsTable.Rows.Value1, true);
        }

        public void GroupHeaderBand8__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = "{LoadFeederProperLoadFeederProperties.ElectricalLoadProperties.ParameterPeriodecIntermittentOperationTable.SettingsName";
        }

        private void Text22_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        /// <summary>
        /// Header text for the ParameterPeriodecIntermittentOperationTable block, with Text23 and
        /// Text24 below giving Value2 and Value1 of its rows.
        /// </summary>
        public void Text22__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ParameterPeriodecIntermittentOperationTable.SettingsName, true);
        }

        public void Text23__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ParameterPeriodecIntermittentOperationTable.Rows.Value2, true);
        }

        public void Text24__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ParameterPeriodecIntermittentOperationTable.Rows.Value1, true);
        }

        /// <summary>
        /// Groups PowerSupply_Selection_Table rows by SettingsName; Text3 is the header and Text7
        /// and Text19 the row values.
        /// </summary>
        public void GroupHeaderBand1__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.LoadFeederProperties.ElectricalLoadProperties.PowerSupply_Selection_Table.SettingsName;
        }

        private void Text3_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        public void Text3__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.PowerSupply_Selection_Table.SettingsName, true);
        }

        public void Text7__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.PowerSupply_Selection_Table.Rows.Value2, true);
        }

        public void Text19__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.PowerSupply_Selection_Table.Rows.Value1, true);
        }

        /// <summary>
        /// Groups ElectricalLoadAdvancedSettingsTable rows by SettingsName; Text8 shows the header,
        /// Text9 and Text21 the values.
        /// </summary>
        public void GroupHeaderBand7__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.SettingsName;
        }
        
        private void Text8_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        public void Text8__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.SettingsName, true);
        }

        public void Text9__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.Rows.Value2, true);
        }

        public void Text21__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.ElectricalLoadAdvancedSettingsTable.Rows.Value1, true);
        }
        
        /// <summary>
        /// Groups PowerSocket_Selection_Table rows by SettingsName; Text27 shows the header, Text28
        /// and Text29 the values.
        /// </summary>
        public void GroupHeaderBand9__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.LoadFeederProperties.ElectricalLoadProperties.PowerSocket_Selection_Table.SettingsName;
        }

        private void Text27_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        public void Text27__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.PowerSocket_Selection_Table.SettingsName, true);
        }

        public void Text28__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.PowerSocket_Selection_Table.Rows.Value2, true);
        }

        public void Text29__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.PowerSocket_Selection_Table.Rows.Value1, true);
        }

        /// <summary>
        /// Groups CableCharacteristicsOutsideTable rows by SettingsName; Text6 shows the header,
        /// Text17 and Text18 the values.
        /// </summary>
        public void GroupHeaderBand5__GetValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            e.Value = this.LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.SettingsName;
        }
        
        private void Text6_Conditions(object sender, System.EventArgs e)
        {
            if (this.Line != 1)
            {
                StiConditionHelper.Apply(sender, "StoneLightHeaderStyle");
                ((StiComponent)sender).Enabled = true;
            }
        }

        public void Text6__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.SettingsName, true);
        }

        public void Text17__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.Rows.Value2, true);
        }

        public void Text18__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = this.ToString(sender, this.LoadFeederProperties.ElectricalLoadProperties.CableCharacteristicsOutsideTable.Rows.Value1, true);
        }
        
        /// <summary>
        /// End-of-render step: passes the whole report to StiSimpleText.CheckEndRenderRuntimes once
        /// rendering has finished, after every value handler above has run.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            StiSimpleText.CheckEndRenderRuntimes(this);
        }
    }
}
