/*
 * Kinds of 24 V consumer, with None as the zero default.
 */
namespace Shared.CE.DomainModel.ControlElectronics24V
{
   public enum ConsumerType
   {
      None = default,
      ControlUnit,
      TerminalModule,
      Smc,
      DriveCliqHub
   }
}
