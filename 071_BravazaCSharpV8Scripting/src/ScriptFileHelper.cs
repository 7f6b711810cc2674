/*
 * Reads script files, retrying on IOException such as a file still locked by a writer. Up to 16
 * attempts are made with no delay; the 16th failure is rethrown. The loop always returns or
 * throws, so the trailing empty value is never returned.
 */
using System.IO;

namespace Bravaza.CSharpV8.Scripting;

internal static class ScriptFileHelper
{
    internal static string ReadAllText(string file)
    {
        for (var counter = 0; counter < 16; counter++)
        {
            try
            {
                return File.ReadAllText(file);
            }
            catch (IOException)
            {
                if (counter >= 15)
                {
                    throw;
                }
            }
        }

        return "";
    }

    internal static byte[] ReadAllBytes(string file)
    {
        for (var counter = 0; counter < 16; counter++)
        {
            try
            {
                return File.ReadAllBytes(file);
            }
            catch (IOException)
            {
                if (counter >= 15)
                {
                    throw;
                }
            }
        }

        return [];
    }
}
