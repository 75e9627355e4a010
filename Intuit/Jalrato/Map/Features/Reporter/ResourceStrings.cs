/*
 * Gives the reporter its localized strings from a resource set embedded in the assembly, through
 * one shared ResourceManager created the first time it is needed. Each string property looks up a
 * single named entry through that lazy getter, so no property touches the backing field directly.
 * GlobalCache holds a static hashtable that starts out null.
 */
using System.Resources;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Provides access to the localized strings embedded in the assembly.
	/// </summary>
	internal class ResourceStrings
	{
		/// <summary>
		/// Stays null until the ResourceManager getter first runs; after that every string property
		/// shares this instance.
		/// </summary>
		private static ResourceManager mResourceManager = null;

		public static ResourceManager ResourceManager 
		{
			get 
			{
				// Do not optimize this logic.  If you want to optimize it, make sure you will still be
				// Loading the embedded resource at runtime and not reading it from the .resx file.
				if (mResourceManager == null) {
					// The base name plus this class's own assembly selects the compiled resource
					// set embedded at build time, rather than any loose resource file.
					mResourceManager = new System.Resources.ResourceManager(
						"Intuit.Jalrato.Map.Features.Reporter.Resource", 
						typeof(ResourceStrings).Assembly);
				}
				return mResourceManager;
			}
		}

		public static string ProblemReportView_IntroText 
		{
			get
			{
				// GetString uses the current UI culture and returns null, not an exception, when
				// the key is absent from the resource set.
				return ResourceManager.GetString("ProblemReportView_IntroText");
			}
		}

		public static string ReportSender_UpdatingReport 
		{
			get
			{
				return ResourceManager.GetString("ReportSender_UpdatingReport");
			}
		}


		public static string ReportSender_PackagingReport 
		{
			get
			{
				return ResourceManager.GetString("ReportSender_PackagingReport");
			}
		}

		public static string ReportSender_ConfiguringConnection 
		{
			get
			{
				return ResourceManager.GetString("ReportSender_ConfiguringConnection");
			}
		}

		public static string ReportSender_RequestCancelled 
		{
			get
			{
				return ResourceManager.GetString("ReportSender_RequestCancelled");
			}
		}


		public static string ReportSender_SendingReport 
		{
			get
			{
				return ResourceManager.GetString("ReportSender_SendingReport");
			}
		}

		public static string ReportSender_DefaultResponse 
		{
			get
			{
				return ResourceManager.GetString("ReportSender_DefaultResponse");
			}
		}

		public static string FileReportSender_Response 
		{
			get
			{
				return ResourceManager.GetString("FileReportSender_Response");
			}
		}

		public static string ServerSender_WebException 
		{
			get
			{
				return ResourceManager.GetString("ServerSender_WebException");
			}
		}

		public static string ServerSender_Exception 
		{
			get
			{
				return ResourceManager.GetString("ServerSender_Exception");
			}
		}

		public static string FileReportSender_SavingReport 
		{
			get
			{
				return ResourceManager.GetString("FileReportSender_SavingReport");
			}
		}



		public static string Close 
		{
			get
			{
				return ResourceManager.GetString("Close");
			}
		}

		public static string Retry 
		{
			get
			{
				return ResourceManager.GetString("Retry");
			}
		}

		public static string Cancel 
		{
			get
			{
				return ResourceManager.GetString("Cancel");
			}
		}

	}
}

internal class GlobalCache {
	/// <summary>
	/// Static and null at start, so a caller must assign a Hashtable before adding or reading
	/// entries.
	/// </summary>
	internal static System.Collections.Hashtable Table = null;
}
