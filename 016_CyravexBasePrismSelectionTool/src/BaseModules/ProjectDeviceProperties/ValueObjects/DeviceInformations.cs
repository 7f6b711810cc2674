/*
 * Holds one device's display data for the properties presenter: its text, price string, graphic,
 * presenter area and master article.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Business.ProductDefinition.Model.Graphics;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;

public class DeviceInformations
{
    public string Description { get; set; }
    public string Text { get; set; }
    public Device Device { get; set; }
    public string Price { get; set; }
    public Graphic Graphic { get; set; }
    public IGraphicPresenterArea GraphicPresenter { get; set; }
    public IArticle MasterArticle { get; set; }
    /// <summary>
    /// Starts as true, so prices are shown unless a caller sets this to false.
    /// </summary>
    public bool DisplayPrices { get; set; } = true;
}
