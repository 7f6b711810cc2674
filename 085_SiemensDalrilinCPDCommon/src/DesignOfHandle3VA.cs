/*
 * Handle designs, with None as the zero default, then Toggle and StoredEnergy.
 */
namespace Siemens.Dalrilin.CPD.Common;


public enum DesignOfHandle3VA
{
    None,
    Toggle,
    StoredEnergy,
}
