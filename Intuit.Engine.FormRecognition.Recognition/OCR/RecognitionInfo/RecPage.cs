/*
 * One recognized page, holding its number, the recognized zones, an optional list of original
 * zones and some file names. LinkZones pairs each recognized zone with the original zones that
 * contain it. FindSameSizeContiguousZones walks from a zone in one direction and collects the
 * chain of adjacent zones. Zones with cell info are walked by position among the recognized zones.
 * Other zones are walked among original zones of similar size and mapped back through their links,
 * so OriginalZones must be set and LinkZones run before that path can find anything.
 */
using System;

namespace Intuit.Engine.FormRecognition.Recognition.OCR.RecognitionInfo
{
	/// <summary>
	/// Summary description for RecPage.
	/// </summary>
	[Serializable]
	public class RecPage
	{
		#region Constructors

		public RecPage(int pageNumber)
		{
			// Page numbers start at 1; zero or a negative number throws.
			if (pageNumber <= 0)
			{
				throw new System.ArgumentException("pageNumber was <= 0.", "pageNumber");
			}

			m_PageNumber = pageNumber;
			m_RecZones = new RecZoneCollection();
		}

		#endregion

		#region Properties

		public int PageNumber
		{
			get { return m_PageNumber; }
		}

		public string Text
		{
			get 
			{
				// Joins zone texts with no separator, in collection order; a page with no zones
				// gives an empty string.
				string retText = string.Empty;

				foreach (RecZone aZone in m_RecZones)
				{
					retText = retText + aZone.Text;
				}

				return retText; 
			}
		}

		public RecZoneCollection RecZones
		{
			get { return m_RecZones; }
		}

		/// <summary>
		/// The constructor does not create this collection, so it is null until assigned. LinkZones
		/// iterates it and would throw on null.
		/// </summary>
		public OriginalZoneCollection OriginalZones
		{
			get { return m_OriginalZones; }
			set { m_OriginalZones = value; }
		}

		public string PreferredXMLFileName
		{
			get { return m_PreferredXMLFileName; }
			set { m_PreferredXMLFileName = value; }
		}

		public string ImageFileName
		{
			get { return m_ImageFileName; }
			set { m_ImageFileName = value; }
		}
		
