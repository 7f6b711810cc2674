/*
 * Declares the dialog operations that view models call. It covers plain, owner-bound and localized
 * message boxes, windows and modal content shown for a view model, and file or folder prompts.
 * Message box values come from WPF while file and folder dialogs are WinForms types. The Create
 * methods return dialog objects, whereas AskForFileName returns a string.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Cyravex.Text;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Windows.Prism.Dialogs
{
    public interface IDialogService
    {
        MessageBoxResult ShowMessageBox(string message, string title, MessageBoxButton button, MessageBoxImage icon);

        MessageBoxResult ShowMessageBox(IViewModelBase ownerViewModel, string messageBoxText, string title,
                                        MessageBoxButton button, MessageBoxImage icon);

        MessageBoxResult ShowLocalizedMessageBox(ITextProvider<string> provider, string messageBoxTextId, string titleId, string localeIndependentText, MessageBoxButton button, MessageBoxImage icon);

        bool? ShowDialogInOwenThread<T>(IViewModelBase ownerViewModel, IViewModelBase viewModel) where T : Window;

        bool? ShowDialog<T>(IViewModelBase ownerViewModel, IViewModelBase viewModel) where T : Window;

        /// <summary>
        /// Unlike the two Window variants, T here may be any ContentControl. resizeModus defaults
        /// to Resize, which fits the window to its content size.
        /// </summary>
        bool? ShowModalDialog<T>(IViewModelBase ownerViewModel, IViewModelBase viewModel,
                                 DialogResizeModus resizeModus = DialogResizeModus.Resize)
            where T : ContentControl;

        /// <summary>
        /// dialogType defaults to Save; the second overload also takes a path.
        /// </summary>
        string AskForFileName(string defaultExtension, string defaultFilename, string format,
                              DialogType dialogType = DialogType.Save);

        string AskForFileName(string defaultExtension, string path, string defaultFilename, string format,
                              DialogType dialogType = DialogType.Save);

        FolderBrowserDialog CreateFolderBrowserDialog(string directoryPath);

        FileDialog CreateOpenFileDialog(string defaultExt, string format);
        FileDialog CreateOpenFileDialog(string defaultExt, string format, string initialDirectory, string fileName);
        /// <summary>
        /// In this filter-list overload the initial directory and file name are optional, whereas
        /// the matching save overload requires both.
        /// </summary>
        FileDialog CreateOpenFileDialog(IEnumerable<FileDialogFilterTuple> filters, string initialDirectory = null, string fileName = null);

        FileDialog CreateSaveFileDialog(string defaultExt, string format);
        FileDialog CreateSaveFileDialog(string defaultExt, string format, string initialDirectory, string fileName);
        FileDialog CreateSaveFileDialog(IEnumerable<FileDialogFilterTuple> filters, string initialDirectory , string fileName);
    }
}
