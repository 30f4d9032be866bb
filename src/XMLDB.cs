using System;

namespace Calleno.OpenCNC
{
    /// <summary>
    /// XMLDB class
    /// </summary>
    public class XMLDB
    {
        /// <summary>
        /// Set dataBase Location
        /// </summary>
        /// <value>
        /// new dataBase location must be specific if the path is not accessible
        /// </value>
        public static string DatabaseLocation
        {
            set { CKrnlAPI.XMLDB_SetDatabaseLocation(value); }
        }

        /// <summary>
        /// Add dataBase Location
        /// </summary>
        /// <param name="szPath">
        /// new dataBase location must be specific if the path is not accessible. 
        /// </param>
        public static int AddDataBaseLocation(string szPath)
        {
            return CKrnlAPI.XMLDB_AddDatabaseLocation(szPath);
        }

        /// <summary>
        /// delete dataBase Location which is added
        /// </summary>
        /// <param name="nKey">
        /// No of the dataBase location to be deleted.
        /// </param>
        public static bool DeleteDataBaseLocation(int nKey)
        {
            return CKrnlAPI.XMLDB_deleteDataBaseLocation(nKey);
        }
        
        /// <summary>
        /// Set schema Location
        /// </summary>
        /// <value>
        /// new schema location must be specific if the path is not accessible
        /// </value>
        public static string SchemaLocation
        {
            set { CKrnlAPI.XMLDB_SetSchemaLocation(value); }
        }

        /// <summary>
        /// Add schema Location
        /// </summary>
        /// <param name="szPath">
        /// new schema location must be specific if the path is not accessible
        /// </param>
        public static bool AddSchemaLocation(string szPath)
        {
            return CKrnlAPI.XMLDB_AddSchemaLocation(szPath);
        }        

        /// <summary>
        /// Save Cycle Data to database
        /// </summary>
        /// <param name="TableName">table name which contain the cycle data</param>
        /// <param name="CycleName">cycle name</param>
        /// <returns>none</returns>
        public static void saveCycleData(string TableName, string CycleName)
        {
            // Overloads without a key pass location key 0, the default database location.
            saveCycleData(TableName, CycleName, 0);
        }

        /// <summary>
        /// Save Cycle Data to database
        /// </summary>
        /// <param name="TableName">table name which contain the cycle data</param>
        /// <param name="CycleName">cycle name</param>
        /// <returns>none</returns>
        public static void saveCycleData(string TableName, string CycleName,Int32 nKey)
        {
            CKrnlAPI.XMLDB_SaveCycleData(TableName, CycleName, nKey);
        }

        /// <summary>
        /// Load cycle data from database
        /// </summary>
        /// <param name="TableName">table name of the user cycle </param>
        static public string loadCycleData(string TableName)
        {
            return loadCycleData(TableName,0);
        }

        static public string loadCycleData(string TableName, Int32 nKey)
        {
            // Cycles are always loaded with the user-cycle send flag, so this path reads user
            // cycles only.
            return CKrnlAPI.XMLDB_LoadCycleData(TableName,(int) XMLDBCycleSendFlags.XMLDB_CYCLE_SEND_USER_CYCLE, nKey);
        }


        /// <summary>
        /// Get cycle data list from database, the XML string may be <c>Very Long</c>Maybe cost some time to get it.
        /// </summary>
        /// <param name="CycleName">
        /// Set to empty string "", it will get all the cycle list in the user's database;
        /// Set to something "N", then it will get all the result which contain word 'N'
        /// </param>
        static public string getCycleData(string CycleName)
        {
            return getCycleData(CycleName,0);
        }

        static public string getCycleData(string CycleName,Int32 nKey)
        {
            // 8192 is passed to the native call alongside the name filter; long cycle lists depend
            // on that value.
            return CKrnlAPI.XMLDB_GetCycleData(CycleName, 8192, nKey);
        }

