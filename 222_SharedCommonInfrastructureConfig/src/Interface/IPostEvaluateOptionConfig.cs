/*
 * Carries one settable flag, which IOptionExtension.PostEvaluateOption receives as its last
 * argument.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface;

public interface IPostEvaluateOptionConfig
{
    bool UpdateOrderNumberData { get; set; }
}
