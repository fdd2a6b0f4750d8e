/*
 * Turns binary records from I15 scales into structs, sequence numbers and database rows.
 * ProcessesScaleDataForI15 finds concrete handlers by reflection and keys them by their I15Type:
 * "0" for item (flow) records and "1" for total records. ProcessesData reads a selector byte and
 * stores the chosen key in a field. The later GenerateSequenceNumber, InsertData and SendData
 * calls use that key, so they act on whatever the most recent ProcessesData chose. The table
 * classes write a decoded record into the shared "tradeinfo_i15" table. They skip sequence numbers
 * that are already stored and reopen the connection after any exception.
 */
namespace DralaRex.I15
{
    using MT.Framework.LogManager;
    using DralaRex.SequenceNumberManager;
    using DralaRex.ScaleManager;
    using DralaRex.ScaleManager.ProcessesData.ScaleData;
    using DralaRex.Utility;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// I15Type is the key that ProcessesScaleDataForI15 uses to pick a handler, so each
    /// implementing struct returns a fixed string.
    /// </summary>
    public interface IScaleDataStructForI15 : IScaleDataStruct, IStruct
    {
        string I15Type { get; }
    }

    public struct ScaleHeaderForI15 : IScaleHeaderStruct, IStruct
    {
        public byte START;
        public ushort TotalLength;
        public ushort PageNum;
        public ushort Pagelength;
        public byte Cmdrsp;
        public ushort Command;
        public ushort Control;
        public ushort Departno;
        public byte Deviceno;
        public byte Dummy;
    }

    /// <summary>
    /// Decoded item (flow) record; OldFormatTableForI15Flow casts the ScaleDataStruct of a
    /// DataStruct to this type, so the cast fails for any other struct.
    /// </summary>
    public struct ScaleDataForI15Flow : IScaleDataStructForI15
    {
        public uint FlowNr;
        public uint PluNo;
        public string ArticalNo;
        public string ArticalName;
        public int Price;
        public int SpecialPrice;
        public int Weight;
        public int Amount;
        public short Piece;
        public byte Day;
        public byte Month;
        public byte Year;
        public byte Hour;
        public byte Minute;
        public byte Second;
        public ushort Seller;
        public ushort ScaleNo;
        public ushort SellType;
        public byte PluType;
        public byte PaperType;
        public byte Discount;
        public byte Payment;
        public uint VIPNr;
        public string Dummy2;

        public string I15Type
        {
            // "0" matches the dispatcher's key for any selector that does not choose the total
            // handler.
            get { return "0"; }
        }
    }

    /// <summary>
    /// Decoded total record, filled field by field at fixed byte offsets by
    /// ProcessesScaleDataForI15Total.ProcessesData.
    /// </summary>
    public struct ScaleDataForI15Total : IScaleDataStructForI15
    {
        public uint FlowNr;
        public int RealSum;
        public string CardNo;
        public int SubNoCashSum1;
        public int SubNoCashSum2;
        public int SubNoCashSum3;
        public int SubNoCashSum4;
        public int SubNoCashSum5;
        public int SubNoCashSum6;
        public int SubNoCashSum7;
        public int SubNoCashSum8;
        public int TotDisSum;
        public int NoCashSum;
        public int CashSum;
        public int Amount;
        public short RoundAmount;
        public byte Day;
        public byte Month;
        public byte Year;
        public byte Hour;
        public byte Minute;
        public byte Second;
        public ushort Seller;
        public ushort ScaleNo;
        public ushort Flag;
        public byte NoCashSumFlag;
        public byte Dummy1;
        public byte Discount;
        public byte Payment;
        public uint VIPNr;
        public int VipTotalDot;
        public int VipVoidDot;
        public short Reserved2;
        public int Reserved3;

        public string I15Type
        {
            // "1" matches ProcessesScaleDataForI15Total.I15Type and the dispatcher key for total
            // records.
            get { return "1"; }
        }
    }

    public class OldFormatTableForI15Flow : AbstractOldFormatTableForI15
    {
        public OldFormatTableForI15Flow(IDBConnection dbConnection) : base(dbConnection)
        {
            // The flow and total table classes both write to this same lowercased table name and
            // differ only in _i15Type and the columns they set.
            this._tableName = "TradeInfo_i15".ToLower();
            this._scaleType = "I15".ToLower();
            this._i15Type = "0".ToLower();
            this._dbConnection = dbConnection;
            // The adapter is fetched once here; if the connection returns null, every InsertData
            // call returns false without touching the database.
            this._dbDataAdapter = this.GetDbDataAdapter();
        }

