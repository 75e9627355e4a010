namespace Intuit.Application.ProSeries.FirmInfo
{
	/// <summary>
	/// Superclass for primary and additional firm
	/// </summary>
	public abstract class Firm
	{
		/// <summary>
		/// Reserved to subclasses
		/// </summary>
		protected string mName, mAddress, mCity, mState, mZip;
		/// <summary>
		/// Reserved to subclasses
		/// </summary>
		protected IHashRoutine mHashRoutine;

		/// <summary>
		/// Firm name
		/// </summary>
		public string Name
		{
			get
			{
				return mName;
			}
			// No setter validates its value, so null or empty fields can reach the hash routine;
			// String.Join treats null as empty.
			set
			{
				// Changing any field changes the hash code later computed from the same customer
				// number.
				mName = value;
			}
		} // public string Name
		
		/// <summary>
		/// Address
		/// </summary>
		public string Address
		{
			get
			{
				return mAddress;
			}
			set
			{
				mAddress = value;
			}
		} // public string Address

		/// <summary>
		/// City
		/// </summary>
		public string City
		{
			get
			{
				return mCity;
			}
			set
			{
				mCity = value;
			}
		} // public string City

		/// <summary>
		/// State
		/// </summary>
		public string State
		{
			get
			{
				return mState;
			}
			set
			{
				mState = value;
			}
		} // public string State

		/// <summary>
		/// Zip
		/// </summary>
		public string Zip
		{
			get
			{
				return mZip;
			}
			set
			{
				mZip = value;
			} // public set Zip
		}	// public string Zip
	
	}
}
