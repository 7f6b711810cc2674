/*
 * Opens message boxes, file and folder dialogs and WPF windows for view models, and finds a view
 * model's owner window through a static registry of views. Views join that registry through the
 * IsRegisteredView attached property. A view not yet inside a window is registered on its Loaded
 * event, and the window's Closed event later removes every view that window contains.
 * ShowMessageBox with a view model and OpenDialog both use the owner lookup; OpenDialog creates
 * the window with New<T>, sets its owner and data context and shows it modally or not according to
 * a mode string. File name prompts build a save or open dialog and show it through the injected
 * dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using Cyravex.Base.Windows.Prism.Converters;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting.ViewModel;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Windows.Prism.Dialogs
{
    /// <summary>
    ///     Implementiert die Ein-/Ausgabe Dialoge für die Anwendung ab.
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Used only by AskForFileName, to show the file dialog.
        /// </summary>
        private readonly IDispatcher _dispatcher;

        /// <summary>
        /// Mode strings accepted by OpenDialog; any other string throws a DialogServiceException.
        /// </summary>
        public const string Modal = "MODAL";
        public const string NoModal = "NOMODAL";
        /// <summary>
        /// Key of the application setting that supplies the default folder for save dialogs.
        /// </summary>
        private const string DefaultTiaFilePath = "DefaultTiaFilePath";

        /// <summary>
        /// Static, so every DialogService instance shares one registry; being a set, a view
        /// registered twice is held only once.
        /// </summary>
        private static readonly HashSet<FrameworkElement> Views = new HashSet<FrameworkElement>();

        /// <summary>
        ///     IsRegisteredViewProperty - Dependency property.
        ///     It sets value if the View should be registered in DialogService.
        /// </summary>
        public static readonly DependencyProperty IsRegisteredViewProperty =
            DependencyProperty.RegisterAttached(
                "IsRegisteredView",
                typeof(bool),
                typeof(DialogService),
                new UIPropertyMetadata(IsRegisteredViewPropertyChanged));

        public DialogService(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <inheritdoc />
        public MessageBoxResult ShowLocalizedMessageBox(
            ITextProvider<string> provider,
            string messageBoxTextId,
            string titleId,
            string localeIndependentText,
            MessageBoxButton button,
            MessageBoxImage icon)
        {
            ArgumentNullException.ThrowIfNull(provider, nameof(provider));
            return LocaleTextMessageBox.Show(
                provider,
                messageBoxTextId,
                titleId,
                localeIndependentText,
                button,
                icon);
        }

        /// <inheritdoc />
        public MessageBoxResult ShowMessageBox(
            IViewModelBase ownerViewModel,
            string messageBoxText,
            string title,
            MessageBoxButton button,
            MessageBoxImage icon)
        {
            // FindOwnerWindow throws a DialogServiceException when no registered view, or no
            // window around it, can be found, so the message box is never shown without an owner.
            return System.Windows.MessageBox.Show(FindOwnerWindow(ownerViewModel), messageBoxText, title, button, icon);
        }

        /// <inheritdoc />
        public MessageBoxResult ShowMessageBox(
            string message,
            string title,
            MessageBoxButton button,
            MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(message, title, button, icon);
        }

        /// <inheritdoc />
        public FolderBrowserDialog CreateFolderBrowserDialog(string directoryPath)
        {
            return new FolderBrowserDialog { SelectedPath = directoryPath ?? string.Empty };
        }

        /// <inheritdoc />
        public FileDialog CreateOpenFileDialog(string defaultExt, string format)
        {
            return CreateOpenFileDialog(defaultExt, format, null, null);
        }

        /// <inheritdoc />
        public FileDialog CreateOpenFileDialog(string defaultExt, string format, string initialDirectory, string fileName)
        {
            // DefaultExt and Filter are both built from the bare extension; for example, ("xml",
            // "XML files") gives the filter "XML files|*.xml".
            var openFile = new OpenFileDialog
            {
                DefaultExt = "*." + defaultExt,
                Filter = format + "|*." + defaultExt
            };

            // Empty values leave the dialog's own defaults in place.
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                openFile.InitialDirectory = initialDirectory;
            }

            if (!string.IsNullOrEmpty(fileName))
            {
                openFile.FileName = fileName;
            }

            return openFile;
        }

        /// <inheritdoc />
        public FileDialog CreateOpenFileDialog(
            IEnumerable<FileDialogFilterTuple> filters,
            string initialDirectory = null,
            string fileName = null)
        {
            var openFile = new OpenFileDialog { Filter = CreateFilterString(filters) };

            if (!string.IsNullOrEmpty(initialDirectory))
            {
                openFile.InitialDirectory = initialDirectory;
            }

            if (!string.IsNullOrEmpty(fileName))
            {
                openFile.FileName = fileName;
            }

            return openFile;
        }

        private static string CreateFilterString(IEnumerable<FileDialogFilterTuple> filters)
        {
            // Entries are joined with "|"; for example, ("Text", "txt") and ("All", "*") give
            // "Text|*.txt|All|*.*". An empty sequence yields an empty filter.
            var filter = string.Empty;
            foreach (var tuple in filters)
            {
                if (!string.IsNullOrEmpty(filter))
                {
                    filter += "|";
                }

                filter += CreateFileDialogFilter(tuple);
            }

            return filter;
        }

        public static string CreateFileDialogFilter(FileDialogFilterTuple tuple)
        {
            return tuple.FileType + "|*." + tuple.FileExtension;
        }

        /// <inheritdoc />
        public FileDialog CreateSaveFileDialog(string defaultExt, string format)
        {
            return CreateSaveFileDialog(defaultExt, format, null, null);
        }

        /// <inheritdoc />
        public FileDialog CreateSaveFileDialog(
            string defaultExt,
            string format,
            string initialDirectory,
            string fileName)
        {
            // A save dialog with no folder given starts in the configured default folder, if there
            // is one.
            if (string.IsNullOrEmpty(initialDirectory))
            {
                initialDirectory = SetDefaultTiaFilePath();
            }

            var saveFile = new SaveFileDialog
            {
                DefaultExt = "*." + defaultExt,
                Filter = format + "|*." + defaultExt
            };

            // When the setting is also missing, the empty path is skipped here and the dialog
            // keeps its default.
            if (!string.IsNullOrEmpty(initialDirectory))
            {
                saveFile.InitialDirectory = initialDirectory;
            }

            if (!string.IsNullOrEmpty(fileName))
            {
                saveFile.FileName = fileName;
            }

            return saveFile;
        }

        /// <inheritdoc />
        public FileDialog CreateSaveFileDialog(
            IEnumerable<FileDialogFilterTuple> filters,
            string initialDirectory,
            string fileName)
        {
            if (string.IsNullOrEmpty(initialDirectory))
            {
                initialDirectory = SetDefaultTiaFilePath();
            }

            var saveFile = new SaveFileDialog { Filter = CreateFilterString(filters) };
            // Unlike the overload above, both values are assigned even when they are empty.
            saveFile.InitialDirectory = initialDirectory;
            saveFile.FileName = fileName;
            return saveFile;
        }

        private static string SetDefaultTiaFilePath()
        {
            // Environment variables in the setting are expanded, so a value such as
            // "%USERPROFILE%\Export" becomes an absolute path; a missing or empty setting yields
            // an empty string.
            var filePath = ConfigurationManager.AppSettings[DefaultTiaFilePath];
            if (string.IsNullOrEmpty(filePath))
            {
                return string.Empty;
            }

            return Environment.ExpandEnvironmentVariables(filePath);
        }

        /// <inheritdoc />
        public bool? ShowDialog<T>(IViewModelBase ownerViewModel, IViewModelBase viewModel)
            where T : Window
        {
            // Despite the method name, the window is shown non-modally and null is returned at
            // once.
            return OpenDialog<T>(ownerViewModel, viewModel, NoModal, DialogResizeModus.Resize);
        }

        public bool? ShowDialogInOwenThread<T>(IViewModelBase ownerViewModel, IViewModelBase viewModel)
            where T : Window
        {
            // Create a window
            SynchronizationContext.SetSynchronizationContext(
                new DispatcherSynchronizationContext(Dispatcher.CurrentDispatcher));
            var window = New<T>();
            window.ResizeMode = ResizeMode.NoResize;
            window.DataContext = viewModel;
            // Closing the window shuts down the dispatcher, which ends the Dispatcher.Run loop
            // below.
            window.Closed += (sender2, e2) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
            window.Show();

            // Start the Dispatcher Processing
            Dispatcher.Run();

            return null;
        }

        public bool? ShowModalDialog<T>(IViewModelBase ownerViewModel, IViewModelBase viewModel,
            DialogResizeModus resizeModus = DialogResizeModus.Resize) where T : ContentControl
        {
            try
            {
                return OpenDialog<T>(ownerViewModel, viewModel, Modal, resizeModus);
            }
            catch (Exception ex)
            {
                // Any failure, including a DialogServiceException from OpenDialog itself, reaches
                // the caller wrapped in a new DialogServiceException.
                throw new DialogServiceException("Internal dialog error. Look at inner exception.", ex);
            }
        }

        /// <inheritdoc />
        public string AskForFileName(string defaultExtension, string defaultFilename, string format,
            DialogType dialogType = DialogType.Save)
        {
            return AskForFileName(defaultExtension, null, defaultFilename, format, dialogType);
        }

        /// <inheritdoc />
        public string AskForFileName(string defaultExtension, string path, string defaultFilename, string format,
            DialogType dialogType = DialogType.Save)
        {
            FileDialog dialog = CreateFileDialog(defaultExtension, path, defaultFilename, format, dialogType);
            // FileName is assigned again here because the save overload built from filters assigns
            // it even when it is null or empty.
            dialog.FileName = defaultFilename;
            DialogResult result = DialogResult.Cancel;
            _dispatcher.Run(() => { result = dialog.ShowDialog(); });
            string filename = dialog.FileName;
            // A cancelled dialog yields null; any other result returns the chosen file name.
            if (result != DialogResult.Cancel)
            {
                return filename;
            }

            return null;
        }

        private FileDialog CreateFileDialog(string defaultExtension, string path, string defaultFilename, string format,
            DialogType dialogType)
        {
            FileDialog dialog;
            switch (dialogType)
            {
                case DialogType.Save:
                    dialog = CreateSaveFileDialog(defaultExtension, format, path, defaultFilename);
                    break;
                case DialogType.Open:
                    dialog = CreateOpenFileDialog(defaultExtension, format, path, defaultFilename);
                    break;
                // Any unrecognized dialog type falls back to a save dialog.
                default:
                    dialog = CreateSaveFileDialog(defaultExtension, format, path, defaultFilename);
                    break;
            }

            return dialog;
        }

        ///<inheritdoc />
        public virtual bool? OpenDialog<T>(IViewModelBase ownerViewModel, IViewModelBase viewModel, string mode,
            DialogResizeModus resizeModus) where T : ContentControl
        {
            // Only types that derive from Window can be shown; any other ContentControl throws.
            if (!typeof(T).IsSubclassOf(typeof(Window)))
            {
                throw new NotImplementedException();
            }

            Window dialog = New<T>() as Window;
            if (dialog == null)
            {
                throw new Exception("dialog is not form type System.Controls.Window");
            }

            dialog.Owner = FindOwnerWindow(ownerViewModel);
            // Limits the dialog to the height of the primary screen.
            dialog.MaxHeight = SystemParameters.PrimaryScreenHeight;
            // DialogResizeModus values other than No and Resize keep the ResizeMode that the
            // window type defines.
            dialog.ResizeMode = resizeModus switch
            {
                DialogResizeModus.No => ResizeMode.NoResize,
                DialogResizeModus.Resize => ResizeMode.CanResize,
                _ => dialog.ResizeMode
            };
            dialog.DataContext = viewModel;
            switch (mode)
            {
                case Modal:
                    // Modal mode blocks until the dialog closes and returns its DialogResult;
                    // non-modal mode returns null as soon as the window is shown.
                    return dialog.ShowDialog();
                case NoModal:
                    dialog.Show();
                    return null;
                default:
                    throw new DialogServiceException("No correct dialog mode given.");
            }
        }

        /// <inheritdoc />
        public Window FindOwnerWindow(IViewModelBase viewModel)
        {
            try
            {
                // A view model without its own view falls back to an arbitrary registered view;
                // if several views share the same DataContext, the first one found is used.
                var view = Views.FirstOrDefault(v => v.DataContext == viewModel) ?? Views.FirstOrDefault();
                if (view == null)
                {
                    throw new ArgumentException("Viewmodel is not referenced by any registered View.");
                }

                // A registered Window is its own owner; any other view uses the window that
                // contains it.
                Window ownerWindow = view as Window ?? Window.GetWindow(view);
                if (ownerWindow == null)
                {
                    throw new InvalidOperationException("View is not contained within a Window.");
                }

                return ownerWindow;
            }
            catch (Exception ex)
            {
                // All failures reach the caller as a DialogServiceException, with the cause kept
                // as the inner exception.
                throw new DialogServiceException("Could not find owner window. (Look at inner exception)", ex);
            }
        }

        private static void Register(FrameworkElement view)
        {
            // A view that has not been placed in a window yet has no window to hook, so
            // registration is retried once the view's Loaded event fires.
            Window window = view as Window ?? Window.GetWindow(view);

            if (window == null)
            {
                view.Loaded += LateRegister;
                return;
            }

            // The owner's Closed event later unregisters every view that the window contains.
            window.Closed += OwnerClosed;
            Views.Add(view);
        }

        private static void UnRegister(FrameworkElement view)
        {
            Views.Remove(view);
        }

        private static void LateRegister(object sender, RoutedEventArgs e)
        {
            if (sender is FrameworkElement view)
            {
                // Remove the loaded hook-up (which was necessary for the late registration)
                view.Loaded -= LateRegister;

                // Register again
                Register(view);
            }
        }

        /// <summary>
        ///     Creates an instance of the given type T and returns it as the type T.
        /// </summary>
        /// <typeparam name="T">
        ///     The type of view to be created.
        /// </typeparam>
        /// <returns>
        ///     Returns an instance of the given view.
        /// </returns>
        public static T New<T>()
        {
            var type = typeof(T);
            // Builds an expression that calls the public parameterless constructor of T, then
            // compiles and invokes it; a type without such a constructor throws while the
            // expression is built.
            var lambda = System.Linq.Expressions.Expression.Lambda<Func<T>>(System.Linq.Expressions.Expression.Block(type, System.Linq.Expressions.Expression.New(type)));
            return lambda.Compile().Invoke();
        }

        private static void OwnerClosed(object sender, EventArgs e)
        {
            if (!(sender is Window owner))
            {
                return;
            }

            // The matching views are copied into an array first, because removing them from the
            // set during enumeration would throw.
            foreach (FrameworkElement view in (from candidate in Views
                                               where Equals(Window.GetWindow(candidate), owner)
                                               select candidate).ToArray())
            {
                UnRegister(view);
            }
        }

        /// <summary>
        ///     <para>
        ///         This attached property is used to mark a View (e.g.
        ///         UserControl) to be registered within the DialogService.
        ///     </para>
        /// </summary>
        /// <param name="target">The View to which the property is attached</param>
        public static bool GetIsRegisteredView(FrameworkElement target)
        {
            return (bool)target.GetValue(IsRegisteredViewProperty);
        }

        public static void SetIsRegisteredView(FrameworkElement target, bool value)
        {
            target.SetValue(IsRegisteredViewProperty, value);
        }

        private static void IsRegisteredViewPropertyChanged(DependencyObject target,
            DependencyPropertyChangedEventArgs e)
        {
            // Views are never registered inside the designer.
            if (DesignerProperties.GetIsInDesignMode(target))
            {
                return;
            }

            var view = target as FrameworkElement;

            if (view == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                Register(view);
            }
            else
            {
                UnRegister(view);
            }
        }
    }
}
