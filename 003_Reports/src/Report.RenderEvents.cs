/*
 * Event handlers for a Stimulsoft report, driven by the current OptionalValues row value of
 * LoadCycleDevicePropertiesData. When that value is the string "True" or "False", Text39 is
 * blanked and CheckBox3 is restyled and enabled. CheckBox3 also takes its checked state from that
 * same value. Rendering ConstantLoad adds an anchor named after the device. The end-of-render
 * handlers rebind ten table cells to their end-stage value methods and then pass the report to
 * library post-processing.
 */
namespace Reports
{
    using System;
    using Stimulsoft.Report;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.Components;
    
    
    public partial class Report : Stimulsoft.Report.StiReport
    {
        
        /// <summary>
        /// Conditional-text handler for Text39. The comparison is exact and case-sensitive, so
        /// "True" or "False" replaces the text with ToString of an empty string. Any other value,
        /// such as "12.5", leaves the text unchanged.
        /// </summary>
        private void Text39_ConditionsTextValue(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            string value = ((string)(e.Value));
            string tag = ((Stimulsoft.Report.Components.StiComponent)(sender)).TagValue as string;
            string toolTip = ((Stimulsoft.Report.Components.StiComponent)(sender)).ToolTipValue as string;
            string hyperlink = ((Stimulsoft.Report.Components.StiComponent)(sender)).HyperlinkValue as string;
            
            if (((LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True") 
                        || (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")))
            {
                ((Stimulsoft.Report.Components.StiSimpleText)(((Stimulsoft.Report.Components.StiText)(sender)))).TextValue = this.ToString(sender, "", true);
            }
        }
        
        public void Text39__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            // The raw row value goes through CorrectNegativeZero before ToString formats it for
            // the sender component.
            e.Value = this.ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(LoadCycleDevicePropertiesData.OptionalValues.Rows.Value), true);
        }

        public void CheckBox3__GetChecked(object sender, Stimulsoft.Report.Events.StiValueEventArgs e)
        {
            // The checked state comes straight from the same row value that Text39 and
            // CheckBox3_Conditions test, so all three follow one value.
            e.Value = LoadCycleDevicePropertiesData.OptionalValues.Rows.Value;
        }

        private void CheckBox3_Conditions(object sender, System.EventArgs e)
        {
            // Only the exact strings "True" and "False" apply this style. Any other value keeps
            // the component's existing brushes, border and Enabled state.
            if (((LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "True") 
                        || (LoadCycleDevicePropertiesData.OptionalValues.Rows.Value == "False")))
            {
                ((Stimulsoft.Report.Components.IStiTextBrush)(sender)).TextBrush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Black)));
                ((Stimulsoft.Report.Components.IStiBrush)(sender)).Brush = ((Stimulsoft.Base.Drawing.StiBrush)(new Stimulsoft.Base.Drawing.StiSolidBrush(System.Drawing.Color.Transparent)));
                ((Stimulsoft.Report.Components.IStiBorder)(sender)).Border = ((Stimulsoft.Base.Drawing.StiBorder)(((Stimulsoft.Report.Components.IStiBorder)(sender)).Border.Clone()));
                ((Stimulsoft.Report.Components.IStiBorder)(sender)).Border.Side = Stimulsoft.Base.Drawing.StiBorderSides.None;
                ((Stimulsoft.Report.Components.StiComponent)(sender)).Enabled = true;
            }
        }

        public void ConstantLoad_Rendering(object sender, System.EventArgs e)
        {
            // Each rendering of ConstantLoad adds an anchor whose name is the device name label.
            this.AddAnchor(LoadCycleDevicePropertiesData.GeneralLabels.DeviceName);
        }
        
        /// <summary>
        /// Runs when rendering ends. It replaces each cell's text getter with its matching
        /// _GetValue_End method, so TableCell1 through TableCell10 take their text from those
        /// methods at this stage.
        /// </summary>
        public void ProcessAtEnd__EndRender(object sender, System.EventArgs e)
        {
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell1)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell1_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell2)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell2_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell3)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell3_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell4)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell4_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell5)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell5_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell6)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell6_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell7)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell7_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell8)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell8_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell9)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell9_GetValue_End));
            ((Stimulsoft.Report.Components.StiSimpleText)(this.TableCell10)).SetText(new Stimulsoft.Report.Components.StiGetValue(this.TableCell10_GetValue_End));
        }
        
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            // Passes the report to two static library routines in turn: first
            // CheckEndRenderRuntimes, then ProcessEndRenderSetText.
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
            Stimulsoft.Report.Components.StiSimpleText.ProcessEndRenderSetText(this);
        }
    }
}
