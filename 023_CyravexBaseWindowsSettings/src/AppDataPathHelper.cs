/*
 * Builds a per-user path under the local application data folder from the entry assembly's company
 * attribute, or a default company constant when there is none, plus a fixed folder name, with
 * spaces turned into underscores.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyravex.Reflection;

namespace Cyravex.Base.Windows.Settings {
  public class AppDataPathHelper : IAppDataPathHelper {

    private const string DefaultCompanyName = "Siemens_AG";
    private const string OriginalApplicationName = "SelectionTool";

    public string AppDataPath {
      get {
        // The path is rebuilt on every read, so the entry assembly's attributes are queried each
        // time.
        return CreateAppDataPath();
      }
    }

    private string CreateAppDataPath() {
      var companyAttribute = AssemblyHelper.GetEntryAssembly()
        .GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)
        .OfType<AssemblyCompanyAttribute>()
        .SingleOrDefault();

      // With no company attribute the default constant is used; a company of "My Company" becomes
      // the segment "My_Company".
      string companyName = companyAttribute == null ? DefaultCompanyName : companyAttribute.Company;

      return Path.Combine(
        Path.Combine(
          Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
          companyName.Replace(" ", "_")),
        GetFolderName().Replace(" ", "_"));
    }


    private static string GetFolderName() {
      return OriginalApplicationName;
    }

    public string ApplicationName {
      get { return OriginalApplicationName; }
    }
  }
}
