/*
 * Motion modes as implicit sequential values; WorstCase is the default.
 */
namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;

public enum MotionMode
{
    WorstCase,
    Continuous,
    Discontinuous,
    UserDefined,
    EletricalImport,
    Constant
}
