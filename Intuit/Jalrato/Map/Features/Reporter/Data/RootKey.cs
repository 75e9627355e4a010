namespace Intuit.Jalrato.Map.Features.Reporter.Data
{
	/// <summary>
	/// The registry root keys.
	/// </summary>
	public enum RootKey
	{
		/// <summary>
		/// CurrentConfig = HKCC
		/// </summary>
		CurrentConfig,
		/// <summary>
		/// CurrentUser = HKCU
		/// </summary>
		CurrentUser,
		/// <summary>
		/// Users = HKU
		/// </summary>
		Users,
		/// <summary>
		/// LocalMachine = HKLM
		/// </summary>
		LocalMachine,    
	}
}
