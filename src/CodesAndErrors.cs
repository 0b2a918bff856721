/*
 * Holds the lookup tables and message texts used to turn numeric protocol codes into display
 * strings. CodeAndDescription pairs an int code with a text. Its static FinByCode scans any such
 * list in order, so the AshEMVCodes tables are searched by code value rather than indexed by
 * position. TransError supplies integer file-error codes, angle-bracket tokens, and message
 * templates that embed those tokens; callers fill a template by replacing the token text.
 * GetReasonCodeText maps the two ReasonCodeError values to fixed texts and returns an empty string
 * for anything else.
 */
using System;
using System.Collections.Generic;
using Utils;

namespace TransStructures
{
    /// <summary>
    /// Mutable code/text pair. The parameterless constructor leaves Code at 0 and Description null,
    /// so a FinByCode search for 0 can match such an entry and return null.
    /// </summary>
    public class CodeAndDescription
    {
        #region Properties
        public int Code { get; set; }
        public string Description { get; set; }
        #endregion

        #region Constractors

        public CodeAndDescription() { }

        public CodeAndDescription(int code, string desc)
        {
            Code = code;
            Description = desc;
        }
        #endregion

        #region Functions

        /// <summary>
        /// Find Description By Code.
        /// </summary>
        /// <param name="list">list</param>
        /// <param name="code">code</param>
        public static string FinByCode(List<CodeAndDescription> list, int code)
        {
            // Scans in list order and returns the first match, so if a list holds the same code
            // twice, the earlier entry wins. A null list throws when foreach starts enumerating
            // it.
            foreach (CodeAndDescription entry in list)
            {
                if (entry.Code == code)
                    return entry.Description;
            }
            // No match gives an empty string rather than null, so callers cannot tell a missing
            // code from an entry whose text is empty.
            return "";
        }
        #endregion
    }

    #region AshEMVCodes
    /// <summary>
    /// Every list here is a public, non-readonly static field, so any caller that adds, removes or
    /// replaces entries changes the table for the whole process.
    /// </summary>
    public static class AshEMVCodes
    {
        /// <summary>
        /// A plain list reached by position, not through FinByCode. It has eight entries, the same
        /// count as the values 0 to 7 of DataFinishTransac.
        /// </summary>
        public static List<string> FinishTransacDesc = new List<string>()
        {
            "תקשורת הסתיימה בהצלחה"
			, "התחברות"
			, "פרמטרים"
            , "שידור עסקאות"
			, "חסומים"
			, "פרמטרים ל - PP"
			, "עדכון תוכנה"
			, "רב ספק"

		};

        // Transaction Type
        public static List<CodeAndDescription> TranTypes = new List<CodeAndDescription>()
        {
            new CodeAndDescription(0, "עסקה אינפורמטיבית")
            ,new CodeAndDescription(1, "עסקת חיוב רגילה")
            , new CodeAndDescription(2, "עסקת פריקה")
            , new CodeAndDescription(3, "עסקת חיוב מאולצת")
            , new CodeAndDescription(6, "cashback")
            , new CodeAndDescription(7, "מזומן")
            , new CodeAndDescription(11, "הוראת קבע")
            , new CodeAndDescription(30, "יתרת בירור")
            , new CodeAndDescription(53, "עסקת זיכוי")
            , new CodeAndDescription(55, "עסקת טעינה")
			
		};

        // Credit Terms
        public static List<CodeAndDescription> CreditTerms = new List<CodeAndDescription>()
        {
			// start from 1 !!!
			new CodeAndDescription(1, "רגיל"),
			
			new CodeAndDescription(2, "ישראקרדיט, ויזה עדיף, ויזה +30"),
			
			new CodeAndDescription(3, "חיוב מיידי"),

			new CodeAndDescription(6, "קרדיט בתשלומים קבועים"),

			new CodeAndDescription(8, "עסקת תשלומים"),
		};

        /// <summary>
        /// Codes equal the MTICodes values, so FinByCode(MTI, (int)MTICodes.Canceled) returns the
        /// first entry's text.
        /// </summary>
        public static List<CodeAndDescription> MTI = new List<CodeAndDescription>()
        {
            new CodeAndDescription(520, "עסקת ביטול")
            , new CodeAndDescription(540, "מידע")
        };

        /// <summary>
        /// Numeric ISO 4217 currency codes 376, 840 and 978. Any other code, e.g. 826, gives an
        /// empty string from FinByCode.
        /// </summary>
        public static List<CodeAndDescription> CurrencyList = new List<CodeAndDescription>()
        {
            new CodeAndDescription(376, "שקל")
            , new CodeAndDescription(840, "דולר")
            , new CodeAndDescription(978, "אירו")
        };

