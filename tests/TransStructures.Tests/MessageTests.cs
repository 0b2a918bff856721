/*
 * xUnit checks of the transport layer: the 46-character transport header, the 16-character
 * application header and its catalogue, whole messages as written and as split from received text,
 * the logging helpers, and the ack and authorisation messages. Received messages go through
 * Wire.Receive, so BufData assertions see the body text bytes followed by any extra raw bytes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using ModelInsideData;
using Xunit;

namespace TransStructures.Tests
{
    // Splits received text as a caller does: transport header, then application header and body.
    static class Wire
    {
        /// <summary>
        /// Asserts the header first, then passes the ASCII bytes with the extra bytes appended and
        /// the header length as offset, so BufData starts after the application header.
        /// </summary>
        public static TransEMVMsg Receive(string text, params byte[] extra)
        {
            Assert.True(TransHdr.IsMatch(text));
            byte[] bytes = Encoding.ASCII.GetBytes(text).Concat(extra).ToArray();
            return new TransEMVMsg(new TransHdr(text), text.Substring(TransHdr.GetLength()), bytes, TransHdr.GetLength());
        }
    }

    public class TransHdrTests
    {
        [Fact]
        public void WritesReadsAndMatchesTheHeader()
        {
            string s = new TransHdr(1600, 7) { BodyLength = 43, Error = "12", ReplyID = 9 }.ToString();
            // Each field ends with '|': protocol version, six-digit code, body length, error
            // padded to six, two-digit flags, message id, reply id; 46 characters in all.
            Assert.Equal("PP|0002|001600|000043|000012|00|000007|000009|", s);
            Assert.True(TransHdr.IsMatch(s + "body"));
            Assert.Equal(46, TransHdr.GetLength());
            Assert.StartsWith(TransHdr.StartWith(), s);

            TransHdr back = new TransHdr(s);
            Assert.Equal(new object[] { 1600, 43, "000012", 7, 9 },
                new object[] { back.MessageCode, back.BodyLength, back.Error, back.MessageID, back.ReplyID });
        }

        [Fact]
        public void IsMatchRefusesOtherFlags()
        {
            // A flags field of "01" in place of "00" fails the match.
            Assert.False(TransHdr.IsMatch("PP|0002|001600|000043|000000|01|000007|000009|"));
        }
    }

    public class TransHdrBodyTests
    {
        [Fact]
        public void WritesReadsAndFindsCatalogueRows()
        {
            Assert.Equal("1603000000000005", new TransHdrBody(1603) { MsgSeq = 5 }.ToString());

            // Positions: four-digit id, compression flag, four-digit reason, four-digit field in
            // error, one more-data character, two-digit sequence.
            TransHdrBody body = new TransHdrBody("1605112340056 07");
            Assert.Equal(new object[] { 1605, true, 1234, 56, true, 7 },
                new object[] { body.AppMsgId, body.Compressed, body.Reason, body.FieldInErr, body.MoreData, body.MsgSeq });
            Assert.False(new TransHdrBody("1605012340056007").Compressed);
            Assert.Equal(NegConst.SmallFileName, body.GetMsgDetails().FileName);

            MsgDetails israeli = TransHdrBody.MsgDetailsFindByMsgID(AppMsgID.IsraeliCards);
            Assert.Equal(new object[] { MessageCodes.TransParm, "1003", "ParmUpd", "parm_upd_date" },
                new object[] { israeli.MsgCode, israeli.FileName, israeli.UpdateData, israeli.FieldInDataType });
            Assert.Equal("", TransHdrBody.MsgDetailsFindByMsgID(AppMsgID.Ack).FileName);
        }

        [Fact]
        public void EveryCatalogueNameResolves()
        {
            // Only rows with an UpdateData are checked, each against JENRInfo and its own DataType
            // by field name and field type.
            foreach (MsgDetails md in TransHdrBody.AppCode.Where(m => !string.IsNullOrEmpty(m.UpdateData)))
            {
                FieldInfo jenr = typeof(JENRInfo).GetField(md.UpdateData);
                Assert.True(jenr != null, md.UpdateData);
                FieldInfo field = md.DataType.GetField(md.FieldInDataType);
                Assert.True(field != null, md.FieldInDataType);
                Assert.Equal(jenr.FieldType, field.FieldType);
            }
            Assert.All(TransHdrBody.AppCode.Where(m => !string.IsNullOrEmpty(m.FieldInDataType)),
                md => Assert.False(string.IsNullOrEmpty(md.UpdateData)));
        }

        [Fact]
        public void UnknownIdHasNoRow()
        {
            Assert.Null(new TransHdrBody(1234).GetMsgDetails());
            Assert.Null(TransHdrBody.MsgDetailsFindByMsgID(AppMsgID.Vec2));
        }
    }

    public class TransEMVMsgTests
    {
        [Fact]
        public void CountsBodyAndSplitsReceivedMessage()
        {
            // Body length 23 is the 16-character application header, 3 characters of Data and 4
            // bytes of BufData; the bytes are counted but not written in the text.
            TransEMVMsg msg = new TransEMVMsg(1400, 5, 1401) { Data = "ABC", BufData = new byte[4] };
            Assert.Equal("PP|0002|001400|000023|000000|00|000005|000000|1401000000000000ABC", msg.ToString());
            // With application id 0 nothing follows the transport header and the body length is 0;
            // the message id comes out as 1.
            Assert.Equal("PP|0002|000101|000000|000000|00|000001|000000|", new TransEMVMsg(101, 0).ToString());

            // Body length 21 counts the 16-character application header, XYZ and the two extra
            // bytes.
            TransEMVMsg rcv = Wire.Receive("PP|0002|001400|000021|000000|00|000002|000000|1404000000000000XYZ", 1, 2);
            Assert.Equal(1404, rcv.HeaderBody.AppMsgId);
            Assert.Equal(AppMsgID.TransactionsRsp, rcv.MsgDtl.AppCode);
            Assert.Equal("XYZ", rcv.Data);
            Assert.Equal(new byte[] { 0x58, 0x59, 0x5A, 1, 2 }, rcv.BufData);

            TransEMVMsg clone = (TransEMVMsg)rcv.Clone();
            Assert.NotSame(rcv, clone);
            Assert.Same(rcv.Header, clone.Header);
            Assert.Equal(rcv.ToString(), clone.ToString());
        }
    }

    public class MsgUtilsTests
    {
        [Fact]
        public void LogsBuffersAndMessages()
        {
            // By default each byte is written as a comma and two hex digits; passing false drops
            // the commas, and null gives an empty string.
            Assert.Equal(",0A,FF", MsgUtils.BufferToLog(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("0AFF", MsgUtils.BufferToLog(new byte[] { 0x0A, 0xFF }, false));
            Assert.Equal("", MsgUtils.BufferToLog((byte[])null));

            // The message overload hides transaction body bytes, replaces authorisation bytes with
            // an ellipsis, and lists the bytes of other messages.
            Assert.Equal("", MsgUtils.BufferToLog(new TransactionBodyMsg(1400, 1402, 1, 1, 0) { BufData = new byte[] { 1 } }));
            Assert.Equal("...", MsgUtils.BufferToLog(new AuthMsg(2000, 2000, new byte[] { 1 })));
            Assert.Equal(",01,02", MsgUtils.BufferToLog(new TransEMVMsg(1600, 1604) { BufData = new byte[] { 1, 2 } }));
            Assert.Equal("", MsgUtils.BufferToLog(new TransEMVMsg(1600, 1604)));
        }

        [Fact]
        public void ConvertsDates()
        {
            // Unset dates are written as zeros, and text that is not a valid date, such as month
            // 13, reads back as MinValue.
            Assert.Equal("00000000", MsgUtils.DateTimeToString(DateTime.MinValue, "yyyyMMdd"));
            Assert.Equal("20120623", MsgUtils.DateTimeToString(new DateTime(2012, 6, 23), "yyyyMMdd"));
            Assert.Equal(new DateTime(2012, 6, 23), MsgUtils.ConvertToDateTime("20120623"));
            Assert.Equal(DateTime.MinValue, MsgUtils.ConvertToDateTime("00000000"));
            Assert.Equal(DateTime.MinValue, MsgUtils.ConvertToDateTime("20121341"));
        }

        [Fact]
        public void ShortensReceivedMessagesForTheLog()
        {
            // Body length 31 = 16 + 10 + 5; the log keeps the application header and the
            // 10-character blocked-cards header, then an ellipsis and the 5 characters left out.
            string neg = "1604000000000000" + "0012000310" + "ABCDE";
            Assert.Equal("16040000000000000012000310... 5",
                Wire.Receive("PP|0002|001600|000031|000000|00|000001|000000|" + neg).ReceiveMessageToLogString(neg));

            // The merchant text after the application header is replaced by an ellipsis.
            string auth = "2000000000000000" + "message to merchant";
            Assert.Equal("2000000000000000...",
                Wire.Receive("PP|0002|002000|000035|000000|00|000001|000000|" + auth).ReceiveMessageToLogString(auth));

            // For a 1804 block the first 118 characters are kept: the application header and 102
            // header characters.
            string block = "1804000000000000" + new string('1', 102) + "DATA";
            Assert.Equal(block.Substring(0, 118) + "...",
                Wire.Receive("PP|0002|001800|000122|000000|00|000001|000000|" + block).ReceiveMessageToLogString(block));

            Assert.Equal("*** Exception **** " + neg, new TransEMVMsg(1600, 1604).ReceiveMessageToLogString(neg));
        }
    }

    public class AckMsgTests
    {
        [Fact]
        public void WritesBothForms()
        {
            // The acknowledged id 1402 sits in the reason position of the 9000 application header;
            // the third and fourth arguments become message id 17 and the two-digit sequence 03.
            Assert.Equal("PP|0002|001400|000016|000000|00|000001|000000|9000014020000000", new AckMsg(1400, 1402).ToString());
            Assert.Equal("PP|0002|001400|000016|000000|00|000017|000000|9000014020000003", new AckMsg(1400, 1402, 17, 3).ToString());
        }
    }

    public class AuthMsgTests
    {
        [Fact]
        public void CarriesItsBytes()
        {
            AuthMsg msg = new AuthMsg(2000, 2000, new byte[] { 1, 2, 3 });
            // Body length 19 is 16 plus the 3 bytes, which stay in BufData and out of the text.
            Assert.Equal("PP|0002|002000|000019|000000|00|000001|000000|2000000000000000", msg.ToString());
            Assert.Equal(new byte[] { 1, 2, 3 }, msg.BufData);
        }
    }
}
