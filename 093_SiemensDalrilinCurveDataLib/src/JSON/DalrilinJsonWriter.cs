/*
 * Serializes a CurveFileModel to JSON with the shared options and can write it to a file,
 * reporting failure through WriteOperationWasSuccessfull and ExceptionMessage rather than
 * exceptions.
 */
using Siemens.Dalrilin.CurveDataLib.JSON;
using Siemens.Dalrilin.CurveDataLib.Model;
using System.Text.Json;

namespace Siemens.Dalrilin.CurveDataLib.JSON
{
	public class DalrilinJsonWriter
	{
		public bool WriteOperationWasSuccessfull
		{
			get;
			private set;
		}

		public string? ExceptionMessage
		{
			get;
			private set;
		}

		public void WriteFile(CurveFileModel data, string fullpath)
		{
			string? jSON = GetJSON(data);
			// An empty string from GetJSON is how a serialization failure shows up; a null model
			// serializes to "null" and is still written.
			bool writeOperationWasSuccessfull = !string.IsNullOrEmpty(jSON);
			// If serialization failed, the write is skipped and the flag reports failure;
			// check ExceptionMessage for the reason.
			if (!string.IsNullOrEmpty(jSON))
			{
				try
				{
					File.WriteAllText(fullpath, jSON);
				}
				catch (Exception ex)
				{
					ExceptionMessage = ex.Message;
					writeOperationWasSuccessfull = false;
				}
			}

			WriteOperationWasSuccessfull = writeOperationWasSuccessfull;
		}

		public string? GetJSON(CurveFileModel data)
		{
			// Stays empty if Serialize throws, which WriteFile reads as failure.
			string? result = string.Empty;
			try
			{
				result = JsonSerializer.Serialize(data, DalrilinJsonOptions.Options);
			}
			catch (Exception ex)
			{
				ExceptionMessage = ex.Message;
			}

			return result;
		}
	}
}
