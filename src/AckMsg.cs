using System.Linq;

namespace TransStructures
{
    /// <summary>
    /// sending AckMsg packet
    /// </summary>
    public class AckMsg : TransEMVMsg
    {
        /// <summary>
        /// constractor
        /// </summary>
        /// <param name="msgCode">code for this packet type</param>
        /// <param name="appRcvMsgID">AppMsgID of received messege</param>
        public AckMsg(int msgCode, int appRcvMsgID)
            : base(msgCode, (int)AppMsgID.Ack)
        {
            // Reason carries the AppMsgID of the message being acknowledged, so the host can match
            // this Ack to the packet it confirms.
            HeaderBody.Reason = appRcvMsgID;
        }
        /// <summary>
        /// constractor - copy from previous msgheader info befor coupureted
        /// </summary>
        /// <param name="msgCode"></param>
        /// <param name="appRcvMsgID">AppMsgID of received messege</param>
        /// <param name="MsgID">msg id of previous msg</param>
        /// <param name="RcvMsgSeq">msq Seq of previous msg</param>
        public AckMsg(int msgCode, int appRcvMsgID, int MsgID, int RcvMsgSeq)
            : base(msgCode, (int)AppMsgID.Ack)
        {
            // Reuses the message id and sequence of the received message, so the Ack still refers
            // to it after that message's header info is lost.
            Header.MessageID = MsgID;
            HeaderBody.Reason = appRcvMsgID;
            HeaderBody.MsgSeq = RcvMsgSeq;
        }
    }
}
