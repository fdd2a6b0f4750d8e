// Stand-in for the host program's library: the bases of the tables that store scale records.
namespace DralaRex.DatabaseManager
{
    using System;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using DralaRex.Utility;

    public interface IScaleTable
    {
        bool InsertData(IStruct recvData, string sequenceNumber, ref string display);
    }

    public abstract class AbstractScaleTable : IScaleTable
    {
        protected string _tableName;
        protected string _scaleType;
        protected IDBConnection _dbConnection;
        protected DbDataAdapter _dbDataAdapter;

        protected AbstractScaleTable(IDBConnection dbConnection)
        {
            this._dbConnection = dbConnection;
        }

        public abstract bool InsertData(IStruct recvData, string sequenceNumber, ref string display);

        protected abstract DbDataAdapter GetDbDataAdapter();

        /// <summary>
        /// Appends the command's parameter values, comma-separated, as one line of name.csv in the
        /// working directory.
        /// </summary>
        protected void WriteCSV(string name, DbCommand command)
        {
            string line = string.Join(",", command.Parameters.Cast<DbParameter>().Select(p => Convert.ToString(p.Value)));
            File.AppendAllText(name + ".csv", line + Environment.NewLine);
        }
    }

    public abstract class AbstractOldFormatTable : AbstractScaleTable
    {
        protected AbstractOldFormatTable(IDBConnection dbConnection) : base(dbConnection) { }
    }

    public abstract class AbstractNewFormatTable : AbstractScaleTable
    {
        protected AbstractNewFormatTable(IDBConnection dbConnection) : base(dbConnection) { }
    }
}
