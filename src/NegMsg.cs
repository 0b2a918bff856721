/*
 * Builds the negative-list request body and decodes negative-list reply blocks. NegRequestMsg
 * fills Data in ToString before calling the base ToString. NegResponseData separates an optional
 * 10-byte header from the payload and turns the payload into the text Data through
 * Utils.Utils.CompressedBytesToBytes and ASCII decoding.
 */
using System;
using System.Text;
using ModelInsideData;
using Utils;

namespace TransStructures
{
    /// <summary>
    /// class to build requestMsg
    /// </summary>
    public class NegRequestMsg : TransEMVMsg
    {
        public long Retailer;
        public SizeOfNegBlock MessageLength;
        public int Filler;
        public int Filler2;
        public int RestartCode;
        public int StartBlockNo;
        public int HostBlackList;

        /// <summary>
        /// A null start leaves Retailer at 0 and MessageLength at its default value.
        /// </summary>
        public NegRequestMsg(int msgCode, int appMsgID, StartInfo start, int blackListG, int restartCode)
            : base(msgCode, appMsgID)
        {
            HostBlackList = blackListG;
            RestartCode = restartCode;
            if (start != null)
            {
                Retailer = start.RetailerNumber;
                MessageLength = start.SizeOfNegBlock;
            }

        }
        public override string ToString()
        {
            // MessageLength is written as its numeric value with no padding, so its width is the
            // digit count of that value. The other fields are fixed: retailer 10, filler 4, filler
            // 3, restart code 1, start block 4 and blacklist generation 4.
            Data = Retailer.ToString().PadLeft(10, '0')
                + ((int)MessageLength).ToString()
                + Filler.ToString().PadLeft(4, '0')
                + Filler2.ToString().PadLeft(3, '0')
                + RestartCode.ToString().PadLeft(1, '0') // 0: All, 1: continue full, 2: continue cancellation, 3: continue update
                + StartBlockNo.ToString().PadLeft(4, '0')
                + HostBlackList.ToString().PadLeft(4, '0');
            return base.ToString();
        }
    }

    public class NegResponseData
    {
        public int HostBlackListGen;
        public int NumOfCards;
        public bool LastBlock;
        public int filler;
        public string Data;
        public static readonly int NegSmallLen = 14;
        public static int len = 10;
        /// <summary>
        /// CardLength is static and shared by all instances; the parameterless constructor leaves
        /// it alone.
        /// </summary>
        static int CardLength = 10;
        public NegResponseData()
        {
            this.HostBlackListGen = 0;
            this.NumOfCards = 0;
            this.LastBlock = false;
            this.filler = 0;
            this.Data = "";
        }
        /// <summary>
        /// With bSmall false, the first 10 bytes are digit text: blacklist generation 4, card count
        /// 4, last-block flag 1 ("1" is true) and filler 1, and Convert.ToInt32 throws on non-digit
        /// text. With bSmall true, the whole array is payload and the header fields keep their
        /// defaults.
        /// </summary>
        public NegResponseData(byte[] msg, bool bSmall = false)
        {
            byte[] bDataToFill = null;
            if (!bSmall)
            {
                string data = Encoding.UTF8.GetString(msg, 0, len);
                HostBlackListGen = Convert.ToInt32(data.Substring(0, 4));
                NumOfCards = Convert.ToInt32(data.Substring(4, 4));
                LastBlock = data.Substring(8, 1) == "1";
                filler = Convert.ToInt32(data.Substring(9, 1));

                bDataToFill = new byte[msg.Length - len];
                System.Array.Copy(msg, len, bDataToFill, 0, bDataToFill.Length);

            }
            else
            {
                bDataToFill = new byte[msg.Length];
                System.Array.Copy(msg, 0, bDataToFill, 0, bDataToFill.Length);
            }
            Data = Encoding.ASCII.GetString(Utils.Utils.CompressedBytesToBytes(bDataToFill));
        }

        public static int GetDataLength()
        {
            return CardLength;
        }
    }
}
