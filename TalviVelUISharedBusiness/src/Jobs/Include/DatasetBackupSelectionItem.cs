/*
 * Selection item that refers to a dataset by id, read from and written to a SOAP selector with one
 * DatasetId spec.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Datasets;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  public class DatasetBackupSelectionItem : BackupSelectionItem
  {
    private const string DATASETID = "DATASETID";
    private DatasetReference datasetReference;

    /// <summary>
    /// Requires a non-null selector with at least one spec whose type string is exactly
    /// "DATASETID". The first spec's name becomes the dataset reference, and other specs are
    /// ignored.
    /// </summary>
    internal DatasetBackupSelectionItem(ObjectSelector objectSelector)
    {
      if(objectSelector == null) { throw new ArgumentNullException("objectSelector"); }

      if(objectSelector.specs == null || objectSelector.specs.Length == 0)
      {
        throw new ArgumentException("specs field cannot be empty or null");
      }

      var type = objectSelector.specs[0].type;
      if (type != DATASETID) { throw new ArgumentException("invalid spec type:" + type); }

      datasetReference = new DatasetReference(objectSelector.specs[0].name);
    }

    public DatasetBackupSelectionItem(DatasetReference datasetReference)
    {
      this.datasetReference = datasetReference;
    }

    public DatasetReference Reference
    {
      get { return datasetReference; }
    }

    /// <summary>
    /// Writes only the dataset id; no other spec data from the source selector is kept.
    /// </summary>
    internal override ObjectSelector ToSoapObject()
    {
      var so = new ObjectSelector();
      so.ReturnType = ObjectReturnType.ObjectID;

      so.specs = new[] {new ObjectSpec(ObjectType.DatasetId, datasetReference.Id)};
      return so;
    }
  }
}
