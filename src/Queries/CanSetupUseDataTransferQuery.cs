#pragma warning disable 109

using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Ansys.Core;
using ParameterAttribute = Ansys.Core.Commands.ParameterAttribute;
using Query = Ansys.Core.Commands.QueryAttribute;

namespace ACP.Queries
{
  /// <summary>
  /// Provides capability to setup transfers.
  /// </summary>
  [Query("CanSetupUseDataTransferQuery")]
  public class CanSetupUseDataTransferQuery : global::Ansys.Core.Commands.IQuery
  {
    /// <summary>
    /// Defines IQuery's Execute method. This method is called by the host
    /// when the Query is to be executed asynchronously.
    /// </summary>
    /// <param name="context">The information necessary to run the
    /// query in the host environment.</param>
    public void Execute(global::Ansys.Core.Commands.IQueryContext context)
    {
      List<string> outDataTypes = new List<string>();
      if (TransferDataTypes != null)
      {
        outDataTypes.AddRange(TransferDataTypes);
      }

      if (outDataTypes.Contains("Geometry"))
      {
        if (SourceComponentTemplate.Name.Equals("GeometryCellTemplate") == false)
        {
          outDataTypes.Remove("Geometry");
        }
      }

      global::Ansys.Core.Commands.Output.SetIfNotNull(CanUseDataTypes, outDataTypes);
    }

    /// <summary>
    /// Creates a new command using the center-most interface currently in
    /// use and begins running it.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::Ansys.Core.Commands.Output<List<string>> InvokeAsync(global::Ansys.Core.Commands.IQueryContext context, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      context.InvokeAsync(command);
      return output;
    }

