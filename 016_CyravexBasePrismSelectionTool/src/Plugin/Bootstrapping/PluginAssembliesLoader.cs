/*
 * Finds, verifies, loads and instantiates plugin DLLs. LoadPluginAssemblies walks candidate files
 * from the native plugin directories and, unless skipping is requested, the external ones. It
 * keeps only files whose Authenticode signature verifies and whose certificate chain holds a
 * public key from the embedded trusted-key list, then loads each one and records its plugin types
 * and native DLL folders. CreatePluginInstances must run afterwards to turn the recorded types
 * into objects. Failures inside the per-file and per-type loops go into Exceptions rather than
 * being thrown, but the constructor throws if the trusted-key resource is missing.
 */
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Serialization;
using Cyravex.Base.Services;
using Cyravex.Business.App;
using Cyravex.Business.Configuration;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Cloud;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;

#nullable enable

public class PluginAssembliesLoader : IPluginAssembliesLoader
{
	private static class NativeMethods
	{
		public const uint LoadLibrarySearchDefaultDirs = 4096u;

		[DllImport("kernel32", CharSet = CharSet.Unicode)]
		public static extern int AddDllDirectory(string directory);

		[DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool SetDefaultDllDirectories(uint directoryFlags);

		[DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
		public static extern int WinVerifyTrust(IntPtr hwnd, ref Guid pgActionID, IntPtr pWVTData);
	}

	/// <summary>
	/// Shape of the embedded trusted-key JSON: a "keys" array whose items carry a "key" string,
	/// compared against certificate public key strings, and a "name".
	/// </summary>
	private sealed class TypeDefinition
	{
		[JsonPropertyName("keys")]
		public TypeDefinitionKey[]? Keys { get; set; }
	}

	private class TypeDefinitionKey
	{
		[JsonPropertyName("key")]
		public string? Key { get; set; }

		[JsonPropertyName("name")]
		public string? Name { get; set; }
	}

	private readonly IAppAssemblyService _appAssemblyService;

	private readonly IConfiguration _configuration;

	private readonly IApplicationMode _applicationMode;

	/// <summary>
	/// When true, GetPluginPaths searches only the native plugin directories and skips the external
	/// ones.
	/// </summary>
	private readonly bool _skipLoading;

	public IEnumerable<TstPlugin> PluginInstances => _pluginInstances;

	public IEnumerable<TstPluginCloud> PluginInstancesCloud => _pluginInstancesCloud;

	public IReadOnlyCollection<PluginLoadException> Exceptions => _exceptions;

	public IReadOnlyCollection<Assembly> PluginAssemblies => _pluginAssemblies;

	public IReadOnlyCollection<Type> PluginTypes => _pluginTypes;

	public PluginAssembliesLoader(bool skipLoadingExternalPlugins)
		: this(ServiceLocator.Current.GetInstance<IAppAssemblyService>(), ServiceLocator.Current.GetInstance<IConfiguration>(), ServiceLocator.Current.GetInstance<IApplicationMode>(), skipLoadingExternalPlugins)
	{
	}

	private readonly List<TstPlugin> _pluginInstances = new List<TstPlugin>();

	private readonly List<TstPluginCloud> _pluginInstancesCloud = new List<TstPluginCloud>();

	private readonly List<PluginLoadException> _exceptions = new List<PluginLoadException>();

	private readonly List<Assembly> _pluginAssemblies = new List<Assembly>();

	private readonly List<Type> _pluginTypes = new List<Type>();

	/// <summary>
	/// Maps key name to public key string, filled once by the constructor; CheckPublicKey compares
	/// only the values.
	/// </summary>
	private readonly Dictionary<string, string> _trustedKeys = new Dictionary<string, string>();

	public PluginAssembliesLoader(IAppAssemblyService appAssemblyService, IConfiguration configuration, IApplicationMode applicationMode, bool skipLoadingExternalPlugins)
	{
		_appAssemblyService = appAssemblyService;
		_configuration = configuration;
		_applicationMode = applicationMode;
		_skipLoading = skipLoadingExternalPlugins;
		// Limits native DLL resolution to the default search directories plus those later
		// registered by AddNativeDllDirectory; the literal equals LoadLibrarySearchDefaultDirs,
		// and the return value is ignored.
		NativeMethods.SetDefaultDllDirectories(4096u);
		LoadTrustedKeys();
	}

	public void CreatePluginInstances()
	{
		// Acts only while both lists are empty, so a second call after any success adds nothing.
		// It depends on LoadPluginAssemblies having filled _pluginTypes first.
		if (!_pluginInstances.Any() && !_pluginInstancesCloud.Any())
		{
			foreach (Type pluginType in _pluginTypes)
			{
				try
				{
					object? obj = Activator.CreateInstance(pluginType);
					// A created object that is neither plugin kind is dropped without a record in
					// Exceptions.
					if (obj is TstPlugin item)
					{
						_pluginInstances.Add(item);
					}
					else if (obj is TstPluginCloud item2)
					{
						_pluginInstancesCloud.Add(item2);
					}
				}
				catch (Exception innerException)
				{
					Log(innerException, "Could not create instance of plugin " + pluginType.AssemblyQualifiedName + ".");
				}
			}
		}
	}

	public void LoadPluginAssemblies()
	{
		foreach (string pluginPath in GetPluginPaths())
		{
			try
			{
				// An untrusted file is only logged as a warning and never reaches Exceptions or
				// Assembly.LoadFrom.
				if (!CheckPublicKey(pluginPath))
				{
					GLog.Warning(this, "Found plugin library that was not signed with a trusted key: {libraryPath}", pluginPath);
					continue;
				}
				Assembly assembly = Assembly.LoadFrom(pluginPath);
				_pluginAssemblies.Add(assembly);
				IEnumerable<Type> pluginTypes = GetPluginTypes(assembly);
				foreach (Type item in pluginTypes)
				{
					GLog.Info(this, "Attempting to load plugin " + item.AssemblyQualifiedName + ".");
					_pluginTypes.Add(item);
				}
				// This runs after the assembly and its types are recorded, so if it throws, they
				// stay recorded alongside the logged exception.
				AddNativeDllDirectory(Path.GetDirectoryName(pluginPath));
			}
			catch (Exception innerException)
			{
				Log(innerException, "Could not load exported plugin types from " + pluginPath + ".");
			}
		}
	}

	/// <summary>
	/// ASP.NET hosts take only cloud plugin types and other hosts only desktop plugin types, so one
	/// process never mixes the two.
	/// </summary>
	private IEnumerable<Type> GetPluginTypes(Assembly assembly)
	{
		Type[] exportedTypes = assembly.GetExportedTypes();
		if (_applicationMode.IsAspNetApplication)
		{
			return exportedTypes.Where((Type s) => typeof(TstPluginCloud).IsAssignableFrom(s));
		}
		return exportedTypes.Where((Type s) => typeof(TstPlugin).IsAssignableFrom(s));
	}

	/// <summary>
	/// Registers runtimes/win-x64/native and then runtimes/win-x64 under the plugin folder, each
	/// only if it exists; nothing happens when there is no runtimes folder.
	/// </summary>
	private static void AddNativeDllDirectory(string directory)
	{
		string directory2 = Path.Combine(directory, "runtimes");
		if (!Directory.Exists(directory2))
		{
			return;
		}
		string directory3 = Path.Combine(directory2, "win-x64/native");
		// AddDllDirectory returns zero on failure; the thrown exception is caught and logged by
		// LoadPluginAssemblies.
		if (Directory.Exists(directory3) && NativeMethods.AddDllDirectory(directory3) == 0)
		{
			throw new PluginLoadException("Failed to add DLL directory " + directory3);
		}
		directory3 = Path.Combine(directory2, "win-x64");
		if (Directory.Exists(directory3) && NativeMethods.AddDllDirectory(directory3) == 0)
		{
			throw new PluginLoadException("Failed to add DLL directory " + directory3);
		}
	}

	/// <summary>
	/// Builds the WinVerifyTrust argument structures by hand in unmanaged memory: a file-info block
	/// holding its own size and the path pointer, and a trust-data block holding its size, two
	/// option fields and a pointer to the file-info block.
	/// </summary>
	private static bool HasValidSignature(string fileName)
	{
		int size = IntPtr.Size;
		// Rounds 3*size+12 up to a pointer boundary: with 8-byte pointers (24+12+7)/8*8 = 40 and
		// dataSize = 40+32+8 = 80, and with 4-byte pointers (12+12+3)/4*4 = 24.
		int fileOffset = (3 * size + 12 + size - 1) / size * size;
		int dataSize = fileOffset + 4 * size + 8;
		Guid action = new Guid("00AAC56B-CD44-11D0-8CC2-00C04FC295EE");
		IntPtr filePath = Marshal.StringToHGlobalUni(fileName);
		IntPtr fileInfo = Marshal.AllocHGlobal(4 * size);
		IntPtr trustData = Marshal.AllocHGlobal(dataSize);
		try
		{
			// Both blocks are zeroed first so every field not written below is zero.
			Marshal.Copy(new byte[4 * size], 0, fileInfo, 4 * size);
			Marshal.WriteInt32(fileInfo, 0, 4 * size);
			Marshal.WriteIntPtr(fileInfo, size, filePath);
			Marshal.Copy(new byte[dataSize], 0, trustData, dataSize);
			Marshal.WriteInt32(trustData, 0, dataSize);
			Marshal.WriteInt32(trustData, 3 * size, 2);
			Marshal.WriteInt32(trustData, 3 * size + 8, 1);
			Marshal.WriteIntPtr(trustData, fileOffset, fileInfo);
			// WinVerifyTrust returns zero only when the signature verifies.
			return NativeMethods.WinVerifyTrust(IntPtr.Zero, ref action, trustData) == 0;
		}
		finally
		{
			// Freed in finally so the three unmanaged buffers are released even if marshalling or
			// the call throws.
			Marshal.FreeHGlobal(trustData);
			Marshal.FreeHGlobal(fileInfo);
			Marshal.FreeHGlobal(filePath);
		}
	}

	[Obsolete("SYSLIB0057", false)]
	private bool CheckPublicKey(string fileName)
	{
		List<string> list = new List<string>();
		if (!HasValidSignature(fileName))
		{
			return false;
		}
		try
		{
			X509Certificate certificate = X509Certificate.CreateFromSignedFile(fileName);
			X509Certificate2 certificate2 = (certificate as X509Certificate2) ?? new X509Certificate2(certificate.Handle);
			X509Chain x509Chain = X509Chain.Create();
			x509Chain.Build(certificate2);
			list.AddRange(from chainElement in x509Chain.ChainElements
				select chainElement.Certificate.GetPublicKeyString());
		}
		catch (CryptographicException)
		{
			return false;
		}
		foreach (string publicKey in list)
		{
			if (_trustedKeys.Any((KeyValuePair<string, string> trustedKey) => publicKey == trustedKey.Value))
			{
				return true;
			}
		}
		return false;
	}

	private IEnumerable<string> GetExternalPluginPaths()
	{
		return (from d in PluginPaths.GetPluginDirectories(_appAssemblyService, _configuration)
			from f in Directory.GetFiles(d, "*.dll")
			select f).Where(IsPluginAssembly);
	}

	private IEnumerable<string> GetNativePluginPaths()
	{
		return (from d in PluginPaths.GetNativePluginDirectories(_appAssemblyService, _configuration)
			from f in Directory.GetFiles(d, "*.dll")
			select f).Where(IsPluginAssembly);
	}

	/// <summary>
	/// Native plugin paths come before external ones and all are made absolute. The sequence is
	/// lazy, so directory listing and header checks run as LoadPluginAssemblies iterates, outside
	/// its per-file try.
	/// </summary>
	private IEnumerable<string> GetPluginPaths()
	{
		IEnumerable<string> collection = GetNativePluginPaths();
		IEnumerable<string> collection2 = (_skipLoading ? new List<string>() : GetExternalPluginPaths());
		return collection.Concat(collection2).Select(Path.GetFullPath);
	}

	private static bool HasCorrectName(string path)
	{
		// Case-insensitive suffix test on the bare file name: "Foo.Plugin.dll" gives "foo.plugin"
		// and passes, "PluginFoo.dll" fails.
		return Path.GetFileNameWithoutExtension(path)?.ToLowerInvariant()?.EndsWith("plugin") ?? false;
	}

	/// <summary>
	/// Reads the PE headers to tell a managed assembly from a native DLL without loading it.
	/// </summary>
	private static bool IsAssembly(string fileName)
	{
		using FileStream fileStream = File.OpenRead(fileName);
		// Offset 60 holds the file offset of the PE signature; the optional header magic sits 24
		// bytes past it.
		fileStream.Position = 60L;
		if (fileStream.Position >= fileStream.Length)
		{
			return false;
		}
		using BinaryReader binaryReader = new BinaryReader(fileStream);
		uint num = binaryReader.ReadUInt32();
		fileStream.Position = num + 24;
		if (fileStream.Position >= fileStream.Length)
		{
			return false;
		}
		// The magic picks where the data directories start in the optional header: 96 bytes for
		// PE32 (267) and 112 for PE32+ (523); any other value rejects the file.
		int num2 = (binaryReader.ReadUInt16() switch
		{
			267 => 96, 
			523 => 112, 
			_ => -1, 
		});
		if (num2 == -1)
		{
			return false;
		}
		// Skipping 14 eight-byte directory entries (112 bytes) reaches the CLI header entry, whose
		// nonzero address marks a .NET assembly.
		fileStream.Position = num + 24 + num2 + 112;
		if (fileStream.Position >= fileStream.Length)
		{
			return false;
		}
		return binaryReader.ReadUInt32() != 0;
	}

	private static bool IsPluginAssembly(string path)
	{
		return HasCorrectName(path) && IsAssembly(path);
	}

	/// <summary>
	/// Reads the trusted keys from the embedded JSON resource; a missing resource throws out of the
	/// constructor.
	/// </summary>
	private void LoadTrustedKeys()
	{
		string value;
		using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyravex.Base.Prism.SelectionTool.Plugin.TrustedKeys.json"))
		{
			if (stream == null)
			{
				throw new PluginLoadException("List of trusted public keys not found");
			}
			using StreamReader streamReader = new StreamReader(stream);
			value = streamReader.ReadToEnd();
		}
		TypeDefinition typeDefinition = JsonSerializer.Deserialize<TypeDefinition>(value);
		foreach (TypeDefinitionKey item in typeDefinition!.Keys!)
		{
			// Dictionary.Add throws on a duplicate or null name, which also aborts construction.
			_trustedKeys.Add(item.Name, item.Key);
		}
	}

	/// <summary>
	/// Wraps the cause with a message and stores it in Exceptions instead of throwing.
	/// </summary>
	private void Log(Exception innerException, string message)
	{
		_exceptions.Add(new PluginLoadException(message, innerException));
	}
}
