using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Cyravex.ServiceLocation;

namespace Cyravex.Reflection
{
    /// <summary>
    /// Static helpers shared across the process. MainAssembly can be set to a non-null value only
    /// once; the folder cache can be overwritten at any time.
    /// </summary>
    public static class AssemblyHelper
    {
        public const char VersionSeparator = '.';


        private const string VersionRegex = @"^(\d+\.){3}(\d+)$";

        private static Assembly _mainAssembly;

        private static string _entryAssemblyFolder;

        /// <summary>
        /// dieses Property ist dazu da, dass man aus beliebigen DLL MainAssmbly setzen kann.
        /// Dadurch können die Extentionmethoden GetAssemblyDescription, GetAssemblyVersion,... von beliebigen
        /// DLL aufgerufen werden. Direkt in der Methode selbst (diese liegen in der Framework-DLL) wäre die Standarddll
        /// (wäre die zum Methodenscode gehörige) fix auf die Framework-DLL gesetzt
        /// </summary>
        public static Assembly MainAssembly
        {
            get
            {
                return _mainAssembly;
            }
            set
            {
                // Only a non-null value locks the property. Assigning null leaves it open, and any
                // assignment after a non-null one throws, even the same assembly.
                if (null != _mainAssembly)
                {
                    throw new AssemblyException("main assembyle type is set");
                }

                _mainAssembly = value;
            }
        }
        
        /// <summary>
        /// Method to Compare two Versions(e.g. 0.0.0.1 & 0.0.1.0) to a difference e.g. be able to sort a List of many Versions
        /// throws ArgumentNullException, if a Version is null or empty
        /// </summary>
        /// <param name="a">Current Version</param>
        /// <param name="b">new Version</param>
        /// <returns>Returns -1 when the Version B is newer, 0 if version is equal and 1 if Version B is older.</returns>
        public static int CompareVersions(string a, string b)
        {
            if (string.IsNullOrEmpty(a))
            {
                throw new ArgumentNullException("String for Version A to compare not found");
            }

            if (string.IsNullOrEmpty(b))
            {
                throw new ArgumentNullException("String for Version B to compare not found");
            }

            // The pattern checks shape only. TryParse below is still needed for groups that
            // overflow an int, such as "99999999999.0.0.0".
            if (!Regex.Match(a, VersionRegex).Success)
            {
                throw new ArgumentException("Format of Versions A not valid through Regex");
            }

            if (!Regex.Match(b, VersionRegex).Success)
            {
                throw new ArgumentException("Format of Versions B not valid through Regex");
            }

            Version versionA;

            if (!Version.TryParse(a, out versionA))
            {
                throw new ArgumentException("Format of Versions A not valid");
            }

            Version versionB;

            if (!Version.TryParse(b, out versionB))
            {
                throw new ArgumentException("Format of Versions B not valid");
            }

            return versionA.CompareTo(versionB);
        }

        /// <summary>
        /// COmpares only the major and minor Versions. For build and supportpacks use CompareVersions
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static int CompareMajorMinorVersions(string a, string b)
        {
            // There is no pattern check here. Version.Parse accepts two to four parts, so "1.2" is
            // valid, and it throws on null or malformed input.
            var versionA = Version.Parse(a);

            var versionB = Version.Parse(b);

            versionA = new Version(versionA.Major, versionA.Minor);
            versionB = new Version(versionB.Major, versionB.Minor);

            return versionA.CompareTo(versionB);
        }

        /// <summary>
        /// Erzeugt eine Instanz der übergebenen Klasse aus der angegebenen DLL.
        /// </summary>
        /// <typeparam name="T">Klasse die erzeugt werden soll</typeparam>
        /// <param name="dllPath">Pfad zur DLL, in der sich die Klasse befindet.</param>
        /// <returns>Die erzeugte Instanz.</returns>
        public static T CreateInstanse<T>(string dllPath)
            where T : class
        {
            // Load, type-load and constructor failures are all logged and turned into null, so
            // callers cannot tell "no matching type" from a failure. The logger must be registered
            // in the service locator; otherwise the catch block throws.
            try
            {
                var assembly = Assembly.LoadFrom(dllPath);
                // Takes the first non-interface, non-abstract type assignable to T. With several
                // implementations, which one is picked follows GetTypes order, which is not
                // guaranteed.
                var dotNetType = assembly.GetTypes().FirstOrDefault(t => t.IsInterface == false && t.IsAbstract == false && typeof(T).IsAssignableFrom(t));

                if (dotNetType == null)
                {
                    return null;
                }

                // Needs a public parameterless constructor; otherwise the catch block returns
                // null.
                return Activator.CreateInstance(dotNetType) as T;
            }
            catch (Exception ex)
            {
                var logger = ServiceLocator.Current.GetInstance<Logging.ILogger>();
                var message = "Cannot create instance: Dll='" + dllPath + "', Type='" + typeof(T).FullName + "'";
                logger.Error(new Exception(message, ex), new object());

                return null;
            }
        }

        #region Ressource

