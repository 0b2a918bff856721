/*
 * Builds the fixed-width text bodies of the download requests and parses the download reply. The
 * two request classes fill Data in ToString and then call the base ToString, so field values at
 * that moment are what get sent. DownloadReceiveFile_1804 reads its header from a character string
 * and copies the block from a separate byte buffer at byte offset 102, and CreateIfMatch returns
 * null when the reply does not fit.
 */
using System;
using ModelInsideData;

namespace TransStructures
{
    /// <summary>
    /// 1801
    /// </summary>
    public class DownloadReqMsg_1801 : TransEMVMsg
    {
        public long Retailer;
        public int BlockSize;
        public string Filler = "";
        /// <summary>
        /// Takes the retailer number from start, which must not be null; the block size 3 is
        /// written as "03".
        /// </summary>
        public DownloadReqMsg_1801(int msgID, StartInfo start) :
            base((int)MessageCodes.Download, msgID, (int)AppMsgID.DownloadReq)
        {
            Retailer = start.RetailerNumber;
            BlockSize = 3;
        }
        public override string ToString()
        {
            // The layout is a 10-digit retailer, a 2-digit block size and 36 '0' filler
            // characters, 48 in all; for example retailer 1234 gives "0000001234" followed by
            // "03".
            Data = Retailer.ToString().PadLeft(10, '0')
                + BlockSize.ToString().PadLeft(2, '0')
                + Filler.PadLeft(36, '0');
            return base.ToString();
        }
    }

    /// <summary>
    /// 1803
    /// </summary>
    public class DownloadFileReq_1803 : TransEMVMsg
    {
        public long Retailer;
        public int FvvType;
        public long BlockNumber;
        public string FileName = "";
        public string ManufId = "";
        public string Model = "";
        public string FileVersion = "";
        public string FileLen = "";
        public string FVV = "";
        public int BlockSize = 3; // * 1024
        public string Filler = "";
        public DownloadFileReq_1803(int msgID, StartInfo start) :
            base((int)MessageCodes.Download, msgID, (int)AppMsgID.DownloadReqFile)
        {
            Retailer = start.RetailerNumber;
            BlockSize = 3; //3 * 1024
        }
        public override string ToString()
        {
            // PadLeft and PadRight never shorten a string, so FileName and Model are cut to their
            // widths here, and the cut stays in the fields; other fields longer than their width
            // are sent at their own length.
            if (FileName.Length > 32)
                FileName = FileName.Substring(0, 32);
            if (Model.Length > 10)
                Model = Model.Substring(0, 10);

            // With every field at its width the body is 158 characters.
            Data =
                Retailer.ToString().PadLeft(10, '0')
                + FileName.PadRight(32, ' ')
                + ManufId.PadLeft(3, ' ')
                + Model.PadLeft(10, ' ')
                + FileVersion.PadLeft(6, ' ')
                + FileLen.PadLeft(12, '0')
                + FVV.PadRight(64, ' ')
                + FvvType.ToString().PadLeft(2, '0') // FvvType
                + BlockSize.ToString().PadLeft(2, '0')
                + Filler.PadLeft(17, '0');
            return base.ToString();
        }
    }

    /// <summary>
    /// 1804
    /// </summary>
    public class DownloadReceiveFile_1804
    {
        public string Retailer;
        public string FileName = "";
        public string FileVersion;
        public string FileLen = "";
        public int UpdateType;
        public int BlockSize;
        public long BlockNumber;
        public int LastBlock;
        public long BlockLength;
        public string Filler;
        public byte[] Data;

        public bool isOK = false;
        /// <summary>
        /// Fields sit at fixed character offsets: retailer 0-9, file name 10-41 (trimmed), version
        /// 42-47, file length 48-59, then the numeric fields from 60 to 76. The first failed parse
        /// returns early with isOK false, and data shorter than 77 characters throws from
        /// Substring, which CreateIfMatch prevents by requiring 102.
        /// </summary>
        public DownloadReceiveFile_1804(string data, byte[] BufData)
        {
            Retailer = data.Substring(0, 10);
            FileName = data.Substring(10, 32).Trim();
            FileVersion = data.Substring(42, 6);
            FileLen = data.Substring(48, 12);
            if (!int.TryParse(data.Substring(60, 2), out UpdateType)) // (Enum)(1) AN - Enum 0
                return;
            if (!int.TryParse(data.Substring(62, 2), out BlockSize))  // * 1024
                return;
            if (!long.TryParse(data.Substring(64, 6), out BlockNumber))
                return;
            if (!int.TryParse(data.Substring(70, 1), out LastBlock))
                return;
            if (!long.TryParse(data.Substring(71, 6), out BlockLength))
                return;
            // The block is copied only if BlockLength bytes fit after the 102-byte header (77 +
            // 25). A block that does not fit leaves isOK false.
            if (BlockLength > 0 && BlockLength + len <= BufData.Length)
            {
                // For example, a BlockLength of 3072 needs BufData to hold at least 3174 bytes.
                Data = new byte[BlockLength];
                System.Array.Copy(BufData, len, Data, 0, BlockLength); // 102
            }
            else if (BlockLength > 0)
                return;
            // A BlockLength of zero or less also reaches here, so isOK is true and Data is left
            // null.
            isOK = true;
        }
        /// <summary>
        /// Used both as the minimum string length in CreateIfMatch and as the byte offset of the
        /// block in BufData.
        /// </summary>
        public static int len = 102;
        //get creat obj AppMsg matches 
        public static DownloadReceiveFile_1804 CreateIfMatch(string data, byte[] BufData)
        {
            DownloadReceiveFile_1804 d = null;
            // Messages shorter than 102 characters, or whose header does not parse or block does not
            // fit, give null.
            if (data.Length >= len)
            {
                d = new DownloadReceiveFile_1804(data, BufData);
                if (d.isOK)
                    return d;
                return null;
            }
            return null;
        }
    }
}
