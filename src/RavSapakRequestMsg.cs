/*
 * Builds a request whose whole body, set in ToString before the base ToString runs, is the
 * retailer number left-padded with zeros to 10 digits.
 */
namespace TransStructures
{
    public class RavSapakRequestMsg : TransEMVMsg
    {
        long Retailer;
        public RavSapakRequestMsg(int msgID, long retailer)
            : base((int)MessageCodes.RavSapakRequest, msgID, (int)AppMsgID.RavSapakReq)
        {
            Retailer = retailer;
        }
        public override string ToString()
        {
            Data = Retailer.ToString().PadLeft(10, '0');
            return base.ToString();
        }
    }//--------End class RavSapakRequestMsg-----------
}
