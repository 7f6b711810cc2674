/*
 * Declares a settable IpcCapdFilePath and an IsHeadquaterVersion flag.
 */
namespace Cyravex.Base.SelectionTool.Configuration
{
  public interface IIpcConfiguration
  {
    string IpcCapdFilePath { get; set; }
    bool IsHeadquaterVersion { get; set; }
  }
}
