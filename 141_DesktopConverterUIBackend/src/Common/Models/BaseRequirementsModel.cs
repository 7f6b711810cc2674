/*
 * Immutable set of status flags for a requirements view, fixed by the constructor; derived models
 * add the requirements data themselves.
 */
namespace Desktop.Converter.UI.Backend.Common.Models;

public abstract class BaseRequirementsModel
{
    public bool RequirementsAvailable { get; }
    public bool Pending { get; }
    public bool ErrorOccurred { get; }
    public bool IsBaseTypeSelected { get; }

    protected BaseRequirementsModel(bool requirementsAvailable, bool pending, bool errorOccurred, bool baseTypeSelected)
    {
        RequirementsAvailable = requirementsAvailable;
        Pending = pending;
        ErrorOccurred = errorOccurred;
        IsBaseTypeSelected = baseTypeSelected;
    }
}
