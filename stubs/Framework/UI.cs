// Stand-in for the host framework's user interface: GUI operations on the selected cell, the
// schematic view, and message boxes, prompts and file dialogs that print to the console and
// answer as the journal set them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.UI.Attributes;
using Ansys.UI.Views;

namespace Ansys.UI.Attributes
{
    [Flags]
    public enum AttributeOptions { None = 0, Unsaved = 1, PreClient = 2, MultipleSelect = 4 }

    [AttributeUsage(AttributeTargets.Class)]
    public class GuiOperationAttribute : Attribute
    {
        public GuiOperationAttribute(string label) { Label = label; }
        public string Label { get; }
        public string ImageName { get; set; }
        public bool AllowNestedOperations { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class VisibilityAttribute : Attribute
    {
        public VisibilityAttribute(AttributeOptions options) { Options = options; }
        public AttributeOptions Options { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ContextMenuEntryAttribute : Attribute
    {
        public float Priority { get; set; }
        public bool IsDefault { get; set; }
    }
}

namespace Ansys.UI.Views
{
    /// <summary>A view of the host's window, with the cell the user selected.</summary>
    public class View
    {
        public delegate void OperationDelegate();

        public object Selection { get; set; }
        public Dictionary<Ansys.Core.DataModel.DataReference, List<Ansys.Core.Commands.Coordinate>> CoordinateMap { get; } = new Dictionary<Ansys.Core.DataModel.DataReference, List<Ansys.Core.Commands.Coordinate>>();
        public T GetSingleUISelection<T>() where T : class => Selection as T;
    }
}

namespace Ansys.ProjectSchematic.View
{
    using Ansys.Core.Commands;
    using Ansys.Core.DataModel;

    /// <summary>The schematic view: the cells' grid coordinates and a status bar.</summary>
    public class ProjectSchematicView : Ansys.UI.Views.View
    {
        public StatusBar Workspace { get; } = new StatusBar();
        public Dictionary<string, object> Images { get; } = new Dictionary<string, object> { ["busy"] = "busy" };

        public class StatusBar
        {
            public string Status { get; private set; }
            public void SetStatus(string owner, string message, object image) { Status = message; Console.WriteLine("Status: " + message); }
            public void ClearStatus(string owner) => Status = null;
        }
    }
}

namespace Ansys.UI.Standard
{
    /// <summary>The host's save-project operation.</summary>
    public class SaveProjectOperation { }
}

namespace Ansys.UI
{
    using Ansys.Core.Commands;

    public class UIManager
    {
        public static UIManager Instance { get; } = new UIManager();
        /// <summary>False: the stand-in host runs journals, not a window.</summary>
        public static bool IsRunningInteractively { get; set; }
        public MainWindowHolder MainWindow { get; } = new MainWindowHolder();
        /// <summary>The operations the add-in asked the host to run, by name or type.</summary>
        public List<string> Operations { get; } = new List<string>();
        public Workspace GetActiveWorkspace() => new Workspace();
        /// <summary>
        /// Only adds the operation type's Name to Operations and runs nothing, unlike the host,
        /// which carries the operation out.
        /// </summary>
        public void InvokeOperation(Type operation) => Operations.Add(operation.Name);
        public void InvokeOperationAsync(string name, View.OperationDelegate operation, bool wait) => operation();

        public class MainWindowHolder { public object Window => null; }

        public class Workspace
        {
            /// <summary>
            /// Gives null for every view name, where the host gives the named view of its window.
            /// </summary>
            public View GetView(string name) => null;
        }
    }

    public static class UIHelpers
    {
        /// <summary>The answer the user gives when asked to refresh upstream data.</summary>
        public static bool RefreshAnswer { get; set; } = true;
        public static bool ShouldPromptUserToRefreshContainers(object context, object options, IEnumerable<DataContainerReference> containers) => true;

        public static bool PromptToRefreshUpstreamData()
        {
            Console.WriteLine("Prompt: refresh upstream data? " + (RefreshAnswer ? "yes" : "no"));
            return RefreshAnswer;
        }
    }

    /// <summary>Watches the processes that add-ins start.</summary>
    public class ProcessMonitor
    {
        /// <summary>Makes the process raise Exited when it ends.</summary>
        public void RegisterExternalProcess(System.Diagnostics.Process process) => process.EnableRaisingEvents = true;
    }
}

namespace Ansys.Core.Commands
{
    using Ansys.Core.DataModel.ProjectSystem;

    public interface IGuiOperation { void Invoke(GuiOperationContext context); }
    public interface IGuiOperationContainer { void GuiItemCallBack(GuiInformationContext context); }

    public class GuiOperationContext
    {
        public GuiOperationContext(IProtectedContext context, View view) { CommandContext = context; View = view; }
        public IProtectedContext CommandContext { get; }
        public Project Project => CommandContext.Project;
        public View View { get; }
    }

    public class GuiInformationContext
    {
        public GuiInformationContext(IQueryContext context, View view) { QueryContext = context; View = view; }
        public IQueryContext QueryContext { get; }
        public View View { get; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public string Image { get; set; }
    }

    /// <summary>What the host hands an add-in when it loads its GUI: the GUI operations it finds.</summary>
    public class GuiDefineContext
    {
        private readonly Assembly caller;
        public GuiDefineContext(Assembly caller) { this.caller = caller; }
        public Dictionary<string, Type> Operations { get; } = new Dictionary<string, Type>();

        public void RegisterAllFromExecutingAssembly()
        {
            foreach (var type in caller.GetTypes().Where(t => t.GetCustomAttribute<GuiOperationAttribute>() != null))
                Operations[type.FullName] = type;
        }
    }

    public class Coordinate
    {
        public int Row { get; set; }
        public int Column { get; set; }
    }

    public static class IDManager
    {
        public static string GetAlphabeticLabelFromIndex(int index)
        {
            var label = "";
            for (index++; index > 0; index = (index - 1) / 26) label = (char)('A' + (index - 1) % 26) + label;
            return label;
        }

        public static string GetAlphabeticLabelFromCoordinate(Coordinate coordinate) => GetAlphabeticLabelFromIndex(coordinate.Column) + (coordinate.Row + 1);
    }

    public enum MessageBoxType { OK, OKCancel, YesNo }
    public enum DialogResult { OK, Cancel }

    public static class MessageBox
    {
        public static List<string> Shown { get; } = new List<string>();

        public static void Show(object owner, string text, string caption, MessageBoxType type)
        {
            Shown.Add(text);
            Console.WriteLine("MessageBox: " + text);
        }
    }

    public static class FileDialog
    {
        /// <summary>The path the user picks, as the journal set it; null cancels.</summary>
        public static string Answer { get; set; }

        public static DialogResult ShowOpenDialog(object owner, string directory, string filter, int index, out string filename)
        {
            filename = Answer;
            Console.WriteLine("FileDialog: " + (Answer ?? "cancelled"));
            return Answer == null ? DialogResult.Cancel : DialogResult.OK;
        }
    }

    public static class RecentlyUsedFilesManager
    {
        private static readonly Dictionary<string, string> last = new Dictionary<string, string>();
        public static string GetLastDirectory(string key) => last.TryGetValue(key, out var d) ? d : Environment.CurrentDirectory;
        public static void AddFile(string file, string key) => last[key] = System.IO.Path.GetDirectoryName(file);
    }
}
