/*
 * Message with the print dialog's result: the providers, print mode, options and project name. All
 * of them are read-only after construction.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Printing;
using Cyravex.Base.SelectionTool.Printing;

namespace Cyravex.Base.SelectionTool.Message;

public class PrintDialogResultTechMessage : Messaging.Message
{
    public PrintDialogResultTechMessage(object sender, IEnumerable<IPrintProvider> printProviders, PrintMode mode, PrintOptions printOptions, string projectName) : base(sender)
    {
        // A null provider list throws ArgumentNullException here, while options and project name
        // may be null.
        PrintProviders = printProviders ?? throw new ArgumentNullException(nameof(printProviders));
        PrintOptionResult = printOptions;
        Mode = mode;
        ProjectName = projectName;
    }

    public PrintMode Mode { get; }

    public IEnumerable<IPrintProvider> PrintProviders { get; }

    public PrintOptions PrintOptionResult { get; }

    public string ProjectName { get; }
}
