/*
 * Writes plain text and ERROR-prefixed lines to the console. LogErrorWaitForInputAndExit logs the
 * error, waits for one key press, then ends the whole process with exit code 1.
 */
namespace ZENVAFEN.Core {
    public static class Logger {
        public static void Log(string text)
        {
            System.Console.Write(text);
        }
        
        public static void LogLine(string text)
        {
            Log(text + System.Environment.NewLine);
        }
        
        public static void LogError(string text)
        {
            LogLine(string.Format("ERROR: {0}", text));
        }
        
        public static void LogErrorWaitForInputAndExit(string text)
        {
            LogError(text);
            Log("Press any key to continue...");
            System.Console.ReadKey();
            System.Environment.Exit(1);
        }
    }
}