        /// <summary>
        /// Diese Methode gibt eine Ressourcen in Form von Stream weiter, die man über die Angabe des Types über alle im
        /// System geladenen Assemblies holt.
        /// </summary>
        /// <typeparam name="T">Type, der in der DLL mit der Ressource enthalten ist.</typeparam>
        /// <param name="resourceName">Name der Ressource.</param>
        /// <returns>Stream</returns>
        /// <exception cref="System.ArgumentNullException">Wenn resourceName == null.</exception>
        /// <exception cref="System.Exception">Wenn Resource nicht gefunden wird. Eine Exception wird auch
        ///  geworfen, wenn Ressource eine resx Datei ist.
        /// </exception>
        public static Stream GetEmbeddedResourceStream<T>(string resourceName)
        {
            return GetEmbeddedResourceStream(typeof(T), resourceName);
        }

        /// <summary>
        /// Diese Methode gibt eine Ressourcen in Form von Stream weiter, die man über die Angabe des Types über alle im System geladenen Assemblies holt.
        /// </summary>
        /// <param name="objectType">Type, der in der DLL mit der Ressource enthalten ist.</param>
        /// <param name="resourceName">Name der Ressource.</param>
        /// <returns>Stream</returns>
        /// <exception cref="System.ArgumentNullException">Wenn resourceName == null.</exception>
        /// <exception cref="System.Exception">
        /// Wenn Resource nicht gefunden wird. Eine Exception wird auch geworfen, wenn Ressource eine resx Datei ist.
        /// </exception>
        public static Stream GetEmbeddedResourceStream(Type objectType, string resourceName)
        {
            // An empty name is rejected with ArgumentNullException as well.
            if (string.IsNullOrEmpty(resourceName))
                throw new ArgumentNullException("resourceName");

            // Only the assembly that defines objectType is searched, not every loaded assembly.
            var assembly = objectType.Assembly;
            // Suffix match, and the first hit wins. "Logo.png" also matches
            // "App.Images.SmallLogo.png", so pass enough of the namespace to be unique.
            var resourcespath = assembly.GetManifestResourceNames().FirstOrDefault(item => item.EndsWith(resourceName));

            if (string.IsNullOrEmpty(resourcespath))
                throw new Exception(string.Format("resource with name '{0}' could not found in assembly'{1}'.", resourceName, assembly.GetName()));

            // The caller owns the returned stream and must dispose it.
            return assembly.GetManifestResourceStream(resourcespath);
        }

        #endregion Ressource

        #region AssemblyHelper function

        /// <summary>
        /// es wird versucht Assembly zu liefern. <br />
        /// - als erstes in MainAssembly versuchen <br />
        /// - wenn MainAssembly nicht gesetzt wurde, Assembly.GetEntryAssembly() probieren. <br />
        /// - wenn dieser Wert auch nicht vorhanden ist -> Exception <br />
        /// </summary>
        /// <returns></returns>
        public static Assembly GetEntryAssembly()
        {
            // MainAssembly is checked first so a host can choose the assembly.
            // Assembly.GetEntryAssembly can be null, for example when the process was started from
            // unmanaged code.
            var result = MainAssembly;

            if (result != null)
            {
                return result;
            }

            result = Assembly.GetEntryAssembly();

            if (result != null)
            {
                return result;
            }

            var msg = "the property 'MainAssembly' is not set and 'Assembly.GetEntryAssembly()' returns null. Define property 'MainAssembly'.";
            throw new AssemblyException(msg);
        }

        /// <summary>
        /// Gibt den Ordner der EntryAssembly zurück.
        /// </summary>
        /// <returns></returns>
        public static string GetEntryAssemblyFolder()
        {
            var application = GetEntryAssembly();
            return Path.GetDirectoryName(application.Location);
        }

        public static string EntryAssemblyFolder
        {
            get
            {
                // Computed on the first read and cached. Setting a value overrides it, and setting
                // null makes the next read compute it again.
                return _entryAssemblyFolder ??  (_entryAssemblyFolder = GetEntryAssemblyFolder());
            }
            set
            {
                _entryAssemblyFolder = value;
            }
        }

        /// <summary>
        /// Gibt die Versionsnummer der EntryAssembly wider.
        /// </summary>
        /// <returns></returns>
        public static AssemblyVersion GetEntryAssemblyVersion()
        {
           var assembyleVersion =  GetEntryAssembly().GetAssemblyVersion();
            if (string.IsNullOrEmpty(assembyleVersion))
            {
                throw new AssemblyException("EntryAssembly has no version information.");
            }

            var versions = assembyleVersion.Split(VersionSeparator);
            if (versions.Length != 4)
            {
                throw new AssemblyException("EntryAssembly version " + assembyleVersion + " has not the right format.");
            }

            // A non-numeric last part silently becomes 0, so "1.2.3.x" yields BuildNumber 0. The
            // first three parts stay unchecked strings.
            int.TryParse(versions[3], out int buildnumber);

            return new AssemblyVersion(versions[0], versions[1], versions[2], buildnumber);
        }
        #endregion
    }
}
