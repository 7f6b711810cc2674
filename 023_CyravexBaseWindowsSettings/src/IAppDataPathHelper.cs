/*
 * Supplies the application data folder path and the application name.
 */
namespace Cyravex.Base.Windows.Settings {
  public interface IAppDataPathHelper {
    string AppDataPath { get; }

    string ApplicationName { get; }
  }
}
