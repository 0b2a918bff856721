/*
 * xUnit checks of the request and answer bodies: parameters request, transactions upload (header,
 * body, checking), transactions answer, session report, blocked cards, pin-pad parameters, file
 * download, RavSapak request and the code tables. Expected strings are concatenated fixed-width
 * fields, so each width can be counted against the body length in the transport header.
 */
using System;
using System.Linq;
using System.Text;
using ModelInsideData;
using Xunit;

namespace TransStructures.Tests
{
    public class TransBatchMsgTests
    {
        /// <summary>
        /// Sets only some dates, every generation and two future issuers, so the unset dates show
        /// as zeros in the output.
        /// </summary>
        static JENRInfo Jenr()
        {
            return new JENRInfo
            {
                BlackListGen = 12, ParmTerm = new DateTime(2026, 1, 2), TkefimCal = new DateTime(2026, 3, 4),
                FloorTourist = new DateTime(2026, 5, 6), IsraVecGen = 1, CaalVecGen = 2, LeumiVecGen = 3,
                GeneralVecGen = 4, Vec90Updt = 5, VecFutureManpik = 7,
                repeatTkefimManpik = new[]
                {
                    new TkefimManpik { manpik = 3, TkefimFutureManpik = new DateTime(2012, 6, 23) },
                    new TkefimManpik { manpik = 4, TkefimFutureManpik = new DateTime(2013, 1, 1) }
                }
            };
        }

        [Fact]
        public void WritesParametersRequestFieldByField()
        {
            StartInfo start = new StartInfo { RetailerNumber = 1234567, GetPrinterWidthCode = "w" };
            TransBatchMsg msg = new TransBatchMsg(1000, 1001, Jenr(), start, false, out string err);
            Assert.Equal("", err);
            msg.ToString();
            // Retailer (10), one digit, black-list generation (4), thirteen dates (8 each, unset
            // as zeros), five generations (4 each), the software identity, the printer width code
            // upper-cased, 18 zeros, the issuer count (2), each issuer as two digits plus a date,
            // then the future-issuer generation (4).
            Assert.Equal("0001234567" + "0" + "0012"
                + "20260102" + "00000000" + "00000000" + "00000000" + "20260304" + "00000000" + "00000000" + "00000000"
                + "00000000"
                + "00000000" + "00000000" + "00000000" + "20260506"
                + "0001" + "0002" + "0003" + "0004" + "0005"
                + "   " + "000000" + " 1" + "02" + "  1.0.0"
                + "W" + new string('0', 18)
                + "02" + "0320120623" + "0420130101" + "0007", msg.Data);
        }

        [Fact]
        public void WebServiceRunSendsGenerationZero()
        {
            TransBatchMsg msg = new TransBatchMsg(1000, 1001, Jenr(), new StartInfo(), true, out string err);
            msg.ToString();
            // Offset 11 holds the generation, sent as 0000 in a web-service run; offset 142 = 15 +
            // 13 * 8 + 5 * 4 + 3 holds the use field, 1 for such a run.
            Assert.Equal("0000", msg.Data.Substring(11, 4));
            Assert.Equal("000001", msg.Data.Substring(142, 6));
        }

        [Fact]
        public void ErrorInDataIsReturnedInErr()
        {
            JENRInfo jenr = Jenr();
            jenr.repeatTkefimManpik = null;
            new TransBatchMsg(1000, 1001, jenr, new StartInfo(), false, out string err);
            Assert.NotEqual("", err);
        }
    }

