using System;
using Intuit.Engine.FormRecognition.Recognition.Parse.Rules;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	/// <summary>
	/// Evaluates an identify rule tree, collecting the matches that support a true result.
	/// </summary>
	public sealed class IdentifyEvaluator
	{
		private IdentifyEvaluator()
		{
		}


		public static int MatchConfidence(MatchResults matches)
		{
			int matchConfidence = 0;

			// An empty list gives 0; otherwise the running value starts at 100 and each match is
			// folded in, in order.
			if (matches.Count > 0)
			{
				// Average the match confidence...
        matchConfidence = ConfidenceHelper.MaxDataConfidence;

				foreach(MatchResult m in matches)
				{
          matchConfidence = ConfidenceHelper.AverageConfidence(matchConfidence, m.Confidence);
				}
			}

			return matchConfidence;
		}



		#region private methods

		/// <summary>
		/// Only and/or are supported; anything else throws.
		/// </summary>
		private static bool EvaluateLogical(RuleLogical logical, bool expression1, bool expression2)
		{
			bool retVal = expression1;
			switch (logical)
			{
				case RuleLogical.and:
					retVal = retVal && expression2;
					break;
				case RuleLogical.or:
					retVal = retVal || expression2;
					break;
				default:
					throw new ArgumentException(
						string.Format("Identify Evaluator recieved unhandled logical type {0}.", logical.ToString()),
						"Logical"
						);
			}

			return retVal;
		}


		/// <summary>
		/// Returns true once the result is settled: true before an or, or false before an and.
		/// </summary>
		private static bool KeepEvaluating(RuleLogical logical, bool expression)
		{
			if (logical == RuleLogical.or)
			{
				if (expression == true)
				{
					// Exit or eval at success...
					return true;
				}
			}
			else if (logical == RuleLogical.and)
			{
				if (expression == false)
				{
					// Exit and eval at failure...
					return true;
				}
			}

			return false;
		}

		#endregion


		/// <summary>
		/// Normal search, with extendedSearch off.
		/// </summary>
		public static bool Evaluate(string zoneText, IdentifyRule identifyRule, MatchResults matches)
		{
			return Evaluate(zoneText, identifyRule, matches, false);
		}
		

		public static bool Evaluate(string zoneText, IdentifyRule identifyRule, MatchResults matches, bool extendedSearch)
		{
			bool retVal = true;

			bool exitEval = false;
			bool evalExpression = false;
			int index = 0;

			//--

			// Evaluate keywords...
			KeywordEvaluator ke = new KeywordEvaluator();
			KeywordRuleCollection keywords = identifyRule.Keywords;
			while(!exitEval && index < keywords.Count)
			{
				KeywordRule keyword = keywords[index];
				KeywordRule next = null;
				if (index < (keywords.Count - 1))
				{
					next = keywords[index + 1];
				}

				//--


				MatchResult match = null;
				evalExpression = ke.Evaluate(keyword.Value, keyword.Compare, zoneText, extendedSearch, out match);

				// The first keyword's own Logical is ignored; it is always and-ed with the
				// starting true.
				if (index == 0)
				{
					retVal = EvaluateLogical(RuleLogical.and, retVal, evalExpression);
				}
				else
				{
					// Terms combine strictly left to right with no precedence, so "A or B and C"
					// is (A or B) and C.
					retVal = EvaluateLogical(keyword.Logical, retVal, evalExpression);
				}
				
				if (evalExpression)
				{
          // NotEqual keywords never add matches, and a match is kept only while the running result
          // is true.
          if (retVal && (keyword.Compare != RuleCompareType.NotEqual))
          {
					  matches.Add(match);
          }
				}

				// Check for shortcut...
				if (next != null)
				{
					// Tested against the next keyword's Logical, e.g. a false result ahead of an
					// and keyword ends the loop, unless a later keyword of the other logical can
					// still change the result.
					exitEval = KeepEvaluating(next.Logical, retVal);
					for (int later = index + 2; exitEval && later < keywords.Count; later++)
						exitEval = keywords[later].Logical == next.Logical;
				}

				//--

				index++;

			} // keywords

			index = 0;



			// Dig down recurviely into identifies...
			IdentifyRuleCollection identifies = identifyRule.IdentifyRules;
			if (identifies.Count > 0)
			{
				//--
				
				if (identifyRule.Keywords.Count > 0)
				{
					// The first child's Logical links the child block to the keyword result. With
					// no keywords, KeepEvaluating(and, true) is false, so children are always
					// evaluated.
					exitEval = KeepEvaluating(identifies[0].Logical, retVal);
					for (int later = 1; exitEval && later < identifies.Count; later++)
						exitEval = identifies[later].Logical == identifies[0].Logical;
				}
				else
				{
					// Use the first identify, since logical goes between identify blocks...
					exitEval = KeepEvaluating(RuleLogical.and, true);
				}

			}

			while(!exitEval && index < identifies.Count)
			{
				IdentifyRule rule = identifies[index];
				IdentifyRule next = null;
				if (index < (identifies.Count - 1))
				{
					next = identifies[index + 1];
				}
				
				//--
				
				MatchResults childMatches = new MatchResults();

				// Evaluate expression...
				if (index == 0 && identifyRule.Keywords.Count == 0)
				{
					// Each child gets a fresh match list, copied up only if the running result is
					// still true after it. After keywords, the first child's Logical joins it to
					// their result.
					retVal = EvaluateLogical(RuleLogical.and, retVal, Evaluate(zoneText, rule, childMatches, extendedSearch));
				}
				else
				{
					retVal = EvaluateLogical(rule.Logical, retVal, Evaluate(zoneText, rule, childMatches, extendedSearch));
				}

				//copy the matches if TRUE
				if (retVal)
				{
				  matches.CopyFrom(childMatches, false);
				}

				// Check for shortcut...
				if (next != null)
				{
					exitEval = KeepEvaluating(next.Logical, retVal);
					for (int later = index + 2; exitEval && later < identifies.Count; later++)
						exitEval = identifies[later].Logical == next.Logical;
				}

				//--

				index++;

			} // identifies
			
			// On failure every match is cleared, including any the caller had already put in the
			// list.
			if (!retVal)
			{
				// Clear all the matches since an identify result couldn't be logically resolved...
				matches.Clear();
			}
			
			return retVal;
		}
	}
}
