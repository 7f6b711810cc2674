/*
 * Code-behind for a PopupControl-based popup; all its layout and content come from the paired
 * XAML.
 */
using System.Windows;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.DalrirexClassroomTraining.Views;

/// <summary>
///     Interaction logic for DalrirexClassroomTrainingPopUpView.xaml
/// </summary>
public partial class DalrirexClassroomTrainingPopUpView : PopupControl
{
    #region Constructor

    /// <summary>
    ///     Init
    /// </summary>
    public DalrirexClassroomTrainingPopUpView()
    {
        // Builds the XAML-declared content; named elements stay null until this call finishes.
        InitializeComponent();
    }
    #endregion
}