        /// <summary>
        /// Codes are sparse (0, 4–7, 10–13, 40, 50–52, 80, 81), so a list index never equals the
        /// code and lookups must go through FinByCode. Codes 11, 12 and 13 share one placeholder
        /// text.
        /// </summary>
        public static List<CodeAndDescription> PosEntryModeTypes = new List<CodeAndDescription>()
        {
            new CodeAndDescription(0, "מגנטי")
            , new CodeAndDescription(4, "Contactless מגנטי")
            , new CodeAndDescription(5, "Contactless EMV")
            , new CodeAndDescription(6, "MOBILE-CTL מגנטי")
            , new CodeAndDescription(7, "EMV-MOBILE-CTL")
            , new CodeAndDescription(10, "מספר טלפון נייד")

            , new CodeAndDescription(11, "RFU")
            , new CodeAndDescription(12, "RFU")
            , new CodeAndDescription(13, "RFU")

            , new CodeAndDescription(40, "EMV contact")
            , new CodeAndDescription(50, "טלפונית")
            , new CodeAndDescription(51, "חתימה בלבד")
            , new CodeAndDescription(52, "אינטרנט")
            , new CodeAndDescription(80, "Fallback (chip-error)")
            , new CodeAndDescription(81, "empty-candidate-list")
        };

    }
    #endregion

    #region Trans_Errors
    /// <summary>
    /// Constants fall into three groups: integer codes that say which file operation failed,
    /// tokens, and templates that contain those tokens. For example, MSG_FILE_NOT_FOUND_ERR only
    /// becomes a complete message once "&lt;FN&gt;" is replaced with the file name.
    /// </summary>
    public static class TransError
    {

        /* קבועים לקובץ SEND:
         * -----------------
         * <FN> - שם הקובץ 
         */

        /* קבועים להודעות שגיאה: */

        public const int READ_JENR = 1;
        public const int READ_DATA = 2;
        /// <summary>
        /// Each write code sits ten above the matching read code (1→11, 2→12).
        /// </summary>
        public const int WRITE_JENR = 11;

        public const int WRITE_DATA = 12;

        /// <summary>
        /// Matched literally inside the MSG_FILE_* templates, MSG_NEG_SIZE_INVALID,
        /// MSG_NEG_REAME_FILE_ERR and MSG_LOCK_FILE_ISEXISTS. Changing the token text requires
        /// changing every template that embeds it.
        /// </summary>
        public const string LABEL_FILE_NAME = "<FN>";

        /// <summary>
        /// Appears in MSG_UNKNOWN_MSG and MSG_SERIALIZE_ERR.
        /// </summary>
        public const string LABEL_MSG_CODE = "<MC>";


        /* קבועים לשגיאות התקשורת עם הטבלה של טנדם */
        public const string LABEL_MSG_ERROR_CODE = "<ER>";

        /// <summary>
        /// Together with "&lt;ER&gt;" and "&lt;FE&gt;", fills the three slots of MSG_RECEIVE_ERROR.
        /// </summary>
        public const string LABEL_MSG_REASON = "<RC>";

        public const string LABEL_MSG_FIELD_IN_ERR = "<FE>";
        /* קבועים לשגיאות עסקאות */
        public const string LABEL_TNUM_RECS = "<TNR>";
        /// <summary>
        /// The six tokens from "&lt;TNR&gt;" to "&lt;HDS&gt;" each appear once in
        /// MSG_SEND_TRANSACTIONS_ERR and come in T/H pairs.
        /// </summary>
        public const string LABEL_HNUM_RECS = "<HNR>";
        public const string LABEL_TCREDIT = "<TCS>";
        public const string LABEL_HCREDIT = "<HCS>";

        public const string LABEL_TDEBIT = "<TDS>";
        public const string LABEL_HDEBIT = "<HDS>";

        /// <summary>
        /// Replaced inside MSG_NEG_GEN_ERR.
        /// </summary>
        public const string LABEL_BLACKLISTGEN = "<NG>";

        public const string MSG_FILE_WRITING_ERR = "תקלה בעדכון קובץ '<FN>'";

        public const string MSG_FILE_NOT_FOUND_ERR = "קובץ <FN> לא נמצא";

        public const string MSG_FILE_DELETE_ERR = "ארעה שגיאה במחיקת קובץ '<FN>'";

        public const string MSG_FILE_READ_ERR = "שגיאה בקריאה מקובץ <FN>";

        public const string MSG_FILE_OPEN_ERR = "שגיאה בפתיחת קובץ <FN>";

        public const string MSG_START_DATA_ERR = "שגיאה בקובץ START";

        public const string MSG_START_RETAILERNUM_INVALID = "שגיאה בקובץ START,  מס' מסוף לא תקין";

