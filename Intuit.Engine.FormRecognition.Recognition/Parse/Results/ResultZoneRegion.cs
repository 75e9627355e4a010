/*
 * Holds a rectangle as start and end X and Y values, each written as an XML attribute and 0 until
 * set.
 */
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
    [XmlRoot(Namespace="", IsNullable=false)]
	public class ResultZoneRegion
	{
        /// <summary>
        /// Matches the element name that ResultField gives its ZoneRegion property.
        /// </summary>
        public const string ElementName = "ZoneRegion";
		private int mStartX = 0;
		private int mStartY = 0;
		private int mEndX = 0;
		private int mEndY = 0;
	    
		public ResultZoneRegion()
		{
		}

        [XmlAttribute]
		public int StartX
		    {
		    get    
		        {
                return mStartX;
		        }
            set
                {
                mStartX = value;
                }
		    }
        [XmlAttribute]
        public int StartY
            {
            get    
                {
                return mStartY;
                }
            set
                {
                mStartY = value;
                }
            }
        [XmlAttribute]
        public int EndX
            {
            get    
                {
                return mEndX;
                }
            set
                {
                mEndX = value;
                }
            }
        [XmlAttribute]
        public int EndY
            {
            get    
                {
                return mEndY;
                }
            set
                {
                mEndY = value;
                }
            }
	}
}
