/*
 * Kinds of article whose configuration input can be requested, as listed below.
 */
namespace Shared.Common.DomainServices.Commons.UpdateArticle;

public enum ConfigType
{
    Motor,
    Gearbox,
    Converter,
    Cu
}