    public class TransactionsUploadTests
    {
        [Fact]
        public void WritesHeaderBodyAndChecking()
        {
            DataInfo data = new DataInfo { FileNumber = 0, FileOpenDate = new DateTime(2026, 12, 1) };
            TransactionHeaderMsg hdr = new TransactionHeaderMsg(1400, 1401, 3, data, new StartInfo { RetailerNumber = 1234567 });
            // The constructor raises the caller's FileNumber from 0 to 1 and writes it as 01; body
            // length 42 = 16 + 10 + 2 + 8 + 6.
            Assert.Equal(1, data.FileNumber);
            Assert.Equal("PP|0002|001400|000042|000000|00|000003|000000|1401000000000000" + "0001234567" + "01" + "20261201" + "000000", hdr.ToString());

            TransactionBodyMsg body = new TransactionBodyMsg(1400, 1402, 4, 5, 0);
            body.RecordsData[0] = new TransactionsRecordsData(Encoding.ASCII.GetBytes("ABC"));
            body.RecordsData[1] = new TransactionsRecordsData(Encoding.ASCII.GetBytes("DEFGH"));
            // Each record is written as a four-digit length and then its bytes (0003ABC,
            // 0005DEFGH), followed by ten zeros.
            body.CreateBuffData(2, 8);
            Assert.Equal("0003ABC0005DEFGH0000000000", Encoding.ASCII.GetString(body.BufData));
            // Body length 64 = 16 + 12 zeros + the ten-digit record count 2 + the 26 buffer bytes,
            // which are counted but not written in the text.
            Assert.Equal("PP|0002|001400|000064|000000|00|000004|000000|1402000000000000" + "000000000000" + "0000000002", body.ToString());

            TransactionCheckingMsg check = new TransactionCheckingMsg(1400, 1403);
            // Code 1 goes to the debit total and code 53 to the credit total; the body holds the
            // count, then debit, then credit: 16 + 10 + 12 + 12 = 50.
            check.SetTotalTransSum("1", "1000");
            check.SetTotalTransSum("53", "250");
            Assert.Equal("PP|0002|001400|000050|000000|00|000001|000000|1403000000000000" + "0000000002" + "000000001000" + "000000000250", check.ToString());
        }

        [Fact]
        public void SumsSplitAtFiftyAndCountBadText()
        {
            TransactionCheckingMsg check = new TransactionCheckingMsg(1400, 1403);
            check.SetTotalTransSum("49", "1");
            check.SetTotalTransSum("50", "20");
            check.SetTotalTransSum("x", "300");
            check.SetTotalTransSum("55", "abc");
            // Codes below 50 and non-numeric codes add to debit (1 + 300 = 301), while 50 and up
            // add to credit (20); a non-numeric amount adds 0, but every call is still counted,
            // giving 4.
            Assert.Equal(new long[] { 4, 301, 20 }, new[] { check.NumberOfRec, check.TotalDebitTransSum, check.TotalCreditTransSum });
        }
    }

    public class TransactionsAnswerTests
    {
        const string Session = "0000000003" + "0000000004" + "000000015000" + "000000015001" + "000000002500" + "000000002501";

        [Fact]
        public void ReadsSessionDateAndTotals()
        {
            // Body length 102 = 16 + 8-digit session + 8-digit date + 2-character status + 68
            // characters of totals.
            TransEMVMsg msg = Wire.Receive("PP|0002|001400|000102|000000|00|000001|000000|1404000000000000" + "00000042" + "20261213" + "P0" + Session);
            TransactionOKResponse rsp = TransactionOKResponse.CreateIfMatch(msg.BufData);
            Assert.Equal(42, rsp.SessionNumber);
            Assert.Equal(new DateTime(2026, 12, 13), rsp.SessionDate);
            Assert.True(rsp.bOK());
            TransactionSessionInfo si = rsp.SessionInfo;
            Assert.Equal(new long[] { 3, 4, 15000, 15001, 2500, 2501 },
                new[] { si.tNumRecs, si.hNumRecs, si.tCreditSums, si.hCreditSums, si.tDebitSums, si.hDebitSums });

            // N0 still parses, but bOK is false.
            Assert.False(TransactionOKResponse.CreateIfMatch(Encoding.ASCII.GetBytes("00000042" + "20261213" + "N0" + Session)).bOK());
        }

        [Fact]
        public void OtherTextDoesNotMatch()
        {
            // An unknown status or a non-digit in the totals gives null, not a partial answer.
            Assert.Null(TransactionOKResponse.CreateIfMatch(Encoding.ASCII.GetBytes("00000042" + "20261213" + "X0" + Session)));
            Assert.Null(TransactionOKResponse.CreateIfMatch(Encoding.ASCII.GetBytes("00000042" + "20261213" + "P0" + Session.Replace('5', 'A'))));
        }
    }

    public class TransactionsReportTests
    {
        [Fact]
        public void WritesRequestAndReadsReport()
        {
            // Message id 9, then session (8), date (8) and retailer (10): 16 + 26 = 42.
            Assert.Equal("PP|0002|001500|000042|000000|00|000009|000000|1501000000000000" + "00000042" + "20261213" + "0001234567",
                new TransactionReportReq(9, 42, new DateTime(2026, 12, 13), 1234567).ToString());

            // Everything after the 26 header characters is the report, kept as bytes in buff and
            // as text decoded with the given encoding.
            TransactionReportRsp rsp = TransactionReportRsp.CreateIfMatch(Encoding.ASCII.GetBytes("00000042" + "20261213" + "0001234567" + "report"), Encoding.ASCII);
            Assert.Equal(new object[] { 42L, new DateTime(2026, 12, 13), 1234567L, "report" },
                new object[] { rsp.SessionNumber, rsp.DT, rsp.Retailer, rsp.ReportText });
            Assert.Equal(Encoding.ASCII.GetBytes("report"), rsp.buff);
        }

