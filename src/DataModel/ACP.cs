/*
 * Holds the state of two Ansys data-model entities, a results object and a setup object, plus a
 * small error accumulator. Each entity keeps its data in public fields whose Spec attributes set
 * exposure, access and defaults. Each constructor sets transfer references to null, lists to empty
 * and flags to their starting values. Both entities override the persistence hooks so that
 * ShouldBackup is written as true on save and forced back to true after load. ErrorPair holds a
 * boolean flag and a message string, readable separately or as one KeyValuePair, and AddError
 * joins messages with newlines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ansys.Core.Annotation;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.Project;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.Project.DataObjects;
using Ansys.Core.DataSpecs;
using Ansys.Core.DataSpecs.Engine;
using Ansys.Core.Extensibility;
using Ansys.Core.Settings;
using Ansys.ProjectSchematic.DataModel;
using Ansys.UI.Toolkit;
using Ansys.Utilities.Collections;
using Ansys.ATK.AddInDevTools;
using Ansys.Core.Util;
using Ansys.Core.Util.EntityModel;

namespace ACP.DataModel
{
  [Ansys.Core.DataModel.DataEntity("ResultsDataObject")]
  public class ResultsDataObject : DataObject
  {
    #region Constructors

    /// <summary>
    /// Lists start empty rather than null, so code can call Add or iterate on them as soon as the
    /// object is created. The single DataReference fields start null and mean "not yet linked".
    /// </summary>
    public ResultsDataObject(String name, DataObjectContainer container) :
        base(name, container)
    {
        EngineeringDataTransfer = null;
        GeometryDataTransfers = new List<DataReference>();
        ExternalGeometryDataTransfers = new List<DataReference>();
        ModelDataTransfer = null;
        ResultsDataTransfers = new List<DataReference>();
        ResultContainerNames = new List<string>();
        ACPFileReference = null;
        ACPPreFileReference = null;
        ACPImportedPreFileReference = null;
        ShouldBackup = true;
        GeometryIs2D = false;
        ErrorDetected = ErrorState.NoError;
        StartACPExecuted = false;
        OutputsGenerated = false;
        // Only the outer list is created here; it holds no inner lists until something adds them,
        // so any inner list must be created before use.
        AcpRenumberingInformation = new List<List<DataReference>>();
    }

    #endregion

    #region Properties		

    /// <summary>
    /// The label gives the unit as seconds and the default as 90. IsParameterizable is false, so
    /// this value can't be driven as a project parameter. The constructor doesn't assign it.
    /// </summary>
    [Spec(Label = "Editor Startup Timeout (s)", Group = "Process Management",
          Default = 90,
          Exposure = ExposureLevel.Normal,
          Access = SpecAccess.ReadWrite,
          IsParameterizable = false)]
    public int StartupTimeout;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference EngineeringDataTransfer;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public List<DataReference> GeometryDataTransfers;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public List<DataReference> ExternalGeometryDataTransfers;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ModelDataTransfer;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public List<DataReference> ResultsDataTransfers;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public List<String> ResultContainerNames;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ACPFileReference;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ACPPreFileReference;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ACPImportedPreFileReference;

    /// <summary>
    /// Whatever value this field held before a save, the persistence overrides below make it true
    /// again after a load.
    /// </summary>
    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output, Default=true)]
    public bool ShouldBackup;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public bool GeometryIs2D;

    [Spec(Exposure = ExposureLevel.Advanced,
         Usage = SpecUsage.Output)]
    public ErrorState ErrorDetected;

    [Spec(Exposure = ExposureLevel.Advanced,
         Usage = SpecUsage.Output)]
    public bool StartACPExecuted;

    [Spec(Exposure = ExposureLevel.Advanced,
         Usage = SpecUsage.Output, Default = false)]
    public bool OutputsGenerated;

    [Spec(Exposure = ExposureLevel.Advanced,
         Usage = SpecUsage.Output)]
    public List<List<DataReference>> AcpRenumberingInformation;
    #endregion

    /// <summary>
    /// Writes the constant true under the key "ShouldBackup", not the field's current value, and
    /// adds it before the base class writes its own pairs.
    /// </summary>
    public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) {
      dataPairs.Add("ShouldBackup", true);
      base.AugmentPersistedData(dataPairs, context);
    }

    /// <summary>
    /// The base call runs first and the assignment after it, so any value the base restored is
    /// overwritten. Every loaded object therefore has ShouldBackup set to true.
    /// </summary>
    public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) {
      base.ProcessAugmentedPersistedData(dataPairs, context);
      ShouldBackup = true;
    }
  }


  [Ansys.Core.DataModel.DataEntity("SetupDataObject",
      Exposure = ExposureLevel.Normal,
            ContainerTypes="ACP.Addin:SetupContainer")]
  public class SetupDataObject : DataObject
  {
    #region Constructors

    /// <summary>
    /// Mirrors the results constructor but also sets IsCoupled, ModifyStateOnDownstreamConnection
    /// and ACPMode. ModelDataUnitSystem, LoadModelGeometry and AllowRenumbering are not assigned
    /// here.
    /// </summary>
    public SetupDataObject(String name, DataObjectContainer container) :
            base(name, container)
        {
        IsCoupled = false;
        EngineeringDataTransfer = null;
        GeometryDataTransfers = new List<DataReference>();
        ModelDataTransfer = null;
        ModelEnhancementData = null;
        ACPFileReference = null;
        ACPPreFileReference = null;
        CDBTransfers = new List<DataReference>();
        ShouldBackup = true;
        GeometryIs2D = false;
        ErrorDetected = ErrorState.NoError;
        StartACPExecuted = false;
        OutputsGenerated = false;
        ModifyStateOnDownstreamConnection = true;
      // Starts in Pre mode, which matches the Default given in this field's Spec attribute.
      ACPMode = ACPMode.Pre; 
    }

    #endregion

    #region Properties		

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public bool IsCoupled; 

    [Spec(Exposure = ExposureLevel.Advanced,
      Usage = SpecUsage.Output)]
    public DataReference EngineeringDataTransfer;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public List<DataReference> GeometryDataTransfers;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ModelDataTransfer;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public string ModelDataUnitSystem;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ModelEnhancementData;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ACPFileReference;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public DataReference ACPPreFileReference;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public List<DataReference> CDBTransfers;

    /// <summary>
    /// Editable by the user, with a default of false. The constructor leaves it unset.
    /// </summary>
    [Spec(Label = "Load Model Geometry", Group = "Geometry", Default = false,
                  Exposure = ExposureLevel.Normal,
                  Access = SpecAccess.ReadWrite)]
    public bool LoadModelGeometry;

    /// <summary>
    /// This field is both ReadWrite and an Output, so the user can edit it and other code can read
    /// it as a result. Its default is true.
    /// </summary>
    [Spec(Label = "Allow Renumbering", Group = "Solid Models", Default = true,
                  Exposure = ExposureLevel.Normal,
                  Access = SpecAccess.ReadWrite,
                  Usage = SpecUsage.Output)]
    public bool AllowRenumbering;
            
    [Spec(Label = "Editor Startup Timeout (s)", Group = "Process Management",
                  Default = 90,
                  Exposure = ExposureLevel.Normal,
                  Access = SpecAccess.ReadWrite,
                  IsParameterizable = false)]
    public int StartupTimeout;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output, Default = true)]
    public bool ShouldBackup;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public bool GeometryIs2D;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output, Default = ErrorState.NoError)]
    public ErrorState ErrorDetected;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output)]
    public bool StartACPExecuted;

    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output, Default=false)]
    public bool OutputsGenerated;

    /// <summary>
    /// Defaults to true both in the Spec attribute and in the constructor.
    /// </summary>
    [Spec(Exposure = ExposureLevel.Advanced,
        Usage = SpecUsage.Output, Default=true)]
    public bool ModifyStateOnDownstreamConnection;

      [Spec(Exposure = ExposureLevel.Advanced,
          Usage = SpecUsage.Output,  Default=ACPMode.Pre)]
    public ACPMode ACPMode;
    #endregion

    /// <summary>
    /// Same pattern as the results object: the key is always written with the constant true.
    /// </summary>
    public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) {
      dataPairs.Add("ShouldBackup", true);
      base.AugmentPersistedData(dataPairs, context);
    }

    /// <summary>
    /// The base class restores its data first, then ShouldBackup is forced to true.
    /// </summary>
    public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) {
      base.ProcessAugmentedPersistedData(dataPairs, context);
      ShouldBackup = true;
    }

  }

  #region ErrorPair
  /// <summary>
  /// A mutable pair of an error flag and an accumulated message. The flag and the text are
  /// independent: adding text never sets the flag.
  /// </summary>
  public class ErrorPair  {
    private bool _errorKey;
    private string _errorString;
    /// <summary>
    /// The message starts as an empty string rather than null, so the first AddError call adds no
    /// leading newline.
    /// </summary>
    public ErrorPair() {
      _errorKey  = false;
      _errorString = String.Empty;
    }
    /// <summary>
    /// The value may be null. AddError treats null like empty, and null plus "x" gives "x".
    /// </summary>
    public ErrorPair(bool key, string value) {
      _errorKey  = key;
      _errorString  = value;
    }
    public bool Key
    {
      get { return _errorKey; }
      set { _errorKey = value; }
    }

    public string Value {
      get { return _errorString; }
      set { _errorString  = value; }
    }

    /// <summary>
    /// The getter builds a new KeyValuePair on each read, and KeyValuePair is an immutable struct,
    /// so the returned pair is a snapshot that can't change this object. The setter copies both
    /// parts at once.
    /// </summary>
    public KeyValuePair<bool, string> Error
    {
      get { return new KeyValuePair<bool, string>(_errorKey, _errorString); }
      set 
      {
        _errorKey = value.Key; 
        _errorString = value.Value; 
      }
    }

    /// <summary>
    /// Appends a message and puts a newline before it only if text already exists. For example, ""
    /// then "a" gives "a", and then "b" gives "a\nb". Key is left unchanged, so a caller that wants
    /// to mark an error must set it separately.
    /// </summary>
    public void AddError(string error)
    {
      if (!String.IsNullOrEmpty(_errorString))
        {
            _errorString += "\n";
        }
        _errorString += error;
    }

  }
  #endregion
}
