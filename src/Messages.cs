/*
 * Builds and parses the text framing of messages exchanged with the host and formats data for
 * logs. A message is a fixed-width outer header (TransHdr, pipe-separated, checked by a regex), an
 * optional 16-character application header (TransHdrBody), a text Data part and an optional byte
 * buffer. TransEMVMsg composes these and recomputes the outer BodyLength each time it is turned
 * into a string. TransHdrBody.AppCode is the shared registry of MsgDetails linking each
 * application message ID to its group, description, file name or data type, and lookups search it
 * in order. MsgUtils renders byte buffers and dates for logs and fixed-width fields.
 */
using System;
using System.Text.RegularExpressions;

using ModelInsideData.Global_Const_Res;
using Utils;

namespace TransStructures
{
    // make a message to LOG Files, in readable format.
    public class MsgUtils
    {
        /// <summary>
        /// Writes each byte as two uppercase hex digits. With commas, every byte is preceded by
        /// one, so {0x0A, 0xFF} gives ",0A,FF" (leading comma, none trailing); without commas it
        /// gives "0AFF". A null buffer gives an empty string.
        /// </summary>
        public static string BufferToLog(byte[] buff, bool bWithComma = true)
        {
            string res = "";
            if (buff != null)
            {
                foreach (byte b in buff)
                {
                    if (bWithComma)
                        res += ",";

                    // "X" alone drops the leading zero (0x0A → "A"), hence the padding to two
                    // characters.
                    res += b.ToString("X").PadLeft(2, '0');
                }
            }
            return res;
        }

        /// <summary>
        /// Message-aware overload. TransactionBodyMsg yields an empty string and AuthMsg yields
        /// "...", so their buffers are never dumped. The checks use exact type equality, so a
        /// subclass of either type falls through to the raw-buffer dump.
        /// </summary>
        public static string BufferToLog(TransEMVMsg msg, bool bWithComma = true)
        {
            string res = "";

            // TransactionBodyMsg
            if (msg.GetType() == typeof(TransactionBodyMsg))
                return res;

            // AuthMsg
            if (msg.GetType() == typeof(AuthMsg))
            {
                return "...";
            }

            // A message whose BufData is null logs as an empty string.
            if (msg.BufData != null)
                res = BufferToLog(msg.BufData, bWithComma);

            return res;
        }

        /// <summary>
        /// Converts a DateTime to a string; DateTime.MinValue gives zeros.
        /// </summary>
        /// <param name="DT">date to convert</param>
        /// <param name="Format">OUT Format-String: "MMddyyyyhhmmss"</param>
        public static string DateTimeToString(DateTime DT, string Format)
        {
            // MinValue becomes a run of zeros as long as the format string itself; for example,
            // "yyyyMMdd" gives eight zeros.
            if (DT == DateTime.MinValue)
                return "".PadLeft(Format.Length, '0');
            else
                return DT.ToString(Format);
        }

        /// <summary>
        /// Converts a string in format "yyyyMMdd" to DateTime.
        /// </summary>
        /// <param name="dt"></param>
        public static DateTime ConvertToDateTime(string dt)
        {
            // Splits the first eight characters at 0–4, 4–6 and 6–8 into year, month and day.
            // Input made only of zeros and spaces returns MinValue before any parsing.
            try
            {

                if (dt.Trim('0').Trim(' ') == "")
                    return DateTime.MinValue;
                else
                    return new DateTime(Convert.ToInt32(dt.Substring(0, 4)), Convert.ToInt32(dt.Substring(4, 2)), Convert.ToInt32(dt.Substring(6, 2)));
            }
            catch
            {
                // Null, too-short, non-numeric or out-of-range input (such as month 13) throws
                // inside the try and also lands here. A bad date is therefore indistinguishable
                // from an empty one.
                return DateTime.MinValue;
            }
        }

    }

    /// <summary>
    /// Registry entry tying a MessageCodes group and an AppMsgID to a description, a file name, a
    /// data type, and the two name strings UpdateData and FieldInDataType, which are kept as given.
    /// </summary>
    public class MsgDetails
    {
        public MessageCodes MsgCode;
        public AppMsgID AppCode;

