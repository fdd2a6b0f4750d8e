// Stand-in for the host program's library: the record it passes around and the bases of the
// scale plug-ins' decoders.
namespace DralaRex.ScaleManager
{
    using DralaRex.Utility;

    public class DataStruct : IStruct
    {
        public ScaleInfo ScaleInfo { get; set; }
        public IScaleDataStruct ScaleDataStruct { get; set; }
        public string Hash { get; set; }
    }
}

namespace DralaRex.ScaleManager.ProcessesData.ScaleData
{
    using DralaRex.SequenceNumberManager;
    using DralaRex.Utility;

    public abstract class AbstractProcessesScaleData
    {
        protected string _scaleType;
        protected IGenerateSequenceNumber _sequenceNumberManager;
        protected IDatabase _databaseManager;

        protected AbstractProcessesScaleData(IGenerateSequenceNumber sequenceNumberManager, IDatabase databaseManager)
        {
            this._sequenceNumberManager = sequenceNumberManager;
            this._databaseManager = databaseManager;
        }

        public abstract bool ProcessesData(byte[] data, ref ScaleInfo scaleInfo, out IStruct dataStruct, out byte[] outdata);

        public abstract bool SendData(IStruct dataStruct, int dataLength, out byte[] outdata);

        public abstract string GenerateSequenceNumber(IScaleDataStruct scaleData, ScaleInfo scaleInfo);

        public abstract bool InsertData(IStruct recvData, string sequenceNumber, ScaleInfo scaleInfo, ref string display);
    }
}

namespace DralaRex.ScaleManager.ProcessesData.ScaleHeader
{
    using DralaRex.Utility;

    public abstract class AbstractProcessesScaleHeader
    {
        protected string _scaleType;

        public abstract bool ProcessesData(byte[] data, ref ScaleInfo scaleInfo, out IStruct dataStruct, out byte[] outdata);

        public abstract bool SendData(IStruct dataStruct, int dataLength, out byte[] outdata);
    }
}
