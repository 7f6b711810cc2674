// The runtime version that start-up logging and support information read.
using System.Runtime.InteropServices;

namespace Cyravex.SelectionTool.MainUIModule
{
    public class EnvironmentVersionService : IEnvironmentVersionService
    {
        public string RuntimeVersion => RuntimeInformation.FrameworkDescription;
    }
}
