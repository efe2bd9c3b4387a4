/*
 * Builds a fixed-width text output file of meter readings from a serialized work file.
 * CreateOutputFile deserializes the work file, passes it with a BosonCommonProcessedData lookup to
 * BuildTextListFromWorkFile, and writes the resulting lines through PutFileContents.
 * BuildTextListFromWorkFile keeps only routes whose number is in the array given to
 * SetRouteFilter. AssembleOutputLine formats one line per meter. It fills the reading fields from
 * the processed data when a reading exists for the meter's account and service number, and with
 * zeros otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BosonCE_Desktop
{
    public class BosonStandard_CreateOutputFile
    {

        #region Object_Variables_And_Instantiation
        private string s_InputFN = "";
        private string s_OutputFN = "";
        private string s_WorkFileFN = "";

        /// <summary>
        /// Compared exactly with "RIGHT" to right-justify the account ID or service number; any
        /// other value, including the empty default, left-justifies.
        /// </summary>
        public string s_AccountID_Justification = "";
        public string s_Service_No_Justification = "";

        /// <summary>
        /// Set only by SetRouteFilter, which must be called before BuildTextListFromWorkFile,
        /// because iterating a null array throws NullReferenceException.
        /// </summary>
        private string[] a_RouteNo;

        #endregion
        #region Methods

        public bool SetInputFN(string s_FN)
        {
            bool b_Status = true;
            s_InputFN = s_FN;
            return b_Status;
        }

        public bool SetOutputFN(string s_FN)
        {
            bool b_Status = true;
            s_OutputFN = s_FN;
            return b_Status;
        }

        public bool SetWorkFileFN(string s_FN)
        {
            bool b_Status = true;
            s_WorkFileFN = s_FN;
            return b_Status;
        }
        public string GetInputFN()
        {
            return s_InputFN;
        }

        public string GetOutputFN()
        {
            return s_OutputFN;
        }

        public string GetWorkFileFN()
        {
            return s_WorkFileFN;
        }

        public BosonCommonInterface.e_FileInfoError 
            CreateOutputFile(BosonCommonProcessedData pd)
        {
            BosonCommonInterface.e_FileInfoError e_FileError = BosonCommonInterface.e_FileInfoError.eNone;
            BosonCommonInterface myBosInt = new BosonCommonInterface();

            myBosInt.SetOutputFN(s_OutputFN);
            myBosInt.SetWorkFileFN(s_WorkFileFN);

            List<string> outputFileContents = new List<string>();
            cls_WorkFile workFile = new cls_WorkFile();
            // A deserialization error ends the call before any output is built or written.
            workFile = workFile.DeSerializeObjectFromFile(ref e_FileError, s_WorkFileFN);
            if (e_FileError != BosonCommonInterface.e_FileInfoError.eNone)
            {
                return e_FileError;
            }

            BuildTextListFromWorkFile(ref outputFileContents, workFile, pd);

            e_FileError = myBosInt.PutFileContents(outputFileContents);
            if (e_FileError != BosonCommonInterface.e_FileInfoError.eNone)
            {
                Console.WriteLine("error on PutFileContents");
            }

            return e_FileError;
        }

        public void SetRouteFilter(string[] a_Route_No_Filter)
        {
            a_RouteNo = a_Route_No_Filter;
        }

        public bool BuildTextListFromWorkFile(ref System.Collections.Generic.List<string> list, cls_WorkFile wf, BosonCommonProcessedData pd)
        {
            bool return_status = true;
            string s;
            bool v_FilterRouteMatch;

            foreach (cls_Route r in wf.Route_List)
            {
                v_FilterRouteMatch = false;
     
                // Scans the whole filter for each route; duplicates in the filter are harmless,
                // and an empty filter matches no route and yields no lines.
                foreach (string v_RouteNo in a_RouteNo)
                {
                    if (v_RouteNo == r.s_RouteNo)
                    {
                        v_FilterRouteMatch = true;
                    }
                }

                if (v_FilterRouteMatch)
                {
                    // Lines follow the order of Route_List and then Meter_List, and because
                    // AssembleOutputLine always returns true, every meter of a matched route
                    // yields a line.
                    foreach (cls_Meter m in r.Meter_List)
                    {
                        s = "";
                        if (AssembleOutputLine(ref s, m, pd))
                        {
                            list.Add(s);
                        }
                    }
                }
           }
            return return_status;
        }

        private bool AssembleOutputLine(ref string s, cls_Meter m, BosonCommonProcessedData pd)
        {
            Boolean return_status = true;

            StringBuilder sb = new StringBuilder("", 204);


            //  Local declarations....
            String s_account = "";
            String s_serviceno = "";
            String s_name = "";
            String s_address_1 = "";
            String s_meter_id = "";
            String s_delivery_point_suffix = "";
            String s_reading_date = "";
            String s_reading = "";
            String s_reader_id = "";
            String s_reading_time = "";
            String s_trouble_code2 = "";
            String s_trouble_code = "";

            //  Begin processing logic.........

            cls_Processed_Meter pm = null;
            // Finds the processed reading by account ID and service number; when none is found, pm
            // stays null and the zero-filled branch below is used.
            bool readingInLookup = pd.LookupReading(ref pm,m.s_AccountID, m.s_Service_No);
            return_status = true;

            if (readingInLookup)
            {
                string s_year = "";

                s_year = pm.d_ReadingDateTime.Year.ToString();
                // Format is MMDDYY; the year is passed as a string, so the 00 format has no effect
                // on it, and Substring(2, 2) supplies the last two characters of a four-digit
                // year.
                s_reading_date = string.Format("{0:00}{1:00}{2:00}", pm.d_ReadingDateTime.Month, pm.d_ReadingDateTime.Day, s_year.Substring(2, 2));

                if (pm.s_Meter_Type != "D")
                {
                    // Readings for meters not of type "D" are zero-padded to nine digits: 1234
                    // gives "000001234".
                    s_reading = string.Format("{0:000000000}", pm.i_Reading);
                }
                else
                {
                    // For type "D", a value under five characters is zero-padded to nine.
                    // Otherwise the first two digits, a point and the next three are kept and
                    // padded: 12345 gives "00012.345", and 1234567 gives the same, since digits
                    // after the fifth are dropped.
                    s_reading = string.Format("{0}", pm.i_Reading);

                    if (s_reading.Length < 5)
                    {
                        s_reading = s_reading.PadLeft(9, '0');
                    }
                    else
                    {
                        s_reading = s_reading.Substring(0, 2) + "." + s_reading.Substring(2, 3);
                        s_reading = s_reading.PadLeft(9, '0');
                    }
                }

                s_reader_id = pm.s_ReaderID;
                s_reading_time = string.Format("{0:00}{1:00}{2:00}", pm.d_ReadingDateTime.Hour, pm.d_ReadingDateTime.Minute, pm.d_ReadingDateTime.Second);
                s_meter_id = pm.s_MeterID;
                s_trouble_code = pm.s_Trouble_Code01;
                s_trouble_code2 = "";    
            }

            // Without a processed reading, the date, reading and time are zeros, and the reader ID
            // and trouble code are blank, so the line keeps the same layout.
            if (!readingInLookup)
            {
                s_reading_date = string.Format("{0:00}{1:00}{2:00}", 0, 0, 0);
                s_reading = string.Format("{0:000000000}", 0);
                s_reader_id = "";
                s_reading_time = string.Format("{0:00}{1:00}{2:00}", 0, 0, 0);
                s_meter_id = m.s_MeterID;

                s_trouble_code = "";
                s_trouble_code2 = "";
            }

            //  Now create the string that is added to the passed reference var

            s_account = m.s_AccountID.PadRight(14);
            // Fields are appended in a fixed order: account 0-13, service number 14-16, name
            // 17-46, address 47-76, blanks 77-81, date 82-87, reading 88-96, reader ID 97-106,
            // time 107-112, meter ID 113-132, trouble code 133-134 and blanks 135-194. PadLeft and
            // PadRight never truncate, so a longer value shifts every later field.
            if (s_AccountID_Justification == "RIGHT")
            {
                s_account = m.s_AccountID.PadLeft(14);
            }
            sb.Append(s_account);

            s_serviceno = m.s_Service_No.PadRight(3);
            if (s_Service_No_Justification == "RIGHT")
            {
                s_serviceno = m.s_Service_No.PadLeft(3);
            }
            sb.Append(s_serviceno);

            s_name = m.s_Name.PadRight(30);
            sb.Append(s_name);

            s_address_1 = m.s_Address1.PadRight(30);
            sb.Append(s_address_1);


            s_delivery_point_suffix = "     ";
            sb.Append(s_delivery_point_suffix);

            sb.Append(s_reading_date);

            sb.Append(s_reading);
            
            s_reader_id = s_reader_id.PadRight(10);
            sb.Append(s_reader_id);

            sb.Append(s_reading_time);

            // The meter ID written always comes from the work-file meter, padded to 20 characters.
            s_meter_id = m.s_MeterID;
            s_meter_id = s_meter_id.PadRight(20);
            sb.Append(s_meter_id);

            s_trouble_code = s_trouble_code.PadRight(2);
            sb.Append(s_trouble_code);

            s_trouble_code2 = "";
            s_trouble_code2 = s_trouble_code2.PadRight(60);
            sb.Append(s_trouble_code2);

            s = sb.ToString();

            return return_status;
        }

        #endregion
    }

}
