using System;
using System.Text.RegularExpressions;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	/// <summary>
	/// Text and pattern work shared by the extractors. A DataExtract rule's own patterns of a kind
	/// are used when it has any, else the configuration's patterns for the data type.
	/// </summary>
	public sealed class DataExtractHelper
	{
		private DataExtractHelper()
		{
		}

		#region Patterns

		public static MatchResult ExtractPatterns(string text, RuleDataType dataType)
		{
			return ExtractPatterns(text, dataType, RuleMatchResolve.Default);
		}

		public static MatchResult ExtractPatterns(string text, RuleDataType dataType, RuleMatchResolve resolve)
		{
			return ExtractPatterns(text, dataType, null, resolve, false);
		}

		public static MatchResult ExtractPatterns(string text, RuleDataType dataType, DataExtractRule rule)
		{
			return ExtractPatterns(text, dataType, rule, rule.MatchResolve, false);
		}

		/// <summary>
		/// The first match of each Extract pattern, with the pattern's confidence; among several the
		/// resolve picks one. RightToLeft runs the patterns from the end of the text, so NextMatch
		/// walks leftwards. With rulePatternsOnly (a descriptor) the data type's patterns are not
		/// tried. Null when nothing matches.
		/// </summary>
		public static MatchResult ExtractPatterns(string text, RuleDataType dataType, DataExtractRule rule, RuleMatchResolve resolve, bool rulePatternsOnly)
		{
			MatchResults matches = new MatchResults();
			foreach (DataPatternRule pattern in Patterns(rule, dataType, RulePatternType.Extract, rulePatternsOnly))
			{
				RegexOptions options = pattern.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None;
				if (resolve == RuleMatchResolve.RightToLeft)
					options |= RegexOptions.RightToLeft;

				MatchResult match = ExpressionHelper.RunMatch(text, pattern.Pattern, options);
				if (match.Success)
					matches.Add(new MatchResult(match.Match, pattern.Confidence));
			}

			if (matches.Count == 0)
				return null;
			return matches.ResolveMatch(resolve);
		}

		/// <summary>
		/// Replaces each Transform pattern's matches with its AltPattern.
		/// </summary>
		public static string TransformPatterns(string text, RuleDataType dataType, DataExtractRule rule)
		{
			foreach (DataPatternRule pattern in Patterns(rule, dataType, RulePatternType.Transform, false))
				text = ExpressionHelper.RunReplace(text, pattern.Pattern, pattern.AltPattern, pattern.IgnoreCase);
			return text;
		}

		/// <summary>
		/// Replaces each Substitution pattern's matches with its AltPattern; a substitution that
		/// changes the text lowers the confidence to the pattern's.
		/// </summary>
		public static string SubstitutionPatterns(string text, DataExtractRule rule, RuleDataType dataType, ref int confidence)
		{
			foreach (DataPatternRule pattern in Patterns(rule, dataType, RulePatternType.Substitution, false))
			{
				string result = ExpressionHelper.RunReplace(text, pattern.Pattern, pattern.AltPattern, pattern.IgnoreCase);
				if (result != text)
				{
					confidence = Math.Min(confidence, pattern.Confidence);
					text = result;
				}
			}
			return text;
		}

		private static DataPatternRuleCollection Patterns(DataExtractRule rule, RuleDataType dataType, RulePatternType patternType, bool rulePatternsOnly)
		{
			DataPatternRuleCollection patterns = new DataPatternRuleCollection();
			if (rule != null)
			{
				foreach (DataPatternRule pattern in rule.DataPatterns)
				{
					if (pattern.Type == patternType)
						patterns.Add(pattern);
				}
			}

			if (patterns.Count == 0 && rulePatternsOnly == false)
				patterns = RecognitionConfig.Instance.DataTypePatterns(dataType, patternType);
			return patterns;
		}

		#endregion

		#region Cutting text

		/// <summary>
		/// The text at the location of the matches: Below and RightOf take what follows the last
		/// match, Above and LeftOf what precedes the first. By line, Below keeps only the lines
		/// after the match's line, Above only those before it, and RightOf and LeftOf stay on the
		/// match's line; otherwise the text is cut at the match itself.
		/// </summary>
		public static string ExtractText(RuleDataLocation location, string text, MatchResults matches, bool byLine)
		{
			if (matches.Count == 0)
				return text;

			int start = text.Length;
			int end = 0;
			foreach (MatchResult match in matches)
			{
				start = Math.Min(start, match.Index);
				end = Math.Max(end, match.Index + match.Length);
			}

			string after = text.Substring(end);
			string before = text.Substring(0, start);
			int lineEnd = after.IndexOf('\n');
			int lineStart = before.LastIndexOf('\n');

			switch (location)
			{
				case RuleDataLocation.Below:
					if (byLine)
						return lineEnd < 0 ? string.Empty : after.Substring(lineEnd + 1);
					return after;
				case RuleDataLocation.RightOf:
					if (byLine && lineEnd >= 0)
						return after.Substring(0, lineEnd);
					return after;
				case RuleDataLocation.BelowAndRightOf:
					return after;
				case RuleDataLocation.Above:
					if (byLine)
						return lineStart < 0 ? string.Empty : before.Substring(0, lineStart + 1);
					return before;
				case RuleDataLocation.LeftOf:
					if (byLine && lineStart >= 0)
						return before.Substring(lineStart + 1);
					return before;
				case RuleDataLocation.AboveAndLeftOf:
					return before;
				default:
					throw new ArgumentException(string.Format("Invalid enumeration value {0}.", location.ToString()), "location");
			}
		}

		public static string ExtractLeftOf(string text, Match match)
		{
			return text.Substring(0, match.Index);
		}

		public static string ExtractLeftOf(string text, MatchResult match)
		{
			return ExtractLeftOf(text, match.Match);
		}

		public static string ExtractRightOf(string text, Match match)
		{
			return ExtractRightOf(text, match, false);
		}

		public static string ExtractRightOf(string text, MatchResult match)
		{
			return ExtractRightOf(text, match.Match, false);
		}

		public static string ExtractRightOf(string text, MatchResult match, bool includeMatch)
		{
			return ExtractRightOf(text, match.Match, includeMatch);
		}

		/// <summary>
		/// The text after the match, or from its start with includeMatch.
		/// </summary>
		public static string ExtractRightOf(string text, Match match, bool includeMatch)
		{
			return text.Substring(includeMatch ? match.Index : match.Index + match.Length);
		}

		/// <summary>
		/// The text between the end of the first match and the start of the second.
		/// </summary>
		public static string ExtractBetween(string text, Match first, Match second)
		{
			int start = first.Index + first.Length;
			if (second.Index <= start)
				return string.Empty;
			return text.Substring(start, second.Index - start);
		}

		/// <summary>
		/// Cuts the text at the first of the rule's delimiters (the last with RightToLeft) and keeps
		/// the side its Location names; text without a delimiter is kept whole.
		/// </summary>
		public static string ExtractByDelimiters(string text, DataDelimiterRule rule)
		{
			int found = -1;
			int length = 0;
			foreach (DataDelimitRule delimiter in rule.Delimiters)
			{
				if (delimiter.Value.Length == 0)
					continue;

				int index = rule.RightToLeft ? text.LastIndexOf(delimiter.Value, StringComparison.Ordinal) : text.IndexOf(delimiter.Value, StringComparison.Ordinal);
				if (index >= 0 && (found < 0 || (rule.RightToLeft ? index > found : index < found)))
				{
					found = index;
					length = delimiter.Value.Length;
				}
			}

			if (found < 0)
				return text;

			switch (rule.Location)
			{
				case RuleDataLocation.Above:
				case RuleDataLocation.LeftOf:
				case RuleDataLocation.AboveAndLeftOf:
					return text.Substring(0, found);
				default:
					return text.Substring(found + length);
			}
		}

		/// <summary>
		/// Drops the matches that lie within another one, so each stretch of text counts once.
		/// </summary>
		public static MatchResults FilterMultiMatch(MatchResults matches)
		{
			MatchResults filtered = new MatchResults();
			for (int i = 0; i < matches.Count; i++)
			{
				MatchResult candidate = matches[i];
				bool within = false;
				for (int j = 0; j < matches.Count && within == false; j++)
				{
					MatchResult other = matches[j];
					within = i != j && other.Index <= candidate.Index
						&& other.Index + other.Length >= candidate.Index + candidate.Length
						&& (other.Length > candidate.Length || j < i);
				}

				if (within == false)
					filtered.Add(candidate);
			}
			return filtered;
		}

		#endregion

		#region Words

		private static string[] Words(string text)
		{
			return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		}

		public static int WordCount(string text)
		{
			return Words(text).Length;
		}

		/// <summary>
		/// The word at a one-based position, counted from the end with fromEnd; empty when there are
		/// fewer words.
		/// </summary>
		public static string ExtractWord(string text, int position, bool fromEnd)
		{
			string[] words = Words(text);
			if (position < 1 || position > words.Length)
				return string.Empty;
			return fromEnd ? words[words.Length - position] : words[position - 1];
		}

		/// <summary>
		/// The first count words, or the last with fromEnd, joined by single spaces.
		/// </summary>
		public static string ExtractWords(string text, int count, bool fromEnd)
		{
			string[] words = Words(text);
			count = Math.Min(count, words.Length);
			return string.Join(" ", words, fromEnd ? words.Length - count : 0, count);
		}

		public static string RemoveWhiteSpace(string text)
		{
			return Regex.Replace(text, @"\s", string.Empty);
		}

		#endregion
	}
}
