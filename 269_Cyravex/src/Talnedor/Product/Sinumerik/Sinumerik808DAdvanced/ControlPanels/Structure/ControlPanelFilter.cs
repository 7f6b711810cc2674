/*
 * One filter entry: a control panel article number allowed for a specific layout and mounting
 * position.
 */
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Structure;

internal class ControlPanelFilter
{
    public Layout Layout { get; set; }

    public string Mlfb { get; set; }

    public MountingPosition MountingPosition { get; set; }
}
