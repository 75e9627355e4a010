// Stand-in for the OCR SDK's COM object model (the IPro engine that OCRIProSDK wraps): engine, documents,
// pages, user zones, OCR zones, characters, removed lines, user dictionary and scanners, only the
// members OCRIProSDK calls. The work is done by OCRCore (tesseract, System.Drawing, LibTiff.NET, PDFsharp);
// scanners are OCRCore's virtual scanners. No vendor licensing is modelled: Init takes any key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using OCRCore;

namespace IProPlus
{
	public interface IEngine
	{
		void Init(string company, string product, string licenseFile, int key, int version);
		int TimeOut { set; }
		Documents Documents { get; }
		UDManager UDManager { get; }
		Scanners Scanners { get; }
	}

	public class EngineClass : IEngine
	{
		private Documents mDocuments = new Documents();
		private UDManager mUDManager = new UDManager();
		private Scanners mScanners = new Scanners();

		public void Init(string company, string product, string licenseFile, int key, int version)
		{
		}

		public int TimeOut
		{
			set { }
		}

		public Documents Documents
		{
			get { return mDocuments; }
		}

		public UDManager UDManager
		{
			get { return mUDManager; }
		}

		/// <summary>
		/// The scanners present when the engine started.
		/// </summary>
		public Scanners Scanners
		{
			get { return mScanners; }
		}
	}

	public class Documents
	{
		private List<Document> mDocuments = new List<Document>();

		public Document Add()
		{
			Document document = new Document();
			mDocuments.Add(document);
			return document;
		}

		public void Remove(Document document)
		{
			mDocuments.Remove(document);
		}
	}

	public class Document
	{
		internal Dictionary<string, string> mUserDictionaries = new Dictionary<string, string>();
		internal string mUserWords = null;
		private Pages mPages = new Pages();
		private bool mDespeckleMode = false;

		public tagRECOGNITIONMODULE DefaultRecognitionModule
		{
			set { }
		}

		public bool DespeckleMode
		{
			get { return mDespeckleMode; }
			set { mDespeckleMode = value; }
		}

		public bool Check
		{
			set { }
		}

		public bool Correction
		{
			set { }
		}

		public tagLANGUAGES SpellLanguage
		{
			set { }
		}

		public Pages Pages
		{
			get { return mPages; }
		}

		/// <summary>
		/// Appends every page of the image file.
		/// </summary>
		public void LoadImage(string file, int first, int last)
		{
			foreach (CorePage page in ImageFiles.Load(file, null))
				mPages.mPages.Add(new Page(this, page, mPages.Count));
		}

		public void LoadSettings(string file)
		{
		}

		/// <summary>
		/// Selects a dictionary saved to this document under the name; its words go to recognition.
		/// </summary>
		public void SetUserDictionary(string name, bool enable, object reserved)
		{
			string file;
			mUserWords = enable && mUserDictionaries.TryGetValue(name, out file) ? file : null;
		}

		/// <summary>
		/// Writes all pages to one file.
		/// </summary>
		public void SaveImages(string file, tagIMF_FORMAT format, bool overwrite, RUNPAGE pages, object a, object b, object c)
		{
			List<CorePage> all = new List<CorePage>();
			foreach (Page page in mPages)
				all.Add(page.mPage);
			ImageFiles.Save(file, Page.Format(format), all);
		}
	}

	public class Pages : IEnumerable
	{
		internal List<Page> mPages = new List<Page>();

		public int Count
		{
			get { return mPages.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return mPages.GetEnumerator();
		}
	}

	public class Page
	{
		internal CorePage mPage;
		private Document mDocument;
		private int mPageNumber;
		private UserZones mUserZones = new UserZones();
		private List<CoreZone> mTemplate = null;

		internal Page(Document document, CorePage page, int pageNumber)
		{
			mDocument = document;
			mPage = page;
			mPageNumber = pageNumber;
		}

		/// <summary>
		/// Zero-based.
		/// </summary>
		public int PageNumber
		{
			get { return mPageNumber; }
		}

		public PageImage Image
		{
			get { return new PageImage(mPage); }
		}

		public UserZones UserZones
		{
			get { return mUserZones; }
		}

		/// <summary>
		/// The text blocks of the page become its user zones, of flow type.
		/// </summary>
		public void LocateZones()
		{
			mPage.LocateZones(mDocument.mUserWords);
			mUserZones.RemoveAll();
			foreach (CoreZone zone in mPage.Zones)
				mUserZones.Add(tagZONETYPE.ZT_FLOW, -1).AddRect(zone.Rect);
		}

