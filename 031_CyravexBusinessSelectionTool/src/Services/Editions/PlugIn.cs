namespace Cyravex.Business.SelectionTool.Services.Editions
{
	/// <summary>
	/// A plug-in assembly that an edition brings along; <see cref="Type"/> tells what it does
	/// (e.g. "MailManager", "Authentication").
	/// </summary>
	public class PlugIn
	{
		public PlugIn(string name, string dllPath, string type)
		{
			Name = name;
			DllPath = dllPath;
			Type = type;
		}

		public string Name { get; }

		/// <summary>Full path of the plug-in assembly.</summary>
		public string DllPath { get; }

		public string Type { get; }
	}
}