        public override bool InsertData(IStruct recvData, string sequenceNumber, ref string display)
        {
            if (this._dbDataAdapter == null)
            {
                return false;
            }
            try
            {
                // A row whose c_flow_no already equals this sequence number counts as success, so
                // a resent record is not inserted twice; display is left unchanged in that case.
                if (this._dbConnection.RepeatCheck(this._tableName, "c_flow_no", sequenceNumber))
                {
                    return true;
                }
                OldFormatDataSet.TradeInfo_i15DataTable dataTable = new OldFormatDataSet.TradeInfo_i15DataTable();
                this._dbDataAdapter.Fill(0, 0, dataTable);
                DataStruct dataStruct = (DataStruct)recvData;
                ScaleInfo scaleInfo = dataStruct.ScaleInfo;
                ScaleDataForI15Flow scaleData = (ScaleDataForI15Flow)dataStruct.ScaleDataStruct;
                OldFormatDataSet.TradeInfo_i15Row row = dataTable.NewTradeInfo_i15Row();
                row.c_flow_no = sequenceNumber;
                // The six byte fields are combined by MTUtility.GetDateTime; the date and time
                // strings below have no zero padding, so 9:05:03 is stored as "9:5:3".
                DateTime time = MTUtility.GetDateTime(scaleData.Year, scaleData.Month, scaleData.Day, scaleData.Hour, scaleData.Minute, scaleData.Second);
                row.c_date = time.Year + "-" + time.Month + "-" + time.Day;
                row.c_time = time.Hour + ":" + time.Minute + ":" + time.Second;
                row.c_scale_no = scaleInfo.ScaleID;
                row.c_plu_no = (int)scaleData.PluNo;
                // The name is cut to 0x1c (28) characters and the article number to 13 characters;
                // shorter strings pass through unchanged.
                row.c_article_name = (scaleData.ArticalName.Length > 0x1c) ? scaleData.ArticalName.Substring(0, 0x1c) : scaleData.ArticalName;
                row.c_article_no = (scaleData.ArticalNo.Length > 13) ? scaleData.ArticalNo.Substring(0, 13) : scaleData.ArticalNo;
                row.c_weight = scaleData.Weight;
                row.c_quantity = scaleData.Piece;
                // Integer prices are scaled by the configured decimal places; SpecialPrice 1250
                // with DecimalPlaces 2 gives 12.5. The unit price column takes SpecialPrice, and
                // the old price column takes Price.
                row.c_unit_price = scaleData.SpecialPrice / Math.Pow(10.0, ApplicationSettings.Instance.AppSettings.DecimalPlaces);
                row.c_old_price = scaleData.Price / Math.Pow(10.0, ApplicationSettings.Instance.AppSettings.DecimalPlaces);
                row.c_total_price = scaleData.Amount / Math.Pow(10.0, ApplicationSettings.Instance.AppSettings.DecimalPlaces);
                row.c_operator_no = scaleData.Seller;
                row.c_sell_type = scaleData.SellType;
                row.c_plu_type = scaleData.PluType;
                row.c_paper_type = scaleData.PaperType;
                row.c_oper_type = scaleData.Discount;
                // VIPNr is a uint, so in an unchecked context values above int.MaxValue become
                // negative after this cast.
                row.c_to_shop_no = (int)scaleData.VIPNr;
                row.c_hash = dataStruct.Hash;
                row.c_flag = 0;
                dataTable.AddTradeInfo_i15Row(row);
                MTLogger.WriteLog("Start Insert DB：" + sequenceNumber, LogLevel.Debug);
                // Update returns the number of rows written; anything above zero is then confirmed
                // by reading the sequence number back.
                if (this._dbDataAdapter.Update(dataTable) > 0)
                {
                    MTLogger.WriteLog("End Insert DB Success：" + sequenceNumber, LogLevel.Debug);
                    if (this._dbConnection.RepeatCheck(this._tableName, "c_flow_no", sequenceNumber))
                    {
                        display = "";
                        // display becomes every insert parameter value followed by a comma, so
                        // three values a, b, c give "a,b,c,".
                        foreach (DbParameter param in this._dbDataAdapter.InsertCommand.Parameters)
                        {
                            display = display + Convert.ToString(param.Value) + ",";
                        }
                        // The insert command, whose parameters still hold this row's values, goes
                        // to the base class's CSV writer under the "I15Flow" label.
                        base.WriteCSV("I15Flow", this._dbDataAdapter.InsertCommand);
                        return true;
                    }
                    // Update reported a written row, but the sequence number could not be found
                    // afterwards, so the insert is reported as failed.
                    display = "select SequenceNumber Error " + sequenceNumber;
                    MTLogger.WriteLog("Error " + display, LogLevel.Warning);
                    return false;
                }
                // Update wrote no rows; the command text and the parameter values are logged at
                // error level for diagnosis.
                display = "";
                foreach (DbParameter param in this._dbDataAdapter.InsertCommand.Parameters)
                {
                    display = display + Convert.ToString(param.Value) + ",";
                }
                MTLogger.WriteLog("Error " + this._dbDataAdapter.InsertCommand.CommandText, LogLevel.Error);
                MTLogger.WriteLog("Error " + display, LogLevel.Error);
                MTLogger.WriteLog("End Insert DB Fail：" + sequenceNumber, LogLevel.Debug);
                return false;
            }
            catch (Exception ex)
            {
                // On any exception the connection is marked closed, closed and reopened, so the
                // next insert starts on a fresh connection; this call still returns false with the
                // exception message in display.
                display = ex.Message;
                MTLogger.WriteLog(ex.Message, ex, LogLevel.Debug);
                this._dbConnection.State = ConnectionState.Closed;
                this._dbConnection.ConnectionClose();
                MTLogger.WriteLog("Connection ReOpening", LogLevel.Debug);
                this._dbConnection.ConnectionOpen();
                MTLogger.WriteLog("Connection ReOpened", LogLevel.Debug);
                return false;
            }
        }

