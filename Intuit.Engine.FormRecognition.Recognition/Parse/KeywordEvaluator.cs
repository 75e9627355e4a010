using System;
using System.Text.RegularExpressions;
using System.Collections;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	/// <summary>
	/// Builds a set of regular expressions for one keyword and comparison, tries them in order and
	/// scores the first hit. Not thread-safe, because the expression list is shared between calls.
	/// </summary>
	public sealed class KeywordEvaluator
	{
		#region Member Variables

		private ArrayList		mExpressions		= null;

		#endregion

		#region Public Methods
		
		public KeywordEvaluator()
		{
			mExpressions = new ArrayList();
		}
		
		/// <summary>
		/// Plain search, so no dictionary lookup and no fuzzy permutations.
		/// </summary>
		public bool Evaluate(string keyword, RuleCompareType compare, string text, out MatchResult km)
		{
			return Evaluate(keyword, compare, text, false, out km);
		}
		public bool Evaluate(string keyword, RuleCompareType compare, string text, bool extendedSearch, out MatchResult km)
		{
			Match	match			= null;
			string	matchExpression	= string.Empty;
			int		confidence		= 0;
			bool	notEqualMatch	= false;

			// Create the resulting key match instance.
			km = null;

			// Clear the expression collection.
			mExpressions.Clear();

			// Create the expression collection based upon the comparison type.
			if (compare == RuleCompareType.Expression)
			{
				AddExpression(keyword, compare);
			}
			else
			{
				CreateExpressions(keyword, compare, extendedSearch);
			}

			// Loop on the expression collection.
			foreach (Regex regex in mExpressions)
			{
				// Order matters. The first successful expression wins, and the extended set is
				// sorted longest-pattern first.
				match = regex.Match(text);

				// For NotEqual, success means none of the expressions matched. The first hit ends
				// the loop with a false result.
				if (compare == RuleCompareType.NotEqual)	// negative condition
				{
					if (match.Success)
					{
						notEqualMatch = true;
						break;
					}
					else
					{
						matchExpression = regex.ToString();
					}
				}
				else	// standard conditions
				{
					if (match.Success)
					{
						matchExpression = regex.ToString();
						break;
					}
				}
			}

			// Calculate and create the key match.
			if (compare == RuleCompareType.NotEqual)
			{
				if (notEqualMatch)
				{	
					// no match found
					return false;
				}
				// An empty match string always gives confidence zero, so a successful NotEqual
				// result always carries confidence 0.
				confidence = CalculateConfidence(keyword, matchExpression, string.Empty, compare);
				km = new MatchResult(match, confidence);
				return true;
			}
			else	// standard conditions
			{
				// If the list is empty, match stays null and this line throws. That can only
				// happen with a compare type that AddExpression rejects, which throws first
				// anyway.
				confidence = CalculateConfidence(keyword, matchExpression, match.Value, compare);
				km = new MatchResult(match, confidence);
				return km.Success;
			}
		}
		
		#endregion

		#region Private Methods
		
		/// <summary>
		/// Turns a percentage of the keyword length into a character count, always rounding up. For
		/// example, 25% of a 10-character keyword is 2.5, which gives 3. Keywords shorter than the
		/// configured minimum get 0.
		/// </summary>
		private int MaxCharRate(string keyword, int percentageRate)
		{
			if (keyword.Length < RecognitionConfig.Instance.Keyword.MinKeywordAllowed)
			{
				return 0;
			}
			
			decimal max = (percentageRate/100.0M) * keyword.Length;
			decimal diff = max % 1;
			max = max - diff;
			if (diff > 0)
			{
				max = max + 1;
			}
			max = System.Math.Round(max);
			return System.Convert.ToInt32(max);
		}
		
		/// <summary>
		/// Classic edit distance, counting one for each insert, delete or substitution. For
		/// example, "kitten" to "sitting" is 3. Comparison is by single character and
		/// case-sensitive, so callers lower-case first.
		/// </summary>
		public int LevenshteinDistance(string source, string target)
		{
			int n = source.Length;
			int m = target.Length;
			int i,j;
			int[,] matrix = new int[n + 1, m + 1];

			if (n == 0)
			{
				return m;
			}
			if (m == 0)
			{
				return n;
			}

			for (i = 0; i <= n; )
			{
				matrix[i, 0] = i++;
			}
			
			for (j = 0; j <= m; )
			{
				matrix[0, j] = j++;
			}

			for (i = 1; i <= n; i++)
			{
				for (j = 1; j <= m; j++)
				{
					int iCost = (target.Substring(j - 1, 1) == source.Substring(i - 1, 1)) ? 0 : 1;
					matrix[i, j] = System.Math.Min(System.Math.Min(
						matrix[i - 1, j] + 1, matrix[i, j - 1] + 1), matrix[i - 1, j - 1] + iCost);
				}
			}

			return matrix[n, m];
		}

		/// <summary>
		/// Starts at 100 and subtracts 10 per edit between keyword and matched text. It then
		/// subtracts 20 for each required word boundary the winning pattern lacks. An exact Equal
		/// hit keeps 100. A Contains hit with neither boundary and one edit gets 100 - 10 - 40,
		/// which is 50, before ConfidenceHelper's own limits.
		/// </summary>
		private int CalculateConfidence(string keyword, string pattern, string match, RuleCompareType compare)
		{
			int confidence = ConfidenceHelper.MaxDataConfidence;

			// - declare no match, set confidence to zero
			if (match == string.Empty)
			{
				confidence = 0;
			}
			// - empty string was used for the keyword
			else if (keyword == string.Empty)
			{
				confidence = 0;
			}
			else
			{
				// Levenshtien distance decreses confidence.
				int keywordDiff = LevenshteinDistance(keyword.ToLower(), match.ToLower());
				if (keywordDiff > 0)
				{
					confidence = ConfidenceHelper.AdjustConfidence(confidence, keywordDiff * ConfidenceHelper.MultiDecreaseFactor);
				}
				
				// - word boundary matching decreses confidence
				int boundaryDiff = 0;
				// Contains patterns never get boundaries added, so they always take both boundary
				// penalties.
				if (compare == RuleCompareType.Contains || compare == RuleCompareType.NotEqual)
				{
					// - start of the pattern is on a word boundary
					if (!ExpressionHelper.StartOnWordBoundary(pattern))
					{
						boundaryDiff++;
					}
					// - end of the pattern is on a word boundary
					if (!ExpressionHelper.EndOnWordBoundary(pattern))
					{	
						boundaryDiff++;
					}
				}
				else if (compare == RuleCompareType.StartsWith)
				{
					// - start of the pattern is on a word boundary
					if (!ExpressionHelper.StartOnWordBoundary(pattern))
					{
						boundaryDiff++;
					}
				}
				else if (compare == RuleCompareType.EndsWith)
				{
					// - end of the pattern is on a word boundary
					if (!ExpressionHelper.EndOnWordBoundary(pattern))
					{	
						boundaryDiff++;
					}
				}
				// - increase the diff order x2
				if (boundaryDiff > 0)
				{
					confidence = ConfidenceHelper.AdjustConfidence(confidence, boundaryDiff * ConfidenceHelper.LowDecreaseFactor);
				}
			}
			return confidence;
		}
		
		#endregion
		
		#region Private Methods - Expressions
		
		/// <summary>
		/// Wraps the pattern in \b markers to match the compare type, then compiles it. Expression
		/// and Contains patterns are used exactly as given.
		/// </summary>
		private void AddExpression(string pattern, RuleCompareType compare)
		{
			switch (compare)
			{
				case RuleCompareType.StartsWith:
					pattern = @"\b" + pattern;
					goto case RuleCompareType.Contains;
				case RuleCompareType.EndsWith:
					pattern = pattern + @"\b";
					goto case RuleCompareType.Contains;
				case RuleCompareType.Equal:
				case RuleCompareType.NotEqual:
					pattern = @"\b" + pattern + @"\b";
					goto case RuleCompareType.Contains;
				case RuleCompareType.Contains:
				case RuleCompareType.Expression:
					Regex expression = ExpressionHelper.NewExpression(pattern);
					mExpressions.Add(expression);
					break;
				default:
					throw new ArgumentException(string.Format("Keyword Evaluator recieved unhandled compare type {0}.", compare.ToString()), "Compare");
			}
		}

		/// <summary>
		/// Adds a variant for every way of replacing up to maxMissedChars positions with a
		/// wildcard. Each recursion only moves rightward, so each set of positions is produced
		/// once. The count grows roughly as n choose k.
		/// </summary>
		private void PermutateMissedChars(string pattern, RuleCompareType compare, int startAt, int maxMissedChars, int permutationN)
		{
			// don't continue recursion if the start has gone past the end of the pattern
			// or the max is reached
			if (startAt > pattern.Length || permutationN >= maxMissedChars)
			{
				return;
			}
			
			string newPattern = pattern;
			// replace a single character
			for (int i = startAt; i < pattern.Length; i++)
			{
				// Always derived from the pattern passed in, not from the previous loop iteration,
				// so exactly one new position is wildcarded per level.
				newPattern = ExpressionHelper.WildCardAt(pattern, i);
				AddExpression(newPattern, compare);
				
				// recurse with the newly created pattern to replace the next character after this one
				PermutateMissedChars(newPattern, compare, i + 1, maxMissedChars, permutationN + 1);
			}
		}
		
		private void AppendExpressions(ArrayList newExpressions)
		{
			if (newExpressions != null)
			{
				foreach (Regex re in newExpressions)
				{
					// Regex does not override Equals, so this only filters the same instance.
					// Equal pattern text can still be added twice.
					if (!mExpressions.Contains(re))
					{
						mExpressions.Add(re);
					}
				}
			}
		}
		
		/// <summary>
		/// Adds looser variants of every bounded pattern by dropping the leading, the trailing, or
		/// both \b markers. This lets a word that OCR ran into a neighbour still match, at a lower
		/// boundary score.
		/// </summary>
		private void CombinateLogicalExpressions(RuleCompareType compare)
		{
			if (compare == RuleCompareType.Expression)
			{
				throw new ArgumentException(string.Format("Keyword Evaluator recieved invalid compare type {0} for extended search algorithm.", compare.ToString()), "Compare");
			}
			
			if (compare != RuleCompareType.Contains)
			{
				ArrayList	newExpressions = new ArrayList();
				string		pattern = string.Empty;
				int			boundarySize = @"\b".Length;
	
				foreach (Regex regex in mExpressions)
				{
					// look for expression that starts with a boundary character and create
					// an expression without the leading boundary
					pattern = regex.ToString();
					if (pattern.StartsWith(@"\b"))
					{
						pattern = pattern.Remove(0, boundarySize);
						Regex reBoundaryStart = ExpressionHelper.NewExpression(pattern);
						newExpressions.Add(reBoundaryStart);
					}
					
					// look for expression that ends with a boundary character and create
					// an expression without the trailing boundary
					pattern = regex.ToString();
					if (pattern.EndsWith(@"\b"))
					{
						pattern = pattern.Remove(pattern.Length - boundarySize, boundarySize);
						Regex reBoundaryEnd = ExpressionHelper.NewExpression(pattern);
						newExpressions.Add(reBoundaryEnd);
					}
	
					// look for expression that is surrounded by boundary characters and create
					// an expression without any boundaries
					pattern = regex.ToString();
					if (pattern.StartsWith(@"\b") && pattern.EndsWith(@"\b"))
					{
						// Replace also strips any \b inside the pattern, not only the outer pair.
						pattern = pattern.Replace(@"\b", string.Empty);
						Regex re = ExpressionHelper.NewExpression(pattern);
						newExpressions.Add(re);
					}
				}		
				AppendExpressions(newExpressions);
			}
		}
		
		/// <summary>
		/// Lets each wildcard stand for zero up to maxExpansionChars characters. With 2, "a.c"
		/// becomes "a.{0,2}c", covering dropped or extra OCR characters. This replaces the list
		/// rather than adding to it.
		/// </summary>
		private void CombinateReductionExpansionExpressions(int maxExpansionChars)
		{
			maxExpansionChars = Math.Max(1, maxExpansionChars);

			ArrayList newExpressions =  new ArrayList();
			string pattern = string.Empty;

			foreach (Regex regex in mExpressions)
			{
				pattern = regex.ToString();
				// Every "." in the pattern text is rewritten, including dots that came from the
				// keyword itself.
				pattern = pattern.Replace(".", ".{0," + maxExpansionChars.ToString() + "}");
				if (pattern != regex.ToString())
				{
					Regex re = ExpressionHelper.NewExpression(pattern);
					newExpressions.Add(re);
				}
				else
				{
					newExpressions.Add(regex);
				}
				
			}
			
			// Wipe out the old stuff.
			mExpressions.Clear();
			AppendExpressions(newExpressions);
		}
		
		private void CopyExpressions(ArrayList source, ArrayList target)
		{
			if (source != null)
			{
				target.Clear();
				foreach (Regex re in source)
				{
					target.Add(re);
				}
			}
		}

		/// <summary>
		/// The initial expression is always built first. A cached keyword then overwrites it with
		/// the stored set, which already holds an equivalent expression.
		/// </summary>
		private void CreateExpressions(string keyword, RuleCompareType compare, bool extendedSearch)
		{
			string pattern = keyword;
			
			// Build an initial expression for the keyword.
			AddExpression(pattern, compare);
			
			// Create the expression collection based upon the comparison type.
			if (extendedSearch && compare != RuleCompareType.Expression)
			{
				KeywordDictionary dictionary = KeywordReferences.Instance.Dictionary;
				// The cache key is the keyword with its compare type, since the expression set
				// depends on both.
				string cacheKey = keyword + "|" + compare.ToString();
				if (dictionary.Contains(cacheKey))
				{
					CopyExpressions(dictionary[cacheKey], mExpressions);
					
				}
				else
				{
					// Setup the maximum amount we are willing to miss...
					int maxMissed = MaxCharRate(keyword, RecognitionConfig.Instance.Keyword.MissedCharRate);

					// Permutate the keyword expression for possible missed chars...
					int startAt		= 0;
					int permutation	= 0;
					PermutateMissedChars(pattern, compare, startAt, maxMissed, permutation);

					// Combinate the expressions for a possible logical matching...
					CombinateLogicalExpressions(compare);

					// Setup the maximum number of possible expansion characters...
					int maxExpansion = MaxCharRate(keyword, RecognitionConfig.Instance.Keyword.ExpansionCharRate);
					
					// Combinate the expressions for a possible reduction/expansion matching...
					CombinateReductionExpansionExpressions(maxExpansion);
					
					// Sort the expressions in decreasing string length order...
					IComparer comparer = new ExpressionComparer();
					// Sorting longest first makes Evaluate try the most specific patterns before
					// the looser ones.
					mExpressions.Sort(comparer);
					
					ArrayList comparableExpressions = new ArrayList();
					// The cache stores its own copy, so clearing mExpressions on the next call
					// leaves it intact.
					CopyExpressions(mExpressions, comparableExpressions);
					dictionary.Add(cacheKey, comparableExpressions);
				}
			}
		}

		#endregion
	}
}
