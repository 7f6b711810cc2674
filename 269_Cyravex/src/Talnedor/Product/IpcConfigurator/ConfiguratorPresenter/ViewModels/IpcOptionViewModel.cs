/*
 * Presents one option of an IPC configurator, either a configurable option from the
 * product-definition graph or a fixed "BasicEquipment" entry built from a content string.
 * Selection is written into the graph held by the shared meta infos, while prices, texts, validity
 * and MLFB data come from the IPC service there. CalculateOptionDeltaPrice supplies the base
 * price, and a user-edited price is kept in the meta infos, keyed by device and option id.
 * RefreshSelection copies the graph's selection back, recomputes invalid options and the modified
 * MLFB, and then raises MlfbDigit. Invalid-option data is exposed only in Preview and ReadOnly
 * modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ValueObjects;
using Cyravex.XGraph;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels
{
    internal class IpcOptionViewModel : BaseViewModel
    {
        private IEnumerable<IBusinessObject> _invalidOptions;

        private string _invalidOptionText;

        private bool _isCalculatingRunning;

        private bool _isEnabled = true;

        private bool _isSelected;

        private bool _isZOption;

        /// <summary>
        /// Set only by the public option constructor; the other constructors leave it null, so
        /// MlfbDigit returns null for them.
        /// </summary>
        private readonly string _mlfbDigit;

        private double? _originalBasePrice;

        private string _warningPriceTextIdFront;
        /// <summary>
        /// Raised from the IsSelected setter only when the value really changes and the option is a
        /// Z option.
        /// </summary>
        public event Action<IpcOptionViewModel> Selected;
        /// <summary>
        /// Stays -1 unless the public option constructor supplies a value.
        /// </summary>
        public int ParentSorting { get; } = -1;
        public event EventHandler UserChangedPrice;

        public IpcOptionViewModel(IpcConfiguratorMetaInfos metaInfos, OptionListValue option, OptionList parentOption, int parentSorting)
            : base(metaInfos)
        {
            this.OptionIsFixContent = false;
            this.Option = option;
            this.ParentOption = parentOption;
            this.IsPriceVisible = true;
            this.IsZOption = IpcZOptionsHelper.IsZOption(option);
            this.ParentSorting = parentSorting;

            // The MLFB characters this option sets are joined without a separator, so characters
            // 'A' and '3' give "A3", later shown as "[A3]".
            this._mlfbDigit = string.Join(string.Empty, IpcHelper.GetMlfbCharactersSetByConfigurableIpcOption(metaInfos.IpcTypeStructure as IProductDefinitionGraph, option));
        }

        public IpcOptionViewModel(IpcConfiguratorMetaInfos ipcMetaInfos, string fixIpcContent, double? basePrice)
            : base(ipcMetaInfos)
        {
            this.OptionIsFixContent = true;
            this.Option = new OptionListValue(fixIpcContent)
            {
                Sorting = -1,
                TextId = "BasicEquipment",
            };

            this.IsZOption = false;
            var ipcProperties = IpcHelper.GetIpcProperties(this.IpcMetaInfos.IpcTypeStructure as IProductDefinitionGraph, null);
            // Falls back to the id already on the new OptionListValue when no IPC properties are
            // found.
            this.Option.Id = ipcProperties == null ? this.Option.Id : ipcProperties.Id;
            this.ParentOption = new OptionList("IPC.Option.FixIpcContent");
            // IsSelected must be set before IsEnabled is cleared, because the setter ignores
            // writes on a disabled item; since OptionIsFixContent is true, the graph is not
            // touched.
            this.IsSelected = true;
            this.IsEnabled = false;
            this.IsPriceVisible = false;
            this.OriginalBasePrice = basePrice;
        }

        /// <summary>
        /// For derived types: no MLFB digit, ParentSorting stays -1 and IsPriceVisible keeps its
        /// default false.
        /// </summary>
        protected IpcOptionViewModel(IpcConfiguratorMetaInfos ipcMetaInfos, OptionListValue option, OptionList parentOption)
             : base(ipcMetaInfos)
        {
            this.OptionIsFixContent = false;
            this.Option = option;
            this.ParentOption = parentOption;
            this.IsZOption = false;
        }

        public double? DiscountedPrice
        {
            get
            {
                // With no GetEditPrice delegate, or no stored edit, the computed base price is
                // shown instead.
                var calculatedDiscountPrice = this.IpcMetaInfos.GetEditPrice?.Invoke(this.IpcDevice, this.Option.Id);
                return calculatedDiscountPrice ?? this.OriginalBasePrice;
            }
            set
            {
                // Compares against the effective getter value, so setting the same value as the
                // shown base price while no edit exists stores nothing and raises no event.
                if (Equals(value, this.DiscountedPrice))
                {
                    return;
                }

                this.IpcMetaInfos.SetEditPrice(this.IpcDevice, this.Option.Id, value);
                this.RaisePropertyChanged(nameof(DiscountedPrice));
                this.RaisePropertyChanged(nameof(IsUserEditIpcPrice));
                this.UserChangedPrice?.Invoke(this, EventArgs.Empty);
            }
        }

        public IEnumerable<IBusinessObject> InvalidOptions
        {
            get
            {
                // Outside Preview and ReadOnly this returns null even after a value was set, and
                // InvalidOptionText and MlfbDigit follow that.
                if (this.IpcMetaInfos != null
                    && (this.IpcMetaInfos.ConfiguratorMode == ConfiguratorModes.Preview
                        || this.IpcMetaInfos.ConfiguratorMode == ConfiguratorModes.ReadOnly))
                {
                    return this._invalidOptions;
                }

                return null;
            }

            set
            {
                this._invalidOptions = value;
                this.RaisePropertyChanged(nameof(InvalidOptions));
            }
        }

        public string InvalidOptionText
        {
            get
            {
                if (this.IpcMetaInfos != null
                    && (this.IpcMetaInfos.ConfiguratorMode == ConfiguratorModes.Preview
                        || this.IpcMetaInfos.ConfiguratorMode == ConfiguratorModes.ReadOnly))
                {
                    return this._invalidOptionText;
                }

                return null;
            }

            set
            {
                this._invalidOptionText = value;
                this.RaisePropertyChanged(nameof(InvalidOptionText));
            }
        }

        public Device IpcDevice => this.IpcMetaInfos.Device;

        public IXGraph IpcTypeStructure => this.IpcMetaInfos.IpcTypeStructure;

        public bool IsCalculatingRunning
        {
            get => this._isCalculatingRunning;

            set
            {
                // The fixed entry never shows a calculating state; the write is dropped silently.
                if (this.OptionIsFixContent)
                {
                    return;
                }

                this._isCalculatingRunning = value;
                this.RaisePropertyChanged(nameof(IsCalculatingRunning));
            }
        }

        public bool IsEnabled
        {
            get => this._isEnabled;

            set
            {
                this._isEnabled = value;
                this.RaisePropertyChanged(nameof(this.IsEnabled));
            }
        }

        public bool IsLocalProduction => false;

        public bool IsPriceElementDefined
        {
            get
            {
                // The fixed entry always counts as priced, and the IPC service is not asked.
                if (this.OptionIsFixContent)
                {
                    return true;
                }

                return this.IpcMetaInfos != null && this.IpcMetaInfos.IpcService.HasLPrice(this.IpcMetaInfos.IpcTypeStructure, this.Option);
            }
        }

        public bool IsPriceVisible { get; }

        public bool IsSelected
        {
            get => this._isSelected;

            set
            {
                // Writes on a disabled item are ignored entirely: no graph update, no event, no
                // notification.
                if (!this.IsEnabled)
                {
                    return;
                }

                var isSelectedOld = this._isSelected;
                this._isSelected = value;

                // Writes to the graph only when it differs from the option's own Selected flag, so
                // the copy made in RefreshSelection is not written back.
                if (this.Option.Selected != this._isSelected && !this.OptionIsFixContent)
                {
                    ProcessorValueHelper.SetSelectedByListValue(this.IpcMetaInfos.IpcTypeStructure as IProductDefinitionGraph, this.Option, this._isSelected, true);
                }

                if (this._isSelected != isSelectedOld && this.Selected != null && this.IsZOption)
                {
                    this.Selected(this);
                }

                this.RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public override bool IsUserEditIpcPrice
        {
            get
            {
                // Since DiscountedPrice falls back to OriginalBasePrice, an item without an edit
                // compares the price with itself and yields false.
                if (this.DiscountedPrice.HasValue)
                {
                    if (this.OriginalBasePrice.HasValue)
                    {
                        // A tolerance of one cent is used: 100.00 against 100.004 counts as
                        // unedited, 95 against 100 as edited.
                        return Math.Abs(this.DiscountedPrice.Value - this.OriginalBasePrice.Value) >= 0.01;
                    }
                }

                return false;
            }
        }

        public bool IsZOption
        {
            get => this._isZOption;

            set
            {
                if (value.Equals(this._isZOption))
                {
                    return;
                }

                this._isZOption = value;
                this.RaisePropertyChanged(nameof(this.IsZOption));
            }
        }

        /// <summary>
        /// Null when there are no meta infos; otherwise the IPC service decides, including for
        /// options without an L price.
        /// </summary>
        public double? L2OptionPrice => this.IpcMetaInfos?.IpcService.GetLPrice(this.IpcMetaInfos.IpcTypeStructure, this.Option);

        public string MlfbDigit
        {
            get
            {
                if (string.IsNullOrEmpty(this._mlfbDigit))
                {
                    return null;
                }

                var mlfbDigit = this._mlfbDigit;
                // Any invalid-option text replaces the digit, so "[A3]" becomes "[#]"; this only
                // happens in Preview and ReadOnly modes.
                if (!string.IsNullOrEmpty(this.InvalidOptionText))
                {
                    mlfbDigit = "#";
                }

                return $"[{mlfbDigit}]";
            }
        }

        public bool OnlyStockVariantsConfiguration => this.IpcMetaInfos.IpcService.IsConfigurableOnlyByStockVariants(this.IpcMetaInfos.IpcTypeStructure);

        public OptionListValue Option { get; private set; }

        public bool OptionIsFixContent { get; private set; }

        public string OptionText
        {
            get
            {
                if (this.OptionIsFixContent)
                {
                    // The fixed entry shows its Label text; configurable options show their
                    // Description text.
                    return null == this.Option ? null : this.IpcMetaInfos.IpcService.GetLocaleText(this.IpcMetaInfos.IpcTypeStructure, this.Option, TextTypes.Label);
                }

                return null == this.Option || this.IpcMetaInfos == null ? null : this.IpcMetaInfos.IpcService.GetLocaleText(this.IpcMetaInfos.IpcTypeStructure, this.Option, TextTypes.Description);
            }
        }

        public double? OriginalBasePrice
        {
            get => this._originalBasePrice;

            set
            {
                if (Equals(value, this._originalBasePrice))
                {
                    return;
                }

                this._originalBasePrice = value;
                this.RaisePropertyChanged(nameof(OriginalBasePrice));
                this.RaisePropertyChanged(nameof(DiscountedPrice));
            }
        }

        public OptionList ParentOption { get; private set; }

        public string ParentOptionName => this.ParentOption.Name;

        public string ParentOptionText
        {
            get
            {
                if (this.OptionIsFixContent)
                {
                    // The fixed entry resolves its text from the parent's name alone, while
                    // configurable options use the parent's ShortName from the graph.
                    return null == this.ParentOption ? null : this.IpcMetaInfos.IpcService.GetLocaleText(this.ParentOption.Name);
                }

                return null == this.Option || this.IpcMetaInfos == null ? null : this.IpcMetaInfos.IpcService.GetLocaleText(this.IpcMetaInfos.IpcTypeStructure, this.ParentOption, TextTypes.ShortName);
            }
        }

        /// <summary>
        /// Written only by RefreshSelection.
        /// </summary>
        public string TempModifiedMlfb { get; private set; }

        public string WarningPriceTextIdFront
        {
            get => this._warningPriceTextIdFront;

            set
            {
                this._warningPriceTextIdFront = value;
                this.RaisePropertyChanged(nameof(WarningPriceTextIdFront));
            }
        }

        /// <summary>
        /// The price shown for this option is the difference between the configuration price with
        /// the option and the current IPC sum.
        /// </summary>
        public void CalculateOptionDeltaPrice(double possiblePrice, double sumIpcPrice)
        {
            // The calculating flag is cleared first, so it also ends on both early returns.
            this.IsCalculatingRunning = false;
            // A zero price on either side clears the base price instead of producing a delta.
            if (Math.Abs(sumIpcPrice) < double.Epsilon || Math.Abs(possiblePrice) < double.Epsilon)
            {
                this.OriginalBasePrice = null;
                this.RaisePropertyChanged(nameof(DiscountedPrice));
                return;
            }

            // For example, a possible price of 1500 and a sum of 1200 give a delta of 300.
            var deltaPrice = possiblePrice - sumIpcPrice;

            // verhindern wiederholtem setzen des gleichen Wertes, bricht Rekursion
            if (this.OriginalBasePrice.HasValue && Math.Abs(deltaPrice - this.OriginalBasePrice.Value) < 1e-06)
            {
                return;
            }

            // The setter already raises OriginalBasePrice and DiscountedPrice, and the lines after
            // it raise them again.
            this.OriginalBasePrice = deltaPrice;
            this.RaisePropertyChanged(nameof(DiscountedPrice));
            this.RaisePropertyChanged(nameof(OriginalBasePrice));
        }

        /// <summary>
        /// After Dispose, Option and ParentOption are null, so members that read them must not be
        /// used.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this.Selected = null;
            this.ParentOption = null;
            this.Option = null;
        }

        protected override bool OnResetEditIpcPriceCommandCanExecute() => true;

        /// <summary>
        /// Goes through the DiscountedPrice setter, which drops the value if it already equals the
        /// shown price; the raises that follow refresh the view either way.
        /// </summary>
        protected override void OnResetEditIpcPriceCommandExecute()
        {
            this.DiscountedPrice = null;
            this.RaisePropertyChanged(nameof(IsUserEditIpcPrice));
            this.RaisePropertyChanged(nameof(DiscountedPrice));
        }

        public void RefreshHeader()
        {
            this.RaisePropertyChanged(nameof(OptionIsFixContent));
        }

        /// <summary>
        /// Disabled items, including the fixed entry, keep their state untouched here.
        /// </summary>
        public void RefreshSelection(IDictionary<IBusinessObject, IEnumerable<IBusinessObject>> invalidOptions)
        {
            if (!this.IsEnabled)
            {
                return;
            }

            // Copying the graph flag through the setter does not write back, because the values
            // match, but it can fire Selected for a Z option.
            this.IsSelected = this.Option.Selected;

            // The IPC service returns the options that conflict with this one in the given
            // invalid-options map, or null when there are none.
            this.InvalidOptions = this.IpcMetaInfos.IpcService.IsValid(this.IpcMetaInfos.IpcTypeStructure, this.Option, invalidOptions);
            // Each conflicting option's short name goes on its own line, and no text is produced
            // when there are no conflicts.
            this.InvalidOptionText = this.InvalidOptions == null ? null : string.Join("\n", this.InvalidOptions.Select(item => this.IpcMetaInfos.IpcService.GetLocaleText(this.IpcMetaInfos.IpcTypeStructure, item, TextTypes.ShortName)));

            // Holds the MLFB as it would read with this option selected.
            this.TempModifiedMlfb = this.IpcMetaInfos.IpcService.GetIpcMlfbWithSelectedListOptionValue(this.IpcMetaInfos.IpcTypeStructure, this.Option);
            // Raised last because MlfbDigit depends on the InvalidOptionText set above.
            this.RaisePropertyChanged(nameof(MlfbDigit));
        }
    }
}
