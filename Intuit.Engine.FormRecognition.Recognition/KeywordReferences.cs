/*
 * Holds one process-wide KeywordDictionary behind a lazily created single instance; the dictionary
 * is built once in the private constructor, and every caller of Instance gets the same object.
 */
namespace Intuit.Engine.FormRecognition.Recognition
{
	public sealed class KeywordReferences
	{
		#region Static Member Variables

		private static readonly object	mLockObj	= new object();
		private static KeywordReferences	mInstance	= null;

		#endregion

		#region Private Member Variables

		private KeywordDictionary		mDictionary	= null;

		#endregion

		#region Constructor and property methods

		private KeywordReferences()
		{
			mDictionary = new KeywordDictionary();
		}
		
		public static KeywordReferences Instance
		{
			get
			{
				// Locking both the check and the creation keeps concurrent first callers from
				// building two instances.
				lock (mLockObj)
				{
					if (mInstance == null)
					{
						mInstance = new KeywordReferences();
					}
					return mInstance;		
				}
			}
		}
		
		public KeywordDictionary Dictionary
		{
			get { return mDictionary; }
		}

		#endregion
	}
}
