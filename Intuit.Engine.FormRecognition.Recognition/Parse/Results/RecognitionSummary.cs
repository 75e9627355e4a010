/*
 * Summarizes a run as a SourceImage list and an Entity list, both created in the constructor and
 * written inline as repeated elements. Save and Load round-trip it through SerializeHelper, and
 * Load returns null if the file does not deserialize to a RecognitionSummary.
 */
using System;
using System.Xml.Serialization;

namespace Intuit.Engine.FormRecognition.Recognition.Parse.Results
{
    [XmlRoot(Namespace="", IsNullable=false)]
	public class RecognitionSummary
	{
        private SummarySourceImages mSourceImages;
        private SummaryEntities     mEntities;
	    
		public RecognitionSummary()
		{            
            mSourceImages = new SummarySourceImages();
            mEntities     = new SummaryEntities();
		}

        public void Save( String fileName)
        {            
            SerializeHelper.Serialize( fileName, this );
        }
        
        public static RecognitionSummary Load( String fileName)
        {
            return SerializeHelper.Deserialize( fileName, typeof(RecognitionSummary) ) as RecognitionSummary;
        }
        
        [XmlElement("SourceImage")]
        public SummarySourceImages SourceImages
		    {
		    get    
		        {
                return this.mSourceImages;
		        }
            }
        
        [XmlElement("Entity")]
        public SummaryEntities Entities
            {
            get    
                {
                return this.mEntities;
                }
            }
    }
}
