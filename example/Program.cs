// An example host program: it runs I15 scale frames through the plug-in into SQLite,
// doing the host's part and no more.
namespace DralaRex.I15.Example
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using DralaRex.DatabaseManager;
    using DralaRex.ScaleManager;
    using DralaRex.SequenceNumberManager;
    using DralaRex.Utility;

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && args[1] != "old" && args[1] != "new"))
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <frames file> [old|new]");
                return 2;
            }
            bool old = args.Length == 1 || args[1] == "old";
            ApplicationSettings.Instance.AssemblyList["DralaRex.I15"] = typeof(ProcessesScaleDataForI15).Assembly;
            string schema = Path.Combine(AppContext.BaseDirectory, "Database", old ? "old/TradeInfo.sql" : "new/ScaleInfo.sql");
            SQLiteDBConnection connection = new SQLiteDBConnection(old ? "i15-old.db" : "i15-new.db", schema);
            DatabaseRouter router = new DatabaseRouter();
            router.Register("i15", old ? (IScaleTable)new OldFormatTableForI15(connection) : new NewFormatTableForI15(connection));
            ProcessesScaleHeaderForI15 header = new ProcessesScaleHeaderForI15();
            ProcessesScaleDataForI15 data = new ProcessesScaleDataForI15(new SequenceNumberGenerator(), router);
            ScaleInfo scale = new ScaleInfo { ScaleID = 1, StoreID = 1, ScaleType = "I15" };

            int number = 0;
            foreach (string line in File.ReadLines(args[0]))
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                number++;
                Console.WriteLine(number + ": " + Run(Convert.FromHexString(text.Replace(" ", "")), header, data, scale));
            }
            connection.ConnectionClose();
            return 0;
        }

        private static string Run(byte[] frame, ProcessesScaleHeaderForI15 header, ProcessesScaleDataForI15 data, ScaleInfo scale)
        {
            if (!header.ProcessesData(frame, ref scale, out IStruct headerStruct, out byte[] payload))
            {
                return "refused: the frame (length or CRC)";
            }
            if (!data.ProcessesData(payload, ref scale, out IStruct record, out _))
            {
                return "refused: the record";
            }
            string sequenceNumber = data.GenerateSequenceNumber((IScaleDataStruct)record, scale);
            DataStruct recvData = new DataStruct { ScaleInfo = scale, ScaleDataStruct = (IScaleDataStruct)record, Hash = Convert.ToHexString(MD5.HashData(frame)) };
            string display = "";
            if (!data.InsertData(recvData, sequenceNumber, scale, ref display))
            {
                return "not stored: " + display;
            }
            data.SendData(record, payload.Length, out byte[] ack);
            header.SendData(headerStruct, ack.Length, out byte[] reply);
            return "stored " + sequenceNumber + " [" + display + "] reply " + Convert.ToHexString(reply) + " " + Convert.ToHexString(ack);
        }
    }
}