		/// <summary>
		/// Reads the user zones (the page's text blocks when there is none) into the OCR zones.
		/// </summary>
		public void Recognize()
		{
			mPage.Zones = mUserZones.CoreZones();
			mPage.Recognize(mDocument.mUserWords);
		}

		public OCRZoneCollection OCRZones
		{
			get { return new OCRZoneCollection(mPage.OCRZones); }
		}

		/// <summary>
		/// The letters of an OCR zone; a space stands between words.
		/// </summary>
		public Characters get_Characters(int zoneIndex, object reserved)
		{
			List<Character> characters = new List<Character>();
			CoreLetter last = null;
			foreach (CoreLetter letter in mPage.OCRZones[zoneIndex].Letters)
			{
				if (last != null && letter.Word != last.Word)
				{
					CoreLetter space = new CoreLetter();
					space.Code = ' ';
					space.Box = new Rectangle(last.Box.Right, last.Box.Top, Math.Max(1, letter.Box.Left - last.Box.Right), last.Box.Height);
					space.Confidence = 100;
					characters.Add(new Character(space, mPage.DpiY));
				}
				characters.Add(new Character(letter, mPage.DpiY));
				last = letter;
			}
			return new Characters(characters);
		}

		public RemovedLines RemoveLines()
		{
			return new RemovedLines(mPage.RemoveLines());
		}

		public void ConvertToDirectTXT(string file, tagDTXTOUTPUTFORMATS format)
		{
			ResultXml.Write(file, new CorePage[] { mPage });
		}

		public void SaveImage(string file, tagIMF_FORMAT format, tagIMAGEINDEX index, bool overwrite)
		{
			SaveArea(file, format, mPage.Bounds, index);
		}

		public void SaveImageArea(string file, tagIMF_FORMAT format, ref IPRORECT rect, tagIMAGEINDEX index, bool overwrite)
		{
			SaveArea(file, format, new Rectangle(rect.left, rect.top, rect.Width, rect.Height), index);
		}

		private void SaveArea(string file, tagIMF_FORMAT format, Rectangle area, tagIMAGEINDEX index)
		{
			Bitmap image = index == tagIMAGEINDEX.IMAGE_INDEX_SECOND ? mPage.BlackWhite(area) : mPage.Crop(area);
			ImageFiles.Save(file, Format(format), new CorePage[] { new CorePage(image, mPage.DpiX, mPage.DpiY) });
		}

		internal static CoreFormat Format(tagIMF_FORMAT format)
		{
			switch (format)
			{
				case tagIMF_FORMAT.IMF_GIF:
					return CoreFormat.Gif;
				case tagIMF_FORMAT.IMF_PNG:
					return CoreFormat.Png;
				case tagIMF_FORMAT.IMF_PDF:
					return CoreFormat.Pdf;
				case tagIMF_FORMAT.IMF_BMP:
					return CoreFormat.Bmp;
				case tagIMF_FORMAT.tagIMF_FORMAT_TIFF_G4:
					return CoreFormat.TiffG4;
				default:
					return CoreFormat.Tiff;
			}
		}

		/// <summary>
		/// A form template is the page's user zones.
		/// </summary>
		public void CreateFormTemplate()
		{
			mTemplate = mUserZones.CoreZones();
		}

		public void SaveFormTemplate(string file, bool overwrite)
		{
			ResultXml.SaveZones(file, mTemplate != null ? mTemplate : mUserZones.CoreZones());
		}

		public void ApplyFormTemplate(string file, bool reserved)
		{
			mUserZones.RemoveAll();
			foreach (CoreZone zone in ResultXml.LoadZones(file))
			{
				UserZone userZone = mUserZones.Add(zone.Checkbox ? tagZONETYPE.ZT_RECT : tagZONETYPE.ZT_FLOW, -1);
				if (zone.Checkbox)
					userZone.FillingMethod = tagFILLINGMETHOD.FM_CHECKBOX_RECOGNITION;
				userZone.AddRect(zone.Rect);
			}
		}
	}

	public class PageImage
	{
		private ImageInfo mImageInfo;

		internal PageImage(CorePage page)
		{
			mImageInfo = new ImageInfo(page);
		}

		public ImageInfo ImageInfo
		{
			get { return mImageInfo; }
		}
	}

	public class ImageInfo
	{
		private CorePage mPage;

		internal ImageInfo(CorePage page)
		{
			mPage = page;
		}

		public int DPIX
		{
			get { return mPage.DpiX; }
		}

		public int DPIY
		{
			get { return mPage.DpiY; }
		}

		public int Width
		{
			get { return mPage.Image.Width; }
		}

		public int Height
		{
			get { return mPage.Image.Height; }
		}
	}

	public class UserZones : IEnumerable
	{
		private List<UserZone> mZones = new List<UserZone>();

