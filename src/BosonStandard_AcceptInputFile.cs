/*
 * Reads a fixed-width text input file, turns each line into a meter record grouped by route, and
 * merges those routes into a serialized work file. CreateOrAppendWorkFile drives the flow. It
 * gives the input and work file names to a BosonCommonInterface, checks the input file and reads
 * its lines, and deserializes the current work file. LoadContentsFromTextList then parses the
 * lines into cls_Route and cls_Meter objects added to that work file, and the result is serialized
 * back. The file names must be set through the Set methods before CreateOrAppendWorkFile is
 * called, since the stored paths start empty.
 */
using System;

//  This routine processes a Boson Standard Input File (Fixed File Width = 204).
namespace BosonCE_Desktop
{

    public class BosonStandard_AcceptInputFile
    {

        #region Object_Variables_And_Instantiation

        private const string s_VersionString = "1.0.3sg";

        /// <summary>
        /// Paths kept between the Set calls and CreateOrAppendWorkFile; each is an empty string
        /// until its setter is called.
        /// </summary>
        private string s_InputFN = "";
        private string s_OutputFN = "";
        private string s_WorkFileFN = "";

        #endregion
        #region Methods

        public string GetVersionString()
        {
            return s_VersionString;
        }

        /// <summary>
        /// Stores the path as given, with no check on its value, and always reports true; the other
        /// two setters behave the same way.
        /// </summary>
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

        /// <summary>
        /// Returns the first error met while checking or reading the input file, before the work
        /// file is opened; otherwise it returns the status of writing the work file, so eNone means
        /// the merged data was serialized.
        /// </summary>
        public BosonCommonInterface.e_FileInfoError
                CreateOrAppendWorkFile()
        {
            System.Collections.Generic.List<string> originalFileContents = new System.Collections.Generic.List<string>();
            cls_WorkFile workFile;

            BosonCommonInterface myBosInt = new BosonCommonInterface();
            System.IO.FileInfo myInputFile = null;

            myBosInt.SetInputFN(s_InputFN);
            myBosInt.SetWorkFileFN(s_WorkFileFN);

            BosonCommonInterface.e_FileInfoError e_FileError;
            // The input file's information is fetched before its contents are read, and any
            // non-eNone code from this step ends the run.
            e_FileError = myBosInt.GetFileInfo(ref myInputFile);
            if (e_FileError != BosonCommonInterface.e_FileInfoError.eNone)
            {
                return e_FileError;
            }
            e_FileError = myBosInt.GetFileContents(ref originalFileContents);
            if (e_FileError != BosonCommonInterface.e_FileInfoError.eNone)
            {
                Console.WriteLine("error on GetFileContents");
                return e_FileError;
            }

            workFile = new cls_WorkFile();
            e_FileError = BosonCommonInterface.e_FileInfoError.eNone;
            // Parsed routes are added to the object returned here, not to the empty one created on
            // the line above, so the input is merged into whatever this work file already holds.
            workFile = workFile.DeSerializeObjectFromFile(ref e_FileError, s_WorkFileFN);

            LoadContentsFromTextList(originalFileContents, workFile);

            // Writes the merged object back through the same interface object that was given the
            // work file name above.
            e_FileError = myBosInt.SerializeInputFileObjectToFile(workFile);
            if (e_FileError != BosonCommonInterface.e_FileInfoError.eNone)
            {
                Console.WriteLine("Error when serializing workfile to file.");
            }

            return e_FileError;
        }

        /// <summary>
        /// Strips single quotes, double quotes and ampersands from a field; a null argument throws
        /// because Replace is called on it.
        /// </summary>
        public string CleanString(string s_Input_String)
        {
            // The entity "&amp;" is removed before the bare "&", so it disappears whole:
            // "A&amp;B's" becomes "ABs", where the other order would leave "amp;" behind.
            return s_Input_String.Replace("\'","").Replace("\"","").Replace("&amp;", "").Replace("&", "");
        }


        //  The following method contains all the input file to workfile translation data.....

        //  Lines are 'left justified' and padded or cut to 204 char's.
        //  Account ID Field is alphanumeric, 14 char's, at positions 0-13.
        //  Service No Field is alphanumeric, 3 char's, at positions 14-16.
        //  Name Field is alphanumeric, 30 char's, at positions 17-46.
        //  Address Field is alphanumeric, 30 char's, at positions 47-76.
        //  A 'D' at position 107 forces the Meter Type to 'D'.
        //  Route No Field is alphanumeric, 4 char's, at positions 169-172; lines are grouped into routes by it.


