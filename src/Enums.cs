using System;

namespace TransStructures
{
    public enum MessageCodes
    {
        None = 0,

        DisconnectOK = 101, // -->00-- hesifa tovana
        DisconnectWithError = 102, // -->00-- hesifa lo tovana
        TransParm = 1000, // -->01-- bakasha l'param tnuot / milon / retailer
        TkefimCards = 1050, // -->01-- Tkefim sfarad israel & Calal
        ClubParms = 1100, // -->01-- Madonim leumi, Israel, Cal
        Floor = 1200, // -->01-- Gvul korat osher tzadik
        Vec = 1300, // -->01-- vec'im
        SystemMsgTransactions = 1400, // -->01-- shaalot, hodaot
        TransReport = 1500, // -->01-- bakasha l'tshovot
        Neg = 1600, // -->01-- 1600  - Negative file download request
        PinPadParm = 1700, // -->01-- Pin pad parameteres digest request
        Download = 1800,
        AuthRequest = 2000, // -->20-- bakasha l'shearot ishur
        /// <summary>
        /// AuthRequest, BalanceRequest and AdviceMsg share 2000, so converting 2000 back to a name
        /// is ambiguous.
        /// </summary>
        BalanceRequest = 2000, // -->20-- iton
        AdviceMsg = 2000, // -->20-- hodaot
        RetrievalSums = 2500, // -->25-- Retrieval transactions sums
        RavSapakRequest = 3000, // -->30-- Multi Supplier request
        MetegRequest = 9999, // -->99-- bakashot metag
    };//-------------End  enum MessageCodes--------------

    public enum AppMsgID
    {
        None = 0,
        Ack = 9000,
        CheckingRecord = 9999,
        RequestParms = 1001,
        DynamicParms = 1002,
        IsraeliCards = 1003,
        SolekTouristCardsParms = 1004,
        ParmTerm = 1005,
        TkefimIsra1 = 1056,
        TkefimIsra2 = 1057,
        TkefimCal = 1058,
        TkefimFuture3 = 1059,
        TkefimFuture4 = 1060,
        TkefimFuture5 = 1061,
        TkefimFuture7 = 1062,
        TkefimFuture8 = 1063,
        TkefimFuture9 = 1064,
        TkefimFuture10 = 1065,
        TkefimFuture11 = 1066,
        MoadonIsra = 1101,
        MoadonLeumi = 1102,
        ModaonCal = 1103,
        FloorPL = 1201,
        FloorNoPL0 = 1202,
        FloorNoPL1 = 1203,
        FloorTourist = 1204,
        Vec1 = 1301,
        Vec2 = 1302,
        Vec4 = 1304,
        Vec9 = 1309,
        Vec11 = 1311,
        Vec15 = 1315,
        Vec17 = 1317,
        Vec18 = 1318,
        Vec31 = 1331,
        Vec34 = 1334,
        Vec41 = 1341,
        Vec44 = 1344,
        Vec50 = 1350,
        Vec51 = 1351,
        Vec52 = 1352,
        Vec53 = 1353,
        Vec54 = 1354,
        Vec6 = 1306,
        Vec12 = 1312,
        Vec13 = 1313,
        Vec59 = 1359,
        Vec64 = 1364,
        Vec80 = 1380,
        Vec81 = 1381,
        Vec82 = 1382,
        Vec83 = 1383,
        Vec91 = 1391,
        Vec92 = 1392,
        Vec93 = 1393,
        Vec95 = 1395,
        Vec96 = 1396,
        Vec97 = 1397,
        Vec90 = 1390,
        SystemMsg = 1400,
        TransactionsHdr = 1401, // --> הודעת פתיחת דו"ח תנועות <--
        TransactionsIskaot = 1402, // --> דו"ח תנועות - העברת עסקאות<--
        TransactionsChecking = 1403, // --> דו"ח תנועות - סכום בקרה<--
        TransactionsRsp = 1404, //--> תגובת ALL OK לדו"ח תנועות<--
        TransactionsReportReq = 1501,
        TransactionsReportRsp = 1502,
        NegRequest = 1601, // --> מטג&בימ"א :: בקשת הורדת קובץ נאגדים<--
        NegCancel = 1602, // --> מטג&בימ"א ::עדכון על שינויים<--
        NegUpdate = 1603, // --> מטג&בימ"א ::עדכון על שינויים<--
        NegFull = 1604, // --> מטג&בימ"א ::עדכון מלא של קובץ נאגדים<--
        NegSmall = 1605, // --> מטג&בימ"א ::עדכון קטן של קובץ נאגדים<--
        PinPadParmDigest = 1701,
        PinPadConfig = 1702,
        PinPadCAKeys = 1703,
        PinPadBinRange = 1704,
        PinPadListAID = 1705,
        PinPadTerminalActionCodes = 1706,
        PinPadCertAutPublicKeys = 1707,
        PinPadTermContactlessEMV = 1708,
        PinPadAIDContactlessEMV = 1709,
        DownloadReq = 1801,
        DownloadFilesList = 1802,
        DownloadReqFile = 1803,
        DownloadFileReceive = 1804,
        /// <summary>
        /// This has the same value as MessageCodes.Neg, and sits in a different enum.
        /// </summary>
        NegSmallAuthReq = 1600,
        AuthorizationReq = 2000,
        RavSapakReq = 3001
    };//-------------End  enum AppMsgID--------------

