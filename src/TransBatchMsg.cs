/*
 * Builds the batch message that reports parameter and table dates, vector generations, software
 * details and future manpik entries. The constructor copies these from JENRInfo, StartInfo and a
 * new SoftwareTypeInfo into private fields. ToString then lays them out in a fixed order in Data
 * before calling the base ToString. Construction errors do not throw; their messages come back
 * through err.
 */
using System;
using ModelInsideData;
using Model;

namespace TransStructures
{
    /// <summary>
    /// class to build BatchMsg
    /// </summary>
    public class TransBatchMsg : TransEMVMsg
    {
        long Retailer;
        int Action;
        int TBlackListGen;
        DateTime TParmTerm;
        DateTime TParmUpd;
        DateTime TParmTourist;
        DateTime TTkefimIsra;
        DateTime TTkefimCal;
        DateTime TMoadonIsra;
        DateTime TMoadonLeumi;
        DateTime TMoadonCal;
        string Filler1 = "";
        DateTime TFloorPl;
        DateTime TFloorNonPl0;
        DateTime TFloorNonPl1;
        DateTime TFloorTourist;
        int TIsraVecGen;
        int TCaalVecGen;
        int TLeumiVecGen;
        int TGeneralVecGen;
        int TVec90Updt;
        SoftwareTypeInfo SoftWareTypeData;
        string PrinterWidth = "";
        string Filler2 = "";
        int NumEntries;
        TransBatchFutureManpik[] FutureManpik;
        int FutureManpikVecGen;

        /// <summary>
        /// Everything runs inside one try block, so an exception stops copying at the failing step
        /// and its message goes to err; earlier fields keep their values and later ones keep their
        /// defaults. SoftWareTypeData is assigned last, so after a failure it may be null, and
        /// ToString reads it without a check.
        /// </summary>
        public TransBatchMsg(int msgCode, int appMsgID, JENRInfo jenr, StartInfo start, bool bRunByWebService, out string err) : base(msgCode, appMsgID)
        {
            err = "";
            try
            {
                if (jenr != null)
                {
                    // When run by the web service, the blacklist generation is sent as 0 instead
                    // of the value from jenr.
                    TBlackListGen = bRunByWebService ? 0 : jenr.BlackListGen;
                    TParmTerm = jenr.ParmTerm;
                    TParmUpd = jenr.ParmUpd;
                    TParmTourist = jenr.ParmTourist;
                    TTkefimIsra = jenr.TkefimIsra;
                    TTkefimCal = jenr.TkefimCal;
                    TMoadonIsra = jenr.MoadonIsra;
                    TMoadonLeumi = jenr.MoadonLeumi;
                    TMoadonCal = jenr.MoadonCal;
                    TFloorPl = jenr.FloorPl;
                    TFloorNonPl0 = jenr.FloorNonPl0;
                    TFloorNonPl1 = jenr.FloorNonPl1;
                    TFloorTourist = jenr.FloorTourist;
                    TIsraVecGen = jenr.IsraVecGen;
                    TCaalVecGen = jenr.CaalVecGen;
                    TLeumiVecGen = jenr.LeumiVecGen;
                    TGeneralVecGen = jenr.GeneralVecGen;
                    TVec90Updt = jenr.Vec90Updt;

                    // A null repeatTkefimManpik throws here and ends construction through the
                    // catch; an empty array gives NumEntries 0 and no entries.
                    NumEntries = jenr.repeatTkefimManpik.Length;
                    FutureManpik = new TransBatchFutureManpik[NumEntries];
                    FutureManpikVecGen = jenr.VecFutureManpik;

                    for (int i = 0; i < jenr.repeatTkefimManpik.Length; i++)
                    {
                        FutureManpik[i] = new TransBatchFutureManpik();
                        FutureManpik[i].Manpik = jenr.repeatTkefimManpik[i].manpik;
                        FutureManpik[i].TkefimFutureManpikDate = jenr.repeatTkefimManpik[i].TkefimFutureManpik;
                    }
                }

                // With a null start, PrinterWidth stays empty and ToString pads it to one space.
                if (start != null)
                {
                    Retailer = start.RetailerNumber;
                    PrinterWidth = start.GetPrinterWidthCode.ToString();
                }
                SoftWareTypeData = new SoftwareTypeInfo(bRunByWebService);

            }
            catch (Exception e)
            {
                err = e.Message;
            }
        }
        public override string ToString()
        {
            // Each future manpik entry adds a 2-digit number followed by its yyyyMMdd date, joined
            // in array order; a null array adds nothing.
            string strFutureManpik = "";
            if (FutureManpik != null)
            {
                foreach(TransBatchFutureManpik bfm in FutureManpik)
                {
                    strFutureManpik += bfm.ToString();
                }
            }

            // The field order here is the order sent. It runs: retailer 10 digits, Action (never
            // assigned, so "0"), blacklist generation 4, eight dates, 8 filler zeros, four floor
            // dates, five 4-digit vector generations, software fields of widths 3, 6, 2, 2 and 7,
            // printer width 1 (upper-cased), 18 filler zeros, entry count 2, the entries, then the
            // future manpik generation 4.
            Data = Retailer.ToString().PadLeft(10, '0')
                + Action.ToString() //"0"
                + TBlackListGen.ToString().PadLeft(4, '0')
                + MsgUtils.DateTimeToString(TParmTerm, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TParmUpd, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TParmTourist, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TTkefimIsra, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TTkefimCal, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TMoadonIsra, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TMoadonLeumi, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TMoadonCal, "yyyyMMdd")
                + Filler1.PadLeft(8, '0')
                + MsgUtils.DateTimeToString(TFloorPl, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TFloorNonPl0, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TFloorNonPl1, "yyyyMMdd")
                + MsgUtils.DateTimeToString(TFloorTourist, "yyyyMMdd")
                + TIsraVecGen.ToString().PadLeft(4, '0')
                + TCaalVecGen.ToString().PadLeft(4, '0')
                + TLeumiVecGen.ToString().PadLeft(4, '0')
                + TGeneralVecGen.ToString().PadLeft(4, '0')
                + TVec90Updt.ToString().PadLeft(4, '0')
                + SoftWareTypeData.ManufID.PadLeft(3, ' ')
                + SoftWareTypeData.ManufUse.ToString().PadLeft(6, '0')
                + SoftWareTypeData.VersionDetails.ToString().PadLeft(2, ' ')
                + SoftWareTypeData.HostVersion.ToString().PadLeft(2, '0')
                + SoftWareTypeData.ManufDetails.PadLeft(7, ' ')
                + PrinterWidth.PadLeft(1, ' ').ToUpper()
                + Filler2.PadLeft(18, '0')
                + NumEntries.ToString().PadLeft(2, '0')
                + strFutureManpik
                + FutureManpikVecGen.ToString().PadLeft(4, '0');

            return base.ToString();
        }
    }
}
