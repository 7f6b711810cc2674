/*
 * Server end of the same pipe, with four server instances allowed under one name, write-through
 * and the shared 64 KiB in and out buffers. It waits for a client either without limit or for a
 * bounded time. Disconnect drops the client so this instance can wait again.
 */
using System.IO.Pipes;
using System.Threading;

namespace Bravaza.PipeIPCTools
{
    public class PipeIpcServerStream : PipeIpcStream<NamedPipeServerStream>
    {

        public PipeIpcServerStream(string pipeName) : base(pipeName)
        { }
        protected override (string pipeName, NamedPipeServerStream stream) NewPipeStream(string pipeName)
        {
            pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 4, transmissionMode, PipeOptions.WriteThrough, defaultBufferSize, defaultBufferSize);
            return (pipeName, pipe);
        }
        public void WaitForConnect(int timeout)
        {
            var cancel = new CancellationTokenSource();
            var token = cancel.Token;
            pipe.WaitForConnectionAsync(token).Wait(timeout);
            // Wait returns false on timeout instead of throwing, so the connection state decides
            // whether the pending wait gets cancelled.
            if (!pipe.IsConnected)
            {
                cancel.Cancel();
            }
        }
        public void WaitForConnect()
        {
            pipe.WaitForConnection();
        }
        public void Disconnect()
        {
            pipe.Disconnect();
        }
    }
}