    public enum Error
    {
        None = 0,

        // File download
        UnrecognizedMessageCode = 101,
        CodeNoServerDefined = 102,
        Code103 = 103,
        Code104 = 104,
        Code105 = 105,
        Code106 = 106,
        Code107 = 107,
        code108 = 108,
        Code109 = 109,
        Code110 =110
    };//-------------End  enum Error--------------

    public enum DataFinishTransac
    {
        OK = 0,
        ConnectError = 1,
        ParameterError = 2,
        TransactionsError = 3,
        NegError = 4,
        PinPadParamsError = 5,
        DownLoadError = 6,
        RavSapakError = 7
    }
    public enum DownloadUpdateType
    {
        IdenticalNoUpdate = 0,
        UpdateFile = 1,
        AddFile = 2,
        DeleteFile = 3,
        Unknown = 4,
        NotSupported = 5
    }
    public enum DownloadFvvType
    {
        TimeStamp = 0,
        FileVersion = 1,
        SHA1Hash = 2,
        SHA256Hash = 3,
        SHA256RsaHash = 4
    }
    public enum NegRestartCode
    {
        All = 0,
        ContinueFull = 1,
        ContinueCancel = 2,
        ContinueUpdate = 3
    }
    public class StartBatchOut
    {
        public long ReceiptNo;
        public long NumberOfRec; //export to http 
        public long TotalDebitTransSum; //export to http 
        public long TotalCreditTransSum; //export to http 
        public string TransactionsReport = ""; // web report
        public string TotalXml = "";
    }//-------------End  class StartBatchOut--------------

    public class OptionalOut<T>
    {
        public bool bNewData = false;
        public T Result
        {
            get;
            set;
        }
    }//-------------End  class OptionalOut--------------

    public enum TranTypeCodes
    {
        Information = 0, //1=debit,0=information,2=download,3=notOnline,4=info, 6=cashback,7=cash, 11=standingOrder, 30=CheckBalance ,50= creadit, 53=refund,55=charge
        Debit = 1,
        Download = 2,
        NotOnline = 3,
        Info = 4,
        Cashback = 6,
        Cash = 7,
        StandOrder = 11,
        CheckBalance = 30, // no use
        /// <summary>
        /// Credit (50) has no member, although SetTotalTransSum still counts it as credit by range.
        /// </summary>
        Refund = 53,
        Charge = 55
    };//-------------End  enum TranTypeCodes--------------

    /// <summary>
    /// TransReturnCode
    /// </summary>
    public enum TransReturnCode
    {
        OK = 0,
        ConnectionError = 9,
        TerminatedBYUser = 10,
        ApplicationError = 200,
        BadTransactionError = 262
    };//-------------End  enum TransReturnCode--------------

    public enum MTICodes
    {
        Canceled = 520,
        Information = 540

    };//-------------End  enum MTICodes--------------

    public enum ReasonCodeError
    {
        Code0001 = 1,
        Code1023 = 1023

    };//-------------End  enum ReasonCodeError--------------
}
