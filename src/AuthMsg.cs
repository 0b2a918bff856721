/*
 * Wraps an already built request byte array as the BufData of a message with the given code and
 * ID.
 */
namespace TransStructures
{
    public class AuthMsg : TransEMVMsg
    {
        public static readonly int NegSmallLen;

        public AuthMsg(int msgCode, int appMsgID, byte[] ReqData)
            : base(msgCode, appMsgID)
        {
            BufData = ReqData;

        }
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
