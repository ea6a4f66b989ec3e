/*
 * Selection item for files, directories, VMs and other object types, mapped field by field to and
 * from a SOAP ObjectSelector. Only the first spec and the first container spec are used, and
 * DisplayContainer starts out equal to the start location. Equals compares the runtime type and
 * seven fields, and GetHashCode combines the same seven.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  [Serializable]
  public class NormalBackupSelectionItem : BackupSelectionItem
  {
    private string internalName;
    public string DisplayContainer { get; set; }
    public string DisplayName { get; set; }
    public string StartLocation { get; set; }
    public string ContainerFilter { get; set; }
    public bool Recursive { get; set; }

    public BackupSelectionObjectType Type { get; set; }

    /// <summary>
    /// Rejects null and the empty string, so an item built from a selector whose first spec has no
    /// name throws.
    /// </summary>
    public string InternalName
    {
      get { return internalName; }
      set
      {
        if(value == null)
        {
          throw new ArgumentNullException("InternalName");
        }
        if(value == "")
        {
          throw new ArgumentException("InternalName cannot be empty");
        }
        internalName = value;
      }
    }

    internal NormalBackupSelectionItem() {}

    internal NormalBackupSelectionItem(ObjectSelector objectSelector)
    {
      Type = new BackupSelectionObjectType(objectSelector.specs[0].Type);
      DisplayName = objectSelector.specs[0].displayName;
      InternalName = objectSelector.specs[0].name;
      Recursive = objectSelector.recursive;
      StartLocation = objectSelector.startLocation;
      // Without container specs the filter is empty, which ToSoapObject in turn sends as no
      // container specs.
      if(objectSelector.containerSpecs != null)
      {
        ContainerFilter = objectSelector.containerSpecs[0].name;
      }
      else
      {
        ContainerFilter = string.Empty;
      }
      DisplayContainer = StartLocation;
    }

    internal override ObjectSelector ToSoapObject()
    {
      var so = new ObjectSelector();
      so.ReturnType = ObjectReturnType.ObjectID;

      // The type's enumeration value is cast back to ObjectType and used for both the name spec
      // and the container spec.
      so.specs = new[] {new ObjectSpec((ObjectType)Type.EnumerationValue, InternalName)};
      so.specs[0].displayName = DisplayName;
      if(!string.IsNullOrEmpty(ContainerFilter))
      {
        so.containerSpecs = new[] {new ObjectSpec((ObjectType)Type.EnumerationValue, ContainerFilter)};
      }
      so.startLocation = StartLocation;
      so.recursive = Recursive;
      return so;
    }

    public override bool Equals(object obj)
    {
      // Requires identical runtime types, so a base item never equals a subclass item with the
      // same fields.
      if(obj == null || GetType() != obj.GetType())
      {
        return false;
      }
      var other = obj as NormalBackupSelectionItem;

      return DisplayContainer == other.DisplayContainer &&
             DisplayName == other.DisplayName &&
             StartLocation == other.StartLocation &&
             ContainerFilter == other.ContainerFilter &&
             InternalName == other.InternalName &&
             Recursive == other.Recursive &&
			 (EnumeratedType) Type == other.Type;
    }

    /// <summary>
    /// Fields are combined with XOR, and every string property and Type must be non-null here
    /// because each one's GetHashCode is called.
    /// </summary>
    public override int GetHashCode()
    {
      return DisplayContainer.GetHashCode() ^
             DisplayName.GetHashCode() ^
             StartLocation.GetHashCode() ^
             ContainerFilter.GetHashCode() ^
             InternalName.GetHashCode() ^
             Recursive.GetHashCode() ^
             Type.GetHashCode();
    }
  }
}
