// Missing from the first commit: what an error found while importing a HW Config file concerns (HwConfigImportHelper words its message by it).
namespace Cyravex.SelectionTool.Platform.HwConfig.Import;

public enum HwConfigImportErrorType
{
    General,
    Device,
    Module
}
