//  One meter of a route, with the fields read from its input line.
namespace BosonCE_Desktop
{
    /// <summary>
    /// Holds the fields of one meter from its input line; the work file stores it as XML inside its
    /// route.
    /// </summary>
    public class cls_Meter
    {

        #region Object_Variables_And_Instantiation

        /// <summary>
        /// Every string field starts as "" and every int as 0, so a field the import leaves unset
        /// is empty rather than null.
        /// </summary>
        public string s_RouteNo = "";
        public string s_AccountID = "";
        public string s_Service_No = "";
        public string s_Reference = "";
        public string s_Name = "";
        public string s_Address1 = "";
        public string s_Address2 = "";
        public string s_Address3 = "";
        public string s_Meter_Status = "";
        /// <summary>
        /// In the tests, column 107 of an input line gives this value, and a "D" here makes the
        /// export write a five-digit reading with a point.
        /// </summary>
        public string s_Meter_Type = "";
        public int i_Reading_Point_ID = 0;
        public string s_Reading_Flag = "";
        public string s_Reading_Type = "";
        public string s_Location = "";
        public int i_Digits = 0;
        public int i_Item_ID = 0;
        public string s_Read_Method = "";
        /// <summary>
        /// In the tests, "000011111" at column 182 is read back as 11111.
        /// </summary>
        public int i_Prev_Reading = 0;
        public int i_Reading_Offset = 0;
        public int i_Reading_Multiplier = 0;
        /// <summary>
        /// cls_Route.UpdateStats counts a meter as read only when this is not 0. In the tests,
        /// "000012345" at column 143 is read back as 12345.
        /// </summary>
        public int i_Curr_Reading = 0;
        public int i_Est_Reading = 0;
        /// <summary>
        /// Kept as text, not as a DateTime.
        /// </summary>
        public string s_Curr_Reading_Date = "";
        /// <summary>
        /// In the tests, "0000A1" at column 194 is read back as "A1".
        /// </summary>
        public string s_MeterID = "";
        public string s_Barcode = "";
        public string s_Instructions = "";
        public string s_ReaderID = "";
        public string s_Trouble_Code01 = "";
        public string s_Trouble_Code02 = "";
        public string s_Trouble_Code03 = "";

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild meters from the
        /// work file.
        /// </summary>
        public cls_Meter()
        {
        }

        /// <summary>
        /// Copies each argument into the field of the same name. Many parameters share a type, so
        /// two arguments swapped in a call still compile and simply land in the wrong fields.
        /// </summary>
        public cls_Meter
            (
            string s_RouteNo,
            string s_AccountID,
            string s_Service_No,
            string s_Reference,
            string s_Name,
            string s_Address1,
            string s_Address2,
            string s_Address3,
            string s_Meter_Status,
            string s_Meter_Type,
            int i_Reading_Point_ID,
            string s_Reading_Flag,
            string s_Reading_Type,
            string s_Location,
            int i_Digits,
            int i_Item_ID,
            string s_Read_Method,
            int i_Prev_Reading,
            int i_Reading_Offset,
            int i_Reading_Multiplier,
            int i_Curr_Reading,
            int i_Est_Reading,
            string s_Curr_Reading_Date,
            string s_MeterID,
            string s_Barcode,
            string s_Instructions,
            string s_ReaderID,
            string s_Trouble_Code01,
            string s_Trouble_Code02,
            string s_Trouble_Code03
            )
        {
            this.s_RouteNo = s_RouteNo;
            this.s_AccountID = s_AccountID;
            this.s_Service_No = s_Service_No;
            this.s_Reference = s_Reference;
            this.s_Name = s_Name;
            this.s_Address1 = s_Address1;
            this.s_Address2 = s_Address2;
            this.s_Address3 = s_Address3;
            this.s_Meter_Status = s_Meter_Status;
            this.s_Meter_Type = s_Meter_Type;
            this.i_Reading_Point_ID = i_Reading_Point_ID;
            this.s_Reading_Flag = s_Reading_Flag;
            this.s_Reading_Type = s_Reading_Type;
            this.s_Location = s_Location;
            this.i_Digits = i_Digits;
            this.i_Item_ID = i_Item_ID;
            this.s_Read_Method = s_Read_Method;
            this.i_Prev_Reading = i_Prev_Reading;
            this.i_Reading_Offset = i_Reading_Offset;
            this.i_Reading_Multiplier = i_Reading_Multiplier;
            this.i_Curr_Reading = i_Curr_Reading;
            this.i_Est_Reading = i_Est_Reading;
            this.s_Curr_Reading_Date = s_Curr_Reading_Date;
            this.s_MeterID = s_MeterID;
            this.s_Barcode = s_Barcode;
            this.s_Instructions = s_Instructions;
            this.s_ReaderID = s_ReaderID;
            this.s_Trouble_Code01 = s_Trouble_Code01;
            this.s_Trouble_Code02 = s_Trouble_Code02;
            this.s_Trouble_Code03 = s_Trouble_Code03;
        }

        #endregion
    }
}
