/*
 * Drives a dialog that searches for a linear motor by order number. SearchOrderNumber takes the
 * number without hyphens plus a list of short options. The outcome appears through State,
 * BaseTypeData, Configuration and the two result flags, and is announced by StateChanged and
 * ResultChanged.
 */
using Desktop.Common.UI.Backend.Controller;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ISearchLinearMotorOrderNumberDialogController : IController
{
    event EventHandler StateChanged;
    event EventHandler ResultChanged;
    SearchServiceState State { get; }
    LinearMotorBaseTypeData BaseTypeData { get; }
    IConfiguration Configuration { get; }
    bool IsInputValidFromResult { get; }
    bool IsAlternativeProductFromResult { get; }

    void SetFoundBaseType(LinearMotorBaseTypeData baseTypeData, IConfiguration configuration);
    string GetLinearMotorImageId(string orderNumberWithoutHyphens, string shortOptions);
    void SearchOrderNumber(string orderNumberWithoutHyphens, IList<string> shortOptionsInList);
}
