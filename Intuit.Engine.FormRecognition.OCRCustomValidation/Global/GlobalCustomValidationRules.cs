using System;
using System.Text.RegularExpressions;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Global
{
    /// <summary>
    /// Format checks shared by the form rules. Each takes the upper-cased field text; blank text
    /// is never valid.
    /// </summary>
    public class GlobalCustomValidationRules
    {
        /// <summary>
        /// The USPS codes of the states, the District of Columbia and the territories, each with
        /// the ranges of the first three ZIP digits it holds.
        /// </summary>
        private static readonly string[] s_StateZipPrefixes =
        {
            "AL 350-369", "AK 995-999", "AZ 850-865", "AR 716-729 755", "CA 900-961", "CO 800-816",
            "CT 060-069", "DE 197-199", "DC 200-205 569", "FL 320-349", "GA 300-319 398-399",
            "HI 967-968", "ID 832-838", "IL 600-629", "IN 460-479", "IA 500-528", "KS 660-679",
            "KY 400-427", "LA 700-714", "ME 039-049", "MD 206-219", "MA 010-027 055", "MI 480-499",
            "MN 550-567", "MS 386-397", "MO 630-658", "MT 590-599", "NE 680-693", "NV 889-898",
            "NH 030-038", "NJ 070-089", "NM 870-884", "NY 005 100-149", "NC 270-289", "ND 580-588",
            "OH 430-459", "OK 730-749", "OR 970-979", "PA 150-196", "RI 028-029", "SC 290-299",
            "SD 570-577", "TN 370-385", "TX 733 750-799 885", "UT 840-847", "VT 050-059",
            "VA 201 220-246", "WA 980-994", "WV 247-268", "WI 530-549", "WY 820-831",
            "AS 967", "GU 969", "MP 969", "PR 006-009", "VI 008"
        };

        /// <summary>
        /// The prefixes (first two digits) the IRS assigns to employer identification numbers.
        /// </summary>
        private const string c_EINPrefixes =
            "01 02 03 04 05 06 10 11 12 13 14 15 16 20 21 22 23 24 25 26 27 " +
            "30 31 32 33 34 35 36 37 38 39 40 41 42 43 44 45 46 47 48 " +
            "50 51 52 53 54 55 56 57 58 59 60 61 62 63 64 65 66 67 68 " +
            "71 72 73 74 75 76 77 80 81 82 83 84 85 86 87 88 90 91 92 93 94 95 98 99";

        /// <summary>
        /// The 1099-R box 7 distribution codes.
        /// </summary>
        private const string c_DistributionCodes = "123456789ABDEFGJLNPQRSTU";

        public GlobalCustomValidationRules()
        {
        }

        /// <summary>
        /// Five digits, or ZIP+4 as NNNNN-NNNN.
        /// </summary>
        public bool Validate_PostalCode(string zip)
        {
            return Regex.IsMatch(Clean(zip), @"^\d{5}(-\d{4})?$");
        }

        public bool Validate_State(string state)
        {
            return ZipPrefixes(state) != null;
        }

        /// <summary>
        /// Nine digits, NN-NNNNNNN (the dash may be missing), whose prefix the IRS assigns.
        /// </summary>
        public bool Validate_EIN(string ein)
        {
            ein = Clean(ein);
            if (!Regex.IsMatch(ein, @"^\d{2}-?\d{7}$"))
            {
                return false;
            }
            return (" " + c_EINPrefixes + " ").IndexOf(" " + ein.Substring(0, 2) + " ") >= 0;
        }

        /// <summary>
        /// NNN-NN-NNNN (the dashes may be missing) with no group all zeros, and an area other than
        /// 666 or 900-999.
        /// </summary>
        public bool Validate_SSN(string ssn)
        {
            Match match = Regex.Match(Clean(ssn), @"^(\d{3})-?(\d{2})-?(\d{4})$");
            if (!match.Success)
            {
                return false;
            }

            string area = match.Groups[1].Value;
            return area != "000" && area != "666" && area[0] != '9'
                && match.Groups[2].Value != "00" && match.Groups[3].Value != "0000";
        }

        /// <summary>
        /// The ZIP code is valid and its first three digits fall in the state's ranges.
        /// </summary>
        public bool Validate_PostalCodeForState(string state, string zip)
        {
            string[] ranges = ZipPrefixes(state);
            if (ranges == null || !Validate_PostalCode(zip))
            {
                return false;
            }

            int prefix = Convert.ToInt32(Clean(zip).Substring(0, 3));
            for (int i = 1; i < ranges.Length; i++)
            {
                string[] bounds = ranges[i].Split('-');
                int low = Convert.ToInt32(bounds[0]);
                int high = Convert.ToInt32(bounds[bounds.Length - 1]);
                if (prefix >= low && prefix <= high)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A valid state, and an ID of letters, digits and dashes.
        /// </summary>
        public bool Validate_StateTaxID(string state, string id)
        {
            return Validate_State(state) && Regex.IsMatch(Clean(id), @"^[A-Z0-9][A-Z0-9-]*$");
        }

        /// <summary>
        /// One or two box 7 distribution codes.
        /// </summary>
        public bool ValidateDistCode(string code)
        {
            code = Clean(code);
            if (code.Length < 1 || code.Length > 2)
            {
                return false;
            }
            foreach (char c in code)
            {
                if (c_DistributionCodes.IndexOf(c) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The state's entry (its code, then its ZIP prefix ranges), or null for no state.
        /// </summary>
        private static string[] ZipPrefixes(string state)
        {
            state = Clean(state);
            foreach (string entry in s_StateZipPrefixes)
            {
                if (state.Length == 2 && entry.StartsWith(state + " "))
                {
                    return entry.Split(' ');
                }
            }
            return null;
        }

        private static string Clean(string text)
        {
            return text == null ? string.Empty : text.Trim();
        }
    }
}
