/*
 * Prints a blocked-cards request built from a retailer number, then reads back a received message.
 * The message is either the first argument or a transactions answer encoded here as the host would
 * send it. The transport header is checked and cut off by its fixed length, and the body bytes are
 * parsed into session, date, status and terminal/host totals. Returns 1 when the header or the
 * answer does not match, and 0 otherwise.
 */
using System;
using System.Text;
using ModelInsideData;
using TransStructures;

// Builds a blocked-cards request, then parses a transactions answer (1404): the one given as the
// first argument (header and body text), or one made here as the host would send it.
class Program
{
    static int Main(string[] args)
    {
        StartInfo start = new StartInfo { RetailerNumber = 1234567 };
        // The value 12 is written as the request's last four-digit field, as NegTests' expected
        // text shows for the same argument.
        NegRequestMsg req = new NegRequestMsg((int)MessageCodes.Neg, (int)AppMsgID.NegRequest, start, 12, (int)NegRestartCode.All);
        Console.WriteLine("request:  " + req);

        string received = args.Length > 0 ? args[0] : null;
        if (received == null)
        {
            TransEMVMsg host = new TransEMVMsg((int)MessageCodes.SystemMsgTransactions, (int)AppMsgID.TransactionsRsp);
            // Session number (8 digits), session date as yyyyMMdd, status P0, then terminal and
            // host record counts (10 digits each), then credit and debit sums (12 digits each).
            host.Data = "00000042" + "20261213" + "P0" + "0000000003" + "0000000003"
                + "000000015000" + "000000015000" + "000000002500" + "000000002500";
            received = host.ToString();
        }
        Console.WriteLine("received: " + received);

        if (!TransHdr.IsMatch(received))
        {
            Console.WriteLine("not a transport header");
            return 1;
        }
        int hdrLen = TransHdr.GetLength();
        TransEMVMsg msg = new TransEMVMsg(new TransHdr(received), received.Substring(hdrLen), Encoding.ASCII.GetBytes(received), hdrLen);
        Console.WriteLine("message code " + msg.Header.MessageCode + ", body length " + msg.Header.BodyLength
            + ", application id " + msg.HeaderBody.AppMsgId + " (" + msg.MsgDtl?.Description + ")");

        // Checking the length first lets a short body be reported as a non-match instead of being
        // handed to CreateIfMatch.
        TransactionOKResponse rsp = msg.BufData.Length >= TransactionOKResponse.len + TransactionSessionInfo.len
            ? TransactionOKResponse.CreateIfMatch(msg.BufData) : null;
        if (rsp == null)
        {
            Console.WriteLine("not a transactions answer");
            return 1;
        }
        Console.WriteLine("session " + rsp.SessionNumber + " of " + rsp.SessionDate.ToString("yyyy-MM-dd") + ", OK: " + rsp.bOK());
        Console.WriteLine("records terminal/host " + rsp.SessionInfo.tNumRecs + "/" + rsp.SessionInfo.hNumRecs
            + ", credit " + rsp.SessionInfo.tCreditSums + "/" + rsp.SessionInfo.hCreditSums
            + ", debit " + rsp.SessionInfo.tDebitSums + "/" + rsp.SessionInfo.hDebitSums);
        return 0;
    }
}
