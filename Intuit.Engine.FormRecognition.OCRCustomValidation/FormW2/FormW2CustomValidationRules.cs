/*
 * Checks the values read from a W-2 form one rule at a time, flags the fields that break a rule,
 * and returns whether the rule passed. Each public Validate method reads its data through the
 * inherited getters and calls FlagField on the offending fields; none of them reads another's
 * result. Repeated rows (box 12 codes, state and local lines) are walked by zero-based index,
 * while the flag calls get that index plus one. The box 3 and box 5 rules live in nested classes
 * that lazy properties create, and these capture their wage values once, when constructed.
 * Continuation pages are exempt from several rules that require a nonzero amount.
 */
using System;
using Intuit.Engine.FormRecognition.OCRValidation;


namespace Intuit.Engine.FormRecognition.OCRCustomValidation.FormW2
{
    class FormW2CustomValidationRules : BaseCustomValidationRules
    {
        private class Consts : FormW2Constants
        { }
        public FormW2CustomValidationRules(IOCRDocuments documents, IOCRDocument document)
            : base(documents, document)
        {
        }

        /// <summary>
        /// Calls FlagIfBlank on the employer ID, on the employer and employee name and address
        /// parts, and on the SSN; the employer fields feed boxes B and C and the employee fields
        /// feed box E.
        /// </summary>
        public override void ProcessFlagIfBlank()
        {
            this.FlagIfBlank("FEDIDNUMBER");
            this.FlagIfBlank("NAME1");
            this.FlagIfBlank("NAME2");
            this.FlagIfBlank("ADDR");
            this.FlagIfBlank("ADDR1");
            this.FlagIfBlank("ADDR2");
            this.FlagIfBlank("CITY");
            this.FlagIfBlank("STATE");
            this.FlagIfBlank("POSTALCODE");
            this.FlagIfBlank("SSN");
            this.FlagIfBlank("FIRSTNAME");
            this.FlagIfBlank("MIDDLENAME");
            this.FlagIfBlank("LASTNAME");
            this.FlagIfBlank("EMPLYEADDR1");
            this.FlagIfBlank("EMPLYEADDR2");
            this.FlagIfBlank("EMPLYEADDR3");
            this.FlagIfBlank("EMPLYECITY");
            this.FlagIfBlank("EMPLYESTATE");
            this.FlagIfBlank("EMPLYEPOSTALCODE");
        }

        /// <summary>
        /// Box B passes when GlobalRules.Validate_EIN accepts the FEDIDNUMBER text; otherwise only
        /// that field is flagged.
        /// </summary>
        public bool ValidateBoxB()
        {
            string EINCode = this.GetStringData("FEDIDNUMBER");
            if (GlobalRules.Validate_EIN(EINCode))
            {
                return true;
            }
            else
            {
                this.FlagField("FEDIDNUMBER");
                return false;
            }
        }
        
        /// <summary>
        /// Box C_1 checks only the format of the employer postal code. C_3 separately checks that
        /// the code matches the state.
        /// </summary>
        public bool ValidateBoxC_1()
        {
            string zipCode = this.GetStringData("POSTALCODE");
            if (GlobalRules.Validate_PostalCode(zipCode))
            {
                return true;
            }
            else
            {
                this.FlagField("POSTALCODE");
                return false;
            }
        }
        public bool ValidateBoxC_2()
        {
            string State = this.GetStringData("STATE");
            if (GlobalRules.Validate_State(State))
            {
                return true;
            }
            else
            {
                this.FlagField("STATE");
                return false;
            }
        }
        /// <summary>
        /// On a state and postal code mismatch only POSTALCODE is flagged, so a state that passed
        /// ValidateBoxC_2 stays unflagged.
        /// </summary>
        public bool ValidateBoxC_3()
        {
            string zipCode = this.GetStringData("POSTALCODE");
            string State = this.GetStringData("STATE");
            if (GlobalRules.Validate_PostalCodeForState(State, zipCode))
            {
                return true;
            }
            else
            {
                this.FlagField("POSTALCODE");
                return false;
            }
        }

        public bool ValidateBoxD()
        {
            string ssn = this.GetStringData("SSN");
            if (GlobalRules.Validate_SSN(ssn))
            {
                return true;
            }
            else
            {
                this.FlagField("SSN");
                return false;
            }
        }