		public void RemoveAll()
		{
			mZones.Clear();
		}

		/// <summary>
		/// Position -1 appends.
		/// </summary>
		public UserZone Add(tagZONETYPE type, int position)
		{
			UserZone zone = new UserZone(type);
			mZones.Insert(position < 0 ? mZones.Count : position, zone);
			return zone;
		}

		public void SaveTemplate(string file, bool overwrite)
		{
			ResultXml.SaveZones(file, CoreZones());
		}

		public IEnumerator GetEnumerator()
		{
			return mZones.GetEnumerator();
		}

		internal List<CoreZone> CoreZones()
		{
			List<CoreZone> zones = new List<CoreZone>();
			foreach (UserZone zone in mZones)
			{
				foreach (IPRORECT rect in zone.mRects)
					zones.Add(new CoreZone(new Rectangle(rect.left, rect.top, rect.Width, rect.Height), zone.FillingMethod == tagFILLINGMETHOD.FM_CHECKBOX_RECOGNITION));
			}
			return zones;
		}
	}

	public class UserZone
	{
		internal List<IPRORECT> mRects = new List<IPRORECT>();
		private tagZONETYPE mType;
		private tagFILLINGMETHOD mFillingMethod = tagFILLINGMETHOD.FM_AUTOMATIC_SIMPLE;
		private tagRECOGNITIONMODULE mModule = tagRECOGNITIONMODULE.IMGMOD_MULTIPLE;

		internal UserZone(tagZONETYPE type)
		{
			mType = type;
		}

		public tagZONETYPE Type
		{
			get { return mType; }
		}

		public tagFILLINGMETHOD FillingMethod
		{
			get { return mFillingMethod; }
			set { mFillingMethod = value; }
		}

		public tagRECOGNITIONMODULE Module
		{
			get { return mModule; }
			set { mModule = value; }
		}

		public int RectCount
		{
			get { return mRects.Count; }
		}

		public IPRORECT get_Rect(int index)
		{
			return mRects[index];
		}

		public void AddRect(ref IPRORECT rect)
		{
			mRects.Add(rect);
		}

		internal void AddRect(Rectangle rectangle)
		{
			IPRORECT rect;
			rect.left = rectangle.Left;
			rect.top = rectangle.Top;
			rect.Width = rectangle.Width;
			rect.Height = rectangle.Height;
			mRects.Add(rect);
		}
	}

	public class OCRZoneCollection
	{
		private List<CoreZone> mZones;

		internal OCRZoneCollection(List<CoreZone> zones)
		{
			mZones = zones;
		}

		public int Count
		{
			get { return mZones.Count; }
		}

		public OCRZone this[int index]
		{
			get { return new OCRZone(mZones[index]); }
		}
	}

	/// <summary>
	/// A recognized zone: flow type, one rectangle.
	/// </summary>
	public class OCRZone
	{
		private CoreZone mZone;

		internal OCRZone(CoreZone zone)
		{
			mZone = zone;
		}

		public tagZONETYPE Type
		{
			get { return tagZONETYPE.ZT_FLOW; }
		}

		public int RectCount
		{
			get { return 1; }
		}

		public IPRORECT get_Rect(int index)
		{
			IPRORECT rect;
			rect.left = mZone.Rect.Left;
			rect.top = mZone.Rect.Top;
			rect.Width = mZone.Rect.Width;
			rect.Height = mZone.Rect.Height;
			return rect;
		}
	}

	public class Characters : IEnumerable
	{
		private List<Character> mCharacters;

		internal Characters(List<Character> characters)
		{
			mCharacters = characters;
		}

		public IEnumerator GetEnumerator()
		{
			return mCharacters.GetEnumerator();
		}
	}

	public class Character
	{
		private CoreLetter mLetter;
		private int mDpi;

		internal Character(CoreLetter letter, int dpi)
		{
			mLetter = letter;
			mDpi = dpi;
		}

		public int Code
		{
			get { return mLetter.Code; }
		}

		public int left
		{
			get { return mLetter.Box.Left; }
		}

		public int top
		{
			get { return mLetter.Box.Top; }
		}

		public int Width
		{
			get { return mLetter.Box.Width; }
		}

		public int Height
		{
			get { return mLetter.Box.Height; }
		}

		public int Confidence
		{
			get { return mLetter.Confidence; }
		}

		public double FontSize
		{
			get { return mLetter.Box.Height * 72.0 / mDpi; }
		}

		/// <summary>
		/// No alternatives are offered.
		/// </summary>
		public object GetGuesses()
		{
			return null;
		}
	}

	public class RemovedLines : IEnumerable
	{
		private List<RemovedLine> mLines = new List<RemovedLine>();

