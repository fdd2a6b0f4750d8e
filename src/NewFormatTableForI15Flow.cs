/*
 * Stores one I15 flow record as a row in the lowercased TradeInfo_I15 table, using a data adapter
 * obtained from the shared connection. InsertData skips flow numbers that are already stored and
 * maps the parsed scale fields and the scale info onto a typed row, scaling prices by the
 * configured decimal places. It then writes the row through the adapter; on success it confirms
 * the row by flow number, fills display with the insert parameter values and writes a CSV copy.
 * Any exception closes and reopens the shared connection.
 */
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
    /// The new table data access class for I15 flow data.
    /// </summary>
    public class NewFormatTableForI15Flow : AbstractNewFormatTableForI15
    {
        public NewFormatTableForI15Flow(IDBConnection dbConnection)
            : base(dbConnection)
        {
            base._tableName = "TradeInfo_I15".ToLower();
            base._scaleType = "I15".ToLower();
            // Type "0" is the same value that ProcessesScaleDataForI15Flow assigns to its I15Type.
            base._i15Type = "0".ToLower();

            _dbConnection = dbConnection;
            // This must come after the _tableName and _dbConnection assignments, because
            // GetDbDataAdapter reads both; a null adapter makes every InsertData call return
            // false.
            _dbDataAdapter = this.GetDbDataAdapter();
        }

        public override bool InsertData(IStruct recvData, string sequenceNumber, ref string display)
        {
            if (_dbDataAdapter == null) { return false; }

            try
            {
                // A flow number already in the table counts as success without a second insert, so
                // a resent record is not stored twice.
                if (_dbConnection.RepeatCheck(_tableName, "c_flow_no", sequenceNumber))
                {
                    return true;
                }

                NewFormatDataSet.TradeInfo_I15DataTable dataTable = new NewFormatDataSet.TradeInfo_I15DataTable();
                _dbDataAdapter.Fill(0, 0, dataTable);

                DataStruct dataStruct = (DataStruct)recvData;
                ScaleInfo scaleInfo = dataStruct.ScaleInfo;
                ScaleDataForI15Flow i15 = (ScaleDataForI15Flow)dataStruct.ScaleDataStruct;

                NewFormatDataSet.TradeInfo_I15Row dataRow = dataTable.NewTradeInfo_I15Row();

                dataRow.c_flow_no = sequenceNumber;
                dataRow.c_date_time = MTUtility.GetDateTime(i15.Year, i15.Month, i15.Day,
                    i15.Hour, i15.Minute, i15.Second);

                dataRow.c_store_no = scaleInfo.StoreID;
                dataRow.c_scale_no_OnPC = scaleInfo.ScaleID;

                dataRow.c_scale_no_OnScale = i15.ScaleNo;
                dataRow.c_plu_no = (int)i15.PluNo;
                // The 28- and 13-character limits match the byte widths that
                // ProcessesScaleDataForI15Flow reads for the article name and article number.
                dataRow.c_article_name = i15.ArticalName.Length > 28 ? i15.ArticalName.Substring(0, 28) : i15.ArticalName;
                dataRow.c_article_no = i15.ArticalNo.Length > 13 ? i15.ArticalNo.Substring(0, 13) : i15.ArticalNo;
                dataRow.c_weight = i15.Weight;

                dataRow.c_quantity = i15.Piece;
                // Prices arrive as integers in the smallest unit; with DecimalPlaces 2, a
                // SpecialPrice of 1250 becomes 12.5. The unit price comes from SpecialPrice and
                // the old price from Price.
                dataRow.c_unit_price = i15.SpecialPrice / Math.Pow(10, ApplicationSettings.Instance.AppSettings.DecimalPlaces);
                dataRow.c_old_price = i15.Price / Math.Pow(10, ApplicationSettings.Instance.AppSettings.DecimalPlaces);
                dataRow.c_total_price = i15.Amount / Math.Pow(10, ApplicationSettings.Instance.AppSettings.DecimalPlaces);

                dataRow.c_operator_no = i15.Seller;
                dataRow.c_sell_type = i15.SellType;
                dataRow.c_plu_type = i15.PluType;
                dataRow.c_payment = i15.Payment;
                dataRow.c_paper_type = i15.PaperType;
                dataRow.c_discount = i15.Discount;

                dataRow.c_vip_nr = (int)i15.VIPNr;

                dataRow.c_flag = 0;

                dataTable.AddTradeInfo_I15Row(dataRow);

                MTLogger.WriteLog("Start Insert DB：" + sequenceNumber, LogLevel.Debug);

                if (_dbDataAdapter.Update(dataTable) > 0)
                {
                    MTLogger.WriteLog("End Insert DB Success：" + sequenceNumber, LogLevel.Debug);

                    // The row is read back by flow number before success is reported; if it is
                    // absent, the call returns false even though Update reported affected rows.
                    if (_dbConnection.RepeatCheck(_tableName, "c_flow_no", sequenceNumber))
                    {
                        // display receives each insert parameter value followed by a comma, so the
                        // text always ends with a trailing comma.
                        display = "";
                        foreach (DbParameter dbParam in _dbDataAdapter.InsertCommand.Parameters)
                        {
                            display = display + Convert.ToString(dbParam.Value) + ",";
                        }

                        WriteCSV("I15Flow", _dbDataAdapter.InsertCommand);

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

                // The shared connection is closed and reopened so the next insert starts on a
                // fresh connection; this record is still reported as false, with the exception
                // message left in display.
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