        /// <summary>
        /// Boxes E_1 to E_3 apply the same three checks as C_1 to C_3 to the employee address
        /// fields.
        /// </summary>
        public bool ValidateBoxE_1()
        {
            string zipCode = this.GetStringData("EMPLYEPOSTALCODE");
            if (GlobalRules.Validate_PostalCode(zipCode))
            {
                return true;
            }
            else
            {
                this.FlagField("EMPLYEPOSTALCODE");
                return false;
            }
        }
        public bool ValidateBoxE_2()
        {
            string State = this.GetStringData("EMPLYESTATE");
            if (GlobalRules.Validate_State(State))
            {
                return true;
            }
            else
            {
                this.FlagField("EMPLYESTATE");
                return false;
            }
        }
        public bool ValidateBoxE_3()
        {
            string State = this.GetStringData("EMPLYESTATE");
            string zipCode = this.GetStringData("EMPLYEPOSTALCODE");
             if (GlobalRules.Validate_PostalCodeForState(State, zipCode))
            {
                return true;
            }
            else
            {
                this.FlagField("EMPLYEPOSTALCODE");
                return false;
            }
        }
        
         /// <summary>
         /// Any nonzero wage amount passes, negative ones included, and so does a continuation
         /// page; a zero flags all three wage fields.
         /// </summary>
         public bool ValidateBox1()
        {
            double wages = this.GetDoubleData("WAGES");
            if (wages != 0 || this.IsContinuation())
            { return true; }
            else
            {
                this.FlagField("WAGES");
                this.FlagField("SSWAGES");
                this.FlagField("MEDICAREWAGES");
                return false;
            }
        }

        /// <summary>
        /// Cached by the ValidateBox3 property and built on first access.
        /// </summary>
        FormW2CustomValidation_Box3 m_ValidateBox3 = null;
        public FormW2CustomValidation_Box3 ValidateBox3
        {
            get
            {
                // The constructor reads SSWAGES and SSTIPS once, so later changes to those fields
                // are not seen by the cached instance.
                if(m_ValidateBox3 == null)
                {
                    m_ValidateBox3 = new FormW2CustomValidation_Box3(this);
                }
                return m_ValidateBox3;
            }
        }

        /// <summary>
        /// Box 4 compares social security withholding with 6.2 percent of social security wages
        /// plus tips, both rounded to whole units.
        /// </summary>
        public bool ValidateBox4()
        {
            double socialWages = this.GetDoubleData("SSWAGES");
            double socialTips = this.GetDoubleData("SSTIPS");
            double socialWH = this.GetDoubleData("SSTAXWH");

            double socialComputed = socialWages + socialTips;
            // Example: 50000 wages and 1000 tips give 51000 × 0.062 = 3162, so a withholding of
            // 3162.40 rounds to 3162 and passes. Math.Round sends midpoints to the even whole
            // number, so 3162.5 becomes 3162.
            double currentSocialComputed = socialComputed * 0.062;
            currentSocialComputed = System.Math.Round(currentSocialComputed, 0);
            double currentSocialWH = System.Math.Round(socialWH, 0);

            // When wages plus tips reach 94200, no check is made and the method returns true.
            if (socialComputed < 94200)
            {
                // The cap is compared with the unrounded withholding. Since 94200 × 0.062 is
                // 5840.4, a computed value here never rounds above 5840, yet 5840.3 withheld still
                // fails.
                if (currentSocialWH != currentSocialComputed || socialWH > 5840)
                {
                    this.FlagField("SSTAXWH");
                    return false;
                }
            }
            
            return true;
        }

