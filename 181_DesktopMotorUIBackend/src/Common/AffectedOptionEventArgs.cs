/*
 * Event arguments carrying the single option that a raised event refers to.
 */
using System;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.Common;

public class AffectedOptionEventArgs : EventArgs
{
    public AffectedOptionEventArgs(IOption option)
    {
        AffectedOption = option;
    }

    public IOption AffectedOption { get; private set; }
}
