/*
 * Rebuilds the engine's user dictionary from a dictionary terms file. The current user dictionary
 * is closed and a new one created, then the file is loaded and its words are added to a single
 * "UserWords" section. Words from all of the file's sections go into that one section, each with
 * an engine attribute chosen from its word type.
 */
using System;
using System.Collections;

using IntuitDictionary = Intuit.Engine.FormRecognition.OCRSDKAccess.Dictionary;
using Iproplus = IProPlus;

namespace Intuit.Engine.FormRecognition.OCRIProSDK
{
    public class LoadUserDictionary
    {
        /// <summary>
        /// The private constructor stops callers from creating instances, so the class is used only
        /// through its static method.
        /// </summary>
        private LoadUserDictionary() { }

        /// <summary>
        /// Reads tems from a dictionary file into the ProPlus engine.
        /// </summary>
        /// <param name="engine">ProPlus rocr engine.</param>
        /// <param name="dictionaryTermsFile">Dictionary file name.</param>
        public static void LoadOCRDictionary(Iproplus.IEngine engine, string dictionaryTermsFile)
        {
            // Close comes before Create so the engine starts from a new, empty user dictionary
            // instead of adding to the one already open.
            engine.UDManager.Close(); // Close user dictonary
            engine.UDManager.Create(); // Create user dictionary

            IntuitDictionary langDictionary = Intuit.Engine.FormRecognition.OCRSDKAccess.LoadDictionaryXml.LoadDictionaryTerms(dictionaryTermsFile);

            // Create dictionary section Words
            Iproplus.UDSection udSection = engine.UDManager.UDSections.Add("UserWords");
            Iproplus.ITEMATTRIBUTE proPlusType;
            // Records each word value already added, so a word listed more than once, in one
            // section or across sections, is added only once and its first occurrence decides its
            // attribute.
            ArrayList arrayWords = new ArrayList();
            foreach (Intuit.Engine.FormRecognition.OCRSDKAccess.DictionarySection section in langDictionary.Section)
            {
                foreach (Intuit.Engine.FormRecognition.OCRSDKAccess.DictionarySectionWord word in section.Word)
                {
                    if (arrayWords.IndexOf(word.Value) < 0)
                    {
                        // Required maps to IA_WORD and NotRequired to IA_NON_WORD. Any other type
                        // throws, which leaves the words added before it in the new section.
                        switch (word.Type)
                        {
                            case Intuit.Engine.FormRecognition.OCRSDKAccess.DictionarySectionWordType.Required:
                                proPlusType = Iproplus.ITEMATTRIBUTE.IA_WORD;
                                break;

                            case Intuit.Engine.FormRecognition.OCRSDKAccess.DictionarySectionWordType.NotRequired:
                                proPlusType = Iproplus.ITEMATTRIBUTE.IA_NON_WORD;
                                break;

                            default:
                                throw new System.InvalidOperationException(string.Format("Unhandled dictionary word type {0}.", word.Type));
                        }
                        udSection.UDItems.Add(word.Value, proPlusType);
                        arrayWords.Add(word.Value);
                    }
                }
            }
        }
    }
}