        protected override DbDataAdapter GetDbDataAdapter()
        {
            // The connection builds the adapter for the table name set in the constructor, so
            // _tableName must be assigned before this is called.
            return this._dbConnection.GetDbDataAdapter(this._tableName);
        }
    }

    /// <summary>
    /// Writes total records into the same table as flow records, filling only the columns a total
    /// provides.
    /// </summary>
    public class OldFormatTableForI15Total : AbstractOldFormatTableForI15
    {
        public OldFormatTableForI15Total(IDBConnection dbConnection) : base(dbConnection)
        {
            this._tableName = "TradeInfo_i15".ToLower();
            this._scaleType = "I15".ToLower();
            this._i15Type = "1".ToLower();
            this._dbConnection = dbConnection;
            this._dbDataAdapter = this.GetDbDataAdapter();
        }

        public override bool InsertData(IStruct recvData, string sequenceNumber, ref string display)
        {
            if (this._dbDataAdapter == null)
            {
                return false;
            }
            try
            {
                if (this._dbConnection.RepeatCheck(this._tableName, "c_flow_no", sequenceNumber))
                {
                    return true;
                }
                OldFormatDataSet.TradeInfo_i15DataTable dataTable = new OldFormatDataSet.TradeInfo_i15DataTable();
                this._dbDataAdapter.Fill(0, 0, dataTable);
                DataStruct dataStruct = (DataStruct)recvData;
                ScaleInfo scaleInfo = dataStruct.ScaleInfo;
                ScaleDataForI15Total scaleData = (ScaleDataForI15Total)dataStruct.ScaleDataStruct;
                OldFormatDataSet.TradeInfo_i15Row row = dataTable.NewTradeInfo_i15Row();
                row.c_flow_no = sequenceNumber;
                DateTime time = MTUtility.GetDateTime(scaleData.Year, scaleData.Month, scaleData.Day, scaleData.Hour, scaleData.Minute, scaleData.Second);
                row.c_date = time.Year + "-" + time.Month + "-" + time.Day;
                row.c_time = time.Hour + ":" + time.Minute + ":" + time.Second;
                row.c_scale_no = scaleInfo.ScaleID;
                // The total's RealSum is stored in c_plu_no. The article columns are blank, and
                // weight, quantity and unit prices are not set on this row.
                row.c_plu_no = scaleData.RealSum;
                row.c_article_name = "";
                row.c_article_no = "";
                row.c_total_price = scaleData.Amount / Math.Pow(10.0, ApplicationSettings.Instance.AppSettings.DecimalPlaces);
                row.c_operator_no = scaleData.Seller;
                row.c_oper_type = scaleData.Discount;
                row.c_to_shop_no = (int)scaleData.VIPNr;
                row.c_hash = dataStruct.Hash;
                row.c_flag = 0;
                dataTable.AddTradeInfo_i15Row(row);
                MTLogger.WriteLog("Start Insert DB：" + sequenceNumber, LogLevel.Debug);
                if (this._dbDataAdapter.Update(dataTable) > 0)
                {
                    MTLogger.WriteLog("End Insert DB Success：" + sequenceNumber, LogLevel.Debug);
                    if (this._dbConnection.RepeatCheck(this._tableName, "c_flow_no", sequenceNumber))
                    {
                        display = "";
                        foreach (DbParameter param in this._dbDataAdapter.InsertCommand.Parameters)
                        {
                            display = display + Convert.ToString(param.Value) + ",";
                        }
                        // Same confirm-then-export path as the flow insert, labelled "I15Total".
                        base.WriteCSV("I15Total", this._dbDataAdapter.InsertCommand);
                        return true;
                    }
                    display = "select SequenceNumber Error " + sequenceNumber;
                    MTLogger.WriteLog("Error " + display, LogLevel.Warning);
                    return false;
                }
                display = "";
                foreach (DbParameter param in this._dbDataAdapter.InsertCommand.Parameters)
                {
                    display = display + Convert.ToString(param.Value) + ",";
                }
                MTLogger.WriteLog("Error " + this._dbDataAdapter.InsertCommand.CommandText, LogLevel.Error);
                MTLogger.WriteLog("Error " + display, LogLevel.Error);
                MTLogger.WriteLog("End Insert DB Fail：" + sequenceNumber, LogLevel.Debug);
                return false;
            }
            catch (Exception ex)
            {
                // Same recovery as the flow insert: the exception message is returned, the
                // connection is reset and the call returns false.
                display = ex.Message;
                MTLogger.WriteLog(ex.Message, ex, LogLevel.Debug);
                this._dbConnection.State = ConnectionState.Closed;
                this._dbConnection.ConnectionClose();
                MTLogger.WriteLog("Connection ReOpening", LogLevel.Debug);
                this._dbConnection.ConnectionOpen();
                MTLogger.WriteLog("Connection ReOpened", LogLevel.Debug);
                return false;
            }
        }