		internal RemovedLines(List<CoreLine> lines)
		{
			foreach (CoreLine line in lines)
				mLines.Add(new RemovedLine(line));
		}

		public IEnumerator GetEnumerator()
		{
			return mLines.GetEnumerator();
		}
	}

	public class RemovedLine
	{
		private CoreLine mLine;

		internal RemovedLine(CoreLine line)
		{
			mLine = line;
		}

		public int StartX
		{
			get { return mLine.Start.X; }
		}

		public int StartY
		{
			get { return mLine.Start.Y; }
		}

		public int EndX
		{
			get { return mLine.End.X; }
		}

		public int EndY
		{
			get { return mLine.End.Y; }
		}

		public int Width
		{
			get { return mLine.Width; }
		}
	}

	/// <summary>
	/// The user dictionary: a word list, saved to a document under a name for its recognition.
	/// </summary>
	public class UDManager
	{
		internal List<string> mWords = new List<string>();
		private UDSections mSections;

		public UDManager()
		{
			mSections = new UDSections(this);
		}

		public void Create()
		{
			mWords.Clear();
		}

		public void Close()
		{
			mWords.Clear();
		}

		public UDSections UDSections
		{
			get { return mSections; }
		}

		public void SaveAs(string name, Document document)
		{
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, mWords.ToArray());
			document.mUserDictionaries[name] = file;
		}
	}

	public class UDSections
	{
		private UDManager mManager;

		internal UDSections(UDManager manager)
		{
			mManager = manager;
		}

		public UDSection Add(string name)
		{
			return new UDSection(mManager);
		}
	}

	public class UDSection
	{
		private UDItems mItems;

		internal UDSection(UDManager manager)
		{
			mItems = new UDItems(manager);
		}

		public UDItems UDItems
		{
			get { return mItems; }
		}
	}

	public class UDItems
	{
		private UDManager mManager;

		internal UDItems(UDManager manager)
		{
			mManager = manager;
		}

		public void Add(string word, ITEMATTRIBUTE attribute)
		{
			mManager.mWords.Add(word);
		}
	}

	public class Scanners : IEnumerable
	{
		private List<Scanner> mScanners = new List<Scanner>();

		internal Scanners()
		{
			foreach (string name in VirtualScanners.Names())
				mScanners.Add(new Scanner(name));
		}

		public int Count
		{
			get { return mScanners.Count; }
		}

		public Scanner this[int index]
		{
			get { return mScanners[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return mScanners.GetEnumerator();
		}

		/// <summary>
		/// The driver-install wizard does nothing.
		/// </summary>
		public void ScannerWizard(string product, int window)
		{
		}
	}

	/// <summary>
	/// A virtual scanner with an automatic document feeder.
	/// </summary>
	public class Scanner
	{
		private string mName;
		private List<CorePage> mFeeder = new List<CorePage>();
		private RSDII mColorMode = RSDII.RSDII_GRAY8;
		private int mResolution = 300;
		private RSDST mUIMode = RSDST.RSDST_DEFAULT;

		internal Scanner(string name)
		{
			mName = name;
		}

		public string Name
		{
			get { return mName; }
		}

		public long AvailablePaperSources
		{
			get { return (long)RSDPS.RSDPS_ADF_SIMPLEX; }
		}

		public int AvailableUIModes
		{
			get { return (int)(RSDST.RSDST_SILENT | RSDST.RSDST_DEFAULT | RSDST.RSDST_FORCE); }
		}

		public int AvailableADFModes
		{
			get { return (int)RSDPS.RSDPS_AUTO; }
		}

		public RSDII ColorMode
		{
			get { return mColorMode; }
			set { mColorMode = value; }
		}

		public int Resolution
		{
			get { return mResolution; }
			set { mResolution = value; }
		}

		public RSDPS PaperSource
		{
			set { }
		}

		public RSDPS ADFMode
		{
			set { }
		}

		public RSDST GetUIMode(out bool useDefault)
		{
			useDefault = false;
			return mUIMode;
		}

		public void SetUIMode(RSDST mode, bool useDefault)
		{
			mUIMode = mode;
		}

		public void SetDefaults()
		{
		}

		/// <summary>
		/// Puts the scanner's pages in its feeder.
		/// </summary>
		public void Init(bool showUI, string reserved)
		{
			mFeeder = VirtualScanners.Feeder(mName);
		}

		/// <summary>
		/// Scans every page in the feeder into one file.
		/// </summary>
		public void ScanPages(string file, tagIMF_FORMAT format, bool showUI, bool append)
		{
			if (mFeeder.Count > 0)
				ImageFiles.Save(file, Page.Format(format), mFeeder);
			mFeeder = new List<CorePage>();
		}
	}
}
