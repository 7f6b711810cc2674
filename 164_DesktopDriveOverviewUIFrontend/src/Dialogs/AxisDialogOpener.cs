// Opens the axis dialog of the drive overview (rename, axis menu) as a modal popup on the requested tab.
using System.Windows.Input;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DriveOverview.UI.Frontend.Dialogs
{
    /// <summary>Which axis the dialog edits and which tab it opens on.</summary>
    public class AxisDialogOptions
    {
        /// <summary>
        /// Null makes OpenDialog return without looking anything up or showing a dialog.
        /// </summary>
        public string AxisId { get; set; }
        /// <summary>
        /// Passed unchanged to the view model's SelectedTab, the tab the dialog opens on.
        /// </summary>
        public AxisDialogTab Tab { get; set; }
    }

    /// <summary>
    /// Builds an AxisDialogViewModel from the axis' current name and notes, wires its OK and close
    /// commands, and shows it modally through the popup service.
    /// </summary>
    public class AxisDialogOpener
    {
        private readonly ISizerPluginPopUpService _popupService;
        private readonly IProject _project;

        public AxisDialogOpener(ISizerPluginPopUpService popupService, IProject project, ISizerDesktopGlobalization globalization,
            ISizerNavigationService navigationService, ISizerModuleNameResolver moduleNameResolver, IChangeObserver changeObserver)
        {
            _popupService = popupService;
            _project = project;
        }

        /// <summary>Nothing opens without options or for an axis that the project does not hold.</summary>
        public void OpenDialog(AxisDialogOptions options)
        {
            // The null-conditional skips GetAxis when the options or the id are null, so both
            // cases leave axis null and end the call below.
            var axis = options?.AxisId == null ? null : _project.GetAxis(options.AxisId);
            // Without a popup service nothing could show or close the dialog, so the call stops
            // here too.
            if (axis == null || _popupService == null)
            {
                return;
            }

            // The view model holds the name and notes as its own fields, so edits stay there until
            // OK; Cancel or Close leaves the axis as it was.
            var content = new AxisDialogViewModel(axis.Name, axis.GetNotes(), options.Tab);
            // OK writes the name, then the notes, then closes the popup with the same content
            // instance it was shown with.
            content.OkCommand = new DelegateCommand(() =>
            {
                axis.ChangeName(content.AxisName);
                axis.ChangeNotes(content.AxisNotes);
                _popupService.Close(content);
            });
            // Cancel and the header close button share this command: they close without writing
            // anything back.
            content.CloseCommand = new DelegateCommand(() => _popupService.Close(content));

            // The definition reuses the view model's own commands, so the footer buttons and any
            // binding to the view model run the same actions.
            _popupService.ShowModal(new SizerPopupDefinition
            {
                Content = content,
                TitleTextId = "ID_DriveOverview_AxisDialogTitle",
                OkCommand = content.OkCommand,
                CancelCommand = content.CloseCommand,
                CloseCommand = content.CloseCommand,
                Buttons = SizerPopupFooterButtons.OkCancel,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                Size = SizerPopUpSize.Default,
            });
        }
    }

    /// <summary>Content of the axis dialog: the axis name and notes of the General tab; OK writes them back.</summary>
    public class AxisDialogViewModel : BindableBase, IDialogContent
    {
        private string _axisName;
        private string _axisNotes;

        public AxisDialogViewModel(string axisName, string axisNotes, AxisDialogTab selectedTab)
        {
            _axisName = axisName;
            _axisNotes = axisNotes;
            SelectedTab = selectedTab;
        }

        public AxisDialogTab SelectedTab { get; }

        public string AxisName
        {
            get => _axisName;
            set => SetProperty(ref _axisName, value);
        }

        public string AxisNotes
        {
            get => _axisNotes;
            set => SetProperty(ref _axisNotes, value);
        }

        public ICommand CloseCommand { get; set; }
        public ICommand OkCommand { get; set; }
    }
}