        protected override DbDataAdapter GetDbDataAdapter()
        {
            return this._dbConnection.GetDbDataAdapter(this._tableName);
        }
    }

    /// <summary>
    /// Front handler for I15 scales; it picks a type-specific handler per record and forwards every
    /// call to it.
    /// </summary>
    public class ProcessesScaleDataForI15 : AbstractProcessesScaleData
    {
        /// <summary>
        /// Maps lowercased I15Type to one handler instance built in the constructor.
        /// </summary>
        private Dictionary<string, AbstractProcessesScaleDataForI15> _i15TypeList;
        /// <summary>
        /// Key chosen by the last ProcessesData call; the other three overrides read it instead of
        /// inspecting their own arguments.
        /// </summary>
        private string _i15Type;

        public ProcessesScaleDataForI15(IGenerateSequenceNumber sequenceNumberManager, IDatabase databaseManager) : base(sequenceNumberManager, databaseManager)
        {
            this._scaleType = "I15".ToLower();
            this._i15TypeList = new Dictionary<string, AbstractProcessesScaleDataForI15>();
            // Every loaded assembly is scanned for non-abstract classes whose direct base is
            // AbstractProcessesScaleDataForI15; deeper subclasses are not picked up.
            foreach (Assembly assembly in ApplicationSettings.Instance.AssemblyList.Values)
            {
				Type[] types = assembly.GetTypes();
				var args = new object[2];
				for (int j = 0; j < types.Length; j++)
				{
					if (types[j].IsClass && !types[j].IsAbstract && (types[j].BaseType == typeof(AbstractProcessesScaleDataForI15)))
					{
						args[0] = this._sequenceNumberManager;
						args[1] = this._databaseManager;
						// Each handler is built through the constructor that takes (sequence
						// number manager, database manager), so every handler must declare one.
						AbstractProcessesScaleDataForI15 instance = (AbstractProcessesScaleDataForI15)Assembly.Load(types[j].Assembly.FullName).CreateInstance(types[j].FullName, false, BindingFlags.Default, null, args, null, null);
						// If two handlers report the same I15Type, the first one found is kept and
						// later ones are dropped.
						if (!this._i15TypeList.ContainsKey(instance.I15Type.ToLower()))
						{
							this._i15TypeList.Add(instance.I15Type.ToLower(), instance);
						}
					}
				}
            }
        }

