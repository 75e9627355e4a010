/*
 * Builds each page's recognition zones from the XML that the OCR page writes about itself. Table
 * cell zones and text zones are found by XPath, their coordinates are scaled by the page image's
 * DPI, and their text is joined word by word and line by line. Per page, LoadPageResults loads the
 * XML into a navigator, sets the scale factors, then reads the zones, and both pieces of state
 * live in instance fields. XML-serializable parameter and rectangle classes are also declared
 * here.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Intuit.Engine.FormRecognition.OCREngine;
using Intuit.Engine.FormRecognition.OCRShared;
using Intuit.Engine.FormRecognition.OCRSDKAccess;
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{

    /// <summary>
    /// These are plain public fields, which XmlSerializer writes as child elements of a root
    /// element with no namespace.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class XMLOMRParameters
    {
        public int HorizontalWindowSizeX;
        public int HorizontalWindowSizeY;
        public int MaximumLineLength;
        public double FillPercentage;
        public int AcceptableCheckboxArea;
        public int AcceptableCheckboxAreaTolerance;
        public int AcceptableCheckboxRatio;
        public int AcceptableCheckboxRatiolTolerance;
        public bool Debug;
    }
    
    /// <summary>
    /// The root element has no namespace, and the array is written as repeated XMLOMRRectangle
    /// child elements with no wrapper element.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class XMLKFLOCRResults {
	
	[System.Xml.Serialization.XmlElementAttribute("XMLOMRRectangle")]
	public XMLKFLOCRResultsXMLOMRRectangle[] XMLOMRRectangle;
	}

/// <summary>
/// Each rectangle's four edges are written as attributes of its element.
/// </summary>
public class XMLKFLOCRResultsXMLOMRRectangle {
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public int Left;
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public int Top;
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public int Right;
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public int Bottom;
	}

    /// <summary>
    /// Mimics IProSDK output through XML
    /// </summary>
    public class RecInfoXMLLoader : RecInfoLoader
    {
        /// <summary>
        /// This prefix is bound in the constructor to the OCR engine's XML namespace, and every
        /// XPath in this class uses it.
        /// </summary>
        private const String cNSPrefix = "OCR";
        private XmlNamespaceManager mNSManager;
        /// <summary>
        /// The navigator and the two divisors are overwritten for each page by LoadPageResults, so
        /// an instance works on one page at a time.
        /// </summary>
        private XPathNavigator mPageNav;
        private double m_XConvert;
        private double m_YConvert;


        public RecInfoXMLLoader() 
            {
            mNSManager = new XmlNamespaceManager(new NameTable());
            mNSManager.AddNamespace(cNSPrefix, OCREngineXml.OCRNamespace);
            }

        private XPathNavigator LoadPageXML(IOCRPage ocrPage)
            {
			XPathNavigator pageNav = null;
			String tempSaveFile = OCRUtil.GetTempFilename(".ocr");
			try
				{
                // The page is written to a temporary file and read back fully into an
                // XPathDocument, which keeps the data in memory, so the file can be deleted before
                // the navigator is used.
                ocrPage.ConvertToXml(tempSaveFile);
				using ( FileStream oFStream = new FileStream( tempSaveFile, FileMode.Open ) )
				    {
					XPathDocument oXPathDocument = new XPathDocument( oFStream );						
					pageNav = oXPathDocument.CreateNavigator();
					}
				}
            finally
				{
                // With debugging on, a copy named after the page number with a -simple.xml suffix
                // is kept in the temp folder, replacing any earlier copy for that number.
                if (RecognitionConfig.Instance.Debug)
                    {
                    System.IO.File.Copy(tempSaveFile, String.Format("{0}{1}-simple.xml", 
                        System.IO.Path.GetTempPath(), ocrPage.PageNumber), true);
                    }

                // Runs whether or not the conversion or parsing threw.
                System.IO.File.Delete(tempSaveFile);
				}
 
            if (pageNav == null)
                {
                throw new InvalidOperationException("Unable to create OCR XML.");
                }

            return pageNav;
            }
                
        protected override void LoadPageResults(IOCRPage ocrPage, RecPage recPage)
            {
            //Create the navigator and load in the XML
            mPageNav = LoadPageXML(ocrPage);
            // Must come before the zone loads, since XCoord and YCoord divide by the factors it
            // sets.
            InitPageInfo(ocrPage);

            // Table cell zones are added to RecZones ahead of plain text zones.
            LoadZoneInfoFromXml(ocrPage, recPage, String.Format("//{0}:tableZone/{0}:cellZone", cNSPrefix));
            LoadZoneInfoFromXml(ocrPage, recPage, String.Format("//{0}:zones/{0}:textZone", cNSPrefix));
            }

        private void LoadZoneInfoFromXml(IOCRPage ocrPage, RecPage recPage, String xPath)
            {
            //Get a list of zones matching the path
            XPathExpression oXP = mPageNav.Compile(xPath);
            // Without the namespace manager, the OCR prefix in the path cannot be resolved.
            oXP.SetContext(mNSManager);

            XPathNodeIterator oNodeIter = mPageNav.Select(oXP);
                
            while (oNodeIter.MoveNext())
                {
                XPathNavigator oNode = oNodeIter.Current;

                // GetAttribute returns an empty string for a missing attribute, which
                // Convert.ToInt32 rejects with a FormatException, so l, t, r and b must be present
                // on every zone.
                int left = this.XCoord(oNode.GetAttribute("l", ""));
                int top = this.YCoord(oNode.GetAttribute("t", ""));
                int right = this.XCoord(oNode.GetAttribute("r", ""));
                int bottom  = this.YCoord(oNode.GetAttribute("b", ""));

                String theText = GetLineResults(oNode);
                // Size is derived after scaling: at 300 DPI, l 2400 and r 4800 give left 500,
                // right 1000 and width 500.
                RecZone zoneData = new RecZone(left, top, right - left, bottom - top, theText);

                //Load the cell information
                int gridColFrom = this.ConvertGridAttribute(oNode.GetAttribute("gridColFrom", ""));
                int gridColTill = this.ConvertGridAttribute(oNode.GetAttribute("gridColTill", ""));

                int gridRowFrom = this.ConvertGridAttribute(oNode.GetAttribute("gridRowFrom", ""));
                int gridRowTill = this.ConvertGridAttribute(oNode.GetAttribute("gridRowTill", ""));

                // Cell info is set only when all four grid attributes are present.
                if (gridColFrom != -1 && gridColTill != -1 && gridRowFrom != -1 && gridRowTill != -1)
                    {
                    zoneData.InitCellInfo(gridColFrom, gridColTill, 
                        gridRowFrom, gridRowTill);
                    }

                recPage.RecZones.Add( zoneData );
                }
            }

        private int ConvertGridAttribute(String attribValue)
            {
            // A missing attribute maps to -1, and a present but non-numeric value throws a
            // FormatException.
            if (attribValue == String.Empty)
                {
                return -1;
                }
            else
                {
                return Convert.ToInt32(attribValue);
                }
            }

        private void InitPageInfo(IOCRPage ocrPage)
            {
            double xResolution = ocrPage.Image.DPIX;
            double yResolution = ocrPage.Image.DPIY;

            // Coordinates become value * DPI / 1440, so at 300 DPI the divisor is 4.8.
            m_XConvert = 1440 / xResolution;
            m_YConvert = 1440 / yResolution;
            }

        private String GetLineResults(XPathNavigator txtZone)
            {
            StringBuilder sb = new StringBuilder();
            // Each ln child yields one output line and each wd child one word plus a space, so the
            // words Box and 1 give "Box 1 \n", and a zone with no lines gives an empty string.
            String theXPath = String.Format("./{0}:ln", cNSPrefix);

            XPathExpression oExpr = txtZone.Compile(theXPath);
            oExpr.SetContext(mNSManager);

            theXPath = String.Format("./{0}:wd", cNSPrefix);

            XPathNodeIterator oLines = txtZone.Select(oExpr);
            while (oLines.MoveNext())
                {
                XPathNavigator oLine = oLines.Current;

                XPathExpression oWordExpr = oLine.Compile(theXPath);
                oWordExpr.SetContext(mNSManager);

                XPathNodeIterator oWords = oLine.Select(oWordExpr);
                while (oWords.MoveNext())
                    {
                    // Breaks inside a word's text are stripped, so lines are separated only by the
                    // appended line feed.
                    String theWord = oWords.Current.Value.Trim();
                    theWord = theWord.Replace("\r\n", "");

                    sb.Append( String.Format("{0} ", theWord));
                    }

                sb.Append("\n");
                }            
            
            return sb.ToString();
            }

        private int XCoord(int x)
            {
            // Math.Round defaults to banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4.
            double coord = x / m_XConvert;
            coord = Math.Round(coord);

            return Convert.ToInt32(coord);
            }
        private int XCoord(String x)
            {
            return XCoord(Convert.ToInt32(x));
            }
        private int YCoord(int y)
            {
            double coord = y / m_YConvert;
            coord = Math.Round(coord);

            return Convert.ToInt32(coord);
            }
        private int YCoord(String y)
            {
            return YCoord(Convert.ToInt32(y));
            }
        }
}
