/*
 * Each read of TextWriter opens a new StreamWriter on FileName, which the caller must dispose.
 */
using ZENVAFEN.Core.Interfaces;
using System.IO;

namespace ZENVAFEN.Core
{
    public class StreamWriterProvider : ITextWriterProvider
    {
        public string FileName { get;
        set; }
        
        public TextWriter TextWriter { get
        { return new StreamWriter(FileName); }
         }
    }
}
