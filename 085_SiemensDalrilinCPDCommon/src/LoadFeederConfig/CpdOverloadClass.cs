/*
 * Overload classes whose numeric values equal the class number, so Class20 casts to 20; None is 0.
 */
namespace Siemens.Dalrilin.CPD.Common.LoadFeederConfig;

public enum CpdOverloadClass
{
    None,
    Class5 = 5,
    Class10 = 10,
    Class20 = 20,
    Class30 = 30,
    Class40 = 40,
}
