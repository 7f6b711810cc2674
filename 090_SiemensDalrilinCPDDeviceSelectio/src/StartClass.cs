/*
 * Enumerates start classes; DirectOnline is value 0 and so the default.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
   public enum StartClass
   {
      DirectOnline,
      Soft,
      StandAlone,
      StarDelta
   }
}
