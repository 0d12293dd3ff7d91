/*
 * Opens a file from four settable options: every read of Stream creates a new FileStream, which
 * the caller owns and must dispose.
 */
using ZENVAFEN.Core.Interfaces;
using System.IO;

namespace ZENVAFEN.Core
{
    public class FileStreamProvider : IStreamProvider
    {
        public string FileName { get;
        set; }
        
        public FileMode FileMode { get;
        set; }
        
        public FileAccess FileAccess { get;
        set; }
        
        public FileShare FileShare { get;
        set; }
        
        public Stream Stream { get
        { return new FileStream(FileName, FileMode, FileAccess, FileShare); }
         }
    }
}
