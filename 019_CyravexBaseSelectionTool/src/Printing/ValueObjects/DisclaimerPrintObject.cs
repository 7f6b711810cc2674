using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Reflection;
using static System.Environment;

namespace Cyravex.Base.SelectionTool.Printing.ValueObjects;

public class DisclaimerPrintObject
{
    public const string MotionControlDisclaimerTextId = "CpuAssistant.MotionControl.Filter.Disclaimer";
    public const string MotionControlDisclaimerHeaderTextId = "CpuAssistant.MotionControl.Filter.Disclaimer.Header";
    public const string FailsafeDisclaimerTextId = "CpuAssistant.Safety.Filter.Disclaimer";
    public const string FailsafeDisclaimerHeaderTextId = "CpuAssistant.Safety.Filter.Disclaimer.Header";


    public DisclaimerPrintObject(ITextAppComponent textAppComponent, ISolutionGraph solutionGraph)
    {
        Text1 = textAppComponent.GetText("PDF.EXP.DIS1");
        Text2 = textAppComponent.GetText("PDF.EXP.DIS2");
        // GetExecutingAssembly returns the assembly that contains this class, not the caller's.
        Text3 = Assembly.GetExecutingAssembly().GetAssemblyCopyright();
        
        var text4StringBuilder = new StringBuilder(textAppComponent.GetText("PDF.EXP.DIS4"));
        // Trace: with neither section, Text4 is the base text plus one line break. With a section,
        // this break plus the section's two leading breaks put three breaks before its header.
        // Motion control always comes before failsafe.
        text4StringBuilder.AppendLine();
        if (SolutionHasAnyMotionControlEnabledDevice(solutionGraph))
        {
            text4StringBuilder.AppendLine(MotionControlText(textAppComponent));
        }

        if (SolutionHasAnyFailsafeEnabledDevice(solutionGraph))
        {
            text4StringBuilder.AppendLine(FailsafeText(textAppComponent));
        }

        Text4 = text4StringBuilder.ToString();
        
        Text5 = textAppComponent.GetText("PDF.EXP.DIS2_1");
        Text6 = textAppComponent.GetText("PDF.EXP.DIS11");
    }

    private bool SolutionHasAnyMotionControlEnabledDevice(ISolutionGraph solutionGraph)
    {
        // One device with a truthy property is enough; an empty device list gives false, and the
        // section is left out.
        return AllDevices(solutionGraph).Any(d => d.GetProperty("MotionEnabled").IsTruthy());
    }

    private bool SolutionHasAnyFailsafeEnabledDevice(ISolutionGraph solutionGraph)
    {
        return AllDevices(solutionGraph).Any(d => d.GetProperty("Failsafe").IsTruthy());
    }

    /// <summary>
    /// Each check enumerates the graph's devices on its own.
    /// </summary>
    private IEnumerable<Device> AllDevices(ISolutionGraph solutionGraph)
    {
        return solutionGraph.GetDevices();
    }

    private string FailsafeText(ITextAppComponent textAppComponent)
    {
        // The header and body are each preceded by two line breaks.
        return $"{NewLine}{NewLine}{textAppComponent.GetText(FailsafeDisclaimerHeaderTextId)}{NewLine}{NewLine}{textAppComponent.GetText(FailsafeDisclaimerTextId)}";
    }

    private string MotionControlText(ITextAppComponent textAppComponent)
    {
        return $"{NewLine}{NewLine}{textAppComponent.GetText(MotionControlDisclaimerHeaderTextId)}{NewLine}{NewLine}{textAppComponent.GetText(MotionControlDisclaimerTextId)}";
    }

    public string Text1 { get; set; }
    public string Text2 { get; set; }
    public string Text3 { get; set; }
    public string Text4 { get; set; }
    public string Text5 { get; set; }
    public string Text6 { get; set; }
}
