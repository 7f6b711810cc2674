// Base of the Sinumerik configurator options (missing from the first commit): texts looked up from the ids the options name.
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

/// <summary>
/// Header, description and footer are looked up on each read. Description ids are given relative to
/// "Sinumerik.MotionControl." (e.g. "NcInterpolationAxis.Description"), header and footer ids in full.
/// </summary>
public abstract class Option
{
    private const string DescriptionIdPrefix = "Sinumerik.MotionControl.";

    protected readonly ILocalizationService LocalizationService;

    protected Option(ILocalizationService localizationService)
    {
        LocalizationService = localizationService;
    }

    protected abstract string HeaderId { get; }

    protected virtual object[] HeaderTextArgs => [];

    protected virtual string DescriptionId => null;

    protected virtual string FooterId => null;

    public abstract bool Enabled { get; }

    public abstract bool Visible { get; }

    public string Header => string.IsNullOrEmpty(HeaderId)
        ? string.Empty
        : LocalizationService.GetProgramText(HeaderId, HeaderTextArgs ?? []).Text;

    public string Description => string.IsNullOrEmpty(DescriptionId)
        ? null
        : LocalizationService.GetProgramText(DescriptionIdPrefix + DescriptionId).Text;

    public string Footer => string.IsNullOrEmpty(FooterId) ? null : LocalizationService.GetProgramText(FooterId).Text;
}
