/*
 * Supplies display values for five table cells of a Stimulsoft report. Each value comes from one
 * column of MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows. Every GetValue handler
 * passes its number through StiGeneralFormatService.CorrectNegativeZero, then formats it with the
 * report's ToString, using the sender, which is the cell raising the event. A separate EndRender
 * handler runs the StiSimpleText end-of-render check for the whole report.
 */
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
namespace Reports
{
    public partial class Report : Stimulsoft.Report.StiReport
    {       
        /// <summary>
        /// Reads the Length column. The four handlers below repeat this shape with only the column
        /// changed, so a new cell can copy it.
        /// </summary>
        public void TableCell32__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.Length), true);
        }
        
        public void TableCell33__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.Width), true);
        }
        
        public void TableCell34__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.InertiaOwn), true);
        }
        
        public void TableCell35__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.InertiaParallel), true);
        }
        
        public void TableCell36__GetValue(object sender, Stimulsoft.Report.Events.StiGetValueEventArgs e)
        {
            e.Value = ToString(sender, Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService.CorrectNegativeZero(MechanicsPropertiesData.MechanicsData.ObjectsEditor.Rows.InertiaJ), true);
        }
        
        /// <summary>
        /// Passes this report rather than the sender, so the check runs at report level.
        /// </summary>
        public void CheckEndRenderRuntimes__EndRender(object sender, System.EventArgs e)
        {
            Stimulsoft.Report.Components.StiSimpleText.CheckEndRenderRuntimes(this);
        }
    }
}
