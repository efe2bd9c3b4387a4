using System;

//  One reading taken on a meter, handed in by the caller of the output job.
namespace BosonCE_Desktop
{
    /// <summary>
    /// LookupReading matches a reading to a meter by s_AccountID and s_Service_No only.
    /// </summary>
    public class cls_Processed_Meter
    {

        #region Object_Variables_And_Instantiation

        public string s_AccountID = "";
        public string s_Service_No = "";
        /// <summary>
        /// It has no initializer, so it is DateTime.MinValue unless set.
        /// </summary>
        public DateTime d_ReadingDateTime;
        public string s_Meter_Type = "";
        public int i_Reading = 0;
        public string s_ReaderID = "";
        public string s_MeterID = "";
        public string s_Trouble_Code01 = "";

        #endregion
    }
}
