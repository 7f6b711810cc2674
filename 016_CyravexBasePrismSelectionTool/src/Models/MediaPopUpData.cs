/*
 * Data for a media pop-up: texts, a link and an image, plus optional group, media and news
 * identifiers. All values are set once in the constructor and then read-only.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;

namespace Cyravex.Base.Prism.SelectionTool.Models;

public class MediaPopUpData
{
    /// <summary>
    /// The titleId argument is stored in Title and groupId in Group. The three optional ids default
    /// to empty strings and are never null.
    /// </summary>
    public MediaPopUpData(string description, string headline, string titleId, string url,
        string urlText, IGraphicPresenterArea image, string groupId="", string mediaId="", string newsId="")
    {
        Description = description;
        Headline = headline;
        Title = titleId;
        Url = url;
        UrlText = urlText;
        Group = groupId;
        Image = image;
        MediaId = mediaId;
        NewsId = newsId;
    }

    public string Description { get; }
    public string Headline { get; }
    public string Title { get; }
    public string Url { get; }
    public string UrlText { get; }
    public string Group { get; }
    public string MediaId { get; }
    public string NewsId { get; }
    public IGraphicPresenterArea Image { get; }
}
