// DesktopNews: one news entry of the cloud's "Api/DesktopNews/GetData" answer (missing from the first commit; the fields are the ones DesktopNewsPopUpService reads).
using System;

namespace Cyravex.Base.Prism.SelectionTool.Services;

public class DesktopNews
{
    public int Id { get; set; }

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public string HeaderDe { get; set; }

    public string HeaderEn { get; set; }

    public string ModalHeaderDe { get; set; }

    public string ModalHeaderEn { get; set; }

    public string InfoTextDe { get; set; }

    public string InfoTextEn { get; set; }

    public string LinkDe { get; set; }

    public string LinkEn { get; set; }

    /// <summary>Base64 data URLs of the pictures ("data:image/png;base64,...").</summary>
    public string PictureDe { get; set; }

    public string PictureEn { get; set; }
}
