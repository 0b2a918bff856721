/*
 * Builds the messages that carry a transaction file and reads the host replies.
 * TransactionHeaderMsg describes the file, TransactionBodyMsg blocks hold length-prefixed records
 * in BufData, and TransactionCheckingMsg sends the record count and the debit and credit totals
 * built up through SetTotalTransSum. TransactionOKResponse and TransactionSessionInfo read the
 * accept or reject reply with its session counters. TransactionReportReq and TransactionReportRsp
 * request and read a transactions report.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using ModelInsideData;

namespace TransStructures
{
    /// <summary>
    /// Header of packet for sending transactions
    /// </summary>
    public class TransactionHeaderMsg : TransEMVMsg
    {
        public long Retailer;
        public int FileNumber;
        public DateTime DateOpenFile;
        public long Filler;
        /// <summary>
        /// constractor
        /// </summary>
        /// <param name="msgCode">code for this packet type</param>
        /// <param name="appMsgID"> AppMsgID of received messege</param>
        /// <param name="msgID"></param>
        /// <param name="data"></param>
        public TransactionHeaderMsg(int msgCode, int appMsgID, int msgID, DataInfo data, StartInfo start)
            : base(msgCode, msgID, appMsgID)
        {
            if (start != null)
                Retailer = start.RetailerNumber;

            if (data != null)
            {
                // A FileNumber of 0 is replaced by 1 in the caller's DataInfo object itself, not
                // only in this message.
                if (data.FileNumber == 0)
                    data.FileNumber = 1;
                FileNumber = (int)data.FileNumber;
                DateOpenFile = data.FileOpenDate;
            }
        }
        public override string ToString()
        {
            // The body is retailer 10 digits, file number 2 digits, open date as yyyyMMdd and
            // Filler as 6 digits; ToLogString shows the same fields without the filler.
            Data = Retailer.ToString().PadLeft(10,'0') + FileNumber.ToString().PadLeft(2, '0') + MsgUtils.DateTimeToString(DateOpenFile, "yyyyMMdd") + Filler.ToString().PadLeft(6, '0');
            return base.ToString();
        }
        public override string ToLogString()
        {
            return "Retailer: " + Retailer.ToString().PadLeft(10, '0') + "\tFileNumber: " + FileNumber.ToString().PadLeft(2, '0') + "\tDateOpenFile: " + MsgUtils.DateTimeToString(DateOpenFile, "yyyyMMdd");
        }
    }
    /// <summary>
    /// class to build of TransactionsRecordsData data
    /// </summary>
    public class TransactionsRecordsData
    {
        public int DataLen;
        public byte[] Data;
        /// <summary>
        /// constractor
        /// </summary>
        /// <param name="buff"></param>
        public TransactionsRecordsData(byte[] buff)
        {
            // A null buffer leaves DataLen 0 and Data null; otherwise the bytes are copied into a
            // new array, so later changes to buff do not reach the record.
            if (buff == null)
                return;

            DataLen = buff.Length;
            Data = new byte[DataLen];
            System.Array.Copy(buff, Data, DataLen);
        }
    }
    /// <summary>
    /// Packet for sending transactions
    /// </summary>
    public class TransactionBodyMsg : TransEMVMsg
    {
        public long BlockTotal;
        public long NumberOfRec;
        /// <summary>
        /// The constructor sizes this to MaxTranInBlock, and the caller fills the first Count slots
        /// before calling CreateBuffData.
        /// </summary>
        public TransactionsRecordsData[] RecordsData;

        public int IndBlock;
        /// <summary>
        /// constractor
        /// </summary>
        /// <param name="msgCode">code for this packet type</param>
        /// <param name="appMsgID"> AppMsgID of received messege</param>
        /// <param name="msgID">msgId</param>
        public TransactionBodyMsg(int msgCode, int appMsgID, int msgID, int MaxTranInBlock, int indBlock)
            : base(msgCode, msgID, appMsgID)
        {
            RecordsData = new TransactionsRecordsData[MaxTranInBlock];
            IndBlock = indBlock;
        }
        public override string ToString()
        {
            // NumberOfRec is set by CreateBuffData, so that call must come first for the count to
            // be sent; BlockTotal is set by the caller.
            Data = BlockTotal.ToString().PadLeft(12, '0') + NumberOfRec.ToString().PadLeft(10, '0') ;
            return base.ToString();
        }
        /// <summary>
        /// totalBuffLength must equal the summed lengths of the first Count records, because each
        /// record takes a 4-digit ASCII length plus its bytes and ten '0' bytes close the block.
        /// For example, records of 5 and 7 bytes with totalBuffLength 12 give 12 + 8 + 10 = 30
        /// bytes: "0005", 5 bytes, "0007", 7 bytes, then "0000000000". A smaller total makes
        /// Array.Copy throw, and a larger one leaves zero bytes after the filler.
        /// </summary>
        public void CreateBuffData(int Count, int totalBuffLength)
        {
            BufData = new byte[totalBuffLength + Count * 4 + 10]; //10 = Filler
            NumberOfRec = Count;
            int start = 0;
            for (int j = 0; j < Count; j++)
            {
                System.Array.Copy(Encoding.UTF8.GetBytes(RecordsData[j].DataLen.ToString().PadLeft(4, '0')), 0, BufData, start, 4);
                start += 4;
                System.Array.Copy(RecordsData[j].Data, 0, BufData, start, RecordsData[j].Data.Length);
                start += RecordsData[j].Data.Length;
            }
            //0-9
            for (int j = 0; j < 10; j++)
            {
                BufData[j+start] = 0x30;
            }
        }
        public override string ToLogString()
        {
            return "BlockTotal: " + BlockTotal.ToString().PadLeft(12, '0') + "\t NumberOfRec: " + NumberOfRec + "\t IndBlock: " + IndBlock;
        }
    }

    /// <summary>
    /// Packet for sending transactions
    /// </summary>
    public class TransactionCheckingMsg : TransEMVMsg
    {
        public long NumberOfRec;
        public long TotalDebitTransSum;
        public long TotalCreditTransSum;
        /// <summary>
        /// constractor
        /// </summary>
        /// <param name="msgCode">code for this packet type</param>
        /// <param name="appMsgID"> AppMsgID of received messege</param>
        public TransactionCheckingMsg(int msgCode, int appMsgID)
            : base(msgCode, appMsgID)
        {
        }
        public override string ToString()
        {
            // The body is a 10-digit record count, a 12-digit debit total and a 12-digit credit
            // total, 34 characters in all.
            Data = NumberOfRec.ToString().PadLeft(10, '0') + TotalDebitTransSum.ToString().PadLeft(12, '0') + TotalCreditTransSum.ToString().PadLeft(12, '0');
            return base.ToString();
        }
        /// <summary>
        /// Either argument that does not convert is taken as 0, and the record is counted in every
        /// case. For example, ("53", "1500") adds 1500 to the credit total, while ("x", "200") is
        /// treated as type 0 and adds 200 to the debit total.
        /// </summary>
        public void SetTotalTransSum(string typeTran, string amount)
        {
            int typeTranInt = 0;
            try
            {
                typeTranInt = Convert.ToInt32(typeTran);
            }
            catch
            {
            }
            long amountLong = 0;
            try
            {
                amountLong = Convert.ToInt64(amount);
            }
            catch
            {
            }
            if (typeTranInt < 50)//1=debit,0=information2=download,3=notOnline,4=info, 6=cashback,7=cash, 11=standingOrder, 30=CheckBalance ,50= creadit, 53=refund,55=charge
                TotalDebitTransSum += amountLong;
            else if (typeTranInt >= 50)
                TotalCreditTransSum += amountLong;

            NumberOfRec++;
        }
    }//----------------------------> end class TransactionCheckingMsg <-------------------------------

    public class TransactionSessionInfo
    {
        public static int len = 68; //10 - (Z10) + 10 - (Z10) + 12 - 1(Z12-P) + 12 - 1(Z12-P) + 12 - 1(Z12-P) + 12 - 1(Z12-P)
        /// <summary>
        /// The pattern requires 68 leading digits and is anchored only at the start, so characters
        /// after them do not affect the match.
        /// </summary>
        static readonly string m_exp = @"^([0-9]{10}[0-9]{10}[0-9]{12}[0-9]{12}[0-9]{12}[0-9]{12})";
        static Regex m_reg = new Regex(m_exp);
        
        public long tNumRecs;
        public long hNumRecs;
        public long tCreditSums;
        public long hCreditSums;
        public long tDebitSums;
        public long hDebitSums;
        /// <summary>
        /// Reads the t and h values of record counts, credit sums and debit sums, in that order,
        /// from offsets 0, 10, 20, 32, 44 and 56.
        /// </summary>
        public TransactionSessionInfo(string data)
        {
            tNumRecs = Convert.ToInt64(data.Substring(0, 10));
            hNumRecs = Convert.ToInt64(data.Substring(10, 10));
            tCreditSums = Convert.ToInt64(data.Substring(20, 12));
            hCreditSums = Convert.ToInt64(data.Substring(32, 12));
            tDebitSums = Convert.ToInt64(data.Substring(44, 12));
            hDebitSums = Convert.ToInt64(data.Substring(56, 12));
        }
        public static bool IsMatch(string data)
        {
            return m_reg.IsMatch(data);
        }
    }

    /// <summary>
    /// class, message
    /// </summary>
    public class TransactionOKResponse
    {
        public long SessionNumber;
        public DateTime SessionDate;
        public string ResponseCode;
        public int Filler;
        public TransactionSessionInfo SessionInfo = null;
        /// <summary>
        /// This is the size of the reply header in bytes. The session info starts right after it,
        /// so a full reply is 18 + 68 = 86 bytes.
        /// </summary>
        public static int len = 18;
        //sessionNumber 8, SessionDate 8, ResponseCode SessionInformation (TransactionSessionInfo objavl == null)
        public TransactionOKResponse()
        {
            this.SessionNumber = 0;
            this.SessionDate = DateTime.MinValue;
            this.ResponseCode = "";
            this.Filler = 0;
            this.SessionInfo = null;
        }
        /// <summary>
        /// Reads the session number from bytes 0-7, the date from bytes 8-15 through
        /// MsgUtils.ConvertToDateTime and the response code from byte 16; byte 17 is not read, and
        /// the session info comes from bytes 18-85.
        /// </summary>
        public TransactionOKResponse(byte[] msg)
        {
            string data = Encoding.UTF8.GetString(msg, 0, 8);
            this.SessionNumber = Convert.ToInt64(data);
            data = Encoding.UTF8.GetString(msg, 8, 8);
            this.SessionDate = MsgUtils.ConvertToDateTime(data);
            data = Encoding.UTF8.GetString(msg, 16, 1);
            this.ResponseCode = data;
            SessionInfo = new TransactionSessionInfo(Encoding.UTF8.GetString(msg, len, TransactionSessionInfo.len));
        }
        /// <summary>
        /// The header must be 16 digits, then one character from the bracketed set, then one word
        /// character.
        /// </summary>
        static readonly string m_exp = @"^([0-9]{8}[0-9]{8}[P,N]{1}[\w]{1})";
        static Regex m_reg = new Regex(m_exp);

        //get creat obj AppMsg matches Ack
        public static TransactionOKResponse CreateIfMatch(byte[] msg)
        {
            // Both slices are decoded before any check, so a message shorter than 86 bytes throws
            // from GetString instead of returning null.
            string header = Encoding.UTF8.GetString(msg, 0, len);
            string sessionInfo = Encoding.UTF8.GetString(msg, len, TransactionSessionInfo.len);

            if (m_reg.IsMatch(header) && TransactionSessionInfo.IsMatch(sessionInfo))
            {
                return new TransactionOKResponse(msg);
            }
            return null;
        }
        public bool bOK()
        {
            // Only "P" counts as accepted; any other code, including the empty default, gives
            // false.
            return ResponseCode == "P";
        }
    }
    /// <summary>
    /// transactions report request
    /// </summary>
    public class TransactionReportReq : TransEMVMsg
    {
        public long ReceiptNo;
        public DateTime ReceiptDate;
        public long Retailer;
        public TransactionReportReq(int msgID, long receiptNo, DateTime receiptDate, long retailer)
            : base((int)MessageCodes.TransReport, msgID, (int)AppMsgID.TransactionsReportReq)
             {
                ReceiptNo = receiptNo;
                ReceiptDate = receiptDate;
                Retailer = retailer;
            }
        public override string ToString()
        {
            // The body is an 8-digit receipt number, the receipt date as yyyyMMdd and a 10-digit
            // retailer.
            Data = ReceiptNo.ToString().PadLeft(8, '0') + MsgUtils.DateTimeToString(ReceiptDate, "yyyyMMdd") + Retailer.ToString().PadLeft(10, '0');
            return base.ToString();
        }
    }

    /// <summary>
    /// class
    /// </summary>
    public class TransactionReportRsp
    {
        static readonly string m_exp = @"^([0-9]{8}[0-9]{8}[0-9]{10})";
        static Regex m_reg = new Regex(m_exp);
        public long SessionNumber;
        public DateTime DT;
        public long Retailer;
        public string ReportText = "";
        public byte[] buff = null;
        public static int len = 26;
        //sessionNum 8, Retailer 10,  ReportText
        public TransactionReportRsp(byte[] msg, Encoding enc)
        {
            // The header is an 8-digit session number, an 8-character yyyyMMdd date and a 10-digit
            // retailer; an impossible date makes the DateTime constructor throw.
            string data = enc.GetString(msg);
            SessionNumber = Convert.ToInt64(data.Substring(0, 8));
            string dateStr = data.Substring(8, 8); //20120623
            DT = new DateTime(Convert.ToInt32(dateStr.Substring(0, 4)), Convert.ToInt32(dateStr.Substring(4, 2)), Convert.ToInt32(dateStr.Substring(6, 2)));
            Retailer = Convert.ToInt64(data.Substring(16, 10));
            // When reached through CreateIfMatch, the first 26 bytes decoded to 26 digits, so each
            // header character took one byte. ReportText and buff therefore both start right after
            // the header, even though one is cut from the string and the other from the raw bytes.
            ReportText = data.Substring(len, data.Length - len);
            buff = new byte[msg.Length - len];
            System.Array.Copy(msg, len, buff, 0, msg.Length - len);
        }
        //get creat obj AppMsg matches Ack
        public static TransactionReportRsp CreateIfMatch(byte[] msg, Encoding enc)
        {
            // A message under 26 bytes throws from GetString instead of returning null.
            string data = enc.GetString(msg, 0, len);
            if (m_reg.IsMatch(data))
            {
                return new TransactionReportRsp(msg, enc);
            }
            return null;
        }
    }
}
