/*
 * Adds no members and carries exactly the starter text values of its base class.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    public class StarterListEntryTextArgs5SY : StarterListEntryTextArgs
    {
    }
}
