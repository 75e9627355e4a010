/*
 * Runs the Form 1099-MISC checks registered through the CustomValidation attribute. Execute gets a
 * rules object, flags blank payer and recipient fields and checks the payer ID. It then runs nine
 * Box 4 and nine Box 16 consistency checks. The rules object is created once per validation
 * instance through the ValidationRules property. It holds two lazily built helpers: one compares
 * federal withholding and the other compares state withholding against the sum of nine income
 * amounts. Each helper reads its amounts once when it is constructed, so every check in a group
 * compares the same snapshot, and Execute discards every boolean result the checks return.
 */
using Intuit.Engine.FormRecognition.OCRValidation;

namespace Intuit.Engine.FormRecognition.OCRCustomValidation.Form1099MISC
{
    // Form 1099-MISC
    [CustomValidation("1099-MISC"
        , "CustomValidation for Form 1099-MISC"
        , CustomValidationAttribute.ValidationModeType.vEntity)]
    class Form1099MISCCustomValidation : BaseCustomValidation
    {

        /// <summary>
        /// Entry point when a document set is available; the two-argument overload forwards here
        /// with a null set. The documents parameter is not read, because the rules object is built
        /// from the inherited Documents and Document properties. Calls run in a fixed order, and
        /// every check result is ignored, so the method returns false no matter how many fields
        /// were flagged.
        /// </summary>
        protected override bool Execute(IOCRDocuments documents, IOCRDocument document, ICustomData customData)
        {
            ValidationRules.ProcessFlagIfBlank();
            // Checks the payer ID with the EIN rule and flags it on failure; the blank-field flags
            // above are raised first whatever this outcome is.
            ValidationRules.Validate_PayerID();

            // Box 4
            ValidationRules.ValidateBox4.ValidateBox4_1();
            // The first access to ValidateBox4, in the call above, builds the helper and loads its
            // amounts; this call and the later ones reuse that cached instance and its snapshot.
            ValidationRules.ValidateBox4.ValidateBox4_2();
            ValidationRules.ValidateBox4.ValidateBox4_3();
            ValidationRules.ValidateBox4.ValidateBox4_4();
            ValidationRules.ValidateBox4.ValidateBox4_5();
            ValidationRules.ValidateBox4.ValidateBox4_6();
            ValidationRules.ValidateBox4.ValidateBox4_7();
            ValidationRules.ValidateBox4.ValidateBox4_8();
            ValidationRules.ValidateBox4.ValidateBox4_9();

            // Box 16
            ValidationRules.ValidateBox16.ValidateBox16_1();
            // As with Box 4, the call above creates the Box 16 helper and reads its amounts, and
            // every later call shares that instance.
            ValidationRules.ValidateBox16.ValidateBox16_2();
            ValidationRules.ValidateBox16.ValidateBox16_3();
            ValidationRules.ValidateBox16.ValidateBox16_4();
            ValidationRules.ValidateBox16.ValidateBox16_5();
            ValidationRules.ValidateBox16.ValidateBox16_6();
            ValidationRules.ValidateBox16.ValidateBox16_7();
            ValidationRules.ValidateBox16.ValidateBox16_8();
            ValidationRules.ValidateBox16.ValidateBox16_9();

            // Always false; callers learn nothing about pass or fail from this value, only from
            // the fields the checks passed to FlagField.
            return false;
        }

        protected override bool Execute(IOCRDocument document, ICustomData customData)
        {
            // Forwards with a null document set; the three-argument overload does not read that
            // parameter, so it needs no null check there.
            return Execute(null, document, customData);
        }

        /// <summary>
        /// Creates the 1099-MISC rules object on first access and caches it in the inherited
        /// m_BaseRules field, so every call in Execute shares one rules instance and its Box
        /// helpers. The cast throws InvalidCastException if m_BaseRules already holds a different
        /// rules type.
        /// </summary>
        protected Form1099MISCCustomValidationRules ValidationRules
        {
            get
            {
                if (m_BaseRules == null)
                {
                    m_BaseRules = new Form1099MISCCustomValidationRules(Documents, Document);
                }
                return (Form1099MISCCustomValidationRules)m_BaseRules;
            }
        }
    }

