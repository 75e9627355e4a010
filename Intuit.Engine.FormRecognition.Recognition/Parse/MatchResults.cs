/*
 * Keeps a collection that accepts only MatchResult objects and picks one of them by the position
 * or length of its regex match. ResolveMatch maps a resolve rule to one of four selectors. Each
 * selector is a single linear scan that returns null when the collection is empty. CopyFrom adds
 * entries from another collection, and every insert, set or remove passes through the same
 * exact-type check.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class MatchResults : System.Collections.CollectionBase
	{
		#region Constants

		private const string cCollectedType = "Intuit.Engine.FormRecognition.Recognition.Parse.MatchResult";

		#endregion

		#region Class Constructors

		/// <summary>
		/// Base constructor.
		/// </summary>
		public MatchResults()
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the leftmost match. Because the comparison is strict, the earliest entry wins
		/// ties: indexes 7, 3, 3 give the second entry.
		/// </summary>
		public MatchResult MinimumMatch()
		{
			MatchResult match = null;
			
			if (this.Count > 0)
			{
				match = this[0];
				foreach (MatchResult val in this)
				{
					if (val.Match.Index < match.Index)
					{
						match = val;
					}
				}
			}
			return match;
		}

		/// <summary>
		/// Returns the rightmost match; when indexes are equal, the earlier entry is kept.
		/// </summary>
		public MatchResult MaximumMatch()
		{
			MatchResult match = null;
			
			if (this.Count > 0)
			{
				match = this[0];
				foreach (MatchResult val in this)
				{
					if (val.Match.Index > match.Index)
					{
						match = val;
					}
				}
			}
			return match;
		}

		/// <summary>
		/// Picks the longest match by length; the first of several equal lengths wins.
		/// </summary>
		public MatchResult LongestMatch()
		{
			MatchResult match = null;
			
			if (this.Count > 0)
			{
				match = this[0];
				foreach (MatchResult val in this)
				{
					if (val.Match.Length > match.Length)
					{
						match = val;
					}
				}
			}
			return match;
		}

		public MatchResult ShortestMatch()
		{
			MatchResult match = null;
			
			if (this.Count > 0)
			{
				match = this[0];
				foreach (MatchResult val in this)
				{
					if (val.Match.Length < match.Length)
					{
						match = val;
					}
				}
			}
			return match;
		}

		/// <summary>
		/// Default resolves to the leftmost match, and any unlisted resolve value throws
		/// ArgumentException.
		/// </summary>
		public MatchResult ResolveMatch(RuleMatchResolve resolve)
		{
			switch (resolve)
			{
				case RuleMatchResolve.Default:	return MinimumMatch(); 
				case RuleMatchResolve.RightToLeft:	return MaximumMatch(); 
				case RuleMatchResolve.Longest:	return LongestMatch(); 
				case RuleMatchResolve.Shortest: return ShortestMatch(); 

				default: throw new ArgumentException(
					string.Format("Unhandled match resolve type {0}.", resolve.ToString()),
					"resolve");
			}
		}

		/// <summary>
		/// Adds the same MatchResult references rather than copies; when clear is false, the new
		/// entries are appended after the existing ones.
		/// </summary>
		public void CopyFrom(MatchResults matches, bool clear)
		{
			// Clear existing items if requested.
			if (clear)
			{
				this.Clear();
			}

			// Copy match results from matches supplied.
			foreach (MatchResult val in matches)
			{
				this.Add(val);
			}
		}

		#endregion

		#region Class Implementation of Collection Base

		public MatchResult this[int index] 
		{
			get 
			{
				return (MatchResult)List[index];
			}
			set 
			{
				List[index] = value;
			}
		}
		
		public int Add( MatchResult value ) 
		{
			return(List.Add(value));
		}
		
		public int IndexOf( MatchResult value ) 
		{
			return(List.IndexOf(value));
		}
		
		public void Insert( int index, MatchResult value ) 
		{
			List.Insert(index,value);
		}
		
		public void Remove( MatchResult value ) 
		{
			List.Remove(value);
		}
		
		public bool Contains( MatchResult value ) 
		{
			return(List.Contains(value));
		}

		private void CheckType(object value)
		{
			// The type comparison is exact, so instances of a class derived from MatchResult are
			// rejected as well.
			if (value.GetType() != Type.GetType(cCollectedType))
			{
				throw new ArgumentException(
					string.Format("Value must be of type {0}.", cCollectedType),
					"value");
			}
		}

		protected override void OnInsert(int index, object value)
		{
			CheckType(value);
		}

		protected override void OnRemove(int index, object value)
		{
			CheckType(value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			CheckType(newValue);
		}

		protected override void OnValidate(object value)
		{
			CheckType(value);
		}

		#endregion
	}
}
