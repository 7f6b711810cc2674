namespace Cyravex.Base.Web
{
    /// <summary>
    /// A downloaded file: the name the server gave it and its bytes.
    /// </summary>
    public class FileDownload
    {
        public string FileName { get; set; }

        public byte[] Data { get; set; }
    }
}