        public string Description;
        public string FileName;

        public string UpdateData;
        public Type DataType;
        public string FieldInDataType;

        public MsgDetails()
        {
        }

        /// <summary>
        /// This form leaves UpdateData, DataType and FieldInDataType null.
        /// </summary>
        public MsgDetails(MessageCodes code, AppMsgID appCode, string description, string fileName)
        {
            MsgCode = code;
            AppCode = appCode;
            Description = description;
            FileName = fileName;
        }

        public MsgDetails(MessageCodes code, AppMsgID appCode, string description, bool bFileNameIsCode,
            string updateData, Type dataType, string fieldInDataType)
        {
            MsgCode = code;
            AppCode = appCode;
            Description = description;
            // When bFileNameIsCode is true, the file name is the numeric app ID as text; for
            // example, AppMsgID.DynamicParms gives "1002". Otherwise it is an empty string, not
            // null.
            FileName = bFileNameIsCode ? ((int)appCode).ToString() : "";
            UpdateData = updateData;
            DataType = dataType;
            FieldInDataType = fieldInDataType;
        }
    }

    /// <summary>
    /// Outer header made of eight pipe-terminated fields:
    /// "PP|0002|code|length|error|flags|msgID|replyID|". With six-digit numbers it is 46 characters
    /// long.
    /// </summary>
    public class TransHdr
    {
        public static readonly string Separator = "|";
        public static readonly string PP = "PP";
        /// <summary>
        /// Version is mutable, but m_exp fixes "0002" in its pattern. The two must stay equal or
        /// headers built by ToString fail IsMatch.
        /// </summary>
        public static string Version = "0002";

        /// <summary>
        /// Anchored only at the start, so a longer string that begins with a valid header still
        /// matches. The flags field must be exactly "00".
        /// </summary>
        public static readonly string m_exp = @"^(PP[|]0002[|][0-9]{6}[|][0-9]{6}[|][0-9]{6}[|]0{2}[|][0-9]{6}[|][0-9]{6}[|])";

        public static Regex m_reg = new Regex(m_exp);

        public int MessageCode;
        /// <summary>
        /// BodyLength starts at 12. TransEMVMsg.ToString overwrites it from the actual parts before
        /// formatting.
        /// </summary>
        public int BodyLength = 12;
        public string Error = "000000";
        public string Flags = "00";

        public int MessageID = 1;
        public int ReplyID;

        /// <summary>
        /// Reads fields at fixed offsets that match ToString (code 8, length 15, error 22, msgID
        /// 32, replyID 39). The flags at offset 29 are not read, so Flags keeps "00". A string
        /// shorter than 45 characters throws.
        /// </summary>
        public TransHdr(string header)
        {
            MessageCode = Convert.ToInt32(header.Substring(8, 6));
            BodyLength = Convert.ToInt32(header.Substring(15, 6));
            Error = header.Substring(22, 6);
            // flags
            MessageID = Convert.ToInt32(header.Substring(32, 6));
            ReplyID = Convert.ToInt32(header.Substring(39, 6));
        }

        public TransHdr(int msgCode)
        {
            MessageCode = msgCode;
        }

        public TransHdr(int msgCode, int msgID)
        {
            MessageCode = msgCode;
            MessageID = msgID;
        }

        /// <summary>
        /// Pads numbers to six digits but never truncates. Any value of 1000000 or more widens its
        /// field and shifts every later one, so the offsets in the parsing constructor and the
        /// result of GetLength only hold while values stay below that.
        /// </summary>
        public override string ToString()
        {
            return PP + Separator + Version + Separator + MessageCode.ToString().PadLeft(6, '0') + Separator +
                BodyLength.ToString().PadLeft(6, '0') + Separator +
                Error.PadLeft(6, '0') + Separator + Flags + Separator + MessageID.ToString().PadLeft(6, '0') + Separator +
                ReplyID.ToString().PadLeft(6, '0') + Separator;
        }