                 FormW2CustomValidation_Box5 m_ValidateBox5 = null;
        /// <summary>
        /// Lazily built like ValidateBox3, and it snapshots Medicare wages and wages when created.
        /// </summary>
        public FormW2CustomValidation_Box5 ValidateBox5
        {
            get
            {
                if (m_ValidateBox5 == null)
                {
                    m_ValidateBox5 = new FormW2CustomValidation_Box5(this);
                }
                return m_ValidateBox5;
            }
        }
       /// <summary>
       /// Box 6 expects Medicare withholding to equal 1.45 percent of Medicare wages, with no wage
       /// limit. Example: 40000 wages compute to 580, so 580.40 withheld rounds to 580 and passes.
       /// A mismatch flags both fields.
       /// </summary>
       public bool ValidateBox6()
        {
            double medicareWH = this.GetDoubleData("MEDICARETAXWH");
            double medicareWages = this.GetDoubleData("MEDICAREWAGES");

            double medicareCompute = medicareWages * 0.0145;
            medicareCompute = System.Math.Round(medicareCompute, 0);
            medicareWH = System.Math.Round(medicareWH, 0);
           
            if (medicareWH != medicareCompute)
            {
                this.FlagField("MEDICARETAXWH");
                this.FlagField("MEDICAREWAGES");
                return false;
            }

            return true;
        }

       /// <summary>
       /// Box 12 walks every code and amount pair and checks the per-code amount limits.
       /// </summary>
       public bool ValidateBox12()
        {
            int maxDataCount = this.GetMaxDataCount("CODEAMOUNT");
          
            int ACount = 0;
            for (int i = 0; i < maxDataCount; i++)
            {
                bool condition = true;
                string code = this.GetDescriptorData("CODEAMOUNT", i);
                double CodeAmount = this.GetDoubleData("CODEAMOUNT", i);
                
                // Codes D and G allow at most 20000 and F at most 15000. An entry within its limit
                // is counted. Any other code is neither flagged nor counted.
                switch (code)
                {
                    case "D":
                        if (CodeAmount > 20000)
                        {
                            condition = false;
                        }
                        else
                            ACount++;
                        break;

                    case "G":
                        if (CodeAmount > 20000)
                        {
                            condition = false;
                        }
                        else
                            ACount++;
                        break;

                    case "F":
                        if (CodeAmount > 15000)
                        {
                            condition = false;
                        }
                        else
                            ACount++;
                        break;
                }

                // An amount without a code is flagged. Reading code.Length assumes the descriptor
                // is never null.
                if (CodeAmount != 0 && code.Length == 0)
                {
                    condition = false;
                }

                if (!condition)
                {
                    this.FlagField("CODEAMOUNT", (i + 1) ,OCRValidateApplicableTo.FieldAndDescriptor);
                }
            }

            // The method returns true only when every entry is a D, G or F within its limit.
            // Example: D 5000, G 25000 and F 1000 count 2 of 3, so it returns false and only the
            // second entry is flagged. An entry with code E returns false without any flag, and a
            // box with no entries returns true.
            if (ACount != maxDataCount)
            {   
                return false;
            }

            return true;
        }

