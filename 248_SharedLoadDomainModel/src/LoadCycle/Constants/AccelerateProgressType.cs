/*
 * Lowercase acceleration progress kinds, constant through cosine; unknown sits fourth, at ordinal
 * 3.
 */
namespace Shared.Load.DomainModel.LoadCycle.Constants;

public enum AccelerateProgressType
{
    constant,
    linear,
    square,
    unknown,
    poly4,
    poly5,
    sine,
    cosine
}
