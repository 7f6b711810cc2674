/*
 * Holds the path of a rendered graphic, settable only within this assembly.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

public class RenderedGraphicProperties
{
	public string? GraphicPath { get; internal set; }
}