    // Rules
    class Form1099MISCCustomValidationRules : BaseCustomValidationRules
    {
        /// <summary>
        /// Empty private subclass that exposes the inherited Form1099MISCConstants keys under the
        /// short name Consts; the nested Box helper classes can use it because nested types see
        /// their container's private members.
        /// </summary>
        private class Consts : Form1099MISCConstants
        {
        }

        /// <summary>
        /// Created on first use by the ValidateBox4 and ValidateBox16 properties and then reused,
        /// so the amounts they loaded stay fixed for the life of this rules object.
        /// </summary>
        private Form1099MISCCustomValidation_Box4 m_ValidateBox4 = null;
        private Form1099MISCCustomValidation_Box16 m_ValidateBox16 = null;

        public Form1099MISCCustomValidationRules(IOCRDocuments documents, IOCRDocument document)
            : base(documents, document)
        {
        }

        /// <summary>
        /// Passes each of the 14 payer and recipient identity keys to FlagIfBlank; no amount fields
        /// are in this list, and each call is independent of the others.
        /// </summary>
        public override void ProcessFlagIfBlank()
        {
            FlagIfBlank(Consts.c_PAYERNAME1);
            FlagIfBlank(Consts.c_PAYERNAME2);
            FlagIfBlank(Consts.c_ADDR1);
            FlagIfBlank(Consts.c_CITY);
            FlagIfBlank(Consts.c_STATE);
            FlagIfBlank(Consts.c_POSTALCODE);
            FlagIfBlank(Consts.c_PAYERID);
            FlagIfBlank(Consts.c_RECID);
            FlagIfBlank(Consts.c_RECNAME1);
            FlagIfBlank(Consts.c_RECNAME2);
            FlagIfBlank(Consts.c_RECADDR1);
            FlagIfBlank(Consts.c_RECCITY);
            FlagIfBlank(Consts.c_RECSTATE);
            FlagIfBlank(Consts.c_RECPOSTCODE);
        }

        /// <summary>
        /// Reads the postal code as a string, hands it to GlobalRules.Validate_PostalCode and flags
        /// the field only when that check fails; Validate_State and Validate_PayerID follow the
        /// same read, check and flag pattern with other rules.
        /// </summary>
        public bool Validate_PostalCode()
        {
            string sZipCode = GetStringData(Consts.c_POSTALCODE);
            if (GlobalRules.Validate_PostalCode(sZipCode))
            {
                return true;
            }

            FlagField(Consts.c_POSTALCODE);
            return false;
        }

        public bool Validate_State()
        {
            string sState = GetStringData(Consts.c_STATE);
            if (GlobalRules.Validate_State(sState))
            {
                return true;
            }

            FlagField(Consts.c_STATE);
            return false;
        }

        public bool Validate_PayerID()
        {
            string sPayerID = GetStringData(Consts.c_PAYERID);
            if (GlobalRules.Validate_EIN(sPayerID))
            {
                return true;
            }

            FlagField(Consts.c_PAYERID);
            return false;
        }

        /// <summary>
        /// Constructing the helper reads every amount at once, so the first access should come
        /// after field data is in place; later data changes are not seen unless
        /// ExecuteInitVariables is called again.
        /// </summary>
        public Form1099MISCCustomValidation_Box4 ValidateBox4
        {
            get
            {
                if (m_ValidateBox4 == null)
                {
                    m_ValidateBox4 = new Form1099MISCCustomValidation_Box4(this);
                }
                return m_ValidateBox4;
            }
        }

        public Form1099MISCCustomValidation_Box16 ValidateBox16
        {
            get
            {
                if (m_ValidateBox16 == null)
                {
                    m_ValidateBox16 = new Form1099MISCCustomValidation_Box16(this);
                }
                return m_ValidateBox16;
            }
        }

