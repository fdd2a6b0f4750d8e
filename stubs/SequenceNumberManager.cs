// Stand-in for the host program's library: the sequence number generator.
namespace DralaRex.SequenceNumberManager
{
    using System;
    using DralaRex.Utility;

    public interface IGenerateSequenceNumber
    {
        string GenerateSequenceNumber(SequenceNumberInfo info);
    }

    public class SequenceNumberInfo
    {
        public ScaleInfo ScaleInfo { get; set; }
        public int SellType { get; set; }
        public DateTime DateTime { get; set; }
        public ulong RecNo { get; set; }
        public ulong SubRecNo { get; set; }
    }

    public class SequenceNumberGenerator : IGenerateSequenceNumber
    {
        /// <summary>
        /// ScaleID (3 digits), yyyyMMddHHmmss, SellType, RecNo (5 digits) and SubRecNo (5 digits), joined.
        /// </summary>
        public string GenerateSequenceNumber(SequenceNumberInfo info)
        {
            return info.ScaleInfo.ScaleID.ToString("D3") + info.DateTime.ToString("yyyyMMddHHmmss")
                + info.SellType + info.RecNo.ToString("D5") + info.SubRecNo.ToString("D5");
        }
    }
}
