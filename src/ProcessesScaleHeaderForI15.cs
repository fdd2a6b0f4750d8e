/*
 * Parses and rebuilds the frame header for I15 messages. ProcessesData checks the length field and
 * a CRC16 over the frame, copies the header fields into a ScaleHeaderForI15 and returns the bytes
 * after the header. SendData writes a reply header with the same layout. The header length chosen
 * while parsing is kept in the instance and reused by SendData, so a reply must be built by the
 * instance that parsed the request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DralaRex.Utility;
using DralaRex.ScaleManager;
using DralaRex.ScaleManager.ProcessesData.ScaleHeader;


namespace DralaRex.I15
{
    public class ProcessesScaleHeaderForI15 : AbstractProcessesScaleHeader
    {
        /// <summary>
        /// This holds 15 or 16, as set by the last ProcessesData call, and is 15 until the first
        /// call.
        /// </summary>
        private int _headerLength = 15;


        public ProcessesScaleHeaderForI15()
        {
            _scaleType = "I15".ToLower();
        }
        #region IScaleHeader 成员

        public override bool ProcessesData(byte[] data, ref ScaleInfo scaleInfo, out IStruct dataStruct, out byte[] outdata)
        {
            dataStruct = null;
            outdata = null;


            try
            {
                if (data.Length < 3)
                {
                    dataStruct = null;
                    outdata = null;

                    return false;
                }

                ushort totalLength = BitConverter.ToUInt16(data, 1);

                // The buffer must hold the length field's count plus 9 more bytes, so a
                // TotalLength of 100 needs at least 109 bytes.
                if (data.Length < totalLength + 9)
                {
                    dataStruct = null;
                    outdata = null;

                    return false;
                }

                // CRC验证用的数组包含起始字节，Length Field的两个字节，标志应该-3
                byte[] crcData = new byte[data.Length - 3];
                // crcData covers bytes 1 through Length-3, leaving out the start byte and the last
                // two bytes.
                for (int i = 0; i < crcData.Length; i++)
                {
                    crcData[i] = data[i + 1];
                }

                // The two check bytes are read at TotalLength+7 and TotalLength+8, so for a
                // 109-byte buffer with TotalLength 100 they are the last two bytes, which the CRC
                // range leaves out.
                ushort crc = MTUtility.CalcCRC16(crcData, crcData.Length);

                byte[] crcCheck = BitConverter.GetBytes(crc);

                // 高位在前低位在后
                if (crcCheck[1] != data[totalLength + 7] || crcCheck[0] != data[totalLength + 8])
                {
                    dataStruct = null;
                    outdata = null;

                    return false;
                }

                ScaleHeaderForI15 sh = new ScaleHeaderForI15();

                sh.START = data[0];
                sh.TotalLength = totalLength;
                sh.PageNum = BitConverter.ToUInt16(data, 3);
                sh.Pagelength = BitConverter.ToUInt16(data, 5);
                sh.Cmdrsp = data[7];
                sh.Command = BitConverter.ToUInt16(data, 8);
                sh.Control = BitConverter.ToUInt16(data, 10);
                sh.Departno = BitConverter.ToUInt16(data, 12);
                sh.Deviceno = data[14];
                
                // An even buffer length is taken to mean a 16-byte header with a one-byte Dummy
                // field, and an odd length means a 15-byte header. The returned bytes run from the
                // end of the header to the end of the buffer, check bytes included.
                if (data.Length % 2 == 0)
                {
                    _headerLength = 16;
                    sh.Dummy = data[15];

                    outdata = new byte[data.Length - 16];
                    for (int i = 0; i < outdata.Length; i++)
                    {
                        outdata[i] = data[i + 16];
                    }
                }
                else
                {
                    _headerLength = 15;
                    outdata = new byte[data.Length - 15];
                    for (int i = 0; i < outdata.Length; i++)
                    {
                        outdata[i] = data[i + 15];
                    }
                }
                
                dataStruct = sh;

                return true;
            }
            catch (Exception)
            {
                dataStruct = null;
                outdata = null;

                return false;
            }
        }

        public override bool SendData(IStruct dataStruct, int dataLength, out byte[] outdata)
        {
            ScaleHeaderForI15 sh = (ScaleHeaderForI15)dataStruct;

            // With a 16-byte header, byte 15 is left zero because Dummy is not written back.
            outdata = new byte[_headerLength];
            outdata[0] = sh.START;
            // Each field is written at the offset ProcessesData reads it from. Reply length is
            // payload plus 15, from byte 1; the int gives 4 bytes, so bytes 3..4 are then
            // overwritten by PageNum.
            BitConverter.GetBytes(dataLength + 15).CopyTo(outdata, 1);
            BitConverter.GetBytes(sh.PageNum).CopyTo(outdata, 3);
            BitConverter.GetBytes(sh.Pagelength).CopyTo(outdata, 5);
            outdata[7] = sh.Cmdrsp;
            BitConverter.GetBytes(sh.Command).CopyTo(outdata, 8);
            BitConverter.GetBytes(sh.Control).CopyTo(outdata, 10);
            BitConverter.GetBytes(sh.Departno).CopyTo(outdata, 12);
            outdata[14] = sh.Deviceno;

            return true;
        }
        #endregion
    }
}
