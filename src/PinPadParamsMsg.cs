/*
 * Holds pin pad hash strings and builds the pin pad parameter digest request, whose body is filled
 * in ToString before the base ToString runs.
 */
using ModelInsideData;

namespace TransStructures
{
    /// <summary>
    /// pin pad hashes
    /// </summary>
    public class PPHashInfo
    {
        public string PinPadParamsHash = "";
        public string CAKeysHash = "";
        public string BinHash = "";
    }

    /// <summary>
    /// class
    /// </summary>
    public class PinPadParamsReqMsg : TransEMVMsg
    {
        public long Retailer;
        public long PinPadCode;
        public string PinPadParamsHash;
        public string CAKeysHash;
        public string BinHash;
        public string Filler2 = "";
        public PinPadParamsReqMsg(int msgID, StartInfo start) :
            base((int)MessageCodes.PinPadParm, msgID, (int)AppMsgID.PinPadParmDigest)
        {
            Retailer = start.RetailerNumber;
            PinPadParamsHash = "";
            CAKeysHash = "";
            BinHash = "";        
            Filler2 = "";
        }
        public override string ToString()
        {
            // The body is 210 characters: retailer and pin pad code at 10 digits each, three
            // hashes left-padded with '0' to 40 each, and 50 '0' filler characters. Empty hashes
            // go out as 40 zeros, and PinPadCode is 0 unless the caller sets it.
            Data = Retailer.ToString().PadLeft(10, '0')
                + PinPadCode.ToString().PadLeft(10, '0')
                + PinPadParamsHash.PadLeft(40, '0')
                + CAKeysHash.PadLeft(40, '0')
                + BinHash.PadLeft(40, '0')
                + Filler2.PadLeft(50, '0');
            return base.ToString();
        }
    }//--------End class PinPadParamsReqMsg-----------
}
