/*
 * Routes incoming I15 records to new-format table implementations found at run time. The
 * constructor scans each type in every assembly in ApplicationSettings.Instance.AssemblyList and
 * builds one instance per integration type. InsertData then turns the record's numeric I15 type
 * into the key "0" or "1" and hands the record to that instance.
 */
namespace DralaRex.I15
{
    using System;
    using System.Collections.Generic;
	using System.Data.Common;
    using System.Reflection;

    using DralaRex.Utility;
    using DralaRex.ScaleManager;
    using DralaRex.DatabaseManager;


    /// <summary>
    /// I15NewFormatTableクラスの実装です。
    /// </summary>
    public class NewFormatTableForI15 : AbstractNewFormatTable
    {
        /// <summary>
        /// Keyed by each implementation's I15Type in lowercase.
        /// </summary>
        private Dictionary<string, AbstractNewFormatTableForI15> _i15TypeList;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
		/// <param name="dbConnection">データベースコネクション</param>
		public NewFormatTableForI15(IDBConnection dbConnection) : base(dbConnection)
        {
			_scaleType = "I15".ToLower();
            _dbConnection = dbConnection;

            _i15TypeList = new Dictionary<string, AbstractNewFormatTableForI15>();

            //アプリで使用しているアセンブリを回す
            foreach (Assembly assembly in ApplicationSettings.Instance.AssemblyList.Values)
            {
                //アセンブリのタイプを回す
                foreach (Type type in assembly.GetTypes())
                {
                    //クラスでないもの、アブストラクトクラスは除外
                    if (!type.IsClass || type.IsAbstract)
                    {
                        continue;
                    }
                    //基底クラスが一致している場合のみ
                    if (type.BaseType == typeof(AbstractNewFormatTableForI15))
                    {
                        //アセンブリを生成
                        //コンストラクタの引数に自身を渡す
                        //生成したオブジェクトをリストに格納
                        AbstractNewFormatTableForI15 i15Table = (AbstractNewFormatTableForI15)
                                                                Assembly.Load(type.Assembly.FullName).CreateInstance(
                                                                         type.FullName, false, BindingFlags.Default, null, new object[] { dbConnection },
                                                                         null, null);
                        // If two implementations report the same type, the one found first is kept
                        // and later ones are dropped.
                        if (!_i15TypeList.ContainsKey(i15Table.I15Type.ToLower()))
                        {
                            _i15TypeList.Add(i15Table.I15Type.ToLower(),
                                             i15Table);
                        }
                    }
                }
            }            
        }


        /// <summary>
        /// データ挿入用メソッドです。
        /// </summary>
        /// <param name="recvData">ロガーから受け取ったデータ</param>
        /// <param name="sequenceNumber">機器連番</param>
		public override bool InsertData(IStruct recvData, string sequenceNumber, ref string display)
        {
            DataStruct dataStruct = (DataStruct)recvData;
			string i15Type = "0";
            
			int i15TypeNum = Convert.ToInt32(((IScaleDataStructForI15)dataStruct.ScaleDataStruct).I15Type);
			// Below 50, only the value 1 gives "1" (3 gives "0"). From 50 up, odd values give "1"
			// (51 gives "1", 52 gives "0").
			if (i15TypeNum < 50)
			{
				i15Type = i15TypeNum == 1 ? "1" : "0";
			}
			else
			{
				i15Type = i15TypeNum % 2 != 0 ? "1" : "0";
			}

			// The Dictionary indexer throws KeyNotFoundException if no implementation was
			// registered under that key.
			return _i15TypeList[i15Type].InsertData(recvData, sequenceNumber, ref display);
        }

        /// <summary>
        /// Returns null because this class does no database work itself.
        /// </summary>
        protected override DbDataAdapter GetDbDataAdapter()
        {
            return null;
        }
    }
}
