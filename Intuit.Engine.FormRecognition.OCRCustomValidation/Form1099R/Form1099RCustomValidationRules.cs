/*
 * Checks OCR-read 1099-R field values and flags each field that breaks a rule, with every check
 * returning true when it flagged nothing. The outer rules class reads values through base-class
 * getters such as GetStringData and GetDoubleData. It marks problems with FlagField, either on one
 * field or on a numbered occurrence of a repeating field. Three nested helper classes are built
 * lazily by properties and take the outer instance as their parent rules, so they read and flag
 * through the same object. Those helpers copy the values they need when they are built, so they
 * see the data as it was at first access.
 */
using System;

using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099R
{
    /// <summary>
    /// No check here calls another one, so each can be run on its own; they share only the document
    /// data and the helper objects below.
    /// </summary>
    class Form1099RCustomValidationRules : BaseCustomValidationRules
    {
        //
        // Variables for each validation rules class
        //

        private Form1099RCustomValidation_ValidateRecipientsInfo m_ValidateRecipientsInfo = null;
        /// <summary>
        /// Each helper stays null until its property is first read, and is then kept for the life
        /// of this instance.
        /// </summary>
        private CustomValidationRules_1099_Box4 m_ValidateBox4 = null;
        private Form1099RCustomValidation_Box7 m_ValidateBox7 = null;

        public Form1099RCustomValidationRules(IOCRDocuments documents, IOCRDocument document)
            : base(documents, document)
        {
        }

        /// <summary>
        /// Runs FlagIfBlank once on each of the fifteen payer and recipient name, ID and address
        /// fields.
        /// </summary>
        public override void ProcessFlagIfBlank()
        {
            FlagIfBlank("PAYERNAME1");
            FlagIfBlank("PAYERNAME2");
            FlagIfBlank("ADDR1");
            FlagIfBlank("CITY");
            FlagIfBlank("STATE");
            FlagIfBlank("POSTALCODE");
            FlagIfBlank("PAYERID");
            FlagIfBlank("RECID");
            FlagIfBlank("RECNAME1");
            FlagIfBlank("RECNAME2");
            FlagIfBlank("RECADDR1");
            FlagIfBlank("ADDR2");
            FlagIfBlank("RECCITY");
            FlagIfBlank("RECSTATE");
            FlagIfBlank("RECPOSTCODE");
        }

        /// <summary>
        /// Hands the format test to GlobalRules and flags POSTALCODE on failure; the state and
        /// payer ID checks below follow the same read, check and flag pattern.
        /// </summary>
        public bool Validate_PostalCode()
        {
            string strPostalCode = GetStringData("POSTALCODE");
            if (GlobalRules.Validate_PostalCode(strPostalCode) == false)
            {
                FlagField("POSTALCODE");
                return false;
            }
            return true;
        }

        public bool Validate_State()
        {
            string strState = GetStringData("STATE");
            if (GlobalRules.Validate_State(strState) == false)
            {
                FlagField("STATE");
                return false;
            }
            return true;
        }

        public bool Validate_PayerID()
        {
            string strPayerID = GetStringData("PAYERID");

            // The payer ID is held to the EIN format, while the recipient helper checks the
            // recipient ID as an SSN.
            if (GlobalRules.Validate_EIN(strPayerID) == false)
            {
                FlagField("PAYERID");
                return false;
            }
            return true;
        }

        public Form1099RCustomValidation_ValidateRecipientsInfo ValidateRecipientsInfo
        {
            get
            {
                // Built on first read, so the recipient values are loaded only when a recipient
                // check is wanted; later reads reuse the same object and its stored values.
                if (m_ValidateRecipientsInfo == null)
                {
                    m_ValidateRecipientsInfo = new Form1099RCustomValidation_ValidateRecipientsInfo(this);
                }
                return m_ValidateRecipientsInfo;
            }
        }

        public bool Validate_Box1()
        {
            double fGrossDist = GetDoubleData("GROSSDIST");

            // A zero or negative gross distribution fails: 0 and -5 are flagged, while 0.01
            // passes.
            if (fGrossDist <= 0)
            {
                FlagField("GROSSDIST");
                return false;
            }
            return true;
        }

        public bool Validate_Box2a()
        {
            double fTaxableAmount = GetDoubleData("TAXAMT");
            double fGrossDist = GetDoubleData("GROSSDIST");

            // Only a taxable amount strictly above gross fails: 800 of 1000 and 1000 of 1000 pass,
            // while 1200 of 1000 flags both boxes.
            if (fTaxableAmount > fGrossDist)
            {
                FlagField("TAXAMT");
                FlagField("GROSSDIST");
                return false;
            }
            return true;
        }

        public bool Validate_Box2b_1()
        {
            string strTaxableAmountNotDetermined = GetStringData("TAXAMTND");
            string strIRAOrSEPOrSIMPL = GetStringData("IRASEPSIMP");

            // Fails when the IRA/SEP/SIMPLE mark has text but the taxable-amount-not-determined
            // mark is empty; both marks are flagged so the pair is seen together.
            if ((strTaxableAmountNotDetermined == string.Empty) && (strIRAOrSEPOrSIMPL != string.Empty))
            {
                FlagField("TAXAMTND");
                FlagField("IRASEPSIMP");
                return false;
            }

            return true;
        }

        public bool Validate_Box2b_2()
        {
            string strTotalDist = GetStringData("TOTALDIST");
            string strTotEmpContributions = GetStringData("TOTEMPCONT");

            // Fails when both TOTALDIST and TOTEMPCONT carry any text; either one alone, or
            // neither, passes.
            if ((strTotalDist != string.Empty) && (strTotEmpContributions != string.Empty))
            {
                FlagField("TOTALDIST");
                FlagField("TOTEMPCONT");
                return false;
            }

            return true;
        }

        public CustomValidationRules_1099_Box4 ValidateBox4
        {
            get
            {
                // Created once; its constructor computes the withheld total from the current field
                // values, and the Box 4 checks reuse that total.
                if (m_ValidateBox4 == null)
                {
                    m_ValidateBox4 = new CustomValidationRules_1099_Box4(this);
                }

                return m_ValidateBox4;
            }
        }

        public bool ValidateBox5_1()
        {
            // Skipped entirely when EMPCONTINS holds no number, and a zero value also passes. For
            // example, 500 against a gross of 400 fails and flags the contribution, gross and
            // taxable boxes.
            if (FieldDoubleDataExists("EMPCONTINS"))
            {
                double fEmpContIns = GetDoubleData("EMPCONTINS");
                double fGrossDist = GetDoubleData("GROSSDIST");
                if ((fEmpContIns != 0) && (fEmpContIns > fGrossDist))
                {
                    FlagField("EMPCONTINS");
                    FlagField("GROSSDIST");
                    FlagField("TAXAMT");
                    return false;
                }
            }
            return true;
        }

        public Form1099RCustomValidation_Box7 ValidateBox7
        {
            get
            {
                // Created once; its constructor stores the distribution code and the
                // IRA/SEP/SIMPLE mark used by the Box 7 checks.
                if (m_ValidateBox7 == null)
                {
                    m_ValidateBox7 = new Form1099RCustomValidation_Box7(this);
                }

                return m_ValidateBox7;
            }
        }

        public bool ValidateBox10Box11()
        {
            int nBox10DataCount = GetMaxDataCount("STAMOUNT");
            int nPyerStID = GetMaxDataCount("PYERSTID");
            // Loops to the larger of the two occurrence counts, so a row present in only one field
            // is still visited. For example, 2 STAMOUNT rows and 1 PYERSTID row give an nCount of
            // 2.
            int nCount = nBox10DataCount > nPyerStID ? nBox10DataCount : nPyerStID;
            int nReturn = 0;

            for (int nLoop = 0; nLoop < nCount; ++nLoop)
            {
                // A row fails when it has a numeric state amount but no payer state ID; an ID
                // without an amount passes. Rows are read with the zero-based nLoop while
                // FlagField gets nLoop + 1, so the second row is read as 1 and flagged as 2.
                if ((FieldDoubleDataExists("STAMOUNT", nLoop) == true) &&
                    (FieldExists("PYERSTID", nLoop) == false))
                {
                    FlagField("STAMOUNT", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    FlagField("PYERSTID", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    ++nReturn;
                }
            }

            // True only when no row was flagged; with no rows the loop never runs and the result
            // is true.
            return nReturn == 0;
        }

        public bool ValidateBox11_1()
        {
            int nBox11DataCount = GetMaxDataCount("STDIST");
            int nReturnValue = 0;
            bool bFlagField = false;

            // Every STDIST row is compared with the one GROSSDIST value; with a gross of 1000, a
            // row of 1200 is flagged but a row of 1000 is not.
            double fGrossDist = GetDoubleData("GROSSDIST");

            for (int nLoop = 0; nLoop < nBox11DataCount; ++nLoop)
            {
                double fStDist = GetDoubleData("STDIST", nLoop);

                if (fStDist > fGrossDist)
                {
                    bFlagField = true;
                }

                if (bFlagField == true)
                {
                    FlagField("STDIST", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    FlagField("GROSSDIST");
                    ++nReturnValue;
                    // Clearing the flag after use keeps one failing row from causing the rows
                    // after it to be flagged too.
                    bFlagField = false;
                }
            }

            return (nReturnValue == 0);
        }

        public bool ValidateBox11_2()
        {
            double fGrossDist = GetDoubleData("GROSSDIST");
            // Uses the same per-row test as ValidateBox11_1, applied to the local distribution
            // rows.
            int nBox11DataCount = GetMaxDataCount("LCLDIST");
            int nReturnValue = 0;
            bool bFlagField = false;

            for (int nLoop = 0; nLoop < nBox11DataCount; ++nLoop)
            {
                double fLclDist = GetDoubleData("LCLDIST", nLoop);

                if (fLclDist > fGrossDist)
                {
                    bFlagField = true;
                }

                if (bFlagField == true)
                {
                    FlagField("LCLDIST", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    FlagField("GROSSDIST");
                    ++nReturnValue;
                    bFlagField = false;
                }
            }

            return (nReturnValue == 0);
        }

        public bool ValidateBox11_3()
        {
            int nStatTaxID = GetMaxDataCount("PYERSTPYERSTID");
            int nCount = 0;

            bool bPHAS = false;

            for (int nLoop = 0; nLoop < nStatTaxID; ++nLoop)
            {
                string strDescriptor = GetDescriptorData("PYERSTPYERSTID", nLoop);
                string strPYERSTPYERSTID = GetStringData("PYERSTPYERSTID", nLoop);

                // Rows with neither a descriptor nor a value are skipped. The descriptor must
                // first pass as a state, and only then is the ID checked against that state. A row
                // whose descriptor is invalid or empty is flagged without its ID being checked.
                if ((strDescriptor != String.Empty) || (strPYERSTPYERSTID != string.Empty))
                {
                    if (GlobalRules.Validate_State(strDescriptor) == true)
                    {
                        if (GlobalRules.Validate_StateTaxID(strDescriptor, strPYERSTPYERSTID) == false)
                        {
                            bPHAS = true;
                        }
                    }
                    else
                    {
                        bPHAS = true;
                    }

                    if (bPHAS == true)
                    {
                        FlagField("PYERSTPYERSTID", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                        ++nCount;
                        // Reset so that the next row starts unflagged.
                        bPHAS = false;
                    }
                }
            }
            return (nCount == 0);
        }

        /// <summary>
        /// A payer state ID occurrence needs a payer state at the same row index.
        /// </summary>
        public bool ValidateBox11_4()
        {
            int nCount1 = GetMaxDataCount("PYERSTID");
            int nCount2 = GetMaxDataCount("PYERST");
            // Covers the longer of the two lists; a row with an ID but no state fails, while a
            // state without an ID passes.
            int nCount = nCount1 > nCount2 ? nCount1 : nCount2;
            int nReturnValue = 0;

            for (int nLoop = 0; nLoop < nCount; ++nLoop)
            {
                if ((FieldExists("PYERSTID", nLoop) == true) &&
                    (FieldExists("PYERST", nLoop) == false))
                {
                    FlagField("PYERSTID", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    FlagField("PYERST", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    ++nReturnValue;
                }
            }

            return (nReturnValue == 0);
        }

        public bool ValidateBox10Box12()
        {
            int nBox10DataCount = GetMaxDataCount("STAMOUNT");
            int nBox12DataCount = GetMaxDataCount("STDIST");
            int nCount = nBox10DataCount > nBox12DataCount ? nBox10DataCount : nBox12DataCount;
            int nReturn = 0;

            for (int nLoop = 0; nLoop < nCount; ++nLoop)
            {
                // A numeric state amount needs a state distribution entry in the same row; the
                // STDIST side is tested with FieldExists rather than FieldDoubleDataExists.
                if ((FieldDoubleDataExists("STAMOUNT", nLoop) == true) &&
                    (FieldExists("STDIST", nLoop) == false))
                {
                    FlagField("STAMOUNT", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    FlagField("STDIST", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    ++nReturn;
                }
            }
            return (nReturn == 0);
        }

        public bool ValidateBox13Box14()
        {
            int nBox13DataCount = GetMaxDataCount("LCAMOUNT");
            int nBox14DataCount = GetMaxDataCount("NAMELCL");
            int nCount = nBox13DataCount > nBox14DataCount ? nBox13DataCount : nBox14DataCount;
            int nReturn = 0;

            for (int nLoop = 0; nLoop < nCount; ++nLoop)
            {
                // Each numeric local amount needs a locality name in the same row, using the same
                // max-count loop and flag numbering as ValidateBox10Box11.
                if ((FieldDoubleDataExists("LCAMOUNT", nLoop) == true) &&
                    (FieldExists("NAMELCL", nLoop) == false))
                {
                    FlagField("LCAMOUNT", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    FlagField("NAMELCL", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    ++nReturn;
                }
            }
            return (nReturn == 0);
        }

        public bool ValidateBox13Box15()
        {
            int nBox13DataCount = GetMaxDataCount("LCAMOUNT");
            int nBox15DataCount = GetMaxDataCount("LCLDIST");
            int nCount = nBox13DataCount > nBox15DataCount ? nBox13DataCount : nBox15DataCount;
            int nReturn = 0;

            for (int nLoop = 0; nLoop < nCount; ++nLoop)
            {
                // Each numeric local amount also needs a local distribution entry in the same row.
                if ((FieldDoubleDataExists("LCAMOUNT", nLoop) == true) &&
                    (FieldExists("LCLDIST", nLoop) == false))
                {
                    FlagField("LCAMOUNT", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    FlagField("LCLDIST", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    ++nReturn;
                }
            }
            return (nReturn == 0);
        }
        
        /// <summary>
        /// Recipient checks, built with the outer rules object as their parent; every read and flag
        /// goes through that parent.
        /// </summary>
        public class Form1099RCustomValidation_ValidateRecipientsInfo
        {
            // Parent rules class
            BaseCustomValidationRules m_BaseRules = null;

            // Class variables
            string m_RecID = string.Empty;
            string m_RecPostCode = string.Empty;
            string m_RecState = string.Empty;
            string m_FirstRoth = string.Empty;

            public Form1099RCustomValidation_ValidateRecipientsInfo(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;

                // Values are copied once here, so every later check sees the data as it was when
                // this object was built.
                ExecuteInitVariables();
            }

            private void ExecuteInitVariables()
            {
                m_RecID = m_BaseRules.GetStringData("RECID");
                m_RecPostCode = m_BaseRules.GetStringData("RECPOSTALCODE");
                m_RecState = m_BaseRules.GetStringData("RECSTATECODE");
                m_FirstRoth = m_BaseRules.GetStringData("FIRSTROTH");
            }

            public bool Validate_RecID()
            {
                if (m_BaseRules.GlobalRules.Validate_SSN(m_RecID) == false)
                {
                    m_BaseRules.FlagField("RECID");
                    return false;
                }
                return true;
            }

            public bool Validate_RecStateCode()
            {
                if (m_BaseRules.GlobalRules.Validate_State( m_RecState) == false)
                {
                    m_BaseRules.FlagField("RECSTATECODE");
                    return false;
                }
                return true;
            }

            public bool Validate_RecPostalCode()
            {
                if (m_BaseRules.GlobalRules.Validate_PostalCode(m_RecPostCode) == false)
                {
                    m_BaseRules.FlagField("RECPOSTALCODE");
                    return false;
                }
                return true;
            }

            public bool Validate_RecStateAndRecPostal()
            {
                // Checks the postal code against the stored state but flags only RECPOSTALCODE, so
                // a mismatch caused by a wrong state still marks the postal code.
                if (m_BaseRules.GlobalRules.Validate_PostalCodeForState(m_RecState, m_RecPostCode) == false)
                {
                    m_BaseRules.FlagField("RECPOSTALCODE");
                    return false;
                }
                return true;
            }

            public bool Validate_FirstRoth()
            {
                // An empty value passes, which makes this field optional.
                if (m_FirstRoth == string.Empty)
                {
                    return true;
                }

                // Any non-empty value other than the two accepted literals is flagged; the
                // comparison is exact, so leading or trailing spaces fail.
                if ((m_FirstRoth != "2006") && (m_FirstRoth != "06"))
                {
                    m_BaseRules.FlagField("FIRSTROTH");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Box 4 withholding checks; all three compare the same withheld total, computed once from
        /// single-value reads, against the gross distribution.
        /// </summary>
        public class CustomValidationRules_1099_Box4
        {
            double box4_fedTax = 0;
            double box4_stAmount = 0;
            double box4_lcAmount = 0;
            double box4_box4 = 0;
            double box4_box10 = 0;
            double box4_box13 = 0;
            double box4_grossDist = 0;
            double box4_WithHeld = 0;

            // Parent rules class
            BaseCustomValidationRules m_BaseRules = null;

            public CustomValidationRules_1099_Box4(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;
                InitBox4Variables();
            }

            /// <summary>
            /// Public, so it can be called again to reload the stored values after the field data
            /// changes; the constructor calls it once.
            /// </summary>
            public void InitBox4Variables()
            {
                box4_fedTax = m_BaseRules.GetDoubleData("FEDTAX");
                box4_stAmount = m_BaseRules.GetDoubleData("STAMOUNT");
                box4_lcAmount = m_BaseRules.GetDoubleData("LCAMOUNT");
                box4_box4 = m_BaseRules.GetDoubleData("BOX4");
                box4_box10 = m_BaseRules.GetDoubleData("BOX10");
                box4_box13 = m_BaseRules.GetDoubleData("BOX13");
                box4_grossDist = m_BaseRules.GetDoubleData("GROSSDIST");
                // The federal, state and local amounts withheld. For example, 100, 20 and 2 give
                // a total of 122.
                box4_WithHeld = box4_fedTax + box4_stAmount + box4_lcAmount;
            }

            public bool Validate_Box4_1()
            {
                // Runs only when federal tax is nonzero. For example, 300 federal, 50 state and 0
                // local give 350, which against a gross of 300 flags FEDTAX and GROSSDIST.
                if ((box4_fedTax != 0) && (box4_WithHeld > box4_grossDist))
                {
                    m_BaseRules.FlagField("FEDTAX");
                    m_BaseRules.FlagField("GROSSDIST");
                    return false;
                }
                return true;
            }

            public bool Validate_Box4_2()
            {
                int nBox10DataCount = m_BaseRules.GetMaxDataCount("STAMOUNT");
                int nReturnValue = 0;
                bool bFlaggedField = false;

                for (int nLoop = 0; nLoop < nBox10DataCount; ++nLoop)
                {
                    // This local hides the field of the same name, so the field and box4_WithHeld
                    // keep their values from InitBox4Variables. The nonzero test uses each row's
                    // own amount, while the total comes from the stored sum. When that sum exceeds
                    // gross, every nonzero row is flagged: rows of 50, 0 and 30 flag the first and
                    // third, passed to FlagField as 1 and 3.
                    double box4_stAmount = m_BaseRules.GetDoubleData("STAMOUNT", nLoop);
                    if ((box4_stAmount != 0) && (box4_WithHeld > box4_grossDist))
                    {
                        bFlaggedField = true;
                    }

                    if (bFlaggedField == true)
                    {
                        m_BaseRules.FlagField("STAMOUNT", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                        m_BaseRules.FlagField("GROSSDIST");
                        bFlaggedField = false;
                        ++nReturnValue;
                    }
                }

                return (nReturnValue == 0);
            }

            public bool Validate_Box4_3()
            {
                int nBox13DataCount = m_BaseRules.GetMaxDataCount("LCAMOUNT");
                int nReturnValue = 0;
                bool bFlaggedField = false;

                for (int nLoop = 0; nLoop < nBox13DataCount; ++nLoop)
                {
                    double fLCAmount = m_BaseRules.GetDoubleData("LCAMOUNT", nLoop);
                    // Applies the same rule as Validate_Box4_2 to the local amount rows.
                    if ((fLCAmount != 0) && (box4_WithHeld > box4_grossDist))
                    {
                        bFlaggedField = true;
                    }

                    if (bFlaggedField == true)
                    {
                        m_BaseRules.FlagField("LCAMOUNT", nLoop + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                        m_BaseRules.FlagField("GROSSDIST");
                        ++nReturnValue;
                        bFlaggedField = false;
                    }
                }

                return (nReturnValue == 0);
            }
        }

        /// <summary>
        /// Box 7 checks; the distribution code and the IRA/SEP/SIMPLE mark are copied once at
        /// construction and shared by the first three checks.
        /// </summary>
        public class Form1099RCustomValidation_Box7
        {
            // Parent rules class
            BaseCustomValidationRules m_BaseRules = null;

            // Class variables
            string m_DistCode = string.Empty;
            string m_IRASepSimple = string.Empty;

            public Form1099RCustomValidation_Box7(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;

                ExecuteInitVariables();
            }

            private void ExecuteInitVariables()
            {
                m_DistCode = m_BaseRules.GetStringData("DISTCODE");
                m_IRASepSimple = m_BaseRules.GetStringData("IRASEPSIMP");
            }

            public bool ValidateBox7_1()
            {
                // The comparison is exact and case-sensitive, so a lowercase q does not match.
                // Code Q with any IRA/SEP/SIMPLE text flags both fields, and the J and T checks
                // below have the same shape.
                if ((m_DistCode == "Q") && (m_IRASepSimple != string.Empty))
                {
                    m_BaseRules.FlagField("DISTCODE");
                    m_BaseRules.FlagField("IRASEPSIMP");
                    return false;
                }
                return true;
            }

            public bool ValidateBox7_2()
            {
                if ((m_DistCode == "J") && (m_IRASepSimple != string.Empty))
                {
                    m_BaseRules.FlagField("DISTCODE");
                    m_BaseRules.FlagField("IRASEPSIMP");
                    return false;
                }
                return true;
            }

            public bool ValidateBox7_3()
            {
                if ((m_DistCode == "T") && (m_IRASepSimple != string.Empty))
                {
                    m_BaseRules.FlagField("DISTCODE");
                    m_BaseRules.FlagField("IRASEPSIMP");
                    return false;
                }
                return true;
            }

            public bool ValidateBox7_4()
            {
                // The whole code is passed to GlobalRules.ValidateDistCode, and only its result
                // decides the flag.
                if (m_BaseRules.GlobalRules.ValidateDistCode(m_DistCode) == false)
                {
                    m_BaseRules.FlagField("DISTCODE");
                    return false;
                }
                return true;
            }

            public bool ValidateBox7_5()
            {
                double fPerTotDist = m_BaseRules.GetDoubleData("PERTOTDIST");

                // The valid range is 0 up to but not including 100: 0 and 99.5 pass, while -1 and
                // 100 fail.
                if ((fPerTotDist < 0) || (fPerTotDist >= 100))
                {
                    m_BaseRules.FlagField("PERTOTDIST");
                    return false;
                }

                return true;
            }

            public bool ValidateBox7_6()
            {
                // Skipped when TOTEMPCONT holds no number. Otherwise the total must be strictly
                // greater than EMPCONTINS: 500 against 400 passes, while 400 against 400 flags
                // both fields.
                if (m_BaseRules.FieldDoubleDataExists("TOTEMPCONT") == true)
                {
                    double fTotEmpCont = m_BaseRules.GetDoubleData("TOTEMPCONT");
                    double fEmpContIns = m_BaseRules.GetDoubleData("EMPCONTINS");

                    if (fTotEmpCont <= fEmpContIns)
                    {
                        m_BaseRules.FlagField("TOTEMPCONT");
                        m_BaseRules.FlagField("EMPCONTINS");
                        return false;
                    }
                }
                return true;
            }
        }

        private class Consts : Form1099RConstants
        {
        }
    }
}