        [Fact]
        public void OtherTextDoesNotMatch()
        {
            Assert.Null(TransactionReportRsp.CreateIfMatch(Encoding.ASCII.GetBytes("0000004X" + "20261213" + "0001234567"), Encoding.ASCII));
        }
    }

    public class NegTests
    {
        [Fact]
        public void WritesRequestAndReadsBlocks()
        {
            NegRequestMsg req = new NegRequestMsg(1600, 1601, new StartInfo { RetailerNumber = 1234567 }, 12, (int)NegRestartCode.ContinueUpdate) { StartBlockNo = 5 };
            // Retailer, one-digit block size 3 from the default Size3K, two zero-filled fields, a
            // one-digit code, StartBlockNo as 0005 and generation 12 as 0012: 16 + 27 = 43.
            Assert.Equal("PP|0002|001600|000043|000000|00|000001|000000|1601000000000000" + "0001234567" + "3" + "0000" + "000" + "3" + "0005" + "0012", req.ToString());

            // Four-digit generation, four-digit card count, last-block flag and one more
            // character, then packed bytes expanded to hex text.
            NegResponseData rsp = new NegResponseData(Encoding.ASCII.GetBytes("0012" + "0003" + "1" + "0").Concat(new byte[] { 0x45, 0x80, 0x1F }).ToArray());
            Assert.Equal(new object[] { 12, 3, true, "45801F" }, new object[] { rsp.HostBlackListGen, rsp.NumOfCards, rsp.LastBlock, rsp.Data });
            // With the second argument true the whole buffer is packed data, so {0x12, 0x34} gives
            // "1234".
            Assert.Equal("1234", new NegResponseData(new byte[] { 0x12, 0x34 }, true).Data);

            new NegResponseData();
            // The fixed part before the packed data is 4 + 4 + 1 + 1 = 10 characters.
            Assert.Equal(10, NegResponseData.GetDataLength());
        }
    }

    public class PinPadTests
    {
        [Fact]
        public void WritesRequestAndReadsAnswer()
        {
            PinPadParamsReqMsg req = new PinPadParamsReqMsg(5, new StartInfo { RetailerNumber = 1234567 }) { PinPadCode = 77, CAKeysHash = "AB" };
            // 206 = 16 + retailer (10) + pin-pad code (10) + three 40-character fields + one
            // 50-character field; CAKeysHash is right-aligned and zero-filled in the second one.
            Assert.Equal("PP|0002|001700|000206|000000|00|000005|000000|1701000000000000" + "0001234567" + "0000000077"
                + new string('0', 40) + new string('0', 38) + "AB" + new string('0', 40) + new string('0', 50), req.ToString());

            // The first 10 characters are skipped, the next 40 are the hash, and the rest is the
            // parameter data.
            PinPadRspMsg rsp = PinPadRspMsg.CreateIfMatch("0123456789" + new string('H', 40) + "PARAMS");
            Assert.Equal(new string('H', 40), rsp.DataHash);
            Assert.Equal("PARAMS", rsp.ParamData);

            string[] names = PPConst.GetPPConst();
            // GetPPConst returns a fresh array, so changing a returned copy leaves later calls
            // unaffected.
            names[0] = "changed";
            Assert.Equal(new[] { "Config", "CAKey", "BinTable" }, PPConst.GetPPConst());
        }

        [Fact]
        public void ShortAnswerDoesNotMatch()
        {
            // 49 characters are fewer than the 10 + 40 needed before the parameter data.
            Assert.Null(PinPadRspMsg.CreateIfMatch(new string('0', 49)));
        }
    }

    public class DownloadTests
    {
        /// <summary>
        /// Fields of 10, 32, 6, 12, 2, 2, 6, 1 and 6 make 77 characters, padded to 102 below.
        /// </summary>
        const string Header = "0001234567" + "FILE.BIN                        " + "000102" + "000000004096" + "01" + "03" + "000005" + "1" + "000004";

