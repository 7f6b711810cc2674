/*
 * Outcome of a file repair: whether the file must be saved and which popups to show. NoChanges
 * builds a fresh instance with its own empty list on every access.
 */
namespace Cyravex.Base.Prism.SelectionTool.Services;

public class TiaFileSolutionGraphRepairerResult
{
    public static TiaFileSolutionGraphRepairerResult NoChanges => new TiaFileSolutionGraphRepairerResult(false, new List<PopupToShow>());

    public bool FileNeedsSaving { get; }

    public IList<PopupToShow> PopupsToShow { get; }

    public TiaFileSolutionGraphRepairerResult(bool fileNeedsSaving, IList<PopupToShow> popupsToShow)
    {
        FileNeedsSaving = fileNeedsSaving;
        PopupsToShow = popupsToShow;
    }
}