        public bool LoadContentsFromTextList(System.Collections.Generic.List<string> list, cls_WorkFile wf)
        {

            // Always returns true; a bad numeric field falls back to zero instead of failing the
            // load.
            bool return_status = true;
            
            string s_raw_input_string;
            string s_line_route_no = "";
            string s_line_account = "";
            string s_line_service_no = "";
            string s_line_name = "";
            string s_line_address_1 = "";
            string s_line_address_2 = "";
            string s_line_address_3 = "";
            string s_line_meter_status = "";
            string s_line_meter_type = "";
            int  i_line_reading_point_id = 0;
            string s_line_reading_flag = "";
            string s_line_reading_type = "";
            string s_line_location = "";
            int  i_line_digits = 0;
            int i_line_item_id = 0;
            string s_line_read_method = "";
            int  i_line_prev_reading = 0;
            int  i_line_reading_offset = 0;
            int  i_line_reading_multiplier = 0;
            int  i_line_curr_reading = 0;
            int  i_line_est_reading = 0;
            string s_line_curr_reading_date = "";
            string s_line_meter_id = "";
            string s_line_barcode = "";
            string s_line_instructions = "";
            string s_line_reference = "";
            string s_line_reader_id = "";
            string s_line_trouble_code = "";

            // Grouping state. A route is closed and a new one opened each time the route number
            // differs from the previous line's, so only consecutive lines share a cls_Route. A
            // route number that reappears later starts a second cls_Route for the same number.
            bool ss_first_line_flag = true;
            bool ss_route_open_flag = false;
            string ss_current_route_no = "";
            cls_Route currRoute = new cls_Route();

            //  Iterate thru all incoming lines passed in by caller....
            foreach (string s_line in list)
            {
                //      Reset of local values
                s_line_route_no = "";
                s_line_account = "";
                s_line_service_no = "";
                s_line_name = "";
                s_line_address_1 = "";
                s_line_address_2 = "";
                s_line_address_3 = "";
                s_line_meter_status = "";
                s_line_meter_type = "";
                i_line_reading_point_id = 0;
                s_line_reading_flag = "";
                s_line_reading_type = "";
                s_line_location = "";
                i_line_digits = 0;
                i_line_item_id = 0;
                s_line_read_method = "";
                i_line_prev_reading = 0;
                i_line_reading_offset = 0;
                i_line_reading_multiplier = 0;
                i_line_curr_reading = 0;
                i_line_est_reading = 0;
                s_line_curr_reading_date = "";
                s_line_meter_id = "";
                s_line_barcode = "";
                s_line_instructions = "";
                s_line_reference = "";
                s_line_reader_id = "";
                s_line_trouble_code = "";

                // Normalizes every line to exactly 204 characters so all fixed-position Substring
                // calls stay in range: a 150-character line is padded with spaces, and characters
                // after position 203 of a longer line are dropped.
                s_raw_input_string = s_line.PadRight(204).Substring(0, 204);

                //  Put the data into out local values for later processing...

                s_line_route_no = CleanString(s_raw_input_string.Substring(169, 4).Trim());

                // Each text field is trimmed before cleaning, so padding never reaches the meter
                // record, and an all-blank field becomes an empty string.
                s_line_account = CleanString(s_raw_input_string.Substring(0, 14).Trim());

                s_line_service_no = CleanString(s_raw_input_string.Substring(14, 3).Trim());

                s_line_name = CleanString(s_raw_input_string.Substring(17, 30).Trim());

                s_line_address_1 = CleanString(s_raw_input_string.Substring(47, 30).Trim());
                s_line_address_2 = "";
                s_line_address_3 = "";

                s_line_meter_status = "A";

                // Meter type comes from position 108 unless position 107 holds "D", in which case
                // "D" wins; position 108 also feeds the reading flag below, and that flag is not
                // overridden.
                s_line_meter_type = CleanString(s_raw_input_string.Substring(108, 1).Trim());
                if (CleanString(s_raw_input_string.Substring(107, 1).Trim()) == "D")
                {
                    s_line_meter_type = "D";
                }

                try
                {
                    // int.Parse accepts surrounding blanks and a leading sign, so "   42 " gives
                    // 42; an all-blank or non-numeric field throws, and the catch stores 0, as
                    // with the other numeric fields.
                    i_line_reading_point_id = int.Parse(s_raw_input_string.Substring(174, 6));
                }
                catch
                {
                    i_line_reading_point_id = 0;
                }
                s_line_reading_flag = CleanString(s_raw_input_string.Substring(108, 1).Trim());
                s_line_reading_type = "RDG";
                s_line_location = "L";

                try
                {
                    i_line_digits = int.Parse(s_raw_input_string.Substring(180, 2));
                }
                catch
                {
                    i_line_digits = 0;
                }

                i_line_item_id = 0;

                s_line_read_method = CleanString(s_raw_input_string.Substring(191, 1).Trim());
                // A blank read-method column, or one holding only characters that CleanString
                // removes, defaults to "S".
                if (s_line_read_method.Length == 0)
                {
                    s_line_read_method = "S";
                }

                try
                {
                    // No 9-character field can overflow an int, since the largest value,
                    // 999999999, is below int.MaxValue.
                    i_line_prev_reading = int.Parse(s_raw_input_string.Substring(182, 9));
                }
                catch
                {
                    i_line_prev_reading = 0;
                }

                i_line_reading_offset = 0;
                i_line_reading_multiplier = 0;

                try
                {
                    i_line_curr_reading = int.Parse(s_raw_input_string.Substring(143, 9));
                }
                catch
                {
                    i_line_curr_reading = 0;
                }
                try
                {
                    i_line_est_reading = int.Parse(s_raw_input_string.Substring(152, 9));
                }
                catch
                {
                    i_line_est_reading = 0;
                }

                s_line_curr_reading_date = "";

                // Meter ID and barcode are both read from positions 194-203 with leading zeros
                // removed: "0000012345" becomes "12345", and an all-zero field becomes an empty
                // string.
                s_line_meter_id = CleanString(s_raw_input_string.Substring(194, 10).Trim());
                s_line_meter_id = s_line_meter_id.TrimStart(new char[] { '0' });
                s_line_barcode = CleanString(s_raw_input_string.Substring(194, 10).Trim());
                s_line_barcode = s_line_barcode.TrimStart(new char[] { '0' });

                s_line_instructions = CleanString(s_raw_input_string.Substring(77, 30).Trim());
                s_line_reference = "";

                s_line_reader_id = CleanString(s_raw_input_string.Substring(109, 20).Trim());

                //  Must be all handled in service object.....
                if (ss_first_line_flag)
                {
                    // On the first line the current route number is set to that line's own number,
                    // so the change test below is false and the line joins the route opened here.
                    ss_current_route_no = s_line_route_no;

                    currRoute = new cls_Route(s_line_route_no);

                    ss_route_open_flag = true;
                    ss_first_line_flag = false;
                }

                // A different route number closes the open route, updating its statistics before
                // handing it to the work file, and starts a new cls_Route for this line.
                if (s_line_route_no != ss_current_route_no)
                {
                    //  Store this route at work file, then create new route.....
                    if (ss_route_open_flag)
                    {
                        currRoute.UpdateStats();
                        wf.AddOrReplaceRoute(currRoute);
                        ss_route_open_flag = false;
                    }

                    currRoute = new cls_Route(s_line_route_no);
                    ss_route_open_flag = true;
                    ss_current_route_no = s_line_route_no;
                }

                cls_Meter currMeter = new cls_Meter
                    (
                    s_line_route_no,
                    s_line_account,
                    s_line_service_no,
                    s_line_reference,
                    s_line_name,
                    s_line_address_1,
                    s_line_address_2,
                    s_line_address_3,
                    s_line_meter_status,
                    s_line_meter_type,
                    i_line_reading_point_id,
                    s_line_reading_flag,
                    s_line_reading_type,
                    s_line_location,
                    i_line_digits,
                    i_line_item_id,
                    s_line_read_method,
                    i_line_prev_reading,
                    i_line_reading_offset,
                    i_line_reading_multiplier,
                    i_line_curr_reading,
                    i_line_est_reading,
                    s_line_curr_reading_date,
                    s_line_meter_id,
                    s_line_barcode,
                    s_line_instructions,
                    s_line_reader_id,
                    s_line_trouble_code,
                    "",
                    ""
                    );

                currRoute.AddMeter(currMeter);

            }

            // Flushes the last route, which the loop never closes; on an empty list no route was
            // opened, so nothing is added to the work file.
            if (ss_route_open_flag)
            {
                currRoute.UpdateStats();
                wf.AddOrReplaceRoute(currRoute);
                ss_route_open_flag = false;
            }

            return return_status;
        }


        #endregion
    }
}
