/*
 * Looks up a braking module's construction type from its module identifier.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DCLink.UI.Frontend.ViewModels.Arrangement.RegenerativePower
{
    public interface IBrakingModuleType
    {
        TypeOfConstruction GetTypeOfConstruction(string moduleId);
    }
}
