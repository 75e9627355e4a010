/*
 * Holds a single static release callback: InitEngineRelease keeps only the first one registered,
 * and Release invokes it once and clears it so another can be registered.
 */
namespace Intuit.Engine.FormRecognition.OCRShared
{
	public delegate void OCREngineReleaseDelegate();

    public sealed class OCREngineIndirect
    {
        private OCREngineIndirect()
        {}

        public static void InitEngineRelease(OCREngineReleaseDelegate releaseMethod) 
        {
            if (mRelease == null)
            {
                mRelease = releaseMethod;
            }
        }

        public static void Release()
        {
            if (mRelease != null)
            {
                mRelease();
                mRelease = null;
            }
        }

        private static OCREngineReleaseDelegate mRelease = null;
    }
}
