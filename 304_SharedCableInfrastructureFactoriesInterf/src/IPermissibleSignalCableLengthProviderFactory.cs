using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
namespace Shared.Cable.Infrastructure.Factories.Interfaces;

/// <summary>
/// Gives the permissible lengths of a signal cable (by its basic cable) for the selected motor and converter, or for a direct measuring system.
/// </summary>
public interface IPermissibleSignalCableLengthProviderFactory
{
    IPermissibleCableLengthProvider Create(ISelectedMotorInfo motorInfo, ISelectedConverterInfo converterInfo, string baseCableOrderNumber);

    IPermissibleCableLengthProvider CreateForDms(ISelectedConverterInfo converterInfo, EncoderType encoderType, string baseCableOrderNumber);
}
