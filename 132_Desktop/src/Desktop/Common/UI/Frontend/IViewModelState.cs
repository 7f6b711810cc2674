namespace Desktop.Common.UI.Frontend;

/// <summary>
/// Defines the different states a <see cref="IViewModel"/> can have.
/// </summary>
public enum ViewModelState
{
    /// <summary>
    /// The <see cref="IViewModel"/> is currently loading and initiallizing.
    /// </summary>
    Loading,
    /// <summary>
    /// The <see cref="IViewModel"/> is currently saving.
    /// </summary>
    Saving,
    /// <summary>
    /// The <see cref="IViewModel"/> has finished loading and takes user input.
    /// </summary>
    Initialized
}

/// <summary>
/// Provides the information about a view model's state.
/// </summary>
public interface IViewModelState
{
    /// <summary>
    /// Gets or sets a value indicating the <see cref="ViewModelState"/> of the view model.
    /// </summary>
    ViewModelState State { get; set; }
}
