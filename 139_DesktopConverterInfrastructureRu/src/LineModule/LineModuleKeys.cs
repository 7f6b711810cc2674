// Keys under which the line-module plug-in type (140) and the graph keep the values that the line-module rules read.
namespace Desktop.Converter.Infrastructure.Rules.LineModule;

internal static class LineModuleValidationKey
{
    public const string ValidationStateLineModuleKey = "ValidationState_LM";
    public const string DimensionValidationLineModuleKey = "ValidationDimensioningState_LM";
    public const string NumberOfParallelConnenctions = "NumberOfParallelConnenctions";
}

internal static class PropertyName
{
    public const string OrdNmb_Basetype = "OrdNmb_Basetype";
    public const string TypeOfConstruction = "TypeOfConstruction";
    public const string DCLinkLineModuleType = "DCLinkLineModuleType";
}

internal static class ConverterPersistencyKeys
{
    internal static class DevicePropertyContainerKey
    {
        public const string DeviceName = "Name";
    }
}
