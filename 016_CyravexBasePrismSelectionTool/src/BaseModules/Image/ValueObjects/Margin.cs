// Margin: left, top, right and bottom distances of a graphic area (missing from the first commit; its callers build and read it).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

public readonly record struct Margin(double Left, double Top, double Right, double Bottom);
