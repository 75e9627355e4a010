using System;
using System.IO;
using System.Collections;
using System.Xml.Serialization;


namespace Intuit.Application.ProSeries.FirmInfo
{
	/// <summary>
	/// For maintaining list of firms
	/// </summary>
	[XmlIncludeAttribute (typeof(PrimaryFirm))]
	[XmlIncludeAttribute (typeof(AdditionalFirm))]
	public sealed class FirmCollection : CollectionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FirmCollection() 
		{
		}	// public FirmCollection()

		/// <summary>
		/// Indexer
		/// </summary>
		/// <param name="index">index</param>
		/// <returns>specific firm</returns>
		public Firm this[int index]
		{
			get
			{
				return (Firm) List[index];
			}
		}	// public Firm this[int index]

		/// <summary>
		/// Add a firm to the firm collection if all conditions are met
		/// </summary>
		/// <param name="firm">a firm</param>
		/// <returns></returns>
		public int Add(Firm firm)
		{
			if(firm == null)
				throw new ArgumentNullException();
			if((firm is PrimaryFirm) && (GetPrimaryFirm() != null))
				throw new ArgumentException("primary firm already exists");

			return List.Add(firm);
		}	//	public int Add(Firm firm)

		/// <summary>
		/// Returns the primary firm in the collection
		/// </summary>
		/// <returns>the primary firm in the collection</returns>
		public PrimaryFirm GetPrimaryFirm()
		{
			PrimaryFirm ret = null;
			IEnumerator enumerator = List.GetEnumerator();
			while(ret == null && enumerator.MoveNext())
			{
				if(enumerator.Current is PrimaryFirm)
					ret = (PrimaryFirm) enumerator.Current;
			}	// for enumerator
			return ret;
		}	// public PrimaryFirm GetPrimaryFirm()

		/// <summary>
		/// Return all additional firms in the collection
		/// </summary>
		/// <returns>all additional firms in the collection</returns>
		public IList GetAdditionalFirms()
		{
			IList ret = new ArrayList(1);
			IEnumerator enumerator = List.GetEnumerator();
			while(enumerator.MoveNext())
			{
				if(enumerator.Current is AdditionalFirm)
					ret.Add(enumerator.Current);
			}	// for enumerator
			return ret;
		}	//	public IList GetAdditionalFirms()

		/// <summary>
		/// Serialize this collection
		/// </summary>
		/// <param name="writer">output</param>
		public void Serialize (System.IO.TextWriter writer)
		{
			if(writer == null)
				throw new ArgumentNullException();

			XmlSerializer s = new XmlSerializer(typeof(FirmCollection));
			s.Serialize (writer, this);
		}	// public void Serialize (System.IO.TextWriter writer)

		/// <summary>
		/// Serialize this collection
		/// </summary>
		/// <returns>serialized string</returns>
		public string Serialize()
		{
			string str;
			TextWriter writer = new StringWriter();
			this.Serialize(writer);
			str = writer.ToString();
			writer.Close();
			return str;
		}	// public string Serialize()

		/// <summary>
		/// Deserialize the reader
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns>FirmCollection</returns>
		public static FirmCollection Deserialize(System.IO.TextReader reader)
		{
			if(reader == null)
				throw new ArgumentNullException();

			XmlSerializer s = new XmlSerializer(typeof(FirmCollection));
			return (FirmCollection) s.Deserialize(reader);
		}	// public static FirmCollection Deserialize(System.IO.TextReader reader)

		/// <summary>
		/// Deserialize the string
		/// </summary>
		/// <param name="xml">The string.  This cannot be null or empty.</param>
		/// <returns>FirmCollection</returns>
		public static FirmCollection Deserialize (string xml)
		{
			if(xml == null)
				throw new ArgumentNullException();

			if(xml.Length == 0)
				throw new ArgumentException();

			FirmCollection obj;
			TextReader reader = new StringReader(xml);
			obj = Deserialize(reader);
			reader.Close();
			return obj;
		}	// public static FirmCollection Deserialize (string xml)

	}
}
