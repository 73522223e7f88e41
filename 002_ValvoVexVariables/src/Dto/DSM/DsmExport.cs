/*
 * Maps an XML export onto a three-level object graph for XmlSerializer: a root with a Version
 * attribute and an ArrayOfMdsObject wrapper of MdsObject elements, then each object's
 * PropGroupList of MdsPropGroup elements, then each group's PropertyList of MdsProperty tag and
 * value pairs. Each level below the root overrides ToString to give readable display text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ValvoVex.Variables.Dto.DSM
{
  /// <remarks/>
  [SerializableAttribute()]
  [DesignerCategoryAttribute("code")]
  [XmlTypeAttribute(AnonymousType = true)]
  [XmlRootAttribute(Namespace = "", IsNullable = false)]
  public class DsmExport {
    /// <remarks/>
    [XmlArrayItemAttribute("MdsObject", IsNullable = false)]
    public DsmExportMdsObject[] ArrayOfMdsObject { get; set; }

    /// <remarks/>
    [XmlAttributeAttribute()]
    public string Version { get; set; }
  }

  /// <remarks/>
  [SerializableAttribute()]
  [DesignerCategoryAttribute("code")]
  [XmlTypeAttribute(AnonymousType = true)]
  public class DsmExportMdsObject {

    /// <remarks/>
    [XmlArrayItemAttribute("MdsPropGroup", IsNullable = false)]
    public DsmExportMdsObjectMdsPropGroup[] PropGroupList { get; set; }

    /// <remarks/>
    public uint ID { get; set; }

    /// <remarks/>
    public uint ParentContID { get; set; }

    /// <remarks/>
    public string SchemaTag { get; set; }

    /// <remarks/>
    public string Name { get; set; }

    public override String ToString()
    {
      // A null Name returns an empty string, so this never returns null.
      return Name ?? String.Empty;
    }

    /// <remarks/>
    public string Description { get; set; }

    /// <remarks/>
    public string ObjectLocation { get; set; }
  }

  /// <remarks/>
  [SerializableAttribute()]
  [DesignerCategoryAttribute("code")]
  [XmlTypeAttribute(AnonymousType = true)]
  public class DsmExportMdsObjectMdsPropGroup {

    /// <remarks/>
    [XmlArrayItemAttribute("MdsProperty", IsNullable = false)]
    public DsmExportMdsObjectMdsPropGroupMdsProperty[] PropertyList { get; set; }

    /// <remarks/>
    public string Tag { get; set; }

    public override String ToString()
    {
      // A null Tag concatenates as empty, giving just "Category: ".
      return "Category: " + Tag;
    }
  }

  /// <remarks/>
  [SerializableAttribute()]
  [DesignerCategoryAttribute("code")]
  [XmlTypeAttribute(AnonymousType = true)]
  public class DsmExportMdsObjectMdsPropGroupMdsProperty {
    /// <remarks/>
    public string Value { get; set; }

    /// <remarks/>
    public string Tag { get; set; }

    public override String ToString()
    {
      // A null Tag or Value concatenates as empty. For Tag "Size" and Value "4" the text is "Size:
      // 4".
      return Tag + ": " + Value;
    }
  }
}