        public override string GenerateSequenceNumber(IScaleDataStruct scaleData, ScaleInfo scaleInfo)
        {
            // With no handler for the current key, an empty sequence number is returned.
            if (!this._i15TypeList.ContainsKey(this._i15Type))
            {
                return "";
            }
            return this._i15TypeList[this._i15Type].GenerateSequenceNumber(scaleData, scaleInfo);
        }

        public override bool InsertData(IStruct recvData, string sequenceNumber, ScaleInfo scaleInfo, ref string display)
        {
            if (!this._i15TypeList.ContainsKey(this._i15Type))
            {
                return false;
            }
            return this._i15TypeList[this._i15Type].InsertData(recvData, sequenceNumber, scaleInfo, ref display);
        }

        public override bool ProcessesData(byte[] data, ref ScaleInfo scaleInfo, out IStruct dataStruct, out byte[] outdata)
        {
            // The selector sits at offset 0x53 (83), so input of 83 bytes or fewer is rejected
            // before any handler runs.
            if (data.Length <= 0x53)
            {
                dataStruct = null;
                outdata = null;
                return false;
            }
            // In a total record, this offset is the byte that ProcessesScaleDataForI15Total
            // decodes as Payment.
            int selector = data[0x53];
            // Selectors below 50 choose totals only when equal to 1. From 50 up, odd selectors
            // choose totals and even ones choose flows. For example 1 gives "1", 3 gives "0", 51
            // gives "1" and 52 gives "0".
            if (selector < 50)
            {
                this._i15Type = (selector == 1) ? "1" : "0";
            }
            else
            {
                this._i15Type = ((selector % 2) != 0) ? "1" : "0";
            }
            // If no handler was found for the chosen key, the record is rejected, but _i15Type
            // keeps the new key for later calls.
            if (!this._i15TypeList.ContainsKey(this._i15Type))
            {
                dataStruct = null;
                outdata = null;
                return false;
            }
            return this._i15TypeList[this._i15Type].ProcessesData(data, ref scaleInfo, out dataStruct, out outdata);
        }

        /// <summary>
        /// The reply is built by the handler chosen for the most recent record, not from the type
        /// of dataStruct.
        /// </summary>
        public override bool SendData(IStruct dataStruct, int dataLength, out byte[] outdata)
        {
            if (!this._i15TypeList.ContainsKey(this._i15Type))
            {
                outdata = null;
                return false;
            }
            return this._i15TypeList[this._i15Type].SendData(dataStruct, dataLength, out outdata);
        }
    }

    /// <summary>
    /// Decodes, acknowledges, numbers and stores total records; the dispatcher selects it by its
    /// I15Type of "1".
    /// </summary>
    public class ProcessesScaleDataForI15Total : AbstractProcessesScaleDataForI15
    {
        public ProcessesScaleDataForI15Total(IGenerateSequenceNumber sequenceNumberManager, IDatabase databaseManager) : base(sequenceNumberManager, databaseManager)
        {
            this._scaleType = "I15".ToLower();
            this.I15Type = "1".ToLower();
        }

