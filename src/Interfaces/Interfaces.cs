/*
 * Declares the service contracts the core code depends on for file streams, text writers, file
 * dialogs, a database, windows, message boxes and help, plus the enums those calls take.
 * Implementations such as FileStreamProvider and OleDbDatabase supply the real behaviour, and any
 * other implementation can stand behind the same members.
 */
namespace ZENVAFEN.Core.Interfaces {
    public interface IHelpProvider {
        void Show(string fileName);
        void Show(string fileName, HelpNavigator helpNavigator, object parameter);
    }
    public interface IStreamProvider {
        System.IO.Stream Stream
        { get; }
    }
    public interface ITextWriterProvider {
        System.IO.TextWriter TextWriter
        { get; }
    }
    public interface ISaveFileDialog {
        /// <summary>
        /// The result is nullable, and the chosen path comes back through fileName.
        /// </summary>
        System.Nullable<bool> Show(string filter, string defaultFileName, out string fileName);
    }
    public interface IOpenFileDialog {
        System.Nullable<bool> Show(string filter, string defaultFileName, out string fileName);
    }
    /// <summary>
    /// Being IDisposable, a database must be disposed when its queries are done; OleDbDatabase
    /// closes its connection there.
    /// </summary>
    public interface IDatabase : System.IDisposable {
        System.Data.IDataReader ExecuteReader(string sql, params object[] sqlParameters);
    }
    public interface IWindow {
        void Show();
        System.Nullable<bool> ShowDialog();
        void Close();
    }
    public interface IWindowProvider {
        IWindow Create();
    }
    public interface IMessageBox {
        MessageBoxResult Show(string title, string message, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult);
    }
    public enum HelpNavigator {
        TopicId = -2147483641,
        KeywordIndex = -2147483642,
        AssociateIndex = -2147483643,
        Find = -2147483644,
        Index = -2147483645,
        TableOfContents = -2147483646,
        Topic = -2147483647
    }
    /// <summary>
    /// Value 2 is unused, so these numbers must not be renumbered sequentially.
    /// </summary>
    public enum MessageBoxButton {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4
    }
    public enum MessageBoxImage {
        None = 0,
        /// <summary>
        /// Hand, Stop and Error share 16, as do the pairs at 48 and 64, so these names are
        /// interchangeable and a value cannot tell which one was used.
        /// </summary>
        Hand = 16,
        Stop = 16,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64
    }
    public enum MessageBoxResult {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }
}
