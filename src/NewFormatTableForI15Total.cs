using System;
using System.Data;
using System.Data.Common;
using DralaRex.Utility;
using DralaRex.ScaleManager;
using DralaRex.DatabaseManager;
using MT.Framework.LogManager;


namespace DralaRex.I15
{
    /// <summary>
    /// The new table data access class for I15 receipt totals.
    /// </summary>
    public class NewFormatTableForI15Total : AbstractNewFormatTableForI15
    {
        public NewFormatTableForI15Total(IDBConnection dbConnection)
            : base(dbConnection)
        {
            base._tableName = "TradeInfo_I15".ToLower();
            base._scaleType = "I15".ToLower();
            // Must equal the I15Type of the total record ("1"), since routing relies on this key.
            base._i15Type = "1".ToLower();

            _dbConnection = dbConnection;
            _dbDataAdapter = this.GetDbDataAdapter();
        }

        public override bool InsertData(IStruct recvData, string sequenceNumber, ref string display)
        {
            if (_dbDataAdapter == null) { return false; }

            try
            {
                // A sequence number already stored is treated as success, without a second row.
                if (_dbConnection.RepeatCheck(_tableName, "c_flow_no", sequenceNumber))
                {
                    return true;
                }

                NewFormatDataSet.TradeInfo_I15DataTable dataTable = new NewFormatDataSet.TradeInfo_I15DataTable();
                _dbDataAdapter.Fill(0, 0, dataTable);

                DataStruct dataStruct = (DataStruct)recvData;
                ScaleInfo scaleInfo = dataStruct.ScaleInfo;
                ScaleDataForI15Total i15 = (ScaleDataForI15Total)dataStruct.ScaleDataStruct;

                NewFormatDataSet.TradeInfo_I15Row dataRow = dataTable.NewTradeInfo_I15Row();

                dataRow.c_flow_no = sequenceNumber;
                dataRow.c_date_time = MTUtility.GetDateTime(i15.Year, i15.Month, i15.Day,
                    i15.Hour, i15.Minute, i15.Second);

                dataRow.c_store_no = scaleInfo.StoreID;
                dataRow.c_scale_no_OnPC = scaleInfo.ScaleID;

                dataRow.c_scale_no_OnScale = i15.ScaleNo;
                // For a receipt total, c_plu_no holds RealSum and the article fields are left
                // empty; prices other than the total are not set.
                dataRow.c_plu_no = i15.RealSum;
                dataRow.c_article_name = "";
                dataRow.c_article_no = "";
                dataRow.c_total_price = i15.Amount / Math.Pow(10, ApplicationSettings.Instance.AppSettings.DecimalPlaces);

                dataRow.c_operator_no = i15.Seller;
                dataRow.c_payment = i15.Payment;
                dataRow.c_discount = i15.Discount;

                dataRow.c_vip_nr = (int)i15.VIPNr;

                dataRow.c_flag = 0;

                dataTable.AddTradeInfo_I15Row(dataRow);

                MTLogger.WriteLog("Start Insert DB：" + sequenceNumber, LogLevel.Debug);

                if (_dbDataAdapter.Update(dataTable) > 0)
                {
                    MTLogger.WriteLog("End Insert DB Success：" + sequenceNumber, LogLevel.Debug);

                    if (_dbConnection.RepeatCheck(_tableName, "c_flow_no", sequenceNumber))
                    {
                        display = "";
                        foreach (DbParameter dbParam in _dbDataAdapter.InsertCommand.Parameters)
                        {
                            display = display + Convert.ToString(dbParam.Value) + ",";
                        }

                        WriteCSV("I15Total", _dbDataAdapter.InsertCommand);

                        return true;
                    }
                    else
                    {
                        display = "select SequenceNumber Error " + sequenceNumber;
                        MTLogger.WriteLog("Error " + display, LogLevel.Warning);

                        return false;
                    }
                }
                else
                {
                    display = "";
                    foreach (DbParameter dbParam in _dbDataAdapter.InsertCommand.Parameters)
                    {
                        display = display + Convert.ToString(dbParam.Value) + ",";
                    }

                    MTLogger.WriteLog("Error " + _dbDataAdapter.InsertCommand.CommandText, LogLevel.Error);
                    MTLogger.WriteLog("Error " + display, LogLevel.Error);
                    MTLogger.WriteLog("End Insert DB Fail：" + sequenceNumber, LogLevel.Debug);

                    return false;
                }

            }
            catch (Exception e)
            {
                display = e.Message;
                MTLogger.WriteLog(e.Message, e, LogLevel.Debug);

                // Any exception closes and reopens the connection; this insert still fails.
                _dbConnection.State = ConnectionState.Closed;
                _dbConnection.ConnectionClose();
                MTLogger.WriteLog("Connection ReOpening", LogLevel.Debug);
                _dbConnection.ConnectionOpen();
                MTLogger.WriteLog("Connection ReOpened", LogLevel.Debug);

                return false;
            }
        }

        protected override DbDataAdapter GetDbDataAdapter()
        {
            return _dbConnection.GetDbDataAdapter(_tableName);
        }
    }
}
