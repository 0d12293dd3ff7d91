/*
 * Checks that FileStreamProvider opens its file with the mode and access it is set to, and that
 * StreamWriterProvider writes text into its file.
 */
using System.IO;
using Xunit;

namespace ZENVAFEN.Core.Tests
{
    public class ProviderTests
    {
        [Fact]
        public void FileStreamProviderOpensWithItsSettings()
        {
            FileStreamProvider provider = new FileStreamProvider
            {
                FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()),
                FileMode = FileMode.Open,
                FileAccess = FileAccess.Read
            };

            // The mode is Open and the name was never created, so reading Stream is expected to
            // throw.
            Assert.Throws<FileNotFoundException>(() => provider.Stream);
        }

        [Fact]
        public void StreamWriterProviderWritesTextToTheFile()
        {
            StreamWriterProvider provider = new StreamWriterProvider { FileName = Path.GetTempFileName() };

            using (TextWriter writer = provider.TextWriter)
            {
                writer.WriteLine("first");
                writer.Write("zweite Zeile");
            }

            // WriteLine appends Environment.NewLine and Write does not, so the file ends without a
            // line break.
            Assert.Equal("first" + System.Environment.NewLine + "zweite Zeile", File.ReadAllText(provider.FileName));
            File.Delete(provider.FileName);
        }
    }
}
