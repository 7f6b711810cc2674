/*
 * Result yielded by RackWidthHelper: the rack's display name, its width, and the device width
 * limit it falls below.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;
internal class RackWidthResult
{
    public string RackName { get; }
    public double RackWidth { get; }
    public double WidthString { get; }
    public RackWidthResult(string rackName, double rackWidth, double widthString)
    {
        RackName = rackName;
        RackWidth = rackWidth;
        WidthString = widthString;
    }
}
