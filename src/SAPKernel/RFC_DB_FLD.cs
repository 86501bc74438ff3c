/*
 * Maps one row of the FIELDS table of RFC_READ_TABLE. The caller fills in only the field name, and
 * the returned row also carries that field's character offset and length within each data line,
 * its type code and description. RFC_DB_FLDTable is the typed list passed by reference into and
 * out of the call, so TableReader gets back the filled rows it then uses to slice data lines.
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
[SAP.Connector.RfcStructureAttribute(AbapName="RFC_DB_FLD", Length=103)]
public class RFC_DB_FLD : SAPStructure {
    /// <summary>
    /// Declared positions fit end to end: FIELDNAME 30 at 0, OFFSET 6 at 30, LENGTH 6 at 36, TYPE 1
    /// at 42, FIELDTEXT 60 at 43, giving the structure length 43 + 60 = 103.
    /// </summary>
    private string _Fieldname;
    /// <summary>
    /// OFFSET and LENGTH are numeric-character fields kept as digit strings;
    /// TableReader.parseTableRow turns them into integers, so a value such as "000012" becomes 12.
    /// </summary>
    private string _Offset;
    private string _Length;
    private string _Type;
    private string _Fieldtext;
    
    /// <remarks/>
    [SAP.Connector.RfcFieldAttribute(AbapName="FIELDNAME", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Length=30, Offset=0)]
    [System.Xml.Serialization.XmlElementAttribute("FIELDNAME")]
    public string Fieldname {
        get {
            return this._Fieldname;
        }
        set {
            this._Fieldname = value;
        }
    }
    
    /// <remarks/>
    [SAP.Connector.RfcFieldAttribute(AbapName="OFFSET", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_NUM, Length=6, Offset=30)]
    [System.Xml.Serialization.XmlElementAttribute("OFFSET")]
    public string Offset {
        get {
            return this._Offset;
        }
        set {
            this._Offset = value;
        }
    }
    
    /// <remarks/>
    [SAP.Connector.RfcFieldAttribute(AbapName="LENGTH", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_NUM, Length=6, Offset=36)]
    [System.Xml.Serialization.XmlElementAttribute("LENGTH")]
    public string Length {
        get {
            return this._Length;
        }
        set {
            this._Length = value;
        }
    }
    
    /// <remarks/>
    [SAP.Connector.RfcFieldAttribute(AbapName="TYPE", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Length=1, Offset=42)]
    [System.Xml.Serialization.XmlElementAttribute("TYPE")]
    public string Type {
        get {
            return this._Type;
        }
        set {
            this._Type = value;
        }
    }
    
    /// <remarks/>
    [SAP.Connector.RfcFieldAttribute(AbapName="FIELDTEXT", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Length=60, Offset=43)]
    [System.Xml.Serialization.XmlElementAttribute("FIELDTEXT")]
    public string Fieldtext {
        get {
            return this._Fieldtext;
        }
        set {
            this._Fieldtext = value;
        }
    }
}

public class RFC_DB_FLDTable : SAPTable
{
    public static System.Type GetElementType() {
        return typeof(RFC_DB_FLD);
    }

    /// <summary>
    /// Returns an empty RFC_DB_FLD so rows the table creates itself have the right type.
    /// </summary>
    public override System.Object CreateNewRow()
    {
        return new RFC_DB_FLD();
    }
    
    /// <summary>
    /// Casts the stored object, so an element of any other type put in through the base list throws
    /// InvalidCastException on read.
    /// </summary>
    public RFC_DB_FLD this[int index] {
        get {
            return ((RFC_DB_FLD)(List[index]));
        }
        set {
            List[index] = value;
        }
    }
    
    public int Add(RFC_DB_FLD value) {
        return List.Add(value);
    }
    
    public void Insert(int index, RFC_DB_FLD value) {
        List.Insert(index, value);
    }
    
    public int IndexOf(RFC_DB_FLD value) {
        return List.IndexOf(value);
    }
    
    public bool Contains(RFC_DB_FLD value) {
        return List.Contains(value);
    }
    
    public void Remove(RFC_DB_FLD value) {
        List.Remove(value);
    }
    
    public void CopyTo(RFC_DB_FLD[] array, int index) {
        ((ICollection)(List)).CopyTo(array, index);
    }
}
}
