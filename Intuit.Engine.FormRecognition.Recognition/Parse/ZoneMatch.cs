/*
 * Read-only pairing of a recognized zone with its match results and a confidence score, from which
 * ZoneMatches picks the lowest or highest.
 */
using Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class ZoneMatch
	{
		private int mConfidence = 0;
		private RecZone mRecZone = null;
		private MatchResults mMatches = null;
		public ZoneMatch(	RecZone recZone,
			MatchResults matches,
			int confidence )
		{
			this.mRecZone = recZone;
			this.mMatches = matches;
			this.mConfidence = confidence;
		}
		public RecZone RecZone
		{
			get { return mRecZone; }
		}
		public MatchResults Matches
		{
			get { return mMatches; }
		}
		public int Confidence
		{
			get { return mConfidence; }
		}
	}
}
