// The ids of the designer's texts that code names through nameof (the text provider resolves them).
namespace Siemens.Dalrilin.CPD.Product
{
    public enum CpdTextId
    {
        MotorStarterShortName,
        DirectMotorStarter,
        ReversingMotorStarter,
        Slot
    }
}
