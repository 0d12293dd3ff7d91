/*
 * Captures console output while logging, checking that Log adds no line break, LogLine ends the
 * line, and LogError prefixes "ERROR: " and ends the line.
 */
using System;
using System.IO;
using Xunit;

namespace ZENVAFEN.Core.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LoggerWritesToStandardOutput()
        {
            TextWriter standardOutput = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);

            try
            {
                Logger.Log("a");
                Logger.LogLine("b");
                Logger.LogError("c");
            }
            finally
            {
                // Restored in finally so that a failing call does not leave later tests writing
                // into the StringWriter.
                Console.SetOut(standardOutput);
            }

            Assert.Equal("ab" + Environment.NewLine + "ERROR: c" + Environment.NewLine, output.ToString());
        }
    }
}
