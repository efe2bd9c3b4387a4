/*
 * Holds the readings handed to the output job and finds one of them by account and service number.
 */
using System;
using System.Collections.Generic;

//  The readings taken on the meters, looked up by account and service number.
namespace BosonCE_Desktop
{
    public class BosonCommonProcessedData
    {

        #region Object_Variables_And_Instantiation

        public List<cls_Processed_Meter> Processed_Meter_List = new List<cls_Processed_Meter>();

        #endregion
        #region Methods

        public bool LookupReading(ref cls_Processed_Meter pm, string s_AccountID, string s_Service_No)
        {
            // Find returns the first match with both keys equal by ordinal comparison, so a later
            // duplicate of the same pair is never returned.
            cls_Processed_Meter found = Processed_Meter_List.Find(p => p.s_AccountID == s_AccountID && p.s_Service_No == s_Service_No);
            // On no match pm keeps the value the caller passed in.
            if (found == null)
            {
                return false;
            }
            pm = found;
            return true;
        }

        #endregion
    }
}
