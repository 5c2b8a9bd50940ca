using System;

	/// <summary>
	/// Plain holder for one shipment reference: a type id, its type name and the reference number.
	/// </summary>
	public class 	ShipRefs
	{
		/* Declare Class Variables */
		private Int32 m_RefTypeID;
		/// <summary>
		/// Type name and number are stored as given, with no check for null or empty.
		/// </summary>
		private string m_RefType;
		private string m_RefNum;
			
		/* Define Class Properties */
		///<summary>Get or set RefTypeID</summary> 
		public Int32 RefTypeID
		{
			get{return m_RefTypeID;}
			set{m_RefTypeID = value;}
		}
	
		///<summary>Get or set RefType</summary> 
		public string RefType
		{
			get{return m_RefType;}
			set{m_RefType = value;}
		}

		///<summary>Get or set RefNum</summary> 
		public string RefNum
		{
			get{return m_RefNum;}
			set{m_RefNum = value;}
		}
	}