        /// <summary>
        /// Compares federal withholding against total income. Each check fires only when its own
        /// income amount is nonzero and withholding exceeds the sum of all nine income amounts.
        /// Because that sum test is shared, one excessive withholding value flags every nonzero
        /// income field, and the withholding key is passed to FlagField once per failing check.
        /// </summary>
        public class Form1099MISCCustomValidation_Box4
        {
            /// <summary>
            /// Typed as the base rules class, so the helper only needs GetDoubleData and FlagField
            /// from its owner.
            /// </summary>
            private BaseCustomValidationRules m_BaseRules = null;

            private double m_Rents = 0;
            private double m_FedTaxWH = 0;
            /// <summary>
            /// Total of the nine income amounts; withholding is kept out of it.
            /// </summary>
            private double m_SumIncome = 0;
            private double m_Royal = 0;
            private double m_OtherInc = 0;
            private double m_FishProc = 0;
            private double m_MedPay = 0;
            private double m_NonEmpComp = 0;
            private double m_SubPay = 0;
            private double m_CropProc = 0;
            private double m_Attorney = 0;

            public Form1099MISCCustomValidation_Box4(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;
                ExecuteInitVariables();
            }

            /// <summary>
            /// Public so a caller can reload after field values change; it overwrites every amount
            /// and recomputes the sum. Example: rents 1000, royalties 250 and the rest 0 give a sum
            /// of 1250.
            /// </summary>
            public void ExecuteInitVariables()
            {
                m_Rents = m_BaseRules.GetDoubleData(Consts.c_RENTS);
                m_FedTaxWH = m_BaseRules.GetDoubleData(Consts.c_FEDTAXWH);
                m_Royal = m_BaseRules.GetDoubleData(Consts.c_ROYALTIES);
                m_OtherInc = m_BaseRules.GetDoubleData(Consts.c_OTHERINC);
                m_FishProc = m_BaseRules.GetDoubleData(Consts.c_FISHPROC);
                m_MedPay = m_BaseRules.GetDoubleData(Consts.c_MEDPAY);
                m_NonEmpComp = m_BaseRules.GetDoubleData(Consts.c_NONEMPCOMP);
                m_SubPay = m_BaseRules.GetDoubleData(Consts.c_SUBPAY);
                m_CropProc = m_BaseRules.GetDoubleData(Consts.c_CORPPROC);
                m_Attorney = m_BaseRules.GetDoubleData(Consts.c_ATTORNEY);

                m_SumIncome = m_Rents + m_Royal + m_OtherInc + m_FishProc +
                    m_MedPay + m_NonEmpComp + m_SubPay + m_CropProc + m_Attorney;                
            }

