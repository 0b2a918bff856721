/*
 * Groups fixed file names, log file names, log directory names and message box captions into small
 * constant classes. PPConst alone has behavior: GetPPConst builds a new three-element array on
 * every call, so a caller may change the returned array without affecting the constants or other
 * callers. Several classes repeat "LOGS" as their log directory, so changing that directory means
 * editing each of them.
 */
using Utils;

#pragma warning disable 1591

namespace TransStructures
{
    // קבועים לרשימת החסומים
    public class NegConst
    {
        /// <summary>
        /// SmallFileName also serves as the FileName of the NegSmall and NegSmallAuthReq entries in
        /// TransHdrBody.AppCode.
        /// </summary>
        public const string FinalFileName = @"NEG";
        public const string SmallFileName = @"NEGMIN";
    }

    // קבועים לדמפ
    public class DumpConst
    {
        public const string FileName = @"DUMP.txt";
        public const string FileNameAll = @"DUMPALL.txt";

        /// <summary>
        /// The "o" names form a second pair alongside FileName and FileNameAll.
        /// </summary>
        public const string FileNameNoHebRev = @"DUMPo.txt";
        public const string FileNameAllNoHebRev = @"DUMPALLo.txt";
    }

    // Names of Files for PinPad operations
    public class PPConst
    {
        public const string FileConfig = "Config";
        public const string FileCAKey = "CAKey";
        public const string FileBinTable = "BinTable";

        /// <summary>
        /// The returned order is Config, CAKey, BinTable. The same three constants are the FileName
        /// values of the PinPadConfig, PinPadCAKeys and PinPadBinRange registry entries.
        /// </summary>
        public static string[] GetPPConst()
        {
            return new string[] {FileConfig, FileCAKey, FileBinTable };
        }
    }

    public class OPENTRANConst
    {
        public const string FileName = @"OpenTran.txt";

        public const string LogFileName = "OpenTran.log";
        public const string LogDirectoryPath = "LOGS";
    }

    public class CheckTranConst
    {
        public const string LogFileName = "CheckTran.log";

        /// <summary>
        /// BadTran and TranBack carry a date-time pattern inside the file name, unlike TempTran.
        /// </summary>
        public const string BadTran = "BADyyyyMMddhhmmss.txt";
        public const string TempTran = "CheckTran.txt";
        public const string TranBack = "BADTranyyyyMMddhhmmss.bak";

        public const string LogDirectoryPath = "LOGS";

        public const string MsgBxCaption = "CheckTran";

    }

    public class StatViewConst
    {
        public const string LogFileName = "StatView.log";
        public const string LogDirectoryPath = "LOGS";
    }

    public class StatFixConst
    {
        public const string LogFileName = "StatFix.log";
        public const string LogDirectoryPath = "LOGS";

        public const string MsgBxCaption = "StatFix";
    }

}
#pragma warning restore 1591