        public override bool ProcessesData(byte[] data, ref ScaleInfo scaleInfo, out IStruct dataStruct, out byte[] outdata)
        {
            try
            {
                // The length test only requires 3 bytes, but decoding reads up to offset 0x66
                // (102). Any shorter array makes BitConverter or the indexer throw, and the catch
                // below turns that into false.
                if (data.Length >= 3)
                {
                    ScaleDataForI15Total total = new ScaleDataForI15Total();
                    // Multi-byte fields are read with BitConverter, so they use the host's byte
                    // order.
                    total.FlowNr = BitConverter.ToUInt32(data, 0);
                    total.RealSum = BitConverter.ToInt32(data, 4);
                    // CardNo is 10 raw bytes decoded with the system default encoding, so any
                    // padding bytes stay in the string.
                    total.CardNo = Encoding.Default.GetString(data, 8, 10);
                    total.SubNoCashSum1 = BitConverter.ToInt32(data, 0x12);
                    total.SubNoCashSum2 = BitConverter.ToInt32(data, 0x16);
                    total.SubNoCashSum3 = BitConverter.ToInt32(data, 0x1a);
                    total.SubNoCashSum4 = BitConverter.ToInt32(data, 30);
                    total.SubNoCashSum5 = BitConverter.ToInt32(data, 0x22);
                    total.SubNoCashSum6 = BitConverter.ToInt32(data, 0x26);
                    total.SubNoCashSum7 = BitConverter.ToInt32(data, 0x2a);
                    total.SubNoCashSum8 = BitConverter.ToInt32(data, 0x2e);
                    total.TotDisSum = BitConverter.ToInt32(data, 50);
                    total.NoCashSum = BitConverter.ToInt32(data, 0x36);
                    total.CashSum = BitConverter.ToInt32(data, 0x3a);
                    total.Amount = BitConverter.ToInt32(data, 0x3e);
                    total.RoundAmount = BitConverter.ToInt16(data, 0x42);
                    total.Day = data[0x44];
                    total.Month = data[0x45];
                    total.Year = data[70];
                    total.Hour = data[0x47];
                    total.Minute = data[0x48];
                    total.Second = data[0x49];
                    total.Seller = BitConverter.ToUInt16(data, 0x4a);
                    total.ScaleNo = BitConverter.ToUInt16(data, 0x4c);
                    total.Flag = BitConverter.ToUInt16(data, 0x4e);
                    total.NoCashSumFlag = data[80];
                    total.Dummy1 = data[0x51];
                    total.Discount = data[0x52];
                    total.Payment = data[0x53];
                    total.VIPNr = BitConverter.ToUInt32(data, 0x54);
                    total.VipTotalDot = BitConverter.ToInt32(data, 0x58);
                    total.VipVoidDot = BitConverter.ToInt32(data, 0x5c);
                    total.Reserved2 = BitConverter.ToInt16(data, 0x60);
                    total.Reserved3 = BitConverter.ToInt32(data, 0x62);
                    // A total record takes 0x66 (102) bytes, and whatever follows is returned as
                    // outdata; a 150-byte input leaves 48 bytes.
                    outdata = new byte[data.Length - 0x66];
                    for (int i = 0; i < outdata.Length; i++)
                    {
                        outdata[i] = data[i + 0x66];
                    }
                    dataStruct = total;
                    return true;
                }
                dataStruct = null;
                outdata = null;
                return false;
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
            // The acknowledgement is 6 bytes: the first four hold FlowNr in host byte order, byte
            // 4 stays 0 and byte 5 is set to 6.
            ScaleDataForI15Total total = (ScaleDataForI15Total)dataStruct;
            outdata = new byte[6];
            BitConverter.GetBytes(total.FlowNr).CopyTo(outdata, 0);
            outdata[5] = 6;
            return true;
        }

        public override string GenerateSequenceNumber(IScaleDataStruct scaleData, ScaleInfo scaleInfo)
        {
            SequenceNumberInfo sequenceNumberInfo = new SequenceNumberInfo();
            ScaleDataForI15Total total = (ScaleDataForI15Total)scaleData;
            sequenceNumberInfo.ScaleInfo = scaleInfo;
            sequenceNumberInfo.SellType = 0;
            sequenceNumberInfo.DateTime = MTUtility.GetDateTime(total.Year, total.Month, total.Day, total.Hour, total.Minute, total.Second);
            // FlowNr is split into two halves: the high 16 bits become RecNo and the low 16 bits
            // SubRecNo. For example, 0x00030005 gives RecNo 3 and SubRecNo 5. SellType is always 0
            // for totals.
            sequenceNumberInfo.RecNo = total.FlowNr >> 0x10;
            sequenceNumberInfo.SubRecNo = total.FlowNr & 0xffff;
            return this._sequenceNumberManager.GenerateSequenceNumber(sequenceNumberInfo);
        }

        public override bool InsertData(IStruct recvData, string sequenceNumber, ScaleInfo scaleInfo, ref string display)
        {
            // Storage is passed to the database manager together with the lowercased scale type
            // from scaleInfo; the table class is chosen by that manager.
            return this._databaseManager.InsertData(recvData, sequenceNumber, scaleInfo.ScaleType.ToLower(), ref display);
        }
    }
}
