using TransStructures;
using Xunit;

namespace TransStructures.Tests
{
    public class HeaderTests
    {
        [Fact]
        public void TransportHeaderWritesAndReadsBack()
        {
            TransHdr hdr = new TransHdr(1600, 7) { BodyLength = 43, ReplyID = 9 };
            string s = hdr.ToString();
            Assert.Equal("PP|0002|001600|000043|000000|00|000007|000009|", s);
            Assert.True(TransHdr.IsMatch(s));
        }
    }
}