    /// <summary>
    /// Creates a new command using the center-most interface currently in
    /// use, runs the command, and waits for it to execute and return its
    /// result.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::System.Collections.Generic.List<string> InvokeAndWait(global::Ansys.Core.Commands.IQueryContext context, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      var invokeConfiguration = new global::Ansys.Core.Commands.InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, command).Wait();
      return output.Get();
    }

    /// <summary>
    /// Creates a new command using the center-most interface currently in
    /// use and begins running it.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::Ansys.Core.Commands.Output<List<string>> InvokeAsync(global::Ansys.Core.Commands.IQueryContext context, global::Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      context.InvokeAsync(progressMonitor, command);
      return output;
    }

    /// <summary>
    /// Creates a new command using the center-most interface currently in
    /// use, runs the command, and waits for it to execute and return its
    /// result.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::System.Collections.Generic.List<string> InvokeAndWait(global::Ansys.Core.Commands.IQueryContext context, global::Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      var invokeConfiguration = new global::Ansys.Core.Commands.InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      invokeConfiguration.ProgressMonitor = progressMonitor;
      context.InvokeAsync(invokeConfiguration, command).Wait();
      return output.Get();
    }

    /// <summary>
    /// Creates a new command using the center-most interface currently in
    /// use and begins running it.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::Ansys.Core.Commands.Output<List<string>> InvokeAsync(global::Ansys.Core.Commands.IQueryContext context, global::Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      context.InvokeAsync(invokeConfiguration, command);
      return output;
    }

    /// <summary>
    /// Creates a new command using the center-most interface currently in
    /// use, runs the command, and waits for it to execute and return its
    /// result.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::System.Collections.Generic.List<string> InvokeAndWait(global::Ansys.Core.Commands.IQueryContext context, global::Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, command).Wait();
      return output.Get();
    }

    /// <summary>
    /// Creates a new command using the highest-level command context
    /// available and begins running it.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::Ansys.Core.Commands.Output<List<string>> InvokeAsync(global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      global::Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
      return output;
    }

    /// <summary>
    /// Creates a new command using the highest-level command context
    /// available, runs the command, and waits for it to execute and return
    /// its result.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::System.Collections.Generic.List<string> InvokeAndWait(global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      var invokeConfiguration = new global::Ansys.Core.Commands.InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      global::Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
      return output.Get();
    }

    /// <summary>
    /// Creates a new command using the highest-level command context
    /// available and begins running it.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::Ansys.Core.Commands.Output<List<string>> InvokeAsync(global::Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      global::Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
      return output;
    }

    /// <summary>
    /// Creates a new command using the highest-level command context
    /// available, runs the command, and waits for it to execute and return
    /// its result.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static global::System.Collections.Generic.List<string> InvokeAndWait(global::Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      global::Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
      return output.Get();
    }

    /// <summary>
    /// Creates a new instance of the command.  This is useful for cases where
    /// the command needs to be run later or reused.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static CanSetupUseDataTransferQuery Create()
    {
      return new CanSetupUseDataTransferQuery();
    }

    /// <summary>
    /// Creates a new instance of the command with specified values.
    /// This is useful for cases where the command needs to be run later or
    /// reused.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static CanSetupUseDataTransferQuery Create(global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      return command;
    }

    /// <summary>
    /// Creates a new instance of the command with specified values.
    /// This is useful for cases where the command needs to be run later or
    /// reused.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static CanSetupUseDataTransferQuery Create(global::Ansys.Core.DataModel.DataReference SourceComponentTemplate, global::Ansys.Core.DataModel.DataReference TargetComponentTemplate, string TransferName, global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties, global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties, System.Collections.Generic.IEnumerable<string> TransferDataTypes)
    {
      var command = new CanSetupUseDataTransferQuery();
      command.SetSourceComponentTemplate(SourceComponentTemplate);
      command.SetTargetComponentTemplate(TargetComponentTemplate);
      command.SetTransferName(TransferName);
      command.SetSourceSystemProperties(SourceSystemProperties);
      command.SetTargetSystemProperties(TargetSystemProperties);
      command.SetTransferDataTypes(TransferDataTypes);
      var output = new global::Ansys.Core.Commands.Output<List<string>>();
      command.SetCanUseDataTypes(output);
      return command;
    }

    /// <summary>
    /// Sets the arguments of this instance to the specified values.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public CanSetupUseDataTransferQuery SetSourceComponentTemplate(global::Ansys.Core.DataModel.DataReference new_SourceComponentTemplate)
    {
      SourceComponentTemplate = new_SourceComponentTemplate;
      _arguments_.Add("SourceComponentTemplate");
      return this;
    }

    /// <summary>
    /// Sets the arguments of this instance to the specified values.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public CanSetupUseDataTransferQuery SetTargetComponentTemplate(global::Ansys.Core.DataModel.DataReference new_TargetComponentTemplate)
    {
      TargetComponentTemplate = new_TargetComponentTemplate;
      _arguments_.Add("TargetComponentTemplate");
      return this;
    }

    /// <summary>
    /// Sets the arguments of this instance to the specified values.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public CanSetupUseDataTransferQuery SetTransferName(string new_TransferName)
    {
      TransferName = new_TransferName;
      _arguments_.Add("TransferName");
      return this;
    }

    /// <summary>
    /// Sets the arguments of this instance to the specified values.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public CanSetupUseDataTransferQuery SetSourceSystemProperties(global::Ansys.ProjectSchematic.SystemPropertyDictionary new_SourceSystemProperties)
    {
      SourceSystemProperties = new_SourceSystemProperties;
      _arguments_.Add("SourceSystemProperties");
      return this;
    }

    /// <summary>
    /// Sets the arguments of this instance to the specified values.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public CanSetupUseDataTransferQuery SetTargetSystemProperties(global::Ansys.ProjectSchematic.SystemPropertyDictionary new_TargetSystemProperties)
    {
      TargetSystemProperties = new_TargetSystemProperties;
      _arguments_.Add("TargetSystemProperties");
      return this;
    }

    /// <summary>
    /// Sets the arguments of this instance to the specified values.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public CanSetupUseDataTransferQuery SetTransferDataTypes(System.Collections.Generic.IEnumerable<string> new_TransferDataTypes)
    {
      TransferDataTypes = new_TransferDataTypes;
      _arguments_.Add("TransferDataTypes");
      return this;
    }

    /// <summary>
    /// Sets the arguments of this instance to the specified values.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public CanSetupUseDataTransferQuery SetCanUseDataTypes(global::Ansys.Core.Commands.Output<List<string>> new_CanUseDataTypes)
    {
      CanUseDataTypes = new_CanUseDataTypes;
      _arguments_.Add("CanUseDataTypes");
      return this;
    }

    /// <summary>
    /// Executes the command in the specified context and waits for it to
    /// return.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public global::System.Collections.Generic.List<string> InvokeAndWait(global::Ansys.Core.Commands.IQueryContext context)
    {
      if (CanUseDataTypes == null)
      {
        this.SetCanUseDataTypes(new global::Ansys.Core.Commands.Output<List<string>>());
      }
      context.InvokeAsync(this).Wait();
      return CanUseDataTypes.Get();
    }

    /// <summary>
    /// Begins executing this command in the specified context and returns
    /// an Output that will be populated once the command completes.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public global::Ansys.Core.Commands.Output<List<string>> InvokeAsync(global::Ansys.Core.Commands.IQueryContext context)
    {
      if (CanUseDataTypes == null)
      {
        this.SetCanUseDataTypes(new global::Ansys.Core.Commands.Output<List<string>>());
      }
      context.InvokeAsync(this);
      return CanUseDataTypes;
    }

    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public System.Collections.Generic.List<string> InvokeAndWait(global::Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Ansys.Core.Commands.IQueryContext context)
    {
      if (CanUseDataTypes == null)
      {
        this.SetCanUseDataTypes(new global::Ansys.Core.Commands.Output<List<string>>());
      }
      context.InvokeAsync(progressMonitor, this).Wait();
      return CanUseDataTypes.Get();
    }

    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public global::Ansys.Core.Commands.Output<List<string>> InvokeAsync(global::Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Ansys.Core.Commands.IQueryContext context)
    {
      if (CanUseDataTypes == null)
      {
        this.SetCanUseDataTypes(new global::Ansys.Core.Commands.Output<List<string>>());
      }
      context.InvokeAsync(progressMonitor, this);
      return CanUseDataTypes;
    }

    /// <summary>
    /// Specifies which arguments of this instance are set to specific values
    /// after initialization.  By default all arguments are assumed to be
    /// specified if not changed by script engine users. Setting this gives 
    /// script engine users more control.
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
    {
      get
      {
        return _argumentsList_;
      }
      set
      {
        _argumentsList_ = new System.Collections.Generic.List<string>(value);
      }
    }

    #region Private members
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _arguments_
    {
      get
      {
        if (_argumentsList_ == null)
        {
          _argumentsList_ = new System.Collections.Generic.List<string>();
        }
        return _argumentsList_;
      }
    }

    [ParameterAttribute]
    public global::Ansys.Core.DataModel.DataReference SourceComponentTemplate;

    [ParameterAttribute]
    public global::Ansys.Core.DataModel.DataReference TargetComponentTemplate;

    [ParameterAttribute(IsOptional = true)]
    public string TransferName;

    [ParameterAttribute]
    public global::Ansys.ProjectSchematic.SystemPropertyDictionary SourceSystemProperties;

    [ParameterAttribute]
    public global::Ansys.ProjectSchematic.SystemPropertyDictionary TargetSystemProperties;

    [ParameterAttribute]
    public System.Collections.Generic.IEnumerable<string> TransferDataTypes;

    [ParameterAttribute(IsReturnValue = true)]
    public global::Ansys.Core.Commands.Output<List<string>> CanUseDataTypes;

    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_ = false;

    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _argumentsList_;

    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName == "SourceComponentTemplate")
      {
        return "The cource component reference.";
      }

      if (paramName == "TargetComponentTemplate")
      {
        return "The target component reference.";
      }

      if (paramName == "TransferName")
      {
        return "The name of the transfer type.";
      }

      if (paramName == "SourceSystemProperties")
      {
        return "A list of the source system properties.";
      }

      if (paramName == "TargetSystemProperties")
      {
        return "A list of the target system properties.";
      }

      if (paramName == "TransferDataTypes")
      {
        return "The transfer data types";
      }

      if (paramName == "CanUseDataTypes")
      {
        return "True if the transfer is allowed otherwise false.";
      }

      return null;
    }
    #endregion
  }
}

#pragma warning restore 109
