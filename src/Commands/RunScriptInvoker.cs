using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class RunScriptInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, string ScriptPath)
        {
            var i = new RunScriptInvoker();
            i.SetContainer(Container);
            i.SetScriptPath(ScriptPath);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RunScriptInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, string ScriptPath)
        {
            var i = new RunScriptInvoker();
            i.SetContainer(Container);
            i.SetScriptPath(ScriptPath);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RunScriptInvoker.Name, i._args).Wait();
        }

        public static RunScriptInvoker Create()
        {
            return new RunScriptInvoker();
        }

        public static string Name="RunScript";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public RunScriptInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        public RunScriptInvoker SetScriptPath(string ScriptPath)
        {
            _args[@"ScriptPath"] = ScriptPath;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RunScriptInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RunScriptInvoker.Name, _args);
        }
    }
}
