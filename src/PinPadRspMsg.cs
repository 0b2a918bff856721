/*
 * Splits a reply string into a 40-character hash at offset 10 and the parameter text after offset
 * 50; CreateIfMatch returns null for strings under 50 characters.
 */
namespace TransStructures
{
    public class PinPadRspMsg
    {
        public string DataHash = "";
        public string ParamData = "";
        public PinPadRspMsg(string data)
        {
            DataHash = data.Substring(10, 40);
            ParamData = data.Substring(50, data.Length - 50);
        }
        //get creat obj AppMsg matches 
        public static PinPadRspMsg CreateIfMatch(string data)
        {
            if (data.Length >= 50)
            {
                return new PinPadRspMsg(data);
            }
            return null;
        }
    }
}
