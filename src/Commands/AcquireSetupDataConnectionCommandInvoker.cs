using System;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class AcquireSetupDataConnectionCommandInvoker
    {
        public static Ansys.Core.Commands.Output<Guid> InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.DataReference Entity, string DataType)
        {
            var i = new AcquireSetupDataConnectionCommandInvoker();
            i.SetEntity(Entity);
            i.SetDataType(DataType);
            var ConnectionKey = new Ansys.Core.Commands.Output<Guid>();
            i.SetConnectionKey(ConnectionKey);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(AcquireSetupDataConnectionCommandInvoker.Name, i._args);
            return ConnectionKey;
        }
        public static Guid InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.DataReference Entity, string DataType)
        {
            var i = new AcquireSetupDataConnectionCommandInvoker();
            i.SetEntity(Entity);
            i.SetDataType(DataType);
            var ConnectionKey = new Ansys.Core.Commands.Output<Guid>();
            i.SetConnectionKey(ConnectionKey);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(AcquireSetupDataConnectionCommandInvoker.Name, i._args).Wait();
            return ConnectionKey.Get();
        }

        public static AcquireSetupDataConnectionCommandInvoker Create()
        {
            return new AcquireSetupDataConnectionCommandInvoker();
        }

        public static string Name="AcquireSetupDataConnectionCommand";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public AcquireSetupDataConnectionCommandInvoker SetEntity( Ansys.Core.DataModel.DataReference Entity)
        {
            _args[@"Entity"] = Entity;
            return this;
        }
        public AcquireSetupDataConnectionCommandInvoker SetDataType(string DataType)
        {
            _args[@"DataType"] = DataType;
            return this;
        }
        public AcquireSetupDataConnectionCommandInvoker SetConnectionKey( object ConnectionKey)
        {
            _args[@"ConnectionKey"] = ConnectionKey;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(AcquireSetupDataConnectionCommandInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(AcquireSetupDataConnectionCommandInvoker.Name, _args);
        }
    }
}
