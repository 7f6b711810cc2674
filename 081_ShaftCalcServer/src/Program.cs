/*
 * Starts the worker on the pipe name given as the first command-line argument.
 */
using Bravaza.PipeIPCTools;

namespace ShaftCalcServer
{
    class Program
    {
        static void Main(string[] args)
        {
            var worker = new ShaftCalcWorker();
            var pipeName = args[0];
            worker.Start(pipeName);
        }
    }
}
