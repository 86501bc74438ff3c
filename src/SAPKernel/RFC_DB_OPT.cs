/*
 * Maps one row of the OPTIONS table of RFC_READ_TABLE, a single line of selection condition text.
 * TableReader.addWhereClause appends one row per call, and RFC_DB_OPTTable is the typed list
 * passed by reference into and out of the read.
 */
using System;
using SAP.Connector;
using System.Xml.Serialization;
using System.Web.Services;
using System.Xml;
using System.Collections;

namespace SAPReader.SAPKernel
{
/// <remarks/>
[SAP.Connector.RfcStructureAttribute(AbapName="RFC_DB_OPT", Length=72)]
public class RFC_DB_OPT : SAPStructure {
    /// <summary>
    /// Declared as 72 characters at offset 0, which is the whole structure length, so each row
    /// holds at most 72 characters of condition text.
    /// </summary>
    private string _Text;
    
    /// <remarks/>
    [SAP.Connector.RfcFieldAttribute(AbapName="TEXT", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Length=72, Offset=0)]
    [System.Xml.Serialization.XmlElementAttribute("TEXT")]
    public string Text {
        get {
            return this._Text;
        }
        set {
            this._Text = value;
        }
    }
}

public class RFC_DB_OPTTable : SAPTable
{
    public static System.Type GetElementType() {
        return typeof(RFC_DB_OPT);
    }

    /// <summary>
    /// Supplies an empty RFC_DB_OPT as the table's new-row object.
    /// </summary>
    public override System.Object CreateNewRow()
    {
        return new RFC_DB_OPT();
    }
    
    public RFC_DB_OPT this[int index] {
        get {
            return ((RFC_DB_OPT)(List[index]));
        }
        set {
            List[index] = value;
        }
    }
    
    public int Add(RFC_DB_OPT value) {
        return List.Add(value);
    }
    
    public void Insert(int index, RFC_DB_OPT value) {
        List.Insert(index, value);
    }
    
    public int IndexOf(RFC_DB_OPT value) {
        return List.IndexOf(value);
    }
    
    public bool Contains(RFC_DB_OPT value) {
        return List.Contains(value);
    }
    
    public void Remove(RFC_DB_OPT value) {
        List.Remove(value);
    }
    
    public void CopyTo(RFC_DB_OPT[] array, int index) {
        ((ICollection)(List)).CopyTo(array, index);
    }
}
}
