/*
 * Supplies the two-letter language codes used by the server, in two forms. PushLanguageCode builds
 * the full list of push language codes. ConvertToLanguageCode maps an integer system-language
 * number to one of those codes. Every code the converter can return appears in that list, so a
 * converted code is always a member of the push list. Numbers with no code of their own fall back
 * to English.
 */
using BraveRix;
using System.Collections.Generic;

namespace BraveRix
{
    public class GalnevexServerLanguageCode
    {
        /// <summary>
        /// strEn is also the fallback for unknown numbers and for several languages in range, so
        /// changing it changes all of those results together.
        /// </summary>
        public const string strEn = "En";
        public const string strKo = "Ko";

        #region push

        /// <summary>
        /// A new list is built on every call, so a caller can change the returned list without
        /// affecting later calls. En and Ko come first, then the other 34 codes in alphabetical
        /// order, for 36 entries in all.
        /// </summary>
        public static List<string> PushLanguageCode()
        {
            List<string> list = new List<string>();

            list.Add(strEn);
            list.Add(strKo);
            list.Add("Af");
            list.Add("Ar");
            list.Add("Ba");
            list.Add("Be");
            list.Add("Bu");
            list.Add("Ca");
            list.Add("Ch");
            list.Add("Cz");
            list.Add("Da");
            list.Add("Du");
            list.Add("Es");
            list.Add("Fa");
            list.Add("Fi");
            list.Add("Fr");
            list.Add("Ge");
            list.Add("Gr");
            list.Add("He");
            list.Add("Hu");
            list.Add("Ic");
            list.Add("In");
            list.Add("It");
            list.Add("Ja");
            list.Add("La");
            list.Add("Li");
            list.Add("No");
            list.Add("Ro");
            list.Add("Ru");
            list.Add("Se");
            list.Add("Sp");
            list.Add("Sw");
            list.Add("Th");
            list.Add("Tu");
            list.Add("Uk");
            list.Add("Vi");

            return list;
        }

        #endregion


        #region LanguageEnumConvert( Unity의 SystemLanguage -> LanguageCode로 변환 )

        /// <summary>
        /// Takes the integer value of the SystemLanguage enum named in the region header, so the
        /// case numbers must stay in step with that enum's numbering. For example, 23 gives strKo
        /// ("Ko"), 34 gives "Sp", and 27 gives "En" because it has no code of its own.
        /// </summary>
        public static string ConvertToLanguageCode( int i32SystemLanguage )
        {
            switch (i32SystemLanguage)
            {
                case 0:  // Afrikaans
                    return "Af";
                case 1:  // Arabic
                    return "Ar";
                case 2:  // Basque
                    return "Ba";
                case 3:  // Belarusian
                    return "Be";
                case 4:  // Bulgarian
                    return "Bu";
                case 5:  // Catalan
                    return "Ca";
                case 6:  // Chinese
                    return "Ch";
                case 7:  // Czech
                    return "Cz";
                case 8:  // Danish
                    return "Da";
                case 9:  // Dutch
                    return "Du";
                case 10: // English
                    return strEn;
                case 11: // Estonian
                    return "Es";
                case 12: // Faroese
                    return "Fa";
                case 13: // Finnish
                    return "Fi";
                case 14: // French
                    return "Fr";
                case 15: // German
                    return "Ge";
                case 16: // Greek
                    return "Gr";
                case 17: // Hebrew
                    return "He";
                case 18: // Hungarian
                    return "Hu";
                case 19: // Icelandic
                    return "Ic";
                case 20: // Indonesian
                    return "In";
                case 21: // Italian
                    return "It";
                case 22: // Japanese
                    return "Ja";
                case 23: // Korean
                    return strKo;
                case 24: // Latvian
                    return "La";
                case 25: // Lithuanian
                    return "Li";
                case 26: // Norwegian
                    return "No";
                // Polish, Portuguese, Slovak and Slovenian share strEn with English, so the push
                // list has no separate entry for them.
                case 27: // Polish
                    return strEn;
                case 28: // Portuguese
                    return strEn; // 포르투칼
                case 29: // Romanian
                    return "Ro";
                case 30: // Russian
                    return "Ru";
                case 31: // SerboCroatian
                    return "Se";
                case 32: // Slovak
                    return strEn;
                case 33: // Slovenian
                    return strEn;
                case 34: // Spanish
                    return "Sp";
                case 35: // Swedish
                    return "Sw";
                case 36: // Thai
                    return "Th";
                case 37: // Turkish
                    return "Tu";
                case 38: // Ukrainian
                    return "Uk";
                case 39: // Vietnamese
                    return "Vi";
                // Any number outside 0 to 39, negatives included, lands here and yields "En", so
                // the method never returns null.
                default:  // Unknown
                    return strEn;
            }
        }

        #endregion
    }
}