            // Box4_1
            public bool ValidateBox4_1()
            {
                // Passes when rents are exactly 0 or withholding is at most the total; the zero
                // test is an exact floating-point comparison. Example: rents 1000, total 1250,
                // withholding 1300 gives 1300 > 1250, so RENTS and FEDTAXWH are flagged;
                // withholding of 1250 would pass because the test is <=.
                if (m_Rents == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_RENTS);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_2
            public bool ValidateBox4_2()
            {
                // Same rule gated on royalties; in the example above it also fails, since the
                // total test is shared and royalties of 250 are nonzero.
                if (m_Royal == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_ROYALTIES);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_3
            public bool ValidateBox4_3()
            {
                if (m_OtherInc == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_OTHERINC);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_4
            public bool ValidateBox4_4()
            {
                if (m_FishProc == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_FISHPROC);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_5
            public bool ValidateBox4_5()
            {
                if (m_MedPay == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_MEDPAY);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_6
            public bool ValidateBox4_6()
            {
                if (m_NonEmpComp == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_NONEMPCOMP);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_7
            public bool ValidateBox4_7()
            {
                if (m_SubPay == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_SUBPAY);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_8
            public bool ValidateBox4_8()
            {
                if (m_CropProc == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_CORPPROC);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }

            // Box4_9
            public bool ValidateBox4_9()
            {
                // Last of the nine checks. A new income field needs its own check here and an
                // addition to m_SumIncome in ExecuteInitVariables, or it will be neither tested
                // nor counted in the total.
                if (m_Attorney == 0 || m_FedTaxWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_ATTORNEY);
                m_BaseRules.FlagField(Consts.c_FEDTAXWH);

                return false;
            }
        }

        /// <summary>
        /// Mirror of the Box 4 helper that uses state withholding instead of federal withholding.
        /// It loads its own copy of the same income amounts, so the two helpers can hold different
        /// snapshots if data changes between their first accesses.
        /// </summary>
        public class Form1099MISCCustomValidation_Box16
        {
            private BaseCustomValidationRules m_BaseRules = null;

            private double m_Rents = 0;
            private double m_StateWH = 0;
            private double m_SumIncome = 0;
            private double m_Royal = 0;
            private double m_OtherInc = 0;
            private double m_FishProc = 0;
            private double m_MedPay = 0;
            private double m_NonEmpComp = 0;
            private double m_SubPay = 0;
            private double m_CropProc = 0;
            private double m_Attorney = 0;

            public Form1099MISCCustomValidation_Box16(BaseCustomValidationRules baseRules)
            {
                m_BaseRules = baseRules;
                ExecuteInitVariables();
            }

            public void ExecuteInitVariables()
            {
                m_Rents = m_BaseRules.GetDoubleData(Consts.c_RENTS);
                m_StateWH = m_BaseRules.GetDoubleData(Consts.c_STATEWH);
                m_Royal = m_BaseRules.GetDoubleData(Consts.c_ROYALTIES);
                m_OtherInc = m_BaseRules.GetDoubleData(Consts.c_OTHERINC);
                m_FishProc = m_BaseRules.GetDoubleData(Consts.c_FISHPROC);
                m_MedPay = m_BaseRules.GetDoubleData(Consts.c_MEDPAY);
                m_NonEmpComp = m_BaseRules.GetDoubleData(Consts.c_NONEMPCOMP);
                m_SubPay = m_BaseRules.GetDoubleData(Consts.c_SUBPAY);
                m_CropProc = m_BaseRules.GetDoubleData(Consts.c_CORPPROC);
                m_Attorney = m_BaseRules.GetDoubleData(Consts.c_ATTORNEY);

                // Same nine-term sum as the Box 4 helper; keep the two in step when adding income
                // fields.
                m_SumIncome = m_Rents + m_Royal + m_OtherInc + m_FishProc +
                    m_MedPay + m_NonEmpComp + m_SubPay + m_CropProc + m_Attorney;
            }

            // Box16_1
            public bool ValidateBox16_1()
            {
                // Example: rents 500, other amounts 0 and state withholding 600 give 600 > 500, so
                // RENTS and STATEWH are flagged; with state withholding 0 every check passes.
                if (m_Rents == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_RENTS);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_2
            public bool ValidateBox16_2()
            {
                if (m_Royal == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_ROYALTIES);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_3
            public bool ValidateBox16_3()
            {
                if (m_OtherInc == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_OTHERINC);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_4
            public bool ValidateBox16_4()
            {
                if (m_FishProc == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_FISHPROC);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_5
            public bool ValidateBox16_5()
            {
                if (m_MedPay == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_MEDPAY);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_6
            public bool ValidateBox16_6()
            {
                if (m_NonEmpComp == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_NONEMPCOMP);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_7
            public bool ValidateBox16_7()
            {
                if (m_SubPay == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_SUBPAY);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_8
            public bool ValidateBox16_8()
            {
                if (m_CropProc == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_CORPPROC);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }

            // Box16_9
            public bool ValidateBox16_9()
            {
                // Final state check; as in the Box 4 group, all nine checks share one total test
                // and differ only in which income key gates them and gets flagged.
                if (m_Attorney == 0 || m_StateWH <= m_SumIncome)
                    return true;

                m_BaseRules.FlagField(Consts.c_ATTORNEY);
                m_BaseRules.FlagField(Consts.c_STATEWH);

                return false;
            }
        }
    }
}
