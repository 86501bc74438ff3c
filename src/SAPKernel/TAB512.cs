/*
 * Maps one row of the DATA table returned by RFC_READ_TABLE: a single 512-character work area
 * string holding one record's field values side by side. TableReader.read walks TAB512Table row by
 * row and cuts each field out of Wa by the offset and length the FIELDS rows report.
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
[SAP.Connector.RfcStructureAttribute(AbapName="TAB512", Length=512)]
public class TAB512 : SAPStructure {
    /// <summary>
    /// Declared as 512 characters at offset 0, the whole structure, so field offsets index straight
    /// into this string.
    /// </summary>
    private string _Wa;
    
    /// <remarks/>
    [SAP.Connector.RfcFieldAttribute(AbapName="WA", RfcType=SAP.Connector.RFCTYPE.RFCTYPE_CHAR, Length=512, Offset=0)]
    [System.Xml.Serialization.XmlElementAttribute("WA")]
    public string Wa {
        get {
            return this._Wa;
        }
        set {
            this._Wa = value;
        }
    }
}

public class TAB512Table : SAPTable
{
    public static System.Type GetElementType() {
        return typeof(TAB512);
    }

    /// <summary>
    /// Supplies an empty TAB512 as the new-row object.
    /// </summary>
    public override System.Object CreateNewRow()
    {
        return new TAB512();
    }
    
    public TAB512 this[int index] {
        get {
            return ((TAB512)(List[index]));
        }
        set {
            List[index] = value;
        }
    }
    
    public int Add(TAB512 value) {
        return List.Add(value);
    }
    
    public void Insert(int index, TAB512 value) {
        List.Insert(index, value);
    }
    
    public int IndexOf(TAB512 value) {
        return List.IndexOf(value);
    }
    
    public bool Contains(TAB512 value) {
        return List.Contains(value);
    }
    
    public void Remove(TAB512 value) {
        List.Remove(value);
    }
    
    public void CopyTo(TAB512[] array, int index) {
        ((ICollection)(List)).CopyTo(array, index);
    }
}
}
