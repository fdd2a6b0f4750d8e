using System;
using System.Linq;
using System.Text;
using DralaRex.I15;
using DralaRex.SequenceNumberManager;
using DralaRex.Utility;
using Xunit;

namespace DralaRex.I15.Tests
{
    /// <summary>Records and frames as a scale sends them, and the plug-in as the host joins it.</summary>
    internal static class Build
    {
        public const string Name = "Granny Smith apples, loose 1";

        public static ScaleInfo Scale()
        {
            return new ScaleInfo { ScaleID = 1, StoreID = 7, ScaleType = "I15" };
        }

        /// <summary>A 102-byte record of 5 March 2024 09:07:03, FlowNr 0x00030002, selector at 0x53.</summary>
        public static byte[] Record(byte selector)
        {
            byte[] r = new byte[102];
            BitConverter.GetBytes(0x00030002u).CopyTo(r, 0);
            BitConverter.GetBytes(1234).CopyTo(r, 4);           // PluNo, or RealSum of a total
            Encoding.ASCII.GetBytes("2000001000008").CopyTo(r, 8);
            Encoding.ASCII.GetBytes(Name).CopyTo(r, 21);
            BitConverter.GetBytes(1250).CopyTo(r, 50);          // Price
            BitConverter.GetBytes(1100).CopyTo(r, 54);          // SpecialPrice
            BitConverter.GetBytes(500).CopyTo(r, 58);           // Weight
            BitConverter.GetBytes(550).CopyTo(r, 62);           // Amount
            BitConverter.GetBytes((short)1).CopyTo(r, 66);      // Piece
            new byte[] { 5, 3, 24, 9, 7, 3 }.CopyTo(r, 68);
            BitConverter.GetBytes((ushort)8).CopyTo(r, 74);     // Seller
            BitConverter.GetBytes((ushort)2).CopyTo(r, 76);     // ScaleNo
            BitConverter.GetBytes((ushort)1).CopyTo(r, 78);     // SellType
            r[82] = 4;                                          // Discount
            r[0x53] = selector;
            BitConverter.GetBytes(123456u).CopyTo(r, 84);       // VIPNr
            return r;
        }

        /// <summary>A frame of the given header length (15 or 16) around the payload, with its CRC.</summary>
        public static byte[] Frame(byte[] payload, int headerLength)
        {
            byte[] f = new byte[headerLength + payload.Length + 2];
            f[0] = 0x02;
            BitConverter.GetBytes((ushort)(f.Length - 9)).CopyTo(f, 1);
            BitConverter.GetBytes((ushort)0x0102).CopyTo(f, 3);  // PageNum
            BitConverter.GetBytes((ushort)0x0304).CopyTo(f, 5);  // Pagelength
            f[7] = 0x05;                                         // Cmdrsp
            BitConverter.GetBytes((ushort)0x0607).CopyTo(f, 8);  // Command
            BitConverter.GetBytes((ushort)0x0809).CopyTo(f, 10); // Control
            BitConverter.GetBytes((ushort)0x0123).CopyTo(f, 12); // Departno
            f[14] = 0x0a;                                        // Deviceno
            payload.CopyTo(f, headerLength);
            ushort crc = MTUtility.CalcCRC16(f.Skip(1).ToArray(), f.Length - 3);
            f[f.Length - 2] = (byte)(crc >> 8);
            f[f.Length - 1] = (byte)crc;
            return f;
        }

        public static ProcessesScaleDataForI15 Data(IDatabase database)
        {
            ApplicationSettings.Instance.AssemblyList["DralaRex.I15"] = typeof(ProcessesScaleDataForI15).Assembly;
            return new ProcessesScaleDataForI15(new SequenceNumberGenerator(), database);
        }

        public static IStruct Decode(ProcessesScaleDataForI15 data, byte[] record)
        {
            ScaleInfo scale = Scale();
            Assert.True(data.ProcessesData(record, ref scale, out IStruct decoded, out _));
            return decoded;
        }
    }

    public class DecodeTests
    {
        [Theory]
        [InlineData(15)]
        [InlineData(16)]
        public void FrameIsCheckedAndUnwrapped(int headerLength)
        {
            byte[] frame = Build.Frame(Build.Record(3), headerLength);
            ScaleInfo scale = Build.Scale();
            Assert.True(new ProcessesScaleHeaderForI15().ProcessesData(frame, ref scale, out IStruct header, out byte[] payload));
            ScaleHeaderForI15 h = (ScaleHeaderForI15)header;
            Assert.Equal(frame.Length - 9, h.TotalLength);
            Assert.Equal(0x0123, h.Departno);
            Assert.Equal(0x0a, h.Deviceno);
            Assert.Equal(frame.Skip(headerLength).ToArray(), payload);
        }

