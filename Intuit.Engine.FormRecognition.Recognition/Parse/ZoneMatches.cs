/*
 * Typed list of ZoneMatch entries built on CollectionBase, with linear scans for the
 * lowest-confidence and highest-confidence entry. The insert, set, remove and validate hooks each
 * reject any value whose runtime type is not exactly ZoneMatch.
 */
using System;
using System.Collections;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class ZoneMatches : CollectionBase
	{
		private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.ZoneMatch";
		public ZoneMatches()
		{
		}

		/// <summary>
		/// Returns null when the list is empty. Because the comparison is strict, ties keep the
		/// earliest entry: confidences 40, 20, 20 yield the second entry.
		/// </summary>
		public ZoneMatch MinimumMatch()
		{
			ZoneMatch zoneMatch = null;
			if (base.Count > 0)
			{
				zoneMatch = this[0];
				foreach (ZoneMatch match in this)
				{
					if (match.Confidence < zoneMatch.Confidence)
					{
						zoneMatch = match;
					}
				}
			}
			return zoneMatch;
		}
		/// <summary>
		/// Same scan for the highest: confidences 70, 90, 90 yield the second entry.
		/// </summary>
		public ZoneMatch MaximumMatch()
		{
			ZoneMatch zoneMatch = null;
			if (base.Count > 0)
			{
				zoneMatch = this[0];
				foreach (ZoneMatch match in this)
				{
					if (match.Confidence > zoneMatch.Confidence)
					{
						zoneMatch = match;
					}
				}
			}
			return zoneMatch;
		}
		public ZoneMatch this[int index]
		{
			get {	return (ZoneMatch)List[index]; }
			set { List[index] = value; }
		}

		public int Add(ZoneMatch value)
		{
			return base.List.Add(value);
		}

		public int IndexOf(ZoneMatch value)
		{
			return base.List.IndexOf(value);
		}

		public void Insert(int index, ZoneMatch value)
		{
			base.List.Insert(index, value);
		}

		public void Remove(ZoneMatch value)
		{
			base.List.Remove(value);
		}

		public bool Contains(ZoneMatch value)
		{
			return base.List.Contains(value);
		}

		private void CheckType(object value)
		{
			// Compares exact types, so instances of classes derived from ZoneMatch are rejected
			// along with unrelated objects.
			if (value.GetType() != System.Type.GetType(cCollectedType))
				throw new System.ArgumentException(
					"Value must be of type Intuit.Engine.FormRecognition.Recognition.Parse.ZoneMatch.", "value");
		}

		protected override void OnInsert(int index, Object value)
		{
			CheckType(value);
		}

		protected override void OnRemove(int index, Object value)
		{
			CheckType(value);
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			CheckType(newValue);
		}

		protected override void OnValidate(Object value)
		{
			CheckType(value);
		}
	}
}
