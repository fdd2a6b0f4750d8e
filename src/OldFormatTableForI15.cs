/*
 * Routes old-format I15 inserts to a table class for each I15 type. The constructor scans every
 * assembly in ApplicationSettings.Instance.AssemblyList and creates one instance, with the same
 * connection, for each concrete class whose direct base is AbstractOldFormatTableForI15. These
 * instances are keyed by their lowercased I15Type, and InsertData forwards each record to the
 * instance matching the record's type.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Data.Common;
using DralaRex.Utility;
using DralaRex.ScaleManager;
using DralaRex.DatabaseManager;


namespace DralaRex.I15
{
    /// <summary>
    /// The old table data access class for scale.
    /// </summary>
    public class OldFormatTableForI15 : AbstractOldFormatTable
    {
        private Dictionary<string, AbstractOldFormatTableForI15> _i15TypeList;


        public OldFormatTableForI15(IDBConnection dbConnection)
            : base(dbConnection)
        {
            _scaleType = "I15".ToLower();

            _dbConnection = dbConnection;

            _i15TypeList = new Dictionary<string, AbstractOldFormatTableForI15>();

            foreach (Assembly assembly in ApplicationSettings.Instance.AssemblyList.Values)
            {
                Type[] types = assembly.GetTypes();
                foreach (Type objType in types)
                {
                    if (objType.IsClass)
                    {
                        if (!objType.IsAbstract)
                        {
                            // Only direct subclasses match; a class that derives from one of them
                            // is skipped.
                            if (objType.BaseType == typeof(AbstractOldFormatTableForI15))
                            {
                                AbstractOldFormatTableForI15 i15Table = (AbstractOldFormatTableForI15)Assembly.Load(objType.Assembly.FullName).CreateInstance(objType.FullName,
                                    false, BindingFlags.Default, null, new object[] { dbConnection }, null, null);

                                // When two classes report the same type, the first one found is
                                // kept.
                                if (!_i15TypeList.ContainsKey(i15Table.I15Type.ToLower()))
                                {
                                    _i15TypeList.Add(i15Table.I15Type.ToLower(), i15Table);
                                }
                            }
                        }
                    }
                }
            }
        }


        public override bool InsertData(IStruct recvData, string sequenceNumber, ref string display)
        {
            DataStruct dataStruct = (DataStruct)recvData;

            string i15type = ((IScaleDataStructForI15)(dataStruct.ScaleDataStruct)).I15Type;

            // The record's I15Type is used as the key as it stands, so it must already be
            // lowercase; a type with no registered class throws KeyNotFoundException, which is not
            // caught here.
            return _i15TypeList[i15type].InsertData(recvData, sequenceNumber, ref display);
        }

        protected override DbDataAdapter GetDbDataAdapter()
        {
            // This class keeps no adapter of its own, since storage goes through the per-type
            // instances.
            return null;
        }
    }
}
