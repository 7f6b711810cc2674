/*
 * Represents one IM element in an IM list, built on a list element model. The IM article option
 * (MlfbOption) feeds HasErrors, SelectedDeviceType, the unit name properties and the technical
 * compare command, so each option change re-raises those and re-checks the command. A
 * RuntimeOptionViewModel on the same list element model follows this element's ShowDescription,
 * Refresh and Reset. Refresh runs the base first; Reset runs the base last.
 */
using System.ComponentModel;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels
{
    public class ImViewModel : ListElementViewModel
    {
        /// <inheritdoc />
        public ImViewModel(IUserSelectionConfiguratorCore core,
                           UserSelectionConfiguratorListElement listElementModel) : base(core, listElementModel)
        {
            // Both lambdas read MlfbOption when they are invoked, not at construction, so they see
            // the option once it has been set after this constructor.
            ShowTechnicalCompareCommand = new DelegateCommand(() =>
            {
                Core.RequestTechnicalCompare(MlfbOption.AvailableValues, ArticleSelectedAction);
            },
                                                              () => MlfbOption.AvailableValues.Any());

            // The runtime view model works on the same list element model as this element.
            RuntimeOptionViewModel = new RuntimeOptionViewModel(Core, listElementModel);
        }

        [UserSelectionTextOption("PeripheryMemoryCard")]
        public TextOptionViewModel MemoryCardMlfbOption { get; set; }

        [UserSelectionTextOption("ImMlfb")]
        public TextOptionViewModel MlfbOption { get; set; }

        /// <inheritdoc />
        public override bool HasErrors
        {
            get
            {
                var mlfbOption = MlfbOption;
                // Before the option is set, the element reports no errors.
                if (mlfbOption == null)
                {
                    return false;
                }

                // Once the option is set, an empty list of available article numbers is an error.
                return !mlfbOption.AvailableValues.Any();
            }
        }

        public RuntimeOptionViewModel RuntimeOptionViewModel { get; }

        /// <summary>
        ///     Gets the selected IM device type. This value is <see langword="null" /> if (and only if) no IM is selected.
        /// </summary>
        public string SelectedDeviceType
        {
            get
            {
                // A missing "DeviceType" entry or a non-string value gives null.
                if (MlfbOption.Option.TryGetValue("DeviceType", out var value))
                {
                    return value as string;
                }
                return null;
            }
        }

        private bool _showDescription;

        public bool ShowDescription
        {
            get
            {
                return _showDescription;
            }
            set
            {
                // The value is stored locally, then pushed to the runtime view model before the
                // change is announced.
                _showDescription = value;
                RuntimeOptionViewModel.ShowDescription = _showDescription;
                RaisePropertyChanged(nameof(ShowDescription));
            }
        }

        public DelegateCommand ShowTechnicalCompareCommand { get; }

        public bool ShowUnitName
        {
            get
            {
                // True whenever the key exists, even if its value is null or empty.
                return MlfbOption.Option.ContainsKey("UnitName");
            }
        }

        public string UnitName
        {
            get
            {
                if (!MlfbOption.Option.ContainsKey("UnitName"))
                {
                    return string.Empty;
                }

                // The direct cast throws if the stored value is not a string; a null value returns
                // null.
                return (string)MlfbOption.Option["UnitName"];
            }
        }

        private void ArticleSelectedAction(string selectedMlfb)
        {
            // A null or empty choice from the compare keeps the current selection.
            if (!string.IsNullOrEmpty(selectedMlfb))
            {
                MlfbOption.SelectedValue = selectedMlfb;
            }
        }

        /// <inheritdoc />
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // These three properties read MlfbOption.Option, which can change with any option
            // change.
            RaisePropertyChanged(nameof(SelectedDeviceType));
            RaisePropertyChanged(nameof(UnitName));
            RaisePropertyChanged(nameof(ShowUnitName));

            ShowTechnicalCompareCommand.RaiseCanExecuteChanged();
        }

        /// <inheritdoc />
        public override void Refresh()
        {
            base.Refresh();
            RuntimeOptionViewModel.Refresh();
        }

        /// <inheritdoc />
        public override void Reset()
        {
            // The runtime view model is reset before the element itself.
            RuntimeOptionViewModel.Reset();
            base.Reset();
        }
    }
}
