using System;

namespace TransStructures
{
    /// <summary>
    /// Future Manikp
    /// </summary>
    public class TransBatchFutureManpik
    {
        public int Manpik;
        public DateTime TkefimFutureManpikDate;
        // send to batch - the hour is 0:0
        public override string ToString()
        {
            // Fixed 10 characters: Manpik as 2 digits, then the date as yyyyMMdd. For example
            // Manpik 3 on 2012-06-23 gives "0320120623". A Manpik above 99 would lengthen the
            // record.
            return Manpik.ToString().PadLeft(2, '0') + MsgUtils.DateTimeToString(TkefimFutureManpikDate, "yyyyMMdd");
        }
    }
}
