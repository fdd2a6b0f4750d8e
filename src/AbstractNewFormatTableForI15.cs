/*
 * Abstract base for new-format table classes that store I15 records. The constructor fixes the
 * scale type to lowercase "i15", and subclasses set the added I15Type string to choose the record
 * kind. Each subclass also supplies the insert and the data adapter.
 */
using System;
using System.Data.Common;
using DralaRex.Utility;
using DralaRex.DatabaseManager;
using DralaRex.ScaleManager;


namespace DralaRex.I15
{
    /// <summary>
    /// The new table data access class for scale.
    /// </summary>
    public abstract class AbstractNewFormatTableForI15 : AbstractNewFormatTable
    {
        /// <summary>
        /// I15's type: 0-flow, 1-total.
        /// </summary>
        protected string _i15Type;

        public string I15Type
        {
            set { _i15Type = value; }
            get { return _i15Type; }
        }


        public AbstractNewFormatTableForI15(IDBConnection dbConnection)
            : base(dbConnection)
        {
            base._scaleType = "I15".ToLower();
        }

        public abstract override bool InsertData(IStruct recvData, string sequenceNumber, ref string display);

        protected abstract override DbDataAdapter GetDbDataAdapter();
    }
}
