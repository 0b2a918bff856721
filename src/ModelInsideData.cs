using System;

namespace ModelInsideData
{
    /// <summary>
    /// Blocked-cards block sizes, in units of 1024 bytes (the unit of DownloadReqMsg_1801's
    /// BlockSize). NegRequestMsg writes the value as one digit.
    /// </summary>
    public enum SizeOfNegBlock
    {
        Size1K = 1,
        Size2K = 2,
        Size3K = 3,
        Size4K = 4
    }

    /// <summary>
    /// Terminal's start data, filled by the caller.
    /// </summary>
    public class StartInfo
    {
        public long RetailerNumber;
        // 3 * 1024, as the download requests' BlockSize
        public SizeOfNegBlock SizeOfNegBlock = SizeOfNegBlock.Size3K;

        /// <summary>
        /// One-character printer width code; empty goes out as a blank.
        /// </summary>
        public string GetPrinterWidthCode { get; set; } = "";
    }

    /// <summary>
    /// One future valid-cards entry: the issuer (manpik) and its date.
    /// </summary>
    public class TkefimManpik
    {
        public int manpik;
        public DateTime TkefimFutureManpik;
    }

    /// <summary>
    /// Generations and update dates of the terminal's parameter files. The member names are the
    /// UpdateData names of the catalogue in TransHdrBody.AppCode.
    /// </summary>
    public class JENRInfo
    {
        public int BlackListGen;
        public DateTime ParmTerm;
        public DateTime ParmUpd;
        public DateTime ParmTourist;
        public DateTime TkefimIsra;
        public DateTime TkefimCal;
        public DateTime MoadonIsra;
        public DateTime MoadonLeumi;
        public DateTime MoadonCal;
        public DateTime FloorPl;
        public DateTime FloorNonPl0;
        public DateTime FloorNonPl1;
        public DateTime FloorTourist;
        public int IsraVecGen;
        public int CaalVecGen;
        public int LeumiVecGen;
        public int GeneralVecGen;
        public int Vec90Updt;
        public int VecFutureManpik;
        public TkefimManpik[] repeatTkefimManpik = new TkefimManpik[0];
    }

    /// <summary>
    /// The terminal's open transactions file.
    /// </summary>
    public class DataInfo
    {
        public long FileNumber;
        public DateTime FileOpenDate;
    }
}
