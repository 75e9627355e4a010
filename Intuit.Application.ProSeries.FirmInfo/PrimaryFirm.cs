using System;

namespace Intuit.Application.ProSeries.FirmInfo
{
	/// <summary>
	/// Primary firm
	/// </summary>
	public sealed class PrimaryFirm : Firm
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public PrimaryFirm()
		{
			mHashRoutine = new PrimaryHashRoutine();
		}	// public PrimaryFirm()

		/// <summary>
		/// Paramerized constructor
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="address">address</param>
		/// <param name="city">city</param>
		/// <param name="state">state</param>
		/// <param name="zip">zip</param>
		public PrimaryFirm(string name, string address,string city, string state, string zip):this()
		{
			if(name==null || address==null || city==null || state==null || zip==null)
				throw new ArgumentNullException();
			this.mName = name;
			this.mAddress = address;
			this.mCity = city;
			this.mState = state;
			this.mZip = zip;
		}	// public PrimaryFirm(string name, string address,string city, string state, string zip)

		/// <summary>
		/// Get the hash code
		/// </summary>
		public new long GetHashCode()
		{
			string[] hashList = {mName, mAddress, mCity, mState, mZip};
			return mHashRoutine.Calculate(hashList);
		}	// public long GetHashCode()
	}	// public sealed class PrimaryFirm
}
