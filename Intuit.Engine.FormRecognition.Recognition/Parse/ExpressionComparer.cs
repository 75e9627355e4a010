/*
 * Orders Regex objects for sorting. Patterns with fewer '.' characters come first. Among equal
 * counts, patterns wrapped in \b at both ends come first, then those starting with \b, then those
 * ending with \b. It implements the non-generic IComparer, so it fits ArrayList.Sort, and it
 * throws ArgumentException for anything that is not a Regex.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Intuit.Engine.FormRecognition.Recognition.Parse
{
	internal class ExpressionComparer : IComparer
	{
    /// <summary>
    /// Counts every '.' in the pattern text, escaped periods included, e.g. "a.c\.d" counts 2.
    /// </summary>
    private int WildCardCount(string s)
    {
      int wildCardCount = 0;
      for (int ii=0; ii < s.Length; ii++)
      {
        if (s[ii] == '.')
        {
          wildCardCount++;
        }
      }
      return wildCardCount;
    }

    #region IComparer Members

    /// <summary>
    /// Implemented explicitly, so Compare is reachable only through an IComparer reference.
    /// </summary>
    int System.Collections.IComparer.Compare(object x, object y)
    {
      if (!(x is Regex))
      {
        throw new ArgumentException(
          string.Format("Keyword Evaluator recieved invalid object type {0} for expression comparer.", x.GetType().ToString()),
          "X"
          );
      }

      if (!(y is Regex))
      {
        throw new ArgumentException(
          string.Format("Keyword Evaluator recieved invalid object type {0} for expression comparer.", y.GetType().ToString()),
          "Y"
          );
      }

      string expr1 = (x as Regex).ToString();
      string expr2 = (y as Regex).ToString();
      int retVal = 0;

      // Check wild card count...
      int wildCountExpr1 = this.WildCardCount(expr1);
      int wildCountExpr2 = this.WildCardCount(expr2);

      // Fewer dots sort earlier, e.g. "ab.c" with one dot precedes "a..c" with two.
      if (wildCountExpr1 == wildCountExpr2)
      {
        retVal = 0;
      }
      else if (wildCountExpr1 > wildCountExpr2)
      {
        retVal = 1;
      }
      else
      {
        retVal = -1;
      }

      // Check are boundaries order...
      if (retVal == 0)
      {
        if (ExpressionHelper.IsOnWordBoundary(expr1) && ExpressionHelper.IsOnWordBoundary(expr2))
        {
          retVal = 0;
        }
        else if (ExpressionHelper.IsOnWordBoundary(expr1))
        {
          retVal = -1;
        }
        else if (ExpressionHelper.IsOnWordBoundary(expr2))
        {
          retVal = 1;
        }
        else if (ExpressionHelper.StartOnWordBoundary(expr1))
        {
          if (ExpressionHelper.StartOnWordBoundary(expr2))
          {
            retVal = 0;
          }
          else
          {
            retVal = -1;
          }
        }
        else if (ExpressionHelper.StartOnWordBoundary(expr2))
        {
          retVal = 1;
        }
        else if (ExpressionHelper.EndOnWordBoundary(expr1))
        {
          if (ExpressionHelper.EndOnWordBoundary(expr2))
          {
            retVal = 0;
          }
          else
          {
            retVal = -1;
          }
        }
        else if (ExpressionHelper.EndOnWordBoundary(expr2))
        {
          retVal = 1;
        }
      }
      return retVal;
    }
    #endregion
  }
}
