/*
 * Handles the I15 flow record. ProcessesData decodes a fixed 102-byte payload into a
 * ScaleDataForI15Flow and returns whatever follows it, and SendData builds a 6-byte reply that
 * echoes the flow number. GenerateSequenceNumber derives the number from the record's date, sell
 * type and flow number. InsertData passes the record to the database manager under the scale's
 * lowercased type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DralaRex.ScaleManager.ProcessesData.ScaleData;
using DralaRex.Utility;
using DralaRex.SequenceNumberManager;
using DralaRex.ScaleManager;


namespace DralaRex.I15
{
    /// <summary>
    /// The scale data processes class
    /// for I15 flow data.
    /// </summary>
    public class ProcessesScaleDataForI15Flow : AbstractProcessesScaleDataForI15
    {
        public ProcessesScaleDataForI15Flow(IGenerateSequenceNumber sequenceNumberManager, IDatabase databaseManager)
            : base(sequenceNumberManager, databaseManager)
        {
            base._scaleType = "I15".ToLower();
            // Type "0" is the same value that NewFormatTableForI15Flow uses for its I15Type.
            base.I15Type = "0".ToLower();
        }

        #region AbstractProcessesScaleData 成员

        public override bool ProcessesData(byte[] data, ref ScaleInfo scaleInfo, out IStruct dataStruct, out byte[] outdata)
        {
            try
            {
                // Only very short buffers are refused here; any payload shorter than 102 bytes
                // makes a later read throw, and the catch below turns that into false.
                if (data.Length < 3)
                {
                    dataStruct = null;
                    outdata = null;

                    return false;
                }

                ScaleDataForI15Flow sd = new ScaleDataForI15Flow();

                // Multi-byte fields are read with BitConverter and so follow the machine's byte
                // order; text fields are decoded with Encoding.Default, so every byte in the
                // field, including trailing ones, becomes part of the string.
                sd.FlowNr = BitConverter.ToUInt32(data, 0);
                sd.PluNo = BitConverter.ToUInt32(data, 4);
                sd.ArticalNo = Encoding.Default.GetString(data, 8, 13);
                sd.ArticalName = Encoding.Default.GetString(data, 21, 28);
                sd.Price = BitConverter.ToInt32(data, 50);
                sd.SpecialPrice = BitConverter.ToInt32(data, 54);
                sd.Weight = BitConverter.ToInt32(data, 58);
                sd.Amount = BitConverter.ToInt32(data, 62);
                sd.Piece = BitConverter.ToInt16(data, 66);

                sd.Day = data[68];
                sd.Month = data[69];
                sd.Year = data[70];
                sd.Hour = data[71];
                sd.Minute = data[72];
                sd.Second = data[73];

                sd.Seller = BitConverter.ToUInt16(data, 74);
                sd.ScaleNo = BitConverter.ToUInt16(data, 76);
                sd.SellType = BitConverter.ToUInt16(data, 78);

                sd.PluType = data[80];
                sd.PaperType = data[81];
                sd.Discount = data[82];
                sd.Payment = data[83];

                sd.VIPNr = BitConverter.ToUInt32(data, 84);
                sd.Dummy2 = Encoding.Default.GetString(data, 88, 14);

                // Bytes from offset 102 onward are passed back for the next stage; for example, a
                // 110-byte buffer leaves 8 bytes.
                outdata = new byte[data.Length - 102];
                for (int i = 0; i < outdata.Length; i++)
                {
                    outdata[i] = data[i + 102];
                }

                dataStruct = sd;
                return true;
            }
            catch(Exception)
            {
                dataStruct = null;
                outdata = null;

                return false;
            }
        }


        public override bool SendData(IStruct dataStruct, int dataLength, out byte[] outdata)
        {
            ScaleDataForI15Flow sd = (ScaleDataForI15Flow)dataStruct;

            // Bytes 0 to 3 carry FlowNr, byte 4 stays zero and byte 5 is set to 0x06; dataLength
            // is not used.
            outdata = new byte[6];

            BitConverter.GetBytes(sd.FlowNr).CopyTo(outdata, 0);

            outdata[5] = 0x06;

            return true;
        }


        public override string GenerateSequenceNumber(IScaleDataStruct scaleData, ScaleInfo scaleInfo)
        {
            SequenceNumberInfo sequenceNumberInfo = new SequenceNumberInfo();
            ScaleDataForI15Flow sd = (ScaleDataForI15Flow)scaleData;

            sequenceNumberInfo.ScaleInfo = scaleInfo;
            sequenceNumberInfo.SellType = sd.SellType;

            sequenceNumberInfo.DateTime = MTUtility.GetDateTime(sd.Year, sd.Month, sd.Day,
                sd.Hour, sd.Minute, sd.Second);

            // FlowNr is split into two 16-bit halves, so 0x00030005 gives RecNo 3 and SubRecNo 5.
            sequenceNumberInfo.RecNo = sd.FlowNr >> 16;
            sequenceNumberInfo.SubRecNo = sd.FlowNr & 0xffff;

            return _sequenceNumberManager.GenerateSequenceNumber(sequenceNumberInfo);
        }


        public override bool InsertData(IStruct recvData, string sequenceNumber, ScaleInfo scaleInfo, ref string display)
        {
            return _databaseManager.InsertData(recvData, sequenceNumber, scaleInfo.ScaleType.ToLower(), ref display);
        }

        #endregion
    }
}
