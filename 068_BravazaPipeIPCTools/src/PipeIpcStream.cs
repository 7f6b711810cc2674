/*
 * Common base for both pipe ends that sends and receives objects with MessagePack's typeless
 * serializer, so the receiver gets back the runtime type the sender wrote. The derived class's
 * NewPipeStream builds the pipe during construction. Write serializes straight onto the pipe and
 * flushes. Read rebuilds one object, either from a whole Windows message or from the byte stream.
 * Both lock on the pipe, so a read and a write on one instance never run at the same time.
 */
using MessagePack;
using System;
using System.IO.Pipes;

namespace Bravaza.PipeIPCTools
{
    public abstract class PipeIpcStream<T> : IDisposable where T : PipeStream
    {
        public const string IpcPipeNameArgument = "--ipc-pipe-name";
        public const string IpcPipeNameVariable = "IPC_PIPE_NAME";

        protected const int defaultBufferSize = 65536;
        // Message mode exists on Windows only; elsewhere the pipe (a Unix domain socket) carries a byte stream
        // and each read takes one MessagePack object from it.
        protected static readonly PipeTransmissionMode transmissionMode = OperatingSystem.IsWindows() ? PipeTransmissionMode.Message : PipeTransmissionMode.Byte;

        protected T pipe;
        private MessagePackStreamReader reader;
        protected string _pipeName;
        protected abstract (string pipeName, T stream) NewPipeStream(string pipeName);

        /// <summary>
        /// NewPipeStream is virtual and runs before the derived constructor's body, so overrides
        /// must not rely on fields that the derived class sets.
        /// </summary>
        public PipeIpcStream(string pipeName)
        {
            (_pipeName, pipe) = NewPipeStream(pipeName);
        }

        public bool IsConnected => pipe.IsConnected;

        public string Name => _pipeName;

    public U Read<U>()
        {
            U o;
            lock (pipe)
            {
                if (transmissionMode == PipeTransmissionMode.Byte)
                {
                    // one reader per pipe: it may hold bytes of the next object already read from the stream
                    reader ??= new MessagePackStreamReader(pipe, leaveOpen: true);
                    var message = reader.ReadAsync(CancellationToken.None).AsTask().GetAwaiter().GetResult() ?? throw new EndOfStreamException("Pipe closed");
                    return (U)MessagePackSerializer.Typeless.Deserialize(message);
                }
                byte[] tmp = new byte[defaultBufferSize];
                int offset = 0;
                int needed = tmp.Length - offset;
                // read no more than default buffer size
                do
                {
                    // read what we can
                    int read = pipe.Read(tmp, offset, needed);
                    // update the offset so we wan read in the right place in the buffer
                    offset += read;
                    // update the amount needed, if it hits 0 read didn't go in there, we need to check if we are done
                    needed = tmp.Length - offset;

                    // The buffer is full but the message still has bytes left, so the buffer is
                    // doubled (for example 65536 to 131072) and reading continues into the new
                    // space from the same offset.
                    if (needed == 0 && !pipe.IsMessageComplete)
                    {
                        tmp = increaseBuffer(tmp);
                        needed = tmp.Length - offset;
                    }
                }
                while (!pipe.IsMessageComplete);
                o = (U)MessagePackSerializer.Typeless.Deserialize(new Memory<byte>(tmp));
            }
            return o;
        }

        private byte[] increaseBuffer(byte[] oldBuffer)
        {
            // Doubles the length and copies the old contents to the front, so the caller's offset
            // still points just past the received bytes.
            byte[] old = new byte[oldBuffer.Length * 2];
            var newBuffer = new Memory<byte>(old);
            oldBuffer.CopyTo(newBuffer);
            return old;
        }

        public object Read()
        {
            return this.Read<object>();
        }
        
        public void Write(object o)
        {
            lock (pipe)
            {
                MessagePackSerializer.Typeless.Serialize(pipe, o);
                pipe.Flush();
            }
        }
        /// <summary>
        /// The reader was created with leaveOpen, so disposing it leaves the pipe open, and the
        /// pipe needs its own Dispose afterwards.
        /// </summary>
        public void Dispose()
        {
            reader?.Dispose();
            pipe.Dispose();
        }
    }
}