		public string CheckboxImageFilename
		{
			get { return m_CheckboxFilename; }
			set { m_CheckboxFilename = value; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// For each pair in which the recognized zone lies inside the original zone, the two are
		/// linked both ways. When a recognized zone fits in several originals, it keeps the last
		/// one found, and an original holding several recognized zones keeps the last of them.
		/// </summary>
		public void LinkZones()
		{
			foreach (RecZone aZone in RecZones)
			{
				foreach (OriginalZone oZone in OriginalZones)
				{
					if (oZone.WithIn(aZone))
					{
						oZone.LinkedZone = aZone;
						aZone.LinkedZone = oZone;
					}
				}
			}
		}

		public RecZoneCollection FindSameSizeContiguousZones(RecZone aZone, ZoneSearchDirection searchDir)
		{
			if (aZone.IsCellInfoAvailable)
			{
				return FindSameSizeContiguousZonesByCellInfo(aZone, searchDir);
			}
			else
			{
				return FindSameSizeContiguousZonesBySize(aZone, searchDir);
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Reads no cell info itself. It scans the recognized zones for the first one directly
		/// adjacent to the current zone in the requested direction, adds it, and carries on from
		/// there until a scan finds none. Example: searching Down from A, with B immediately below
		/// A and C immediately below B, the result is B, then C.
		/// </summary>
		private RecZoneCollection FindSameSizeContiguousZonesByCellInfo(RecZone aZone, ZoneSearchDirection searchDir)
		{
			RecZoneCollection retVal = new RecZoneCollection();

			RecZone currZone = aZone;

			if (currZone != null)
			{
				RecZone nearbyZone = null;

				do
				{
					nearbyZone = null;

					foreach (RecZone innerZone in m_RecZones)
					{
						// Skips the current zone so that it is never compared with itself.
						if (!object.ReferenceEquals(currZone, innerZone))
						{
							ZoneLocationRelation locationRel = currZone.ZonePositionRelation(innerZone);
	
							switch (locationRel)
							{
								case ZoneLocationRelation.ImmediatelyAbove:
									if (searchDir == ZoneSearchDirection.Up)
									{
										nearbyZone = innerZone;
									}
									break;
	 
								case ZoneLocationRelation.ImmediatelyBelow:
									if (searchDir == ZoneSearchDirection.Down)
									{
										nearbyZone = innerZone;
									}
									break;
	 
								case ZoneLocationRelation.ImmediatelyBefore:
									if (searchDir == ZoneSearchDirection.Left)
									{
										nearbyZone = innerZone;
									}
									break;
	 
								case ZoneLocationRelation.ImmediatelyAfter:
									if (searchDir == ZoneSearchDirection.Right)
									{
										nearbyZone = innerZone;
									}
									break;

								default:
									nearbyZone = null;
									break;
							}
	
							if (nearbyZone != null)
							{
								retVal.Add(nearbyZone);
								currZone = nearbyZone;
								// Leaves the foreach so that the do loop restarts the scan from
								// the newly found zone.
								break;
							}
						}
					}

				} while (nearbyZone != null);
			}

			return retVal;
		}

		private RecZoneCollection FindSameSizeContiguousZonesBySize(RecZone aZone, ZoneSearchDirection searchDir)
		{
			RecZoneCollection retVal = new RecZoneCollection();

			// Starts from the original zone set by LinkZones; with no link, the result is empty.
			OriginalZone oZone = aZone.LinkedZone;

			if (oZone != null)
			{
				OriginalZone nearbyZone = null;

				do
				{
					nearbyZone = null;

					foreach (OriginalZone innerZone in m_OriginalZones)
					{
						// Candidates must be of similar size, and the EqualZoneSize test excludes
						// the current zone along with any zone that has exactly the same edges.
						if ((oZone.SameSize(innerZone)) && (!oZone.EqualZoneSize(innerZone)))
						{
							ZoneLocationRelation locationRel = oZone.ZonePositionRelation(innerZone);
	
							switch (locationRel)
							{
								case ZoneLocationRelation.ImmediatelyAbove:
									if (searchDir == ZoneSearchDirection.Up)
									{
										nearbyZone = innerZone;
									}
									break;

								case ZoneLocationRelation.ImmediatelyBelow:
									if (searchDir == ZoneSearchDirection.Down)
									{
										nearbyZone = innerZone;
									}
									break;

								case ZoneLocationRelation.ImmediatelyBefore:
									if (searchDir == ZoneSearchDirection.Left)
									{
										nearbyZone = innerZone;
									}
									break;
								case ZoneLocationRelation.ImmediatelyAfter:
									if (searchDir == ZoneSearchDirection.Right)
									{
										nearbyZone = innerZone;
									}
									break;
								default:
									nearbyZone = null;
									break;
							}
	
							if (nearbyZone != null)
							{
								// An adjacent original with no recognized zone inside cannot be
								// reported, so it is treated as no match and the scan goes on to
								// the next candidate.
								if (nearbyZone.LinkedZone != null)
								{
									retVal.Add(nearbyZone.LinkedZone);
									oZone = nearbyZone;
									break;
								}
								else
								{
									nearbyZone = null;
								}
							}
						}
					}

				} while (nearbyZone != null);
			}

			return retVal;
		}

		#endregion

		#region Member Variables
		private RecZoneCollection m_RecZones;

		private int m_PageNumber = 0;

		private OriginalZoneCollection m_OriginalZones;

		private string m_CheckboxFilename;

		private string m_ImageFileName;

		private string m_PreferredXMLFileName;

		#endregion

	}

}
