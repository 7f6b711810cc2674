/*
 * Base for one compact feeder diagram. It fixes the compact height and width, and it offers
 * SetConnectionToLoad, which draws the vertical line from the top edge down past the load
 * position.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.SLD.Interfaces;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common;

public class CompactSldBaseViewModel : SldConfigViewModel
{
    private protected Point InitialConnectionInput;
    private protected Point InitialConnectionOutput;
    /// <summary>
    /// StarterLeft and LoadTop are not readonly, so derived types can move the starter and the load
    /// before calling SetConnectionToLoad.
    /// </summary>
    private protected double StarterLeft = 20;
    private protected readonly double StarterTop = 20;
    private protected double LoadTop = 80;

    protected CompactSldBaseViewModel()
    {
        Height = SldConstants.CompactSldHeight;
        Width = SldConstants.CompactSldWidth;
    }

    private protected void SetConnectionToLoad()
    {
        // With the default offsets, x is 20 + LoadWidth / 2 and the line runs from y 0 down to y
        // 100.
        var initialConnection =
            StarterLeft + SldConstants.LoadWidth / Constants.Const_Two;
        InitialConnectionInput = new Point(initialConnection, 0);
        InitialConnectionOutput = new Point(initialConnection, LoadTop + 20);
        ConnectionCollection.Add(new ConnectionViewModel(InitialConnectionInput,
            InitialConnectionOutput));
    }
}
