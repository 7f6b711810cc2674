/*
 * Persists acknowledgements as lines of a text file in the given folder. IsAcknowledged looks for
 * this instance's line, and Acknowledge rewrites the file with that line added.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;

internal class UserAcknowledgedHandler : IAcknowledgedHandler
{
    private const string AcknowledgedFileName = "acknowledged_disclaimers.txt";

    private readonly string _fileName;

    private readonly string _id;

    public UserAcknowledgedHandler(string folderPath, string businessContext, string id)
    {
        // Example: business context "Setup" with id "Legal" gives the line "Setup_Legal".
        _id = businessContext + "_" + id;
        _fileName = Path.Combine(folderPath, AcknowledgedFileName);
    }

    public bool CanAcknowledge()
    {
        return true;
    }

    public bool IsAcknowledged()
    {
        if (!File.Exists(_fileName))
        {
            return false;
        }
        return File.ReadAllLines(_fileName).ToHashSet().Contains(_id);
    }

    public void Acknowledge()
    {
        // Existing lines pass through a set, so duplicates, including an earlier copy of this id,
        // are written only once. WriteAllLines creates the file if it is absent.
        HashSet<string> hashSet = new HashSet<string>();
        if (File.Exists(_fileName))
        {
            string[] array = File.ReadAllLines(_fileName);
            foreach (string item in array)
            {
                hashSet.Add(item);
            }
        }
        hashSet.Add(_id);
        File.WriteAllLines(_fileName, hashSet);
    }
}
