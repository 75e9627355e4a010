/*
 * Turns the flow zones of an OCR page into RecZone entries whose text is built character by
 * character. LoadPageResults handles one page at a time for RecInfoLoader. LoadCharacterResults
 * joins a zone's characters, starting a new line when a character sits below the previous one.
 * InnerTrimLineFeed then tidies the text's white space, using WhiteSpace to decide which
 * characters count.
 */
using System;
using System.Text;

using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;
using Intuit.Engine.FormRecognition.OCRSDKAccess;

namespace Intuit.Engine.FormRecognition.Recognition.OCR
{
    public class RecInfoIProLoader : RecInfoLoader
        {
        private const char LineFeed = '\n';

        public RecInfoIProLoader()
            {
            }

        protected override void LoadPageResults(IOCRPage ocrPage, RecPage recPage)
            {
            int ZoneIndex = 0;

            foreach ( IOCRZone oZone in ocrPage.OCRZones)
                {               
                // Zones that are not flow type add nothing to recPage, and flow zones with any
                // area count other than one are skipped too.
                if ( oZone.IsFlowType)
                    {
                    if ( oZone.AreaCount != 1 ) continue;   // skip these for now

                    RecZone recZone = new RecZone( oZone.Left, oZone.Top, oZone.Width, oZone.Height );

                    LoadCharacterResults( oZone.Characters, recZone );

                    recPage.RecZones.Add( recZone );
                    }
                ZoneIndex++;
                }
            }

        private void LoadCharacterResults(IOCRCharacters chars, RecZone recZone)
            {
            if (chars.Count == 0 ) return;

            // Seeding from the first character's bottom edge means the first character never
            // triggers a line break. For example, a character at Top 100 with Height 20 gives
            // prevBottom 120, so a next character at Top 125 gets a line feed before it, while one
            // at Top 118 does not.
            int prevBottom = chars[0].Top + chars[0].Height;

            StringBuilder sb = new StringBuilder();
            foreach (IOCRCharacter oChar in chars)
                {                
                char letter = oChar.CharValue;

                if ( oChar.Top > prevBottom)
                    {                    
                    sb.Append( RecInfoIProLoader.LineFeed );
                    }
                prevBottom = oChar.Top + oChar.Height;

                // A carriage return is stored as a line feed so InnerTrimLineFeed treats it as a
                // line break.
                if ( letter == '\r') letter = RecInfoIProLoader.LineFeed;

                sb.Append( letter);
                }

            recZone.Text = InnerTrimLineFeed( sb.ToString() );
            }

        private bool WhiteSpace(char aChar)
            {
            return (aChar == ' ' || aChar == RecInfoIProLoader.LineFeed || aChar == '\t' || aChar == '\r');
            }

        //collapses white space runs that hold a line feed into a single line feed
        private string InnerTrimLineFeed( string text )
            {
            // White space is held in spaces until the next non-white character shows whether the
            // run had a line feed: "A \n\n B" becomes "A\nB", while "A  B" keeps both spaces.
            String ret_value = String.Empty;
            int    text_length = text.Length;
            String spaces = String.Empty;       // holds spaces and linefeeds

            for(int x=0; x < text_length; x++)
                {
                char ch = text[x];

                if ( WhiteSpace( ch ) )
                    {
                    spaces += ch;
                    continue;
                    }
                else            // if char is not white space
                    {
                    if ( spaces != String.Empty )
                        {
                        if ( spaces.IndexOf( RecInfoIProLoader.LineFeed ) >= 0) ret_value += RecInfoIProLoader.LineFeed; // at least one line feed
                        else ret_value += spaces;

                        ret_value += ch;
                        spaces = String.Empty;
                        continue;
                        }
                    }
            
                // just add the char, no spaces of any kind to add
                ret_value += ch;
                }

            // A run at the very end is flushed the same way.
            if ( spaces != String.Empty )
                {
                if ( spaces.IndexOf( RecInfoIProLoader.LineFeed ) >= 0) ret_value += RecInfoIProLoader.LineFeed; // at least one line feed
                else ret_value += spaces;
                }

            return ret_value;
            }
        }
}
