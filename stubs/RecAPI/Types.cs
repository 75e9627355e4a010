// Stand-in for the OCR SDK's C API (the RecAPI engine that OCRRecAPISDK wraps): its error codes, enums and
// structs, only those OCRRecAPISDK uses. The values it relies on are kept (312851, -2147170995, 27, 256,
// ZT_FLOWTEXT = 0); the others are this stand-in's own.
namespace ScanSoft.OmniPage.CSDK
{
	public enum RECERR
	{
		REC_OK = 0,
		RECERR_INVALIDPDFPASSWORD = 312851,
		RSD_NO_MORE_PAGES = -2147170995,
		RSD_API_SCAN_ADF_IS_DISABLED = -2147170990,
		RSD_COM_SCANNER_IS_INCOMPATIBLE = -2147170980,
		RSD_COM_DEV_NOT_READY = -2147170970,
		RSD_SCANNER_NOT_FOUND = -2147170960,
		API_INVALIDHANDLE = -1001,
		API_FAILED = -1002
	}

	public enum RETCODEINFO
	{
		RET_OK,
		RET_ERROR
	}

	public enum IMAGEINDEX
	{
		IMAGES_INDEX_NATIVE = 0,
		IIDX_Original = 1,
		IIDX_BlackWhite = 2
	}

	public enum IMF_FORMAT
	{
		IMF_UNKNOWN = 0,
		IMF_TIFF = 1,
		IMF_TIFFZIP = 2,
		IMF_PNG = 3,
		IMF_JPEG = 4,
		IMF_BMP = 5,
		IMF_PDF = 27
	}

	public enum FILEOPENMODE
	{
		FOMD_READ = 0,
		FOM_CREATE = 256
	}

	public enum FILLINGMETHOD
	{
		FM_FLOWINGTEXT,
		/// <summary>
		/// Read as a check box mark.
		/// </summary>
		FM_COMB
	}

	public enum RECOGNITIONMODULE
	{
		RM_OMNIFONT,
		RM_ALPHANUMERIC
	}

	public enum ZONETYPE
	{
		ZT_FLOWTEXT = 0
	}

	public enum DTXTOUTPUTFORMATS
	{
		OF_XMLFORMAT
	}

	public enum ENCRYPT_LEVEL
	{
		ENCRYPT_LEVEL_NONE,
		ENCRYPT_LEVEL_40BIT_RC4,
		ENCRYPT_LEVEL_128BIT,
		ENCRYPT_LEVEL_256BIT_AES
	}

	public enum LANGUAGES
	{
		LANG_AUTO = -2
	}

	public enum SCAN_INI
	{
		SI_FORCEINIRECREATE
	}

	public enum RSDAS
	{
		RSD_AS_EMPTY = 0,
		RSD_AS_HAS_DOCUMENTS = 1,
		RSD_AS_FULL = 2
	}

	public enum RSDII
	{
		RSD_II_BINARY,
		RSD_II_GRAYSCALE,
		RSD_II_COLOR_24,
		RSD_II_COLOR_32,
		RSD_II_COLOR_FREEFORMAT
	}

	[System.Flags]
	public enum RSDST
	{
		RSD_ST_APP_UI = 1,
		RSD_ST_NATIVE_UI = 2,
		RSD_ST_SSM_UI = 4
	}

	[System.Flags]
	public enum RSDPS
	{
		RSD_PS_ADF = 1,
		RSD_PS_FLATBED = 2,
		RSD_PS_SIMPLEX = 4,
		RSD_PS_DUPLEX = 8
	}

	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	public struct SIZE
	{
		public int cx;
		public int cy;
	}

	public struct POINT
	{
		public int x;
		public int y;
	}

	public struct IMG_INFO
	{
		public SIZE Size;
		public SIZE DPI;
	}

	public struct ZONE
	{
		public RECT rectBBox;
		public FILLINGMETHOD fm;
		public RECOGNITIONMODULE rm;
		public ZONETYPE type;
	}

	/// <summary>
	/// err holds the confidence (0 to 100) in its low seven bits.
	/// </summary>
	public struct LETTER
	{
		public int code;
		public int err;
		public int pointSize;
		public int left;
		public int top;
		public int width;
		public int height;
	}

	public struct RLINE
	{
		public POINT start;
		public POINT end;
		public int width;
	}
}
