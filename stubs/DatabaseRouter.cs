// Stand-in for the host program's library: its database router, handing each record to the
// table registered for its scale type.
namespace DralaRex.DatabaseManager
{
    using System.Collections.Generic;
    using DralaRex.Utility;

    public class DatabaseRouter : IDatabase
    {
        private readonly Dictionary<string, IScaleTable> _tables = new Dictionary<string, IScaleTable>();

        public void Register(string scaleType, IScaleTable table)
        {
            this._tables[scaleType.ToLower()] = table;
        }

        public bool InsertData(IStruct recvData, string sequenceNumber, string scaleType, ref string display)
        {
            IScaleTable table;
            if (!this._tables.TryGetValue(scaleType.ToLower(), out table))
            {
                return false;
            }
            return table.InsertData(recvData, sequenceNumber, ref display);
        }
    }
}
