/*
 * Client end of a two-way named pipe to a server on the local machine: the base constructor
 * creates the stream, and one of the Connect overloads must then run before any Read or Write.
 */
using System.IO.Pipes;

namespace Bravaza.PipeIPCTools
{
    public class PipeIpcClientStream : PipeIpcStream<NamedPipeClientStream>
    {
        public PipeIpcClientStream(string pipeName) : base(pipeName)
        { }
        protected override (string pipeName, NamedPipeClientStream stream) NewPipeStream(string pipeName)
        {
            pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut);
            return (pipeName, pipe);
        }

        public void Connect(int timeout)
        {
            pipe.Connect(timeout);
            // Set after connecting, so this end reads in the same transmission mode as the
            // server's pipe, which Read depends on.
            pipe.ReadMode = transmissionMode;
        }
        public void Connect()
        {
            pipe.Connect();
            pipe.ReadMode = transmissionMode;
        }

    }
}