        /// <summary>
        /// Save the edit user cycle name .
        /// </summary>
        /// <param name="CycleXml">
        /// the cycle should be saved. It will save back to what the TableName saved'
        /// It is the same as the the format it get from me
        /// </param>
        static public string putCycleData(string CycleXml)
        {
            return putCycleData(CycleXml,0);
        }

        static public string putCycleData(string CycleXml, Int32 nKey)
        {
            // Written back with the same user-cycle flag used by loadCycleData, so data loaded
            // there round-trips through here.
            return CKrnlAPI.XMLDB_PutCycleData(CycleXml, (int)XMLDBCycleSendFlags.XMLDB_CYCLE_SEND_USER_CYCLE, nKey);
        }

        /// <summary>
        /// Create a new cycle which contain cycleName field.
        /// </summary>
        /// <param name="CycleName">the new cycleName. </param>
        /// <returns> none </returns>
        static public void newCycleData(string CycleName)
        {
            newCycleData(CycleName,0);
        }

        static public void newCycleData(string CycleName, Int32 nKey)
        {
            CKrnlAPI.XMLDB_NewCycleData(CycleName, nKey);
        }

        /// <summary>
        /// Delete specific table
        /// </summary>
        /// <param name="TableName">table name to be deleted</param>
        /// <returns>none</returns>
        static public void deleteTable(string TableName)
        {
            deleteTable(TableName,0);
        }

        static public void deleteTable(string TableName, Int32 nKey)
        {
            CKrnlAPI.XMLDB_DeleteTable(TableName,nKey);
        }

        /// <summary>
        /// Get all Table under the database
        /// </summary>
        /// <param name="DirectoryName">
        /// Set to empty string "", it will get all the Table list in the user's database;
        /// Set to something "N", then it will get all the result which contain word 'N'
        /// </param>
        static public string getTableList(string DirectoryName)
        {
            return getTableList(DirectoryName,0);
        }

        static public string getTableList(string DirectoryName, Int32 nKey)
        {
            // Table lists use 131072 where cycle lists use 8192; keep the two values separate if
            // either changes.
            return CKrnlAPI.XMLDB_GetTableList(DirectoryName, 131072, nKey);
        }

        /// <summary>
        /// get current database location
        /// </summary>
        /// <returns>return database location</returns>
        static public string GetDataBaseLocation(int nKey)
        {
            // nKey selects the location, with 0 matching the default key used by the short
            // overloads.
            return CKrnlAPI.XMLDB_GetDataBaseLocation(nKey);
        }

        /// <summary>
        /// XLDevice.
        /// </summary>
        static public TXLDeviceIndexer XLDevice
        {
            // Each access returns a new stateless indexer, so holding on to one gives no cached
            // state.
            get { return new TXLDeviceIndexer(); }
        }
    }
    /// <summary>
    /// TXLDeviceIndexer class
    /// </summary>
    public class TXLDeviceIndexer
    {
        internal TXLDeviceIndexer() { }
        /// <summary>
        /// XL Device driver No.
        /// </summary>
        /// <param name="nNo">XL Device driver No.</param>
        /// <returns>return the xml string of device configuration</returns>
        public string this[int nNo]
        {
            get
            {
                // The indexer always uses location key 0; call GetXLDevice or PutXLDevice directly
                // to use another location.
                return GetXLDevice(nNo ,0);
            }
            set
            {
                PutXLDevice( nNo , 0 , value );
            }
        }
        /// <summary>
        /// XL Device driver No.
        /// </summary>
        /// <param name="nNo">XL Device driver No.</param>
        /// <returns>return the xml string of device configuration</returns>
        public string GetXLDevice(int nNo , int nKey)
        {
            // Device reads pass the XL-config send flag, unlike the cycle methods, which pass the
            // user-cycle flag.
            return CKrnlAPI.XMLDB_GetXLDevice(nNo,(int)XMLDBCycleSendFlags.XMLDB_CYCLE_SEND_XL_CONFIG, nKey);
        }

        public void PutXLDevice( int nNo , int nKey , string szXml )
        {
            CKrnlAPI.XMLDB_PutXLDevice( nNo , nKey , szXml );
        }
    }
}