        [Fact]
        public void WritesRequestsAndReadsBlock()
        {
            StartInfo start = new StartInfo { RetailerNumber = 1234567 };
            // Retailer, block size 03 from the default Size3K, then 36 zeros: 16 + 48 = 64.
            Assert.Equal("PP|0002|001800|000064|000000|00|000006|000000|1801000000000000" + "0001234567" + "03" + new string('0', 36),
                new DownloadReqMsg_1801(6, start).ToString());

            DownloadFileReq_1803 req = new DownloadFileReq_1803(7, start)
            {
                FileName = "ABCDEFGHIJABCDEFGHIJABCDEFGHIJABCDEFGHIJ", ManufId = "XY", Model = "MODEL-12345",
                FileVersion = "1.2", FileLen = "2048", FVV = "abc", FvvType = (int)DownloadFvvType.SHA1Hash
            };
            // Name cut to 32, id right-aligned in 3, model cut to 10, version right-aligned in 6,
            // length zero-filled to 12, FVV left-aligned in 64, two two-digit fields and 17 zeros.
            Assert.Equal("PP|0002|001800|000174|000000|00|000007|000000|1803000000000000" + "0001234567" + "ABCDEFGHIJABCDEFGHIJABCDEFGHIJAB"
                + " XY" + "MODEL-1234" + "   1.2" + "000000002048" + "abc".PadRight(64) + "02" + "03" + new string('0', 17), req.ToString());

            TransEMVMsg msg = Wire.Receive("PP|0002|001800|000122|000000|00|000001|000000|1804000000000000" + Header + new string(' ', 25), 1, 2, 3, 4);
            // The block bytes are the BufData bytes after the 102 header characters, here the four
            // extra bytes matching BlockLength 4.
            DownloadReceiveFile_1804 block = DownloadReceiveFile_1804.CreateIfMatch(msg.Data, msg.BufData);
            Assert.Equal(new object[] { "0001234567", "FILE.BIN", "000102", "000000004096", 1, 3, 5L, 1, 4L },
                new object[] { block.Retailer, block.FileName, block.FileVersion, block.FileLen, block.UpdateType, block.BlockSize, block.BlockNumber, block.LastBlock, block.BlockLength });
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, block.Data);
        }

        [Fact]
        public void ShortOrBadHeaderDoesNotMatch()
        {
            string data = Header + new string(' ', 25);
            // Rejected: a header one character short of 102, a non-digit block number, and a
            // 104-byte buffer that leaves 2 block bytes where BlockLength asks for 4.
            Assert.Null(DownloadReceiveFile_1804.CreateIfMatch(data.Substring(0, 101), new byte[0]));
            Assert.Null(DownloadReceiveFile_1804.CreateIfMatch(data.Replace("000005", "00000X"), new byte[0]));
            Assert.Null(DownloadReceiveFile_1804.CreateIfMatch(data, new byte[104]));
        }
    }

    public class RavSapakTests
    {
        [Fact]
        public void WritesRequest()
        {
            Assert.Equal("PP|0002|003000|000026|000000|00|000008|000000|3001000000000000" + "0001234567", new RavSapakRequestMsg(8, 1234567).ToString());
        }
    }

    public class CodeTableTests
    {
        [Fact]
        public void FindsCodesAndFillsErrorTexts()
        {
            Assert.Equal("שקל", CodeAndDescription.FinByCode(AshEMVCodes.CurrencyList, 376));
            Assert.Equal(TransError.MSG_TANDEM_ERROR_1023, TransError.GetReasonCodeText(1023));
            Assert.Equal(TransError.MSG_TANDEM_ERROR_0001, TransError.GetReasonCodeText(1));

            // Replacing all six labels leaves no '<' behind, and the host debit value ends the
            // message.
            string text = TransError.MSG_SEND_TRANSACTIONS_ERR.Replace(TransError.LABEL_TNUM_RECS, "1").Replace(TransError.LABEL_HNUM_RECS, "2")
                .Replace(TransError.LABEL_TCREDIT, "3").Replace(TransError.LABEL_HCREDIT, "4")
                .Replace(TransError.LABEL_TDEBIT, "5").Replace(TransError.LABEL_HDEBIT, "6");
            Assert.DoesNotContain("<", text);
            Assert.EndsWith("במרכז: 6", text);
        }

        [Fact]
        public void UnknownCodeGivesEmptyText()
        {
            Assert.Equal("", CodeAndDescription.FinByCode(AshEMVCodes.MTI, 530));
            // Unknown codes give an empty string rather than null.
            Assert.Equal("", TransError.GetReasonCodeText(2));
        }
    }
}
