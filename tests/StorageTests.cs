/*
 * xUnit tests that decode an I15 scale record, send it through ProcessesScaleDataForI15 and a
 * DatabaseRouter into an SQLite table in the old or the new layout, then read the table back and
 * check the stored columns. Each test gets its own temporary directory, which also becomes the
 * working directory so the CSV copies land there; Dispose leaves and deletes it. Store builds a
 * fresh router, decoder and scale per call and must generate the sequence number before
 * InsertData. Rows reads tradeinfo_i15 straight from the database file.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using DralaRex.DatabaseManager;
using DralaRex.I15;
using DralaRex.ScaleManager;
using DralaRex.Utility;
using Xunit;

// The tests share the host's settings and the working directory, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DralaRex.I15.Tests
{
    public class StorageTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so every test starts with an empty directory and a
        /// new i15.db.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("i15-").FullName;

        public StorageTests()
        {
            // The tables write their CSV copies to the working directory.
            Directory.SetCurrentDirectory(this._dir);
            ApplicationSettings.Instance.AssemblyList["DralaRex.I15"] = typeof(ProcessesScaleDataForI15).Assembly;
        }

        public void Dispose()
        {
            // The working directory is moved out of _dir first, so the recursive delete does not
            // remove the directory the process is standing in.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(this._dir, true);
        }

        private SQLiteDBConnection Connect(string schema)
        {
            // A null schema opens the same file with no schema script, which gives a database
            // without the trade table.
            return new SQLiteDBConnection(Path.Combine(this._dir, "i15.db"), schema == null ? null : Path.Combine(AppContext.BaseDirectory, "Database", schema));
        }

        private DataTable Rows()
        {
            DataTable rows = new DataTable();
            // Uses its own connection string rather than the table's connection, so it sees only
            // what actually reached the file.
            new SQLiteDataAdapter("select * from tradeinfo_i15", "Data Source=" + Path.Combine(this._dir, "i15.db")).Fill(rows);
            return rows;
        }

        /// <summary>Runs a record through ProcessesScaleDataForI15 and the router into the table.</summary>
        private static bool Store(IScaleTable table, byte[] record, out string display, string articleName = null)
        {
            // The table is registered under "i15" in a new router, so no state carries over
            // between Store calls except the database and CSV files.
            DatabaseRouter router = new DatabaseRouter();
            router.Register("i15", table);
            ProcessesScaleDataForI15 data = Build.Data(router);
            IStruct decoded = Build.Decode(data, record);
            if (articleName != null)
            {
                ScaleDataForI15Flow item = (ScaleDataForI15Flow)decoded;
                item.ArticalName = articleName;
                // The modified item is assigned back to decoded, since every later step reads
                // decoded.
                decoded = item;
            }
            ScaleInfo scale = Build.Scale();
            // This sequence number becomes c_flow_no, so it has to exist before the insert.
            string sequenceNumber = data.GenerateSequenceNumber((IScaleDataStruct)decoded, scale);
            // The Hash value given here is what the tests later find in c_hash.
            DataStruct recvData = new DataStruct { ScaleInfo = scale, ScaleDataStruct = (IScaleDataStruct)decoded, Hash = "abc" };
            // InsertData fills display by reference with the text it wrote as CSV.
            display = null;
            return data.InsertData(recvData, sequenceNumber, scale, ref display);
        }

        [Fact]
        public void OldLayoutStoresSingleItemOnce()
        {
            OldFormatTableForI15 table = new OldFormatTableForI15(this.Connect("old/TradeInfo.sql"));
            // The name is two characters longer than Build.Name; the check on c_article_name shows
            // it is stored cut back to Build.Name.
            Assert.True(Store(table, Build.Record(3), out string display, Build.Name + "XY"));
            DataRow row = this.Rows().Rows[0];
            Assert.Equal("0012024030509070310000300002", row["c_flow_no"]);
            // The old layout stores date and time as strings without zero padding, e.g. "2024-3-5"
            // and "9:7:3".
            Assert.Equal("2024-3-5", row["c_date"]);
            Assert.Equal("9:7:3", row["c_time"]);
            Assert.Equal(Build.Name, row["c_article_name"]);
            Assert.Equal(11.0, row["c_unit_price"]);
            Assert.Equal(12.5, row["c_old_price"]);
            Assert.Equal(5.5, row["c_total_price"]);
            Assert.Equal(123456L, row["c_to_shop_no"]);
            Assert.Equal("abc", row["c_hash"]);
            // The display string is the CSV line plus a trailing comma.
            Assert.Equal(File.ReadAllLines("I15Flow.csv")[0] + ",", display);
            Assert.Contains(",2024-3-5,9:7:3,", display);

            // The same record stored again still returns true, but the checks below show it adds
            // no row and no CSV line.
            Assert.True(Store(table, Build.Record(3), out _));
            Assert.Single(this.Rows().Rows);
            Assert.Single(File.ReadAllLines("I15Flow.csv"));
        }

        [Fact]
        public void OldLayoutStoresReceiptTotal()
        {
            OldFormatTableForI15 table = new OldFormatTableForI15(this.Connect("old/TradeInfo.sql"));
            // Record 51 is stored as a receipt total, with an empty article name and no unit
            // price.
            Assert.True(Store(table, Build.Record(51), out string display));
            DataRow row = this.Rows().Rows[0];
            Assert.Equal("0012024030509070300000300002", row["c_flow_no"]);
            Assert.Equal(1234L, row["c_plu_no"]);
            Assert.Equal("", row["c_article_name"]);
            Assert.Equal(5.5, row["c_total_price"]);
            Assert.Equal(DBNull.Value, row["c_unit_price"]);
            Assert.Equal(8L, row["c_operator_no"]);
            Assert.Equal(4L, row["c_oper_type"]);
            Assert.Equal(File.ReadAllLines("I15Total.csv")[0] + ",", display);
        }

        [Fact]
        public void NewLayoutStoresSingleItemAndTotal()
        {
            NewFormatTableForI15 table = new NewFormatTableForI15(this.Connect("new/ScaleInfo.sql"));
            Assert.True(Store(table, Build.Record(3), out _));
            Assert.True(Store(table, Build.Record(1), out _));
            DataTable rows = this.Rows();
            Assert.Equal(2, rows.Rows.Count);
            // Both records share one table, so each row is found by its flow number instead of its
            // position.
            DataRow item = rows.Select("c_flow_no = '0012024030509070310000300002'")[0];
            // Unlike the old layout, the new one keeps date and time together in one DateTime
            // column.
            Assert.Equal(new DateTime(2024, 3, 5, 9, 7, 3), item["c_date_time"]);
            Assert.Equal(7L, item["c_store_no"]);
            Assert.Equal(1L, item["c_scale_no_OnPC"]);
            Assert.Equal(2L, item["c_scale_no_OnScale"]);
            Assert.Equal(Build.Name, item["c_article_name"]);
            Assert.Equal(12.5, item["c_old_price"]);
            Assert.Equal(3L, item["c_payment"]);
            Assert.Equal(123456L, item["c_vip_nr"]);
            DataRow total = rows.Select("c_flow_no = '0012024030509070300000300002'")[0];
            Assert.Equal(1234L, total["c_plu_no"]);
            Assert.Equal("", total["c_article_name"]);
            Assert.Equal(5.5, total["c_total_price"]);
            Assert.Equal(1L, total["c_payment"]);
            Assert.Equal(4L, total["c_discount"]);
            Assert.Equal(123456L, total["c_vip_nr"]);
        }

        [Fact]
        public void DatabaseWithoutTableStoresNothing()
        {
            OldFormatTableForI15 table = new OldFormatTableForI15(this.Connect(null));
            // With no table to write to, InsertData reports failure by returning false rather than
            // throwing.
            Assert.False(Store(table, Build.Record(3), out _));
        }
    }
}
