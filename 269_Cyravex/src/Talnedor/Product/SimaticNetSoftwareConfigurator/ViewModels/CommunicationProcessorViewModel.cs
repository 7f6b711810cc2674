/*
 * View model for one list element that describes a communication processor. The constructor only
 * forwards the core and model to the base class. Each property carries an attribute that names a
 * selection key.
 */
namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ViewModels;

using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

public class CommunicationProcessorViewModel : ListElementViewModel
{
    public CommunicationProcessorViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement model)
        : base(core, model)
    {
    }

    /// <summary>
    /// Marked output-only, so the processor's order number is shown but not edited.
    /// </summary>
    [UserSelectionTextOption("ExistingProcessorMlfb", OptionStringDisplayTypes.OutputOnly, false)]
    public TextOptionViewModel CommunicationProcessorMlfbOption
    {
        get; set;
    }

    /// <summary>
    /// A nested selection list under the ProcessorSoftware key.
    /// </summary>
    [UserSelectionList("ProcessorSoftware")]
    public ObservableUserSelectionList ProcessorSoftwareOption
    {
        get; set;
    }

    /// <summary>
    /// A yes/no choice bound to the SoftwareStatus key.
    /// </summary>
    [UserSelectionBoolOption("SoftwareStatus")]
    public YesNoOptionViewModel SoftwareStatusOption
    {
        get; set;
    }
}