       /// <summary>
       /// Box 15 state and employer state ID pairs. A row with a valid state has its ID checked
       /// against that state. An invalid state flags both fields of the row. Rows where both are
       /// empty strings are skipped.
       /// </summary>
       public bool ValidateBox15_2()
       {        
           int StateCount = this.GetMaxDataCount("STATECODE");
           int EmpIdCount = this.GetMaxDataCount("EMPLOYERSTID");
           
          // Looping to the larger count visits rows that exist in only one of the two lists.
          int  maxDataCount = (StateCount > EmpIdCount) ? StateCount : EmpIdCount;

           int error = 0;
           for (int i = 0; i < maxDataCount; i++)
           {
               string EmplyId = this.GetStringData("EMPLOYERSTID",i);
               string State = this.GetStringData("STATECODE", i);

               if (!(State == string.Empty && EmplyId == string.Empty))
               {
                    if (GlobalRules.Validate_State(State))
                    {
                        if (!GlobalRules.Validate_StateTaxID(State, EmplyId))
                        {
                            this.FlagField("EMPLOYERSTID", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                            error++;
                        }
                    }
                    else
                    {
                        this.FlagField("EMPLOYERSTID", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                        this.FlagField("STATECODE", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                        error++;
                    }
               }
           }
           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// A nonzero state wage in any row requires a state code in the same row; only the state
       /// code is flagged.
       /// </summary>
       public bool ValidateBox15_3()
       {
           int StateWagesCount = this.GetMaxDataCount("STATEWAGES");
           int StateCodeCount = this.GetMaxDataCount("STATECODE");

           int maximumDataCount = (StateWagesCount > StateCodeCount) ? StateWagesCount : StateCodeCount;

           int errors = 0;
           for (int i = 0; i < maximumDataCount; i++)
           {
               double stateWages = this.GetDoubleData("STATEWAGES", i);
               string State = this.GetStringData("STATECODE", i);

               if (stateWages != 0 && State == string.Empty)
               {
                   this.FlagField("STATECODE", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   errors++;
               }
           }
           if (errors == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// Uses the unindexed reads, unlike the row loops above. An employer state ID with no state
       /// code flags the ID.
       /// </summary>
       public bool ValidateBox15_4()
       {
           string employerEntityId = this.GetStringData("EMPLOYERSTID");
           string stateCode = this.GetStringData("STATECODE");
           if (employerEntityId != string.Empty && stateCode == string.Empty)
           {
               this.FlagField("EMPLOYERSTID");
               return false;
           }
           return true;
       }

       /// <summary>
       /// A row with a state withholding amount needs a state code. The amount is tested with
       /// FieldDoubleDataExists and the code with FieldExists, and both are flagged.
       /// </summary>
       public bool ValidateBox15Box16()
       {
           int stateTaxCount = this.GetMaxDataCount("STATETAXWH");
           int stateCodeCount = this.GetMaxDataCount("STATECODE");
           
           int countMax = (stateTaxCount > stateCodeCount) ? stateTaxCount : stateCodeCount;

           int error = 0;

           for (int i = 0; i < countMax; i++)
           {
               bool field1 = this.FieldDoubleDataExists("STATETAXWH", i);
               bool field2 = this.FieldExists("STATECODE", i);
               
               if (field1 && !field2)
               {
                   this.FlagField("STATETAXWH", i+1, OCRValidateApplicableTo.FieldAndDescriptor);
                   this.FlagField("STATECODE", i+1, OCRValidateApplicableTo.FieldAndDescriptor);
                   error++;
               }
           }

           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// No state wage row may exceed Medicare wages. A continuation page compares against its
       /// parent form's Medicare wages.
       /// </summary>
       public bool ValidateBox16_1()
       {
           double MediWages = 0;
           if (this.IsContinuation())
           {
               MediWages = this.GetParentFormDoubleData("MEDICAREWAGES");
           }
           else
           {
               MediWages = this.GetDoubleData("MEDICAREWAGES");
           }

           int stateWagesCount = this.GetMaxDataCount("STATEWAGES");
           
           int error = 0;
           for (int i = 0; i < stateWagesCount; i++)
           {
               double StateWages = this.GetDoubleData("STATEWAGES", i);
               // Example: with Medicare wages of 50000, state rows of 48000 and 52000 flag only
               // the second row, plus MEDICAREWAGES once for each failing row.
               if (StateWages > MediWages)
               {
                   this.FlagField("STATEWAGES", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   this.FlagField("MEDICAREWAGES");
                   error++;
               }
           }

           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// A nonzero state wage row requires an employer state ID in the same row.
       /// </summary>
       public bool ValidateBox16_2()
       {
           int stateWagesCount = this.GetMaxDataCount("STATEWAGES");
           int empStidCount = this.GetMaxDataCount("EMPLOYERSTID");

           int maxCount = (stateWagesCount > empStidCount) ? stateWagesCount : empStidCount;

           int error = 0;
           for (int i = 0; i < maxCount; i++)
           {
               double StateWages =this.GetDoubleData("STATEWAGES",i);
               string Stid = this.GetStringData("EMPLOYERSTID", i);
               if (StateWages != 0 && Stid == string.Empty)
               {
                   this.FlagField("EMPLOYERSTID", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   error++;
               }
           }

           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// A row with state withholding requires state wages in that row; both are flagged when
       /// missing.
       /// </summary>
       public bool ValidateBox16Box17()
       {
           int stateTaxCount = this.GetMaxDataCount("STATETAXWH");
           int stateWagesCount = this.GetMaxDataCount("STATEWAGES");
           
           int countMax = (stateTaxCount > stateWagesCount) ? stateTaxCount : stateWagesCount;

           int error = 0;

           for (int i = 0; i < countMax; i++)
           {
               bool field1 = this.FieldDoubleDataExists("STATETAXWH", i);
               bool field2 = this.FieldDoubleDataExists("STATEWAGES", i);
               
               if (field1 && !field2)
               {
                   this.FlagField("STATETAXWH", i+1, OCRValidateApplicableTo.FieldAndDescriptor);
                   this.FlagField("STATEWAGES", i+1, OCRValidateApplicableTo.FieldAndDescriptor);
                   error++;
               }
           }

           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// A nonzero state withholding row requires an employer state ID in the same row.
       /// </summary>
       public bool ValidateBox17()
       {
            int stateTaxWHCount = this.GetMaxDataCount("STATETAXWH");
            int empStidCount = this.GetMaxDataCount("EMPLOYERSTID");

            int maxDataCount = (stateTaxWHCount > empStidCount) ? stateTaxWHCount : empStidCount;

            int error = 0;
            for (int i = 0; i < maxDataCount; i++)
            {
                double StateTaxWH =this.GetDoubleData("STATETAXWH",i);
                string Stid = this.GetStringData("EMPLOYERSTID", i);
                if (StateTaxWH != 0 && Stid == string.Empty)
                {
                    this.FlagField("EMPLOYERSTID", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                    error++;
                }
            }

            if (error == 0)
            {
                return true;
            }
            return false;
       }

       /// <summary>
       /// Each local wage row is compared with this form's Medicare wages. A higher row flags that
       /// row and MEDICAREWAGES.
       /// </summary>
       public bool Validate_Box18()
       {
           double MediWages =this.GetDoubleData("MEDICAREWAGES");
           int localWages = this.GetMaxDataCount("LOCALWAGES");
           
           int error = 0;
           for (int i = 0; i < localWages; i++)
           {
               double LocalWages =this.GetDoubleData("LOCALWAGES", i);
               if (LocalWages > MediWages)
               {
                   this.FlagField("LOCALWAGES", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   this.FlagField("MEDICAREWAGES");
                   error++;
               }
           }
           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// A row with local withholding requires local wages in the same row.
       /// </summary>
       public bool ValidateBox18Box19()
        {
         
          int taxCount = this.GetMaxDataCount("LOCALTAXWH");
          int wagesCount = this.GetMaxDataCount("LOCALWAGES");
           
          int maxCountOut = (taxCount > wagesCount) ? taxCount : wagesCount;

          int error = 0;
          for (int i = 0; i < maxCountOut; i++)
          {
              bool localTax =this.FieldDoubleDataExists("LOCALTAXWH", i);
              bool localWages =this.FieldDoubleDataExists("LOCALWAGES", i);

              if (localTax && !localWages)
              {
                  this.FlagField("LOCALTAXWH",i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                  this.FlagField("LOCALWAGES", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                  error++;
              }
          }
          if (error == 0)
          {
              return true;
          }
          return false;
       }

       /// <summary>
       /// A row with local wages requires a locality name; the locality is tested with FieldExists
       /// rather than as a number.
       /// </summary>
       public bool ValidateBox18Box20()
       {
           int WagesCount = this.GetMaxDataCount("LOCALWAGES");
           int LocalityCount = this.GetMaxDataCount("LOCALITY");

          int maxCount = (WagesCount > LocalityCount) ? WagesCount : LocalityCount;

           int error = 0;
           for(int i = 0; i < maxCount; i ++)
           {
               bool FieldWagesExists = this.FieldDoubleDataExists("LOCALWAGES", i);
               bool FieldLocalityExists = this.FieldExists("LOCALITY", i);
               if (FieldWagesExists  && !FieldLocalityExists )
               {
                   this.FlagField("LOCALWAGES", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   this.FlagField("LOCALITY", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   error++;
               }
           }
           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// A row with local withholding requires a locality, and both fields of the row are flagged.
       /// </summary>
       public bool ValidateBox19Box20()
       {
           int taxCount = this.GetMaxDataCount("LOCALTAXWH");
           int localityCount = this.GetMaxDataCount("LOCALITY");

           int maxCount = (taxCount > localityCount) ? taxCount : localityCount;

           int error = 0;
           for (int i = 0; i < maxCount; i++)
           {
               bool FieldWTaxExists = this.FieldDoubleDataExists("LOCALTAXWH", i);
               bool FieldLocalityExists = this.FieldExists("LOCALITY", i);
               if (FieldWTaxExists && !FieldLocalityExists)
               {
                   this.FlagField("LOCALTAXWH", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   this.FlagField("LOCALITY", i + 1, OCRValidateApplicableTo.FieldAndDescriptor);
                   error++;
               }
           }
           if (error == 0)
           {
               return true;
           }
           return false;
       }

       /// <summary>
       /// Holds the box 3 rules over a snapshot of social security wages and tips taken from the
       /// owning rules object at construction.
       /// </summary>
       public  class FormW2CustomValidation_Box3
        {
           BaseCustomValidationRules m_BaseRules;
           public FormW2CustomValidation_Box3(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;
                // Must run after m_BaseRules is assigned, because it reads through it. The field
                // initializers below run before the constructor body, so they do not reset these
                // values.
                ExecuteInitVariables();
            }

            private void ExecuteInitVariables()
            {
                m_SSWages = m_BaseRules.GetDoubleData("SSWAGES");
                m_SSTips = m_BaseRules.GetDoubleData("SSTIPS");
                m_AllSocial = m_SSWages + m_SSTips;
            }
            double m_SSWages = 0;
            double m_SSTips = 0;
            double m_AllSocial = 0;

            /// <summary>
            /// Because &amp;&amp; binds tighter than ||, this passes either with wages above 0 and
            /// at most 94200, or on any continuation page. Example: 94200 passes, while 94200.01
            /// and 0 fail on a first page.
            /// </summary>
            public bool ValidateBox3_1()
            {
                if ((m_SSWages > 0) && (m_SSWages <= 94200) || m_BaseRules.IsContinuation())
                {
                    return true;
                }
                else
                {
                    m_BaseRules.FlagField("SSWAGES");
                }
                return false;
            }

            public bool ValidateBox3_2()
            {
                double MediWages = m_BaseRules.GetDoubleData("MEDICAREWAGES");
                // Medicare wages should equal social security wages plus tips. Once wages reach
                // 94200 they can differ, so the check is skipped. Example: 50000 wages and 1000
                // tips require 51000 Medicare wages. Both are compared in whole cents.
                if ((System.Math.Round(MediWages, 2) == System.Math.Round(m_AllSocial, 2)) || (m_SSWages >=  94200))
                {
                    return true;
                }
                else
                {
                    m_BaseRules.FlagField("WAGES");
                    m_BaseRules.FlagField("SSWAGES");
                    m_BaseRules.FlagField("MEDICAREWAGES");
                }
                return false;
            }
        }
       /// <summary>
       /// Holds the box 5 rules over Medicare wages and wages read once from the owning rules
       /// object.
       /// </summary>
       public class FormW2CustomValidation_Box5
       {
           BaseCustomValidationRules m_BaseRules = null;

           public  FormW2CustomValidation_Box5(BaseCustomValidationRules baseRules)
           {
               m_BaseRules = baseRules;
               ExecuteInitVariables();
               
           }

           private void ExecuteInitVariables()
           {
                m_MedicareWages = m_BaseRules.GetDoubleData("MEDICAREWAGES");
                m_Wages = m_BaseRules.GetDoubleData("WAGES");
           }
           double m_MedicareWages = 0;
           double m_Wages = 0;

           /// <summary>
           /// Medicare wages must be positive unless the page is a continuation. A failure flags
           /// all three wage fields.
           /// </summary>
           public bool ValidateBox5_1()
           {
               if ((m_MedicareWages > 0) || m_BaseRules.IsContinuation() )
               {
                   return true;
               }
               else
               {
                   m_BaseRules.FlagField("WAGES");
                   m_BaseRules.FlagField("SSWAGES");
                   m_BaseRules.FlagField("MEDICAREWAGES");
               }
               return false;
           }

           /// <summary>
           /// Medicare wages must be at least box 1 wages, with no continuation exemption. Example:
           /// 60000 wages and 55000 Medicare wages flag both fields.
           /// </summary>
           public bool ValidateBox5_2()
           {
               if ((m_MedicareWages >= m_Wages))
               {
                   return true;
               }
               else
               {
                   m_BaseRules.FlagField("WAGES");
                   m_BaseRules.FlagField("MEDICAREWAGES");
               }
               return false;
           }
       }        
    }
}
