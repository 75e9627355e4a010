using System;

namespace Intuit.Application.ProSeries.FirmInfo
{
	/// <summary>
	/// Additional firm
	/// </summary>
	public sealed class AdditionalFirm : Firm
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public AdditionalFirm()
		{
			// The parameterized constructor chains here, so every instance has its hash routine
			// before GetHashCode runs.
			mHashRoutine = new AdditionalHashRoutine();
		}	// public AdditionalFirm()

		/// <summary>
		/// Parameterized constructor
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="address">address</param>
		/// <param name="city">city</param>
		/// <param name="state">state</param>
		/// <param name="zip">zip</param>
		public AdditionalFirm(string name, string address,string city, string state, string zip) : this()
		{
			// All five fields feed the hash, so null or empty values are rejected here; the
			// setters on Firm do not check them.
			if(name==null || address==null || city==null || state==null || zip==null)
				throw new ArgumentNullException();
			if(name.Length == 0)
				throw new ArgumentException("name");
			if(address.Length == 0)
				throw new ArgumentException("address");
			if(city.Length == 0)
				throw new ArgumentException("city");
			if(state.Length == 0)
				throw new ArgumentException("state");
			if(zip.Length == 0)
				throw new ArgumentException("zip");
			
			this.mName = name;
			this.mAddress = address;
			this.mCity = city;
			this.mState = state;
			this.mZip = zip;
		}	// public AdditionalFirm(string name, string address,string city, string state, string zip)

		/// <summary>
		/// Get the list of strings that will be feeding into 
		/// the hash function
		/// </summary>
		/// <param name="customerNumber">The customer number from the customer registration.</param>
		private string[] GetHashList(string customerNumber)
		{
			// Calculate needs exactly ten characters, so shorter numbers get leading zeros, e.g.
			// "12345" becomes "0000012345"; longer ones pass through unchanged and Calculate
			// rejects them.
			if(customerNumber.Length<10)
				customerNumber = customerNumber.PadLeft(10,'0');

			// The customer number must stay first because Calculate parses element 0; the order of
			// the other fields does not change the sum.
			string[] hashList = {customerNumber, mName, mAddress, mCity, mState, mZip};
			return hashList;
		}	// private string[] GetHashList()
		
		/// <summary>
		/// The entry point for generating the hash code
		/// </summary>
		/// <param name="customerNumber">The customer number from the customer.</param>
		/// <returns>The additional firm's hash code.</returns>
		public long GetHashCode(string customerNumber)
		{
			if(customerNumber == null)
				throw new ArgumentNullException();
			if(customerNumber.Length == 0)
				throw new ArgumentException();
			String[] hashList = GetHashList(customerNumber);
			return mHashRoutine.Calculate(hashList);
		}	// public long GetHashCode(string customerNumber)
	} // public sealed class AdditionalFirm : Firm
}
