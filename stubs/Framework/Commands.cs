// Stand-in for the host framework's command system: contexts, command and query registration,
// invocation by object or by name with [Parameter] binding, and the host's command helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.ProgressMonitoring;

namespace Ansys.Core.ProgressMonitoring
{
    public interface IProgressMonitor { }
}

namespace Ansys.Core.Commands
{
    using Project = Ansys.Core.DataModel.ProjectSystem.Project;

    public interface ICommandBase { }
    public interface ICommand : ICommandBase { void Execute(IFullContext context); }
    public interface IQuery : ICommandBase { void Execute(IQueryContext context); }

    public interface IReadLockContainer { IDisposable ContainerReadLock(DataContainerReference container); }
    public interface IWriteLockContainer { IDisposable ContainerWriteLock(DataContainerReference container); }

    public interface IQueryContext : IReadLockContainer
    {
        Project Project { get; }
        CommandAsyncResult InvokeAsync(string name, ArgumentDictionary arguments);
        CommandAsyncResult InvokeAsync(ICommandBase command);
        CommandAsyncResult InvokeAsync(InvokeConfiguration configuration, ICommandBase command);
        CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, ICommandBase command);
        T GetProperty<T>(DataReference reference, string name);
        IEnumerable<DataReference> GetDataReferencesByType(DataContainerReference container, string type);
        void InvokeMethodAndWait(DataReference entity, string method, ArgumentDictionary arguments);
        void InvokeMethodAndWait(DataContainerReference container, string method, ArgumentDictionary arguments);
    }

    public interface IProtectedContext : IQueryContext, IWriteLockContainer
    {
        void PretendToInvoke(ICommandBase command);
    }

    public interface IFullContext : IProtectedContext
    {
        IFullContext RootContext { get; }
        void SetProperty<T>(DataReference reference, string name, T value);
        void InvokeOperationAsync(string name, Action operation);
        void InvokeWithValidArgs(string name, ArgumentDictionary arguments);
    }

    /// <summary>The one context of the stand-in host: everything runs at once, in process.</summary>
    public class HostContext : IFullContext
    {
        private readonly System.Threading.Thread hostThread = System.Threading.Thread.CurrentThread;

        public HostContext(Project project, CommandManager commands) { Project = project; Commands = commands; project.Context = this; }

        /// <summary>Runs an action: at once on the host's thread; from another thread (such as the one that
        /// receives the ACP process's notifications) it is queued, as the host queues asynchronous calls.</summary>
        public CommandAsyncResult Dispatch(Action action)
        {
            if (System.Threading.Thread.CurrentThread == hostThread) { action(); return CommandAsyncResult.Done; }
            return new CommandAsyncResult(System.Threading.Tasks.Task.Run(action));
        }

        public Project Project { get; }
        public CommandManager Commands { get; }
        /// <summary>The host whose context this is.</summary>
        internal Ansys.Core.Addins.Host Host { get; set; }
        public IFullContext RootContext => this;
        /// <summary>Commands pretended to be invoked, as the journal records them.</summary>
        public List<ICommandBase> Journal { get; } = new List<ICommandBase>();

        public CommandAsyncResult InvokeAsync(string name, ArgumentDictionary arguments) => Dispatch(() => Commands.Invoke(this, name, arguments));
        public CommandAsyncResult InvokeAsync(ICommandBase command) => Dispatch(() => Commands.Run(this, command));
        public CommandAsyncResult InvokeAsync(InvokeConfiguration configuration, ICommandBase command) => InvokeAsync(command);
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, ICommandBase command) => InvokeAsync(command);
        public void InvokeWithValidArgs(string name, ArgumentDictionary arguments) => Commands.Invoke(this, name, arguments);
        public void PretendToInvoke(ICommandBase command) => Journal.Add(command);
        public void InvokeOperationAsync(string name, Action operation) => operation();

        public void InvokeMethodAndWait(DataReference entity, string method, ArgumentDictionary arguments)
        {
            arguments = arguments ?? new ArgumentDictionary();
            arguments["Entity"] = entity;
            Commands.Invoke(this, Commands.FindMethod(entity, method), arguments);
        }

        /// <summary>Runs a method of a container, as registered by its owner.</summary>
        public void InvokeMethodAndWait(DataContainerReference container, string method, ArgumentDictionary arguments) =>
            Commands.Invoke(this, Commands.FindContainerMethod(container, method), arguments ?? new ArgumentDictionary());

        public T GetProperty<T>(DataReference reference, string name) => reference.GetProperty<T>(this, name);
        public void SetProperty<T>(DataReference reference, string name, T value) => reference.SetProperty(this, name, value);
        public IEnumerable<DataReference> GetDataReferencesByType(DataContainerReference container, string type) => Project.GetDataReferencesByType(container, type);
        public IDisposable ContainerReadLock(DataContainerReference container) => new Lock();
        public IDisposable ContainerWriteLock(DataContainerReference container) => new Lock();
    }

    /// <summary>The context of the command being run, for code that is handed none.</summary>
    public static class CurrentContext
    {
        private static HostContext current;
        /// <summary>The host's own context, for code that runs outside any command (such as notification handlers).</summary>
        public static HostContext Root { get; set; }
        public static HostContext Context { get => current ?? Root; set => current = value; }
        public static IFullContext AsCommandContext => Context;
        public static IQueryContext AsQueryContext => Context;
        public static IFullContext AsWriteContext => Context;
    }

    /// <summary>Knows every [Command] and [Query] by name and runs them.</summary>
    public class CommandManager
    {
        private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();

        public void RegisterAllFromAssembly(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => !t.IsAbstract))
            {
                var command = type.GetCustomAttribute<CommandAttribute>();
                if (command == null) continue;
                var name = command.Name ?? type.Name;
                commands[name] = type;
                if (!commands.ContainsKey(type.Name)) commands[type.Name] = type;
                var ns = command.Namespace;
                if (!string.IsNullOrEmpty(ns)) commands[ns + "." + name] = type;
            }
        }

        public void UnregisterAllFromAssembly(Assembly assembly)
        {
            foreach (var key in commands.Where(c => c.Value.Assembly == assembly).Select(c => c.Key).ToList()) commands.Remove(key);
        }

        private readonly Dictionary<(string, string), Type> containerMethods = new Dictionary<(string, string), Type>();

        /// <summary>Makes a command a method of every container of a type, as the owner of that type does.</summary>
        public void RegisterContainerMethod(string containerType, string method, Type command) => containerMethods[(containerType, method)] = command;

        internal Type FindContainerMethod(DataContainerReference container, string method) =>
            containerMethods.TryGetValue((container.Type, method), out var type) ? type : throw new InvalidOperationException("No method " + method + " on container type " + container.Type);

        /// <summary>Whether the creating command of that name makes containers of the type.</summary>
        public bool Creates(string name, string containerType) =>
            commands.TryGetValue(name, out var type) && type.GetProperty("ContainerType")?.GetValue(Activator.CreateInstance(type)) as string == containerType;

        internal Type FindMethod(DataReference entity, string method) =>
            entity.Target.GetType().GetCustomAttributes<DataEntityMethodAttribute>().FirstOrDefault(a => a.MethodName == method)?.Command
            ?? throw new InvalidOperationException("No method " + method + " on entity type " + entity.Type);

        public void Invoke(HostContext context, string name, ArgumentDictionary arguments)
        {
            if (!commands.TryGetValue(name, out var type)) throw new InvalidOperationException("No command or query named " + name);
            Invoke(context, type, arguments);
        }

        /// <summary>Creates the command, binds its [Parameter] members from the arguments, runs it,
        /// and hands the return values back through the Output objects of the arguments.</summary>
        public void Invoke(HostContext context, Type type, ArgumentDictionary arguments)
        {
            var command = (ICommandBase)Activator.CreateInstance(type);
            foreach (var member in ParameterMembers(type))
            {
                var attribute = member.GetCustomAttribute<ParameterAttribute>();
                var memberType = PropertyValues.MemberType(member);
                object value;
                if (arguments != null && arguments.TryGetValue(member.Name, out var given) && given != null)
                    value = memberType.IsInstanceOfType(given) ? given : PropertyValues.Convert(given, memberType);
                else if (attribute.Default != null)
                    value = PropertyValues.Convert(attribute.Default, memberType);
                else if (IsOutput(memberType))
                    value = Activator.CreateInstance(memberType);
                else
                    continue;
                if (arguments != null && IsOutput(memberType)) arguments[member.Name] = value;
                if (member is FieldInfo f) f.SetValue(command, value); else ((PropertyInfo)member).SetValue(command, value);
            }
            Run(context, command);
        }

        public void Run(HostContext context, ICommandBase command)
        {
            var previous = CurrentContext.Context;
            CurrentContext.Context = context;
            try
            {
                if (command is ICommand c) c.Execute(context);
                else ((IQuery)command).Execute(context);
            }
            finally { CurrentContext.Context = previous; }
        }

        private static bool IsOutput(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Output<>);

        private static IEnumerable<MemberInfo> ParameterMembers(Type type) =>
            type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m is FieldInfo || (m is PropertyInfo p && p.CanWrite)) && m.GetCustomAttribute<ParameterAttribute>() != null)
                .GroupBy(m => m.Name).Select(g => g.First());
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CommandAttribute : Attribute
    {
        public CommandAttribute() { }
        public CommandAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Namespace { get; set; }
        public ExposureLevel Exposure { get; set; }
    }

    /// <summary>A query: a command that only reads.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class QueryAttribute : CommandAttribute
    {
        public QueryAttribute(string name) : base(name) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, Inherited = true)]
    public class ParameterAttribute : Attribute
    {
        public bool IsReturnValue { get; set; }
        public bool IsOptional { get; set; }
        public object Default { get; set; }
    }

    public class ArgumentDictionary : Dictionary<string, object>
    {
    }

    /// <summary>The result of an invocation: done at once on the host's thread, else a queued task.</summary>
    public class CommandAsyncResult
    {
        internal static readonly CommandAsyncResult Done = new CommandAsyncResult(null);
        private readonly System.Threading.Tasks.Task task;
        internal CommandAsyncResult(System.Threading.Tasks.Task task) { this.task = task; }
        public void Wait() => task?.GetAwaiter().GetResult();
    }

    public class InvokeConfiguration
    {
        public bool WillBeWaitedFor { get; set; }
        public IProgressMonitor ProgressMonitor { get; set; }
        public InvokeConfiguration Clone() => (InvokeConfiguration)MemberwiseClone();
    }

    /// <summary>A return value of a command, set by the command and read by its caller.</summary>
    public class Output<T>
    {
        private T value;
        public T Get() => value;
        public T GetOnceSet() => value;
        public void Set(T newValue) => value = newValue;
        public void SetIfNotNull(T newValue) { if (newValue != null) Set(newValue); }
    }

    public static class Output
    {
        public static void SetIfNotNull<T>(Output<T> output, T value) => output?.Set(value);
    }

    /// <summary>A command split into argument validation and execution.</summary>
    public abstract class CommandHelper : ICommand
    {
        /// <summary>The upstream containers, by data type, that changed since this container last took their data.</summary>
        public static class GetModifiedUpstreamContainersQuery
        {
            public static void InvokeAndWait(IQueryContext context, DataContainerReference container, Output<Ansys.ProjectSchematic.SourceContainerDictionary> modified)
            {
                var result = new Ansys.ProjectSchematic.SourceContainerDictionary();
                foreach (var pair in Ansys.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, container))
                {
                    var changed = pair.Value.Where(source => context.Project.TakeChange(container, source)).ToList();
                    if (changed.Count > 0) result[pair.Key] = changed;
                }
                modified?.Set(result);
            }
        }

        public static class GetSystemPropertiesForContainerInvoker
        {
            public static Ansys.ProjectSchematic.SystemPropertyDictionary InvokeAndWait(IQueryContext context, DataContainerReference container) =>
                Ansys.Core.FileManagement.Queries.GetSystemPropertiesForContainerQuery.InvokeAndWait(context, container);
        }

        public virtual void ValidateArguments(IFullContext context) { }
        public abstract void ExecuteCommand(IFullContext context);

        public void Execute(IFullContext context)
        {
            ValidateArguments(context);
            ExecuteCommand(context);
        }
    }

    /// <summary>An error whose message is meant for the user.</summary>
    public class UserReadableFailureException : Exception
    {
        public UserReadableFailureException(string message) : base(message) { }
        public bool IncludeCallStack { get; private set; } = true;
        public DataContainerReference DataContainerReference { get; private set; }
        public Ansys.Core.Messaging.MessageType MessageType { get; private set; } = Ansys.Core.Messaging.MessageType.Error;
        public UserReadableFailureException SetIncludeCallStack(bool include) { IncludeCallStack = include; return this; }
        public UserReadableFailureException SetContext(object context) => this;
        public UserReadableFailureException SetDataContainerReference(DataContainerReference container) { DataContainerReference = container; return this; }
        public UserReadableFailureException SetMessageType(Ansys.Core.Messaging.MessageType type) { MessageType = type; return this; }
    }

    public static class ListOperations
    {
        public static bool IsEmpty<T>(IEnumerable<T> items) => Ansys.Utilities.HostExtensions.IsEmpty(items);
        public static T First<T>(IEnumerable<T> items) => items.First();
        public static T TryFirst<T>(IEnumerable<T> items) => Ansys.Utilities.HostExtensions.TryFirst(items);
    }
}

namespace Ansys.Core.Messaging
{
    public enum MessageType { Error, ErrorClosed, Info, Information, Warning }
}
