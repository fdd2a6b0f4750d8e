/*
 * Abstract base for I15 processing classes that turn received bytes into a record, build the
 * reply, derive a sequence number and hand the record on for storage. The constructor passes the
 * sequence-number and database managers to the base and sets the scale type to "i15". Subclasses
 * implement all four steps and set I15Type.
 */
using System;
using DralaRex.Utility;
using DralaRex.ScaleManager.ProcessesData.ScaleData;
using DralaRex.SequenceNumberManager;
using DralaRex.DatabaseManager;


namespace DralaRex.I15
{
    public abstract class AbstractProcessesScaleDataForI15 : AbstractProcessesScaleData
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


        public AbstractProcessesScaleDataForI15(IGenerateSequenceNumber sequenceNumberManager, IDatabase databaseManager)
            : base(sequenceNumberManager, databaseManager)
        {
            base._scaleType = "I15".ToLower();
        }

        public abstract override bool ProcessesData(byte[] data, ref ScaleInfo scaleInfo, out IStruct dataStruct, out byte[] outdata);

        public abstract override bool SendData(IStruct dataStruct, int dataLength, out byte[] outdata);

        public abstract override string GenerateSequenceNumber(IScaleDataStruct scaleData, ScaleInfo scaleInfo);

        public abstract override bool InsertData(IStruct recvData, string sequenceNumber, ScaleInfo scaleInfo, ref string display);

    }
}