        public const string MSG_RETAILERNUM_INVALID = " מס' מסוף לא תקין";

        public const string MSG_JENR_DATA_ERR = "שגיאה בקובץ JENR";

        public const string MSG_DATA_DATA_ERR = "שגיאה בקובץ DATA";

        public const string MSG_UNKNOWN_MSG = "מסר לא מזוהה, <MC>";

        public const string MSG_ENCRYPT_ERR = "תקלה בהצפנת קובץ נתונים";

        public const string MSG_SERIALIZE_ERR = "תקלה בקליטת מסר - <MC>";

        public const string MSG_DISCONNECT_TANDEM = "ניתוק מהמרכז";

        /// <summary>
        /// Each value sits between single quotes except the field number, so "&lt;FE&gt;" replaced
        /// by 12 gives a bare 12.
        /// </summary>
        public const string MSG_RECEIVE_ERROR = "קוד שגיאה : '<ER>', קוד סיבה : '<RC>', שדה מספר : <FE>";

        /// <summary>
        /// Lines are separated by CRLF and the template holds six tokens. Any token left unreplaced
        /// appears raw in the shown text.
        /// </summary>
        public const string MSG_SEND_TRANSACTIONS_ERR = "תקלה בקליטת העסקאות\r\nמספר רשומות במסוף: <TNR>\r\nמספר רשומות במרכז: <HNR>\r\nסכום עסקאות חיוב במסוף: <TCS>\r\nסכום עסקאות חיוב במרכז: <HCS>\r\nסכום עסקאות זיכוי במסוף: <TDS>\r\nסכום עסקאות זיכוי במרכז: <HDS>";

        public const string MSG_NEG_ERR = "ארעה שגיאה בקליטת חסומים";

        public const string MSG_NEG_GEN_ERR = "תקלה בקבלת קובץ חסומים, דור <NG>";

        public const string MSG_NEG_SIZE_INVALID = "גודל הקובץ '<FN>' לא תקין";

        public const string MSG_NEG_REAME_FILE_ERR = "שינוי השם לקובץ <FN> נכשלה";

        public const string MSG_PP_ERR = "תקלה בקבלת פרמטרים ל  PINPAD ";

        /// <summary>
        /// Contains both "&lt;FN&gt;" and an embedded CRLF, so it shows on two lines.
        /// </summary>
        public const string MSG_LOCK_FILE_ISEXISTS = "קובץ '<FN>' קיים,\r\n יתכן ותוכנית שידור הופעלה יותר מפעם אחת";

        public const string MSG_TRANS_FILE_INVALID = "רשומת תנועה לא תקינה";

        public const string MSG_DIFF_RETAILER_EXISTS_TRANS = "נמצא קובץ תנועות, כאשר מספר מסוף שונה";

        public const string MSG_DIFF_RETAILER_SEND_DUPLICATE_TRAN = "מספר מסוף שונה, לא ניתן לשדר מקבילי";

        public const string MSG_RENAME_TRAN_FILE = "תקלה בביטול קובץ תנועות לאחר שידור";

        public const string HDR_MSG_CONNECT_ERR = "תקלת תקשורת";

        public const string HDR_MSG_ERROR = "ארעה שגיאה !";







        /***********************************************************/
        // TANDEM Connection Error Message:
        /***********************************************************/


        // Connection Comments:
        public const string MSG_CONNECT_SESSION_CLOSED = "(Session Closed)";
        /// <summary>
        /// These suffixes contain no tokens and can be appended to a message as they are.
        /// </summary>
        public const string MSG_CONNECT_RECEIVE_TIMEOUT = "(Receive Timeout)";
        public const string MSG_CONNECT_SEND_FAILED = "(Send Failed)";
        public const string MSG_CONNECT_SSL_ERR = "(SSL)";

        // TANDEM Error messages:
        public const string MSG_TANDEM_ERROR_0001 = "מסוף לא קיים";
        public const string MSG_TANDEM_ERROR_1023 = "לא נמצא דו\"ח תקשורת מתאים לבקשה";

        /// <summary>
        /// Switches on the ReasonCodeError values 1 and 1023; for example, rc = 1023 returns
        /// MSG_TANDEM_ERROR_1023.
        /// </summary>
        public static string GetReasonCodeText(int rc)
        {
            switch (rc)
            {
                case (int)ReasonCodeError.Code0001:
                    return MSG_TANDEM_ERROR_0001;

                case (int)ReasonCodeError.Code1023:
                    return MSG_TANDEM_ERROR_1023;

                // Any other reason code, including 0, yields an empty string, so an empty result
                // means the code has no fixed text.
                default:
                    return "";
            }
        }



    }

    #endregion
}