        [Fact]
        public void BrokenFramesAreRefused()
        {
            ProcessesScaleHeaderForI15 header = new ProcessesScaleHeaderForI15();
            ScaleInfo scale = Build.Scale();
            byte[] frame = Build.Frame(Build.Record(3), 15);
            frame[20] ^= 1;
            Assert.False(header.ProcessesData(frame, ref scale, out _, out _));
            frame = Build.Frame(Build.Record(3), 15);
            Assert.False(header.ProcessesData(frame.Take(frame.Length - 1).ToArray(), ref scale, out _, out _));
        }

        [Theory]
        [InlineData(15)]
        [InlineData(16)]
        public void ReplyHeaderHasTheFrameOffsets(int headerLength)
        {
            byte[] frame = Build.Frame(Build.Record(3), headerLength);
            ProcessesScaleHeaderForI15 header = new ProcessesScaleHeaderForI15();
            ScaleInfo scale = Build.Scale();
            Assert.True(header.ProcessesData(frame, ref scale, out IStruct decoded, out _));
            Assert.True(header.SendData(decoded, 6, out byte[] reply));
            Assert.Equal(headerLength, reply.Length);
            Assert.Equal(frame[0], reply[0]);
            Assert.Equal(6 + 15, BitConverter.ToUInt16(reply, 1));
            Assert.Equal(frame.Skip(3).Take(12).ToArray(), reply.Skip(3).Take(12).ToArray());
        }

        [Fact]
        public void SingleItemIsDecodedAndAcknowledged()
        {
            ProcessesScaleHeaderForI15 header = new ProcessesScaleHeaderForI15();
            ScaleInfo scale = Build.Scale();
            Assert.True(header.ProcessesData(Build.Frame(Build.Record(3), 15), ref scale, out _, out byte[] payload));
            ProcessesScaleDataForI15 data = Build.Data(null);
            Assert.True(data.ProcessesData(payload, ref scale, out IStruct decoded, out byte[] rest));
            Assert.Equal(2, rest.Length);
            ScaleDataForI15Flow item = (ScaleDataForI15Flow)decoded;
            Assert.Equal(1250, item.Price);
            Assert.Equal(Build.Name, item.ArticalName);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 7, 3), MTUtility.GetDateTime(item.Year, item.Month, item.Day, item.Hour, item.Minute, item.Second));
            Assert.Equal(123456u, item.VIPNr);
            Assert.True(data.SendData(decoded, 0, out byte[] ack));
            Assert.Equal(new byte[] { 2, 0, 3, 0, 0, 6 }, ack);
        }

        [Fact]
        public void ReceiptTotalIsDecodedAndAcknowledged()
        {
            ProcessesScaleHeaderForI15 header = new ProcessesScaleHeaderForI15();
            ScaleInfo scale = Build.Scale();
            Assert.True(header.ProcessesData(Build.Frame(Build.Record(1), 16), ref scale, out _, out byte[] payload));
            ProcessesScaleDataForI15 data = Build.Data(null);
            Assert.True(data.ProcessesData(payload, ref scale, out IStruct decoded, out _));
            ScaleDataForI15Total total = (ScaleDataForI15Total)decoded;
            Assert.Equal(1234, total.RealSum);
            Assert.Equal(550, total.Amount);
            Assert.Equal(new DateTime(2024, 3, 5, 9, 7, 3), MTUtility.GetDateTime(total.Year, total.Month, total.Day, total.Hour, total.Minute, total.Second));
            Assert.Equal(123456u, total.VIPNr);
            Assert.True(data.SendData(decoded, 0, out byte[] ack));
            Assert.Equal(new byte[] { 2, 0, 3, 0, 0, 6 }, ack);
        }

        [Theory]
        [InlineData(1, "1")]
        [InlineData(51, "1")]
        [InlineData(3, "0")]
        [InlineData(52, "0")]
        public void SelectorChoosesTheRecord(byte selector, string i15Type)
        {
            IStruct decoded = Build.Decode(Build.Data(null), Build.Record(selector));
            Assert.Equal(i15Type, ((IScaleDataStructForI15)decoded).I15Type);
        }

        [Fact]
        public void RecordWithoutSelectorIsRefused()
        {
            ScaleInfo scale = Build.Scale();
            Assert.False(Build.Data(null).ProcessesData(new byte[0x53], ref scale, out _, out _));
        }

        [Fact]
        public void SequenceNumberComesFromTheGenerator()
        {
            ProcessesScaleDataForI15 data = Build.Data(null);
            IStruct item = Build.Decode(data, Build.Record(3));
            Assert.Equal("0012024030509070310000300002", data.GenerateSequenceNumber((IScaleDataStruct)item, Build.Scale()));
            IStruct total = Build.Decode(data, Build.Record(1));
            Assert.Equal("0012024030509070300000300002", data.GenerateSequenceNumber((IScaleDataStruct)total, Build.Scale()));
        }
    }
}
