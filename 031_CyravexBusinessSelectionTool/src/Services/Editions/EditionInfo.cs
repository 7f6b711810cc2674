namespace Cyravex.Business.SelectionTool.Services.Editions
{
	/// <summary>
	/// Name and state of an edition, for listing the editions without their content. An empty
	/// name stands for the standard (no edition).
	/// </summary>
	public class EditionInfo
	{
		public EditionInfo(string name, bool isLoadError = false, bool isEditable = true)
		{
			Name = name;
			IsLoadError = isLoadError;
			IsEditable = isEditable;
		}

		public string Name { get; }

		public bool IsLoadError { get; }

		public bool IsEditable { get; }
	}
}
