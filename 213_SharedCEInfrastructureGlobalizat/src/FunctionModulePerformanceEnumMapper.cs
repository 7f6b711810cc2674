/*
 * Builds the display texts for the High, Medium and Low function module performance levels. Each
 * text is a translated level name followed by " - " and a translated cycle time. The cycle time
 * depends on the current FunctionModule and ControlMode. Setting either property rebuilds the
 * whole map, so the texts always match the latest pair of values.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.DomainModel.Enums;
using FunctionModule = Shared.CE.DomainModel.Enums.FunctionModule;

namespace Shared.CE.Infrastructure.Globalization;

public class FunctionModulePerformanceEnumMapper : EnumMapperBase<FunctionModulePerformance>
{
    private readonly ISizerGlobalization _globalization;
    private ControlMode _controlMode;
    private FunctionModule _functionModule;
    public FunctionModulePerformanceEnumMapper(ISizerGlobalization globalization)
        : base(null)
    {
        _globalization = globalization;
        CreateMap();
    }

    public ControlMode ControlMode
    {
        get => _controlMode;
        set
        {
            _controlMode = value;
            // Rebuilding here keeps the texts in step with the new mode.
            CreateMap();
        }
    }

    public FunctionModule FunctionModule
    {
        get => _functionModule;
        set
        {
            _functionModule = value;
            CreateMap();
        }
    }
    protected override void CreateMap()
    {
        // The dictionary is replaced as a whole rather than edited, so nothing from the previous
        // settings stays in it.
        uiTextValues = new Dictionary<FunctionModulePerformance, string>
        {
            { FunctionModulePerformance.High, _globalization.GetTranslatedText("ID_CU_FunctionModule_High", true) + GetHigh() },
            { FunctionModulePerformance.Medium, _globalization.GetTranslatedText("ID_CU_FunctionModule_Medium", true) + GetMedium() },
            { FunctionModulePerformance.Low, _globalization.GetTranslatedText("ID_CU_FunctionModule_Low", true) + GetLow() }
        };
    }

    private string GetHigh()
    {
        // One ms applies to TechnologyController, or to ExtendedMessages only when it runs in
        // Servo mode; ExtendedMessages in any other mode falls through to two ms.
        if (FunctionModule == FunctionModule.TechnologyController || (FunctionModule == FunctionModule.ExtendedMessages && ControlMode == ControlMode.Servo)) return " - " + _globalization.GetTranslatedText("ID_CU_FunctionModule_OneMs", true);
        return " - " + _globalization.GetTranslatedText("ID_CU_FunctionModule_TwoMs", true);
    }

    private string GetMedium()
    {
        // For example, TechnologyController gives High " - " plus the one ms text and Medium the
        // four ms text.
        if (FunctionModule == FunctionModule.TechnologyController) return " - " + _globalization.GetTranslatedText("ID_CU_FunctionModule_FourMs", true);
        return " - " + _globalization.GetTranslatedText("ID_CU_FunctionModule_TwoMs", true);
    }

    private string GetLow()
    {
        // Low does not depend on the module or the mode.
        return " - " + _globalization.GetTranslatedText("ID_CU_FunctionModule_FourMs", true);
    }
}
