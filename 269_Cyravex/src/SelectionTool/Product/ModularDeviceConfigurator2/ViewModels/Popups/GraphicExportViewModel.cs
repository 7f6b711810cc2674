/*
 * Drives the graphic export popup. Refresh receives a business object, presets the options and
 * renders a first preview. Changing the slot, rack or device mode, the empty-slot or slot-name
 * options, or the resolution starts a new render through a graphic presenter. The completion
 * callback stores the picture in ExportContent, which enables ApplyCommand. Apply either copies a
 * render to the clipboard or asks for a file name and saves, each through a fresh render whose
 * follow-up action receives the finished picture.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Logging;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.Windows.Clipboard;
using System;
using System.Windows.Forms;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Popups
{
    public class GraphicExportViewModel : BasePopupViewModel
    {
        #region Fields

        private readonly IDialogService _dialogService;
        private readonly IClipboard _clipboard;


        /// <summary>
        /// File dialog filters written as description|pattern pairs. The normal filter offers four
        /// raster formats.
        /// </summary>
        private const string VectorGraphicFilter = "Vector|*.svg";
        private const string NormalGraphicFilter = "PNG|*.png|JPEG|*.jpg|Bitmap|*.bmp|GIF|*.gif";


        private object _exportContent;
        private IIdentifiable<string> _currentBusinessObject;
        private Resolutions _selectedResolutions;
        private bool _useClipboard;
        private bool _useNormalGraphic;
        private bool _useVectorGraphic;
        /// <summary>
        /// In the three mode flags, null is kept as null by the other modes' setters, so a mode
        /// that was never offered stays unset. True marks the mode that will be drawn.
        /// </summary>
        private bool? _useSlot;
        private bool? _useRack;
        private bool? _useDevice;
        /// <summary>
        /// Starts as true, so a render before any preset includes empty slots.
        /// </summary>
        private bool? _withEmptySlots = true;
        private bool? _displaySlotNames;

        private bool _isGraphicGenerating;

        #endregion Fields


        #region Constructors

        /// <summary>
        /// The dialog service and clipboard are assigned after the base constructor, and that
        /// constructor has already called RegistCommands. Commands must not use them before Apply
        /// actually runs.
        /// </summary>
        public GraphicExportViewModel(ConfiguratorCore core, IDialogService dialogService, IClipboard clipboard) : base(core, PopupTypes.GraphicExport)
        {
            _dialogService = dialogService;
            _clipboard = clipboard;
        }

        #endregion Constructors


        #region Properties

        public Microsoft.Practices.Prism.Commands.DelegateCommand ApplyCommand { get; set; }

        public bool? DisplaySlotNames
        {
            get => _displaySlotNames;
            set
            {
                // The equality guard means setting the same value does not trigger a render.
                if (_displaySlotNames == value)
                {
                    return;
                }

                _displaySlotNames = value;
                // Calls the render directly rather than through RefreshExportContentAsync, so
                // IsGraphicGenerating is not set first. The render always uses the normal
                // resolution.
                RefreshExportContent(Resolutions.Normal);
                RaisePropertyChanged(nameof(DisplaySlotNames));
            }
        }

        public object ExportContent
        {
            get => _exportContent;
            set
            {
                _exportContent = value;
                RaisePropertyChanged(nameof(ExportContent));
            }
        }

        public bool IsGraphicGenerating
        {
            get => _isGraphicGenerating;
            set
            {
                _isGraphicGenerating = value;
                RaisePropertyChanged(nameof(IsGraphicGenerating));
            }
        }

        public Resolutions SelectedResolution
        {
            get => _selectedResolutions;
            set
            {
                // There is no equality guard, so assigning the current resolution renders again.
                _selectedResolutions = value;
                RefreshExportContentAsync(_selectedResolutions);
                RaisePropertyChanged(nameof(SelectedResolution));
            }
        }

        public bool UseClipboard
        {
            get => _useClipboard;
            set
            {
                _useClipboard = value;
                RaisePropertyChanged(nameof(UseClipboard));
            }
        }

        public bool? UseDevice
        {
            get => _useDevice;
            set
            {
                // Only true re-renders. False or null just stores the value. For example, UseRack
                // true with _useSlot null leaves the slot flag null, sets the device flag false
                // and renders at the normal resolution.
                _useDevice = value;
                if (_useDevice == true)
                {
                    if (_useSlot is not null)
                    {
                        // The backing fields are written directly, so no change notification is
                        // raised for UseSlot or UseRack.
                        _useSlot = false;
                    }

                    _useRack = false;
                    RefreshExportContentAsync(Resolutions.Normal);
                }

                RaisePropertyChanged(nameof(UseDevice));
            }
        }

        public bool UseNormalGraphic
        {
            get => _useNormalGraphic;
            set
            {
                _useNormalGraphic = value;
                RaisePropertyChanged(nameof(UseNormalGraphic));
            }
        }

        public bool? UseRack
        {
            get => _useRack;
            set
            {
                _useRack = value;
                if (_useRack == true)
                {
                    if (_useSlot is not null)
                    {
                        _useSlot = false;
                    }

                    _useDevice = false;
                    RefreshExportContentAsync(Resolutions.Normal);
                }

                RaisePropertyChanged(nameof(UseRack));
            }
        }

        public bool? UseSlot
        {
            get => _useSlot;
            set
            {
                _useSlot = value;
                if (_useSlot == true)
                {
                    _useRack = false;
                    _useDevice = false;
                    // Unlike the rack and device modes, the slot mode renders at the currently
                    // selected resolution.
                    RefreshExportContentAsync(SelectedResolution);
                }

                RaisePropertyChanged(nameof(UseSlot));
            }
        }

        public bool UseVectorGraphic
        {
            get => _useVectorGraphic;
            set
            {
                _useVectorGraphic = value;
                RaisePropertyChanged(nameof(UseVectorGraphic));
            }
        }

        public bool? WithEmptySlots
        {
            get => _withEmptySlots;
            set
            {
                _withEmptySlots = value;
                // Renders on every assignment, including null, which the render treats as false.
                RefreshExportContentAsync(Resolutions.Normal);
                RaisePropertyChanged(nameof(WithEmptySlots));
            }
        }

        #endregion Properties


        #region Methods

        private void CopyBusinessObjectToClipboard()
        {
            // The image may still be rendering when this returns, so the copy runs once the
            // render has completed.
            var resolution = SelectedResolution;
            // The resolution is captured once, so the clipboard copy uses the same resolution as
            // the render that feeds it.
            RefreshExportContentAsync(resolution, content => ConfiguratorLayoutHelper.CopyToClipboard(content, resolution, _clipboard));
        }

        public override void Dispose()
        {
            base.Dispose();

            // The base disposal has already called UnregistCommands, so ApplyCommand is null by
            // this point. Assigning ExportContent still raises its change notification.
            ExportContent = null;
            _useSlot = null;
            _useRack = null;
            _useDevice = null;
            _currentBusinessObject = null;
            _withEmptySlots = null;
        }

        private bool OnApplyCommandCanExecute()
        {
            // Apply becomes available only after a render has delivered non-null content.
            return ExportContent is not null;
        }

        private void OnApplyCommandExecute()
        {
            // The clipboard choice wins over both file formats. The popup closes at once, while
            // the copy waits for its render.
            if (UseClipboard)
            {
                CopyBusinessObjectToClipboard();
                SimplyClosePopup();
                return;
            }

            var saveFileDialog = _dialogService?.CreateSaveFileDialog(string.Empty, string.Empty);
            // Without a dialog service, Apply returns and the popup stays open.
            if (saveFileDialog == null)
                return;

            // If both format flags are set, the vector filter and the vector save are chosen. If
            // neither is set, the popup closes without showing a dialog.
            if (UseVectorGraphic)
            {
                saveFileDialog.Filter = VectorGraphicFilter;
            }
            else if (UseNormalGraphic)
            {
                saveFileDialog.Filter = NormalGraphicFilter;
            }
            else
            {
                SimplyClosePopup();
                return;
            }

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                SimplyClosePopup();
                return;
            }

            var saveExportResult = false;

            if (UseVectorGraphic)
            {
                saveExportResult = SaveBusinessObjectAsVectorGraphic(saveFileDialog.FileName);
            }
            else if (UseNormalGraphic)
            {
                saveExportResult = SaveBusinessObjectAsNormalGraphic(saveFileDialog.FileName);
            }

            // A failed save, which happens for an empty file name, leaves the popup open.
            if (saveExportResult)
            {
                SimplyClosePopup();
            }
        }



        private void OnExportCompletedCallback(object exportGraphic)
        {
            // The content is stored before RefreshCommand so that Apply's can-execute check sees
            // it. A null picture therefore disables Apply.
            ExportContent = exportGraphic;
            RefreshCommand();
            IsGraphicGenerating = false;
        }

        private void PredefineGraphExportDatas(IIdentifiable<string> businessObject)
        {
            // The flags are written through their backing fields, so the mode setters do not each
            // render. A single render runs at the end. For a Slot, the result is slot false, rack
            // false, device true, slot names on and empty slots off. For other types, the
            // slot-name and empty-slot values from earlier are kept.
            switch (businessObject)
            {
                case Slot:
                    _useSlot = false;
                    _useRack = false;
                    _displaySlotNames = true;
                    _withEmptySlots = false;
                    break;

                case Rack:
                    // The slot flag is left untouched for a Rack, so it stays null unless an
                    // earlier slot preset made it false.
                    _useRack = false;
                    _displaySlotNames = true;
                    _withEmptySlots = true;
                    break;
            }

            // Device mode is preselected for every object, and clipboard output is the default.
            _useDevice = true;
            _useClipboard = true;
            _selectedResolutions = Resolutions.Normal;
            _currentBusinessObject = businessObject;

            RefreshExportContentAsync(_selectedResolutions);
        }

        /// <summary>
        /// The mode precedence is slot, then rack, then device. With no mode set, the presenter
        /// stays null and the callback clears the picture.
        /// </summary>
        private void RefreshExportContent(Resolutions resolution, Action<object> exportAction = null)
        {
            // A fresh meta info is built on every call, so flags set for one mode do not carry
            // into the next render.
            var exportMetaInfo = new GraphicMetaInfos(ServiceHelper.SolutionGraph, ServiceHelper.ProductService, ImageTypes.Mdc)
            {
                WithEmptySlot = WithEmptySlots ?? false,
                DisplaySlotNumbers = DisplaySlotNames ?? false,
                DeviceRackOrientation = SlotOrientations.Horizontal,
                DeviceRackHorizontalAlignment = SubImageHorizontalAlignment.Center,
                ShowDeviceArticlesBeforeRacks = true
            };

            GraphicMetaInfos segmentAreaMetaDatas = exportMetaInfo;
            IGraphicPresenterArea graphicPresenter = null;

            if (UseSlot == true)
            {
                // An object that is not a Slot is passed on as null.
                graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(_currentBusinessObject as Slot, segmentAreaMetaDatas);
            }
            else if (UseRack == true)
            {
                // A slot is drawn through its parent rack, and a rack is drawn as itself.
                var rack = _currentBusinessObject switch
                {
                    Slot slot => ServiceHelper.SolutionGraph.GetParent<Rack>(slot),
                    Rack rack1 => rack1,
                    _ => null
                };

                if (rack == null)
                {
                    // Returns without calling the completion callback, which leaves ExportContent
                    // and IsGraphicGenerating as they were.
                    return;
                }

                graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(rack, segmentAreaMetaDatas);
            }
            else if (UseDevice == true)
            {
                // The parent device is preferred. The object itself is used only when it is a
                // Device with no device parent. Otherwise the method returns early, as in the rack
                // case.
                var device = ServiceHelper.SolutionGraph.GetParent<Device>(_currentBusinessObject);
                if (device == null)
                {
                    if (_currentBusinessObject is Device deviceParent)
                        device = deviceParent;
                    else
                        return;
                }

                // Directly plugged modules are included only when a whole device is drawn.
                segmentAreaMetaDatas.IncludeDirectlyPluggedModules = true;
                graphicPresenter = GraphicPresenterFactory.GetGraphicPresenter(device, segmentAreaMetaDatas);
            }

            if (graphicPresenter == null)
            {
                OnExportCompletedCallback(null);
                return;
            }

            // The enum value is used directly as the numeric resolution argument, so the
            // Resolutions values must hold the intended numbers.
            // A waiting export runs with this render's picture, not with one that an earlier
            // render delivers first.
            graphicPresenter.ExportImageAsync(exportGraphic =>
            {
                // The preview is updated before the follow-up action receives the same picture.
                OnExportCompletedCallback(exportGraphic);
                exportAction?.Invoke(exportGraphic);
            }, Cyravex.Windows.ImageEncoders.Normal, Cyravex.Windows.ImageExportFormats.Normal, Convert.ToDouble((int)resolution));
        }

        /// <summary>
        /// The busy flag goes up before the render starts and is cleared by
        /// OnExportCompletedCallback. The render itself runs through ExportImageAsync.
        /// </summary>
        private void RefreshExportContentAsync(Resolutions resolution, Action<object> exportAction = null)
        {
            IsGraphicGenerating = true;
            RefreshExportContent(resolution, exportAction);
        }

        #endregion Methods


        public override void Refresh(object additionalInfos)
        {
            base.Refresh(additionalInfos);
            // Without an identifiable business object, the error is logged and the Error popup
            // opens centred, with no presets and no render.
            if (additionalInfos is not IIdentifiable<string> identifiable)
            {
                GLog.Error(this, new Exception("no business object set on mdc graphic export view"));
                ConfiguratorLayoutHelper.RaiseOpenInfoPopup(PopupTypes.Error, PopupAreas.Center, null);
                return;
            }

            PredefineGraphExportDatas(identifiable);
        }

        internal override void RefreshCommand()
        {
            base.RefreshCommand();

            ApplyCommand?.RaiseCanExecuteChanged();
        }

        internal override void RegistCommands()
        {
            // Runs inside the base constructor through the virtual call, so ApplyCommand exists
            // once construction ends. The base call creates ClosePopupCommand as well.
            base.RegistCommands();
            ApplyCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(OnApplyCommandExecute, OnApplyCommandCanExecute);
        }

        #region Methods
        private bool SaveBusinessObjectAsNormalGraphic(string filePath)
        {
            // An empty path returns false, which keeps the popup open.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            // A render is started again before saving; the file is written once it has finished.
            RefreshExportContentAsync(SelectedResolution, content => ConfiguratorLayoutHelper.SaveAsNormalImage(filePath, content));

            // Returns true once the render has started, not once the file is written.
            return true;
        }

        private bool SaveBusinessObjectAsVectorGraphic(string filePath)
        {
            // Returns true for any non-empty path, which is what lets the caller close the popup.
            return !string.IsNullOrEmpty(filePath);
        }

        private void SimplyClosePopup()
        {
            // Passes a null parameter, so PopupClosed receives the GraphicExport kind and null,
            // and this call blocks until the returned task completes.
            ClosePopupCommand?.Execute(null).Wait();
        }

        #endregion Methods

        internal override void UnregistCommands()
        {
            // Clears the close command through the base first, and then the apply command.
            base.UnregistCommands();
            ApplyCommand = null;
        }
    }
}
