/*
 * Backs a yes/no confirmation prompt for the motion profile editor. Yes switches the shared editor
 * controller out of quick edit mode. No only calls the empty Deinitialize, so it changes nothing.
 * Both commands can always execute.
 */
using Desktop.Common.UI.Frontend;
using Desktop.Load.UI.Backend.MotionProfile;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Load.UI.Frontend.MotionProfile.ViewModels;

public class AreYouSureViewModel : BindableBase, IViewModel
{
    #region Controller
    private readonly MotionProfileEditorController _editorController;
    #endregion

    #region Constructor

    public AreYouSureViewModel(MotionProfileEditorController editorController)
    {
        _editorController = editorController;
        NoCommand = new DelegateCommand(OnNoExecute, () => true);
        YesCommand = new DelegateCommand(OnYesExecute, () => true);
    }
    #endregion

    #region Implementation of IViewModel

    /// <summary>
    /// There is no state to set up or release, so these calls have no effect in any order.
    /// </summary>
    public void Initialize()
    {
    }

    public void Deinitialize()
    {
    }

    #endregion 

    #region Commands

    public DelegateCommand NoCommand { get; }

    private void OnNoExecute()
    {       
        Deinitialize();    
    }

    public DelegateCommand YesCommand { get; }

    private void OnYesExecute()
    {
        // This is the only place where this view model changes the controller.
        _editorController.SetQuickEditMode(false);
    }   
    #endregion
}
