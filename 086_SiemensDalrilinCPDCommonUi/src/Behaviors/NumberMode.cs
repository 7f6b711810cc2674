/*
 * Declares two number modes, Double and Int, with fixed underlying values 0 and 1.
 */
namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

public enum NumberMode
{
    Double = 0,
    Int = 1
}
