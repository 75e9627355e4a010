/*
 * Gathers small regular-expression helpers: building Regex objects, running a single match or
 * replace, escaping literal text, and adding or testing \b word boundaries. Every expression is
 * built through NewExpression, which adds Multiline so ^ and $ match at each line. The overloads
 * without options make matching case-insensitive.
 */
using System;
using System.Text.RegularExpressions;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	public class ExpressionHelper
	{
    public const string LineFeed = "\\n";
    public const string WhiteSpace = "\\s";
    public const string EndOfLine = "$";
    public const string BeginningOfLine = "^";
    public const string WordBoundary = "\\b";
    public const string ZeroToMany = "*";
    public const string OneToMany = "+";

    /// <summary>
    /// Replaces the single character at index with '.', e.g. ("abc", 1) gives "a.c"; an index
    /// outside the string makes Remove throw ArgumentOutOfRangeException.
    /// </summary>
    public static string WildCardAt(string expression, int index)
    {
      expression = expression.Remove(index, 1);
      return expression.Insert(index, ".");
    }

    public static Regex NewExpression(string pattern, RegexOptions options)
		{
			return new Regex(pattern, options | RegexOptions.Multiline);
		}


		public static Regex NewExpression(string pattern)
		{
			return NewExpression(pattern, RegexOptions.IgnoreCase);
		}


		public static MatchResult RunMatch(string text, string pattern, RegexOptions options)
		{
			Regex rx = NewExpression(pattern, options);
			Match match = rx.Match(text);
			// The match is wrapped with MaxDataConfidence whether or not it succeeded, so callers
			// must check success themselves.
			return new MatchResult(match, ConfidenceHelper.MaxDataConfidence);
		}


    public static MatchResult RunMatch(string text, string pattern)
    {
      return RunMatch(text, pattern, RegexOptions.IgnoreCase);
    }


    public static string RunReplace(string text, string pattern, string replacement)
		{
			return RunReplace(text, pattern, replacement, true);
		}


		public static string RunReplace(string text, string pattern, string replacement, bool ignoreCase)
		{
			RegexOptions options = RegexOptions.None;

			// Passing false keeps matching case-sensitive, and Multiline is still added.
			if (ignoreCase)
			{
				options = RegexOptions.IgnoreCase;
			}

			Regex rx = NewExpression(pattern, options);
      return rx.Replace(text, replacement);
		}


		public static string Escape(string text)
		{
			return Regex.Escape(text);
		}


    /// <summary>
    /// Adds \b only at an end that lacks it, so a second call changes nothing; e.g. "Jr" becomes
    /// \bJr\b.
    /// </summary>
    public static string ApplyWordBoundary(string text)
    {
      if (! text.StartsWith(ExpressionHelper.WordBoundary))
      {
        text = ExpressionHelper.WordBoundary + text;
      }
      if (! text.EndsWith(ExpressionHelper.WordBoundary))
      {
        text += ExpressionHelper.WordBoundary;
      }

      return text;
    }


    /// <summary>
    /// These tests look for the literal two-character text \b at the pattern's ends, which is what
    /// ExpressionComparer sorts on.
    /// </summary>
    public static bool IsOnWordBoundary(string s)
    {
      return (s.StartsWith(ExpressionHelper.WordBoundary) && s.EndsWith(ExpressionHelper.WordBoundary));
    }


    public static bool StartOnWordBoundary(string s)
    {
      return s.StartsWith(ExpressionHelper.WordBoundary);
    }


    public static bool EndOnWordBoundary(string s)
    {
      return s.EndsWith(ExpressionHelper.WordBoundary);
    }
	}
}
