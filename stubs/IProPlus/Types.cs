// Stand-in for the OCR SDK's COM object model (the IPro engine that OCRIProSDK wraps): its enums and
// structs, only those OCRIProSDK uses. It defines none of the names OCRIProSDK also takes from OCRSDKAccess.
namespace IProPlus
{
	public enum tagIMF_FORMAT
	{
		IMF_TIF,
		IMF_GIF,
		IMF_PNG,
		IMF_PDF,
		IMF_BMP,
		tagIMF_FORMAT_TIFF_G4,
		tagIMF_FORMAT_TIFFPACK_AUTO
	}

	public enum tagIMAGEINDEX
	{
		IMAGE_INDEX_NATIVE,
		/// <summary>
		/// The black-and-white image.
		/// </summary>
		IMAGE_INDEX_SECOND
	}

	public enum tagRECOGNITIONMODULE
	{
		IMGMOD_MULTIPLE,
		IMGMOD_BARCODE
	}

	public enum tagFILLINGMETHOD
	{
		FM_AUTOMATIC_SIMPLE,
		/// <summary>
		/// Read as a check box mark, "1" or "0".
		/// </summary>
		FM_CHECKBOX_RECOGNITION
	}

	public enum tagZONETYPE
	{
		ZT_RECT,
		ZT_FLOW
	}

	public enum tagLANGUAGES
	{
		LANG_DEFAULT
	}

	public enum tagDTXTOUTPUTFORMATS
	{
		DTXTOUTF_XML
	}

	public enum ITEMATTRIBUTE
	{
		IA_WORD,
		IA_NON_WORD
	}

	public enum RSDII
	{
		RSDII_BW,
		RSDII_GRAY4,
		RSDII_GRAY8,
		RSDII_COLOR8,
		RSDII_COLOR24
	}

	[System.Flags]
	public enum RSDST
	{
		RSDST_SILENT = 1,
		RSDST_DEFAULT = 2,
		RSDST_FORCE = 4
	}

	[System.Flags]
	public enum RSDPS
	{
		RSDPS_ADF_SIMPLEX = 1,
		RSDPS_ADF_DUPLEX = 2,
		RSDPS_AUTO = 4,
		RSDPS_MANUAL = 8
	}

	/// <summary>
	/// A zone rectangle: exactly these four fields.
	/// </summary>
	public struct IPRORECT
	{
		public int left;
		public int top;
		public int Width;
		public int Height;
	}

	/// <summary>
	/// Which pages SaveImages writes; the default is all of them.
	/// </summary>
	public struct RUNPAGE
	{
	}
}
