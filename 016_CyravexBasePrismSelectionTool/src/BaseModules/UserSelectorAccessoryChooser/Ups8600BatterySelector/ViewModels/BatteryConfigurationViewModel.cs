/*
 * View model for one row of the battery configuration list. Attributes bind four graph options to
 * it: buffer time, count, article number and a buffer-time-visible flag. From the buffer time it
 * builds a localized description of the actual buffer time. The text component comes from the
 * constructor, or from the service locator when null is passed. Every option change re-raises the
 * description so the row text follows the model.
 */
using System.ComponentModel;
using Cyravex.Base.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.ViewModels
{
    public class BatteryConfigurationViewModel : ListElementViewModel
    {
        private readonly ITextAppComponent _textAppComponent;
        public BatteryConfigurationViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel, ITextAppComponent textAppComponent) : base(core, listElementModel)
        {
            // A null argument falls back to the ITextAppComponent registered with the service
            // locator.
            _textAppComponent = textAppComponent ?? ServiceLocation.ServiceLocator.Current.GetInstance<ITextAppComponent>();
        }

        public string ActualBufferTimeDescription
        {
            get
            {
                // No text is shown when the buffer time option is missing, has no value, or has
                // its visibility flag reporting NoChecked. SetBatteryConfigurationsList sets that
                // flag off in Buf mode.
                if(BufferTimeOption is not {SelectedValue: not null} || BufferTimeVisibleOption.NoChecked)
                {
                    return null!;
                }
                // The selected buffer time value is substituted into the localized text looked up
                // under DescriptionConstant.
                return string.Format(_textAppComponent.GetText(DescriptionConstant()), this.BufferTimeOption.SelectedValue);
            }
        }

        /// <summary>
        /// A derived row can override this to use another text key for the same format call.
        /// </summary>
        protected virtual string DescriptionConstant()
        {
            return "PsuAssistant.Ups8600Page.BatteryConfiguration.ActualBufferTime";
        }

        [UserSelectionDoubleOption("BatteryUnit.BufferTime", DoubleOptionDisplayTypes.DoubleWithUnitInBrackets)]
        public DoubleOptionViewModel BufferTimeOption { get; set; }

        [UserSelectionIntegerOption("BatteryUnit.Count", NumberOptionDisplayTypes.IntegerWithUnitInBracket)]
        public NumberOptionViewModel CountOption { get; set; }

        [UserSelectionTextOption("BatteryUnit.Mlfb", OptionStringDisplayTypes.UneditableTextbox, multiline: false)]
        public TextOptionViewModel MlfbOption { get; set; }

        [UserSelectionBoolOption("BatteryUnit.BufferTimeVisible")]
        public YesNoOptionViewModel BufferTimeVisibleOption { get; set; }

        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            // The description depends on two options, so any option change raises it rather than
            // only buffer time changes.
            this.RaisePropertyChanged(nameof(ActualBufferTimeDescription));
        }
    }
}
