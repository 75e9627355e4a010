namespace ICSharpCode.SharpZipLib.Zip 
{
	/// <summary>
	/// This enum contains the compression methods used for Zip format 
	/// </summary>
	public enum CompressionMethod 
	{
		/// <summary>
		/// The file is stored using no compression
		/// </summary>
		Stored    = 0,
		/// <summary>
		/// The file is Deflated
		/// </summary>
		Deflated  = 8,
	}
}
