/*
 * Wraps the power socket properties chosen for a load; null until assigned.
 */
namespace Siemens.Dalrilin.CPD.Common.Models;

public class PowerSocketLoadModel
{
    public PowerSocketProperties SelectedPowerSocketProperties { get; set; }
}
