/*
 * Abstract base for the old-format I15 tables. Derived classes supply the insert logic and the
 * data adapter. This class fixes the scale type to "i15" and holds the integration type, which is
 * set through I15Type.
 */
namespace DralaRex.I15
{
    using System;
    using System.Data.Common;

    using DralaRex.Utility;
    using DralaRex.ScaleManager;
    using DralaRex.DatabaseManager;

    public abstract class AbstractOldFormatTableForI15 : AbstractOldFormatTable
    {
        #region IScaleTable メンバ

		public abstract override bool InsertData(IStruct recvData, string sequenceNumber, ref string display);

        #endregion

        #region AbstractOldFormatTable メンバ

        protected abstract override DbDataAdapter GetDbDataAdapter();

        #endregion

        protected string _i15Type;

        /// <summary>
        /// 積算型式を取得、設定します。
        /// </summary>
        public string I15Type
        {
            set { _i15Type = value; }
            get { return _i15Type; }
        }

		public AbstractOldFormatTableForI15(IDBConnection dbConnection)
			: base(dbConnection)
        {
			// This runs after the base constructor, so the lowercase value "i15" replaces anything
			// the base assigned to the scale type.
			_scaleType = "I15".ToLower();
        }

    }
}
