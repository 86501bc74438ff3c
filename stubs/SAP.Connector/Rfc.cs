// Stand-in for SAP's .NET Connector (no registry serves it): the attributes, enums and
// row types that the generated proxy classes in src/SAPKernel are declared with.
using System;
using System.Collections;
using System.Reflection;

namespace SAP.Connector
{
	/// <summary>
	/// This stub lists only the types its proxies use; SAP's connector also defines others, such as
	/// date and floating-point types.
	/// </summary>
	public enum RFCTYPE
	{
		RFCTYPE_CHAR,
		RFCTYPE_NUM,
		RFCTYPE_INT,
		RFCTYPE_ITAB
	}

	public enum RFCINOUT
	{
		INPUT,
		INOUT
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RfcMethodAttribute : Attribute
	{
		public string AbapName;
	}

	[AttributeUsage(AttributeTargets.Parameter)]
	public class RfcParameterAttribute : Attribute
	{
		public string AbapName;
		public RFCTYPE RfcType;
		public bool Optional;
		public RFCINOUT Direction;
		public int Length;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RfcStructureAttribute : Attribute
	{
		public string AbapName;
		public int Length;
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class RfcFieldAttribute : Attribute
	{
		public string AbapName;
		public RFCTYPE RfcType;
		public int Length;
		public int Offset;
	}

	/// <summary>
	/// A row of an RFC table, sent as one fixed-width line laid out by its fields' RfcFieldAttribute.
	/// </summary>
	public abstract class SAPStructure
	{
		internal string Pack()
		{
			RfcStructureAttribute structure = (RfcStructureAttribute)GetType().GetCustomAttributes(typeof(RfcStructureAttribute), false)[0];
			char[] line = new string(' ', structure.Length).ToCharArray();

			foreach (PropertyInfo property in GetType().GetProperties())
			{
				foreach (RfcFieldAttribute field in property.GetCustomAttributes(typeof(RfcFieldAttribute), false))
				{
					string value = (string)property.GetValue(this, null) ?? "";
					value.PadRight(field.Length).CopyTo(0, line, field.Offset, field.Length);
				}
			}

			return new string(line);
		}

		internal SAPStructure Unpack(string line)
		{
			foreach (PropertyInfo property in GetType().GetProperties())
			{
				foreach (RfcFieldAttribute field in property.GetCustomAttributes(typeof(RfcFieldAttribute), false))
				{
					string value = line.PadRight(field.Offset + field.Length).Substring(field.Offset, field.Length);
					property.SetValue(this, value.TrimEnd(' '), null);
				}
			}

			return this;
		}
	}

	public abstract class SAPTable : CollectionBase
	{
		public abstract object CreateNewRow();
	}
}
