using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Model;

/// <summary>
/// A display option: images with their descriptions, a visible text and further texts under a header
/// (the "show more" area of a page). It is answered once it holds images.
/// </summary>
public class UserSelectionImagesWithDescription : UserSelectionConfiguratorOptionalValueBase
{
    private IList<Tuple<string, string>> _imagesWithDescription = new List<Tuple<string, string>>();
    private IList<string> _additionalTexts = new List<string>();

    public string VisibleDescription
    {
        get => this[nameof(VisibleDescription)] as string;
        set => this[nameof(VisibleDescription)] = value;
    }

    public string AdditionalTextsHeader
    {
        get => this[nameof(AdditionalTextsHeader)] as string;
        set => this[nameof(AdditionalTextsHeader)] = value;
    }

    /// <summary>Pairs of image path and description.</summary>
    public IList<Tuple<string, string>> ImagesWithDescription
    {
        get => _imagesWithDescription;
        set
        {
            var old = _imagesWithDescription;
            _imagesWithDescription = value ?? new List<Tuple<string, string>>();
            NotifyPropertyChanged(old);
        }
    }

    public IList<string> AdditionalTexts
    {
        get => _additionalTexts;
        set
        {
            var old = _additionalTexts;
            _additionalTexts = value ?? new List<string>();
            NotifyPropertyChanged(old);
        }
    }

    public override bool HasValue => ImagesWithDescription.Count > 0;

    public override void ClearValue()
    {
        ImagesWithDescription = new List<Tuple<string, string>>();
        AdditionalTexts = new List<string>();
    }
}