        public static int GetLength()
        {
            // Formats a blank header to measure it, giving 46 with the current widths, so the
            // result follows any change to ToString.
            return new TransHdr(0).ToString().Length;
        }

        public static string StartWith()
        {
            // Returns "PP|0002|", the fixed part every header begins with. It is read from
            // Version, unlike the regex.
            return PP + Separator + Version + Separator;
        }

        public static bool IsMatch(string s)
        {
            return m_reg.IsMatch(s);
        }

        /// <summary>
        /// Group-level descriptions keyed only by MessageCodes; AppCode is None in every entry.
        /// </summary>
        public static readonly MsgDetails[] MsgCodeList = new MsgDetails[]{
            new MsgDetails(MessageCodes.TransParm, AppMsgID.None, "שידור פרמטרים", ""),
            new MsgDetails(MessageCodes.ClubParms, AppMsgID.None, "פרמטרים של מועדונים", ""),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.None, "קובץ כרטיסים תקפים", ""),
            new MsgDetails(MessageCodes.Floor, AppMsgID.None, "שידור תקרות", ""),
            new MsgDetails(MessageCodes.Vec, AppMsgID.None, "שידור ווקטורים", ""),
            new MsgDetails(MessageCodes.SystemMsgTransactions, AppMsgID.None, "הודעת מערכת / שידור עסקאות", ""),
            new MsgDetails(MessageCodes.TransReport, AppMsgID.None, "דו\"ח תקשורת", ""),
            new MsgDetails(MessageCodes.Neg, AppMsgID.None, "חסומים", ""),
            new MsgDetails(MessageCodes.PinPadParm, AppMsgID.None, "פרמטרים לPINPad", "")                                                
        };
    }

    /// <summary>
    /// Application header that follows TransHdr. Its 16-character width is relied on by
    /// TransEMVMsg's parsing constructor and by ReceiveMessageToLogString.
    /// </summary>
    public class TransHdrBody
    {
        public int AppMsgId;
        public bool Compressed;
        public int Reason;
        public int FieldInErr;
        public bool MoreData;
        public int MsgSeq;


        public TransHdrBody(int appMsgID)
        {
            AppMsgId = appMsgID;
        }

        public TransHdrBody(string appHeader)
        {
            /*          
            4 1 4 4 1 2
            AppMsgId 4
            Compressed 1
            Reason 4
            FieldInErr 4
            MoreData 1
            MsgSeq2            
            */
            AppMsgId = Convert.ToInt32(appHeader.Substring(0, 4));
            // Any character other than "0" counts as true, so "1" and "Y" both set the flag.
            Compressed = appHeader.Substring(4, 1) != "0";
            Reason = Convert.ToInt32(appHeader.Substring(5, 4));
            FieldInErr = Convert.ToInt32(appHeader.Substring(9, 4));
            MoreData = appHeader.Substring(13, 1) != "0";
            MsgSeq = Convert.ToInt32(appHeader.Substring(14, 2));
        }

        /// <summary>
        /// Returns the first AppCode entry whose numeric ID equals AppMsgId, or null if none does.
        /// For example, 1057 (TkefimIsra2) has no entry and gives null.
        /// </summary>
        public MsgDetails GetMsgDetails()
        {
            foreach (MsgDetails md in TransHdrBody.AppCode)
            {
                if ((int)md.AppCode == AppMsgId)
                    return md;
            }
            return null;
        }

        /// <summary>
        /// Same first-match search over AppCode, keyed by an enum value instead of this instance's
        /// field.
        /// </summary>
        public static MsgDetails MsgDetailsFindByMsgID(AppMsgID code)
        {
            foreach (MsgDetails md in TransHdrBody.AppCode)
            {
                if (md.AppCode == code)
                    return md;
            }
            return null;
        }

        /// <summary>
        /// Inverse of the parsing constructor. A value wider than its field, such as MsgSeq 100,
        /// lengthens the string past 16 characters.
        /// </summary>
        public override string ToString()
        {
            return AppMsgId.ToString().PadLeft(4, '0') + (Compressed ? "1" : "0") + Reason.ToString().PadLeft(4, '0') +
                FieldInErr.ToString().PadLeft(4, '0') + (MoreData ? "1" : "0") + MsgSeq.ToString().PadLeft(2, '0');
        }

        // All Messages in the protocol Tandem - Term
        public static readonly MsgDetails[] AppCode = new MsgDetails[]{
            new MsgDetails(MessageCodes.None, AppMsgID.CheckingRecord, "רשומת בקרה לסיום משלוח פרמטרי סליקה", ""),

			// MessageCode =    רשומות ששודרו מהמרכז : 1603 בקשת פרמטרים של מסוף
            new MsgDetails(MessageCodes.TransParm, AppMsgID.RequestParms, "בקשה לשידור פרמטרים", ""),

            new MsgDetails(MessageCodes.TransParm, AppMsgID.DynamicParms, "פרמטרים דינאמיים למסוף", true, "", typeof(DynamicMishudarMasof), ""),
            new MsgDetails(MessageCodes.TransParm, AppMsgID.IsraeliCards, "סט פרמטרים לכרטיסים ישראלים", true, "ParmUpd", typeof (ParamSolekManpik), "parm_upd_date"),
            new MsgDetails(MessageCodes.TransParm, AppMsgID.SolekTouristCardsParms, "סט פרמטרים לסולקי כרטיסי תייר", true, "ParmTourist", typeof(ParammSolekCartTayar), "parm_tourist_date"),
            new MsgDetails(MessageCodes.TransParm, AppMsgID.ParmTerm, "פרמטרים כללים ברמת מסוף", true, "ParmTerm", typeof(ParammClalim), "parm_term_date"),
            
			// MessageCode =    רשומות ששודרו מהמרכז : 1607 קובץ כרטיסים תקפים
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimIsra1, "קבוצת כרטיסים תקפים ישראכרט", true, "TkefimIsra", typeof(TkefimIsra_6_1) , "tkefim_isra_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimCal, "קבוצת כרטיסים תקפים כ.א.ל", true, "TkefimCal", typeof(TkefimCal_6_2), "tkefim_cal_date"),

            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture3, "קבוצת כרטיסים תקפים עתידי 3", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture4, "קבוצת כרטיסים תקפים עתידי 4", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture5, "קבוצת כרטיסים תקפים עתידי 5", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture7, "קבוצת כרטיסים תקפים עתידי 7", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture8, "קבוצת כרטיסים תקפים עתידי 8", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture9, "קבוצת כרטיסים תקפים עתידי 9", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture10, "קבוצת כרטיסים תקפים עתידי 10", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            new MsgDetails(MessageCodes.TkefimCards, AppMsgID.TkefimFuture11, "קבוצת כרטיסים תקפים עתידי 11", true, "repeatTkefimManpik", typeof(TkefimFuture_6_3), "tkefim_future_manpik_date"),
            
			// MessageCode =    רשומות ששודרו מהמרכז : 1608 קובץ מועדונים
            new MsgDetails(MessageCodes.ClubParms, AppMsgID.MoadonIsra, "מועדוני ישראכרט ואמקס", true, "MoadonIsra", typeof(MuadonIsracart), "moadon_isra_date"),
            new MsgDetails(MessageCodes.ClubParms, AppMsgID.MoadonLeumi, "מועדוני ל\"ק", true, "MoadonLeumi", typeof(MoadonLeumiCard), "moadon_leumi_date"),
            new MsgDetails(MessageCodes.ClubParms, AppMsgID.ModaonCal, "מועדוני כ.א.ל", true, "MoadonCal", typeof(MesparMoadonCal), "moadon_cal_date"),

			// MessageCode =    רשומות ששודרו מהמרכז : 1604 טבלת תקרות
            new MsgDetails(MessageCodes.Floor, AppMsgID.FloorPL, "תקרות כרטיסים PL", true, "FloorPl", typeof(TecrotCartPL), "floor_PL_date"),
            new MsgDetails(MessageCodes.Floor, AppMsgID.FloorNoPL0, "תקרות לשיטה 0 לכרטיסים ישראלים שאינם PL", true, "FloorNonPl0", typeof(TecrotShitaZero), "floor_nonPL0_date"),
            new MsgDetails(MessageCodes.Floor, AppMsgID.FloorNoPL1, "תקרות לשיטה 1 לכרטיסים ישראלים שאינם PL", true, "FloorNonPl1", typeof(TecrotShitaOne), "floor_nonPL1_date"),
            new MsgDetails(MessageCodes.Floor, AppMsgID.FloorTourist, "תקרות כרטיסי תייר", true, "FloorTourist", typeof(TekrotCartTayar), "floor_tourist_date"),

			// MessageCode =    רשומות ששודרו מהמרכז : 1605 שידור ווקטורים
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec1, "ווקטור 1", true, "IsraVecGen", typeof(Vector1), "isra_vec1_gen"),
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec4, "ווקטור 4", true, "", typeof(Vector4), ""),

            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec11, "ווקטור 11", true, "CaalVecGen", typeof(Vector_5_11), "cal_vec_gen"),
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec15, "ווקטור 15", true, "", typeof(Vector_5_15), ""),
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec18, "ווקטור 18", true, "", typeof(Vector_5_18), ""),

            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec31, "ווקטור 31", true, "LeumiVecGen", typeof(Vector_5_31), "leumi_vec_gen"),
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec34, "ווקטור 34", true, "", typeof(Vector_5_34), ""),

            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec41, "ווקטור 41", true, "VecFutureManpik", typeof(Vector_5_41), "future_manpik_vec_gen"),
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec44, "ווקטור 44", true, "", typeof(Vector_5_44), ""),

            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec6, "ווקטור 6", true, "GeneralVecGen", typeof(Vector6), "general_vec_gen"),
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec12, "ווקטור 12", true, "", typeof(Vector_5_12), ""),
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec64, "ווקטור 64", true, "", typeof(Vector_5_64), ""),            
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec80, "ווקטור 80", true, "", typeof(Vector_5_80), ""),            
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec81, "ווקטור 81", true, "", typeof(Vector_5_81), ""),            
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec82, "ווקטור 82", true, "", typeof(Vector_5_82), ""),            
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec83, "ווקטור 83", true, "", typeof(Vector_5_83), ""),            
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec91, "ווקטור 91", true, "", typeof(Vector_5_91), ""),            
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec92, "ווקטור 92", true, "", typeof(Vector_5_92), ""),            
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec93, "ווקטור 93", true, "", typeof(Vector_5_93), ""),            
                    
            new MsgDetails(MessageCodes.Vec, AppMsgID.Vec90, "ווקטור 90", true, "Vec90Updt", typeof(Vector_5_90), "vec90_upd_gen"),                 

			// MessageCode =    רשומות ששודרו מהמרכז : 1606 הודעת מערכת / שידור עסקאות 
			new MsgDetails(MessageCodes.SystemMsgTransactions, AppMsgID.SystemMsg, "הודעת מערכת", true, "", null, ""),
            new MsgDetails(MessageCodes.SystemMsgTransactions, AppMsgID.Ack, "שידור עסקאות", false, "", null, ""),

			new MsgDetails(MessageCodes.SystemMsgTransactions, AppMsgID.TransactionsRsp, "אישור שידור עסקאות", ""),

			// MessageCode =    רשומות ששודרו מהמרכז : 1607 דו"ח תקשורת - תיקבל עקב שגיאה
			new MsgDetails(MessageCodes.TransReport, AppMsgID.TransactionsReportRsp, "דו\"ח סיכום תנועות", ""),


			// MessageCode =    רשומות ששודרו מהמרכז : 1600 קובץ חסומים

			new MsgDetails(MessageCodes.Neg, AppMsgID.NegCancel, "קובץ חסומים - ביטולים", true, "", null, ""),
            new MsgDetails(MessageCodes.Neg, AppMsgID.NegUpdate, "קובץ חסומים - תוספות", true, "", null, ""),
            new MsgDetails(MessageCodes.Neg, AppMsgID.NegFull, "קובץ חסומים מלא", true, "", null, ""),
            new MsgDetails(MessageCodes.Neg, AppMsgID.NegSmall, "קובץ חסומים קטן", NegConst.SmallFileName),

			// MessageCode =    רשומות ששודרו מהמרכז : 1800 פרמטרים ל PinPad V4.5
            new MsgDetails(MessageCodes.PinPadParm, AppMsgID.PinPadParmDigest, "פרמטרים ל - PinPad", true, "", null, ""),
			
			new MsgDetails(MessageCodes.PinPadParm, AppMsgID.PinPadConfig, "פרמטרים ל - PinPad", PPConst.FileConfig),
            new MsgDetails(MessageCodes.PinPadParm, AppMsgID.PinPadCAKeys, "פרמטרים ל - PinPad", PPConst.FileCAKey),
            new MsgDetails(MessageCodes.PinPadParm, AppMsgID.PinPadBinRange, "פרמטרים ל - PinPad", PPConst.FileBinTable),           
            
			// עדכון גירסה
            new MsgDetails(MessageCodes.Download, AppMsgID.DownloadReq, "עדכון גירסה", true, "", null, ""),
            new MsgDetails(MessageCodes.Download, AppMsgID.DownloadFilesList, "עדכון גירסה", true, "", typeof (Download_1802) , ""),
            new MsgDetails(MessageCodes.Download, AppMsgID.DownloadReqFile, "עדכון גירסה", true, "",null, ""),
            new MsgDetails(MessageCodes.Download, AppMsgID.DownloadFileReceive, "עדכון גירסה", ""),
            
			// בקשה לאישור
            new MsgDetails(MessageCodes.AuthRequest, AppMsgID.AuthorizationReq, "בקשה לאישור", ""),           
            new MsgDetails(MessageCodes.AuthRequest, AppMsgID.NegSmallAuthReq, "חסומים קטן", NegConst.SmallFileName),  
        };
    }

    /// <summary>
    /// One protocol message: outer header, optional application header, text Data, raw bytes
    /// BufData, and the registry entry MsgDtl found from the app ID.
    /// </summary>
    public class TransEMVMsg : ICloneable
    {
        public const int MaxLimitBuffer = 29000;

        private TransHdr m_Hdr;
        private TransHdrBody m_HdrBody;

        public string Data = "";
        public byte[] BufData;
        public MsgDetails MsgDtl;

        /// <summary>
        /// An appMsgID of 0 builds a header-only message. m_HdrBody and MsgDtl stay null, and
        /// ToString emits only the outer header plus Data.
        /// </summary>
        public TransEMVMsg(int msgCode, int appMsgID)
        {
            m_Hdr = new TransHdr(msgCode);
            if (appMsgID != 0)
            {
                m_HdrBody = new TransHdrBody(appMsgID);
                // MsgDtl is null when the ID has no AppCode entry.
                MsgDtl = m_HdrBody.GetMsgDetails();
            }
        }

        /// <summary>
        /// Same as the two-argument form, but also sets the outer MessageID.
        /// </summary>
        public TransEMVMsg(int msgCode, int msgID, int appMsgID)
        {
            m_Hdr = new TransHdr(msgCode, msgID);
            if (appMsgID != 0)
            {
                m_HdrBody = new TransHdrBody(appMsgID);
                MsgDtl = m_HdrBody.GetMsgDetails();
            }
        }

        /// <summary>
        /// bodyMsg is the text after the outer header, and bufData is the whole received buffer,
        /// with the application header starting at index ind. The first 16 characters become the
        /// application header and the rest of bodyMsg becomes Data. BufData gets every byte after
        /// those 16; for example, a 100-byte buffer with ind 46 yields 38 bytes.
        /// </summary>
        public TransEMVMsg(TransHdr hdrMsg, string bodyMsg, byte[] bufData, int ind)
        {
            m_Hdr = hdrMsg;

            m_HdrBody = new TransHdrBody(bodyMsg);
            // Length comes from re-formatting the parsed header. It equals the 16 characters read
            // as long as each parsed value fits its width.
            int len = m_HdrBody.ToString().Length;

            MsgDtl = m_HdrBody.GetMsgDetails();

            Data = bodyMsg.Substring(len);
            BufData = new byte[bufData.Length - ind - len];
            Array.Copy(bufData, ind + len, BufData, 0, bufData.Length - ind - len);
        }

        public override string ToString()
        {
            // The returned string holds only text. BufData bytes are counted in BodyLength but not
            // appended, so the header announces bytes that must be sent separately.
            int hdrBodyLen = m_HdrBody == null ? 0 : m_HdrBody.ToString().Length;
            string res = "";

            // Recomputed on every call. For example, a 16-character app header, 10 characters of
            // Data and 20 buffer bytes give a BodyLength of 46.
            m_Hdr.BodyLength = hdrBodyLen + Data.Length;
            if (BufData != null)
                m_Hdr.BodyLength += BufData.Length;

            if (m_Hdr != null)
                res = m_Hdr.ToString();

            if (m_HdrBody != null)
                res += m_HdrBody.ToString();

            res += Data;

            return res;
        }

        public TransHdr Header
        {
            get { return m_Hdr; }
            set
            {
                m_Hdr = value;
            }
        }

        public TransHdrBody HeaderBody
        {
            get { return m_HdrBody; }
            set
            {
                m_HdrBody = value;
            }
        }

        /// <summary>
        /// Virtual hook; at this level it returns an empty string.
        /// </summary>
        public virtual string ToLogString()
        {
            return "";
        }

        /// <summary>
        /// Shortens received text for logging. For Neg messages it first picks a data length:
        /// NegResponseData.NegSmallLen for text starting "1605", NegResponseData.len for other
        /// "160" text. AuthRequest and Neg text is then cut after that length plus the 16 header
        /// characters, and Download 1804 is cut the same way using DownloadReceiveFile_1804.len.
        /// Anything else is returned whole.
        /// </summary>
        public string ReceiveMessageToLogString(string sData)
        {
            try
            {
                int len = 0;
                byte[] buff = null;

                // Neg Small
                if (m_Hdr.MessageCode == (int)MessageCodes.Neg && sData.StartsWith("1605"))
                    len = NegResponseData.NegSmallLen;
                // Neg
                else if (m_Hdr.MessageCode == (int)MessageCodes.Neg && sData.StartsWith("160"))
                    len = NegResponseData.len;

                // 2000 (Message to Merchant) and 1600 (Black list)
                if (m_Hdr.MessageCode == (int)MessageCodes.AuthRequest || m_Hdr.MessageCode == (int)MessageCodes.Neg)
                {
                    // True only for an AuthRequest whose text does not start with "160". In that
                    // case the result ends in "..."; otherwise the remaining byte count is
                    // appended.
                    bool bNeg = m_Hdr.MessageCode != (int)MessageCodes.Neg && !sData.StartsWith("160");

                    // For AuthRequest, len stays 0, so only the first 16 characters are kept. An
                    // empty BufData skips this branch and the text is returned whole by the final
                    // return.
                    if (BufData.Length > 0)
                    {
                        // This copy is made only to report its length in the Neg output.
                        buff = new byte[BufData.Length - len];
                        Array.Copy(BufData, len, buff, 0, BufData.Length - len);

                        if (bNeg)
                            return sData.Substring(0, len + 16) + "...";

                        return sData.Substring(0, len + 16) + "... " + buff.Length;
                    }
                }

                // Download - 1804 - File Block
                if (m_Hdr.MessageCode == (int)MessageCodes.Download && sData.StartsWith("1804"))
                {
                    // The 16 added below is again the application header width.
                    len = DownloadReceiveFile_1804.len;

                    return sData.Substring(0, len + 16) + "...";
                }


                return sData;
            }
            catch
            {
                // Any failure is caught, such as text shorter than the cut, a null BufData or null
                // sData. The full text is then logged behind a marker prefix.
                return "*** Exception **** " + sData;
            }
        }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy. The clone shares the same TransHdr,
            // TransHdrBody, BufData array and MsgDtl, so the BodyLength written by the clone's
            // ToString also changes the original's header.
            return MemberwiseClone();
        }
    }


}
