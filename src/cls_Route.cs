/*
 * A route number with its meters and two counts that UpdateStats derives from the meter list.
 */
using System.Collections.Generic;

//  One route of the work file and its meters.
namespace BosonCE_Desktop
{
    public class cls_Route
    {

        #region Object_Variables_And_Instantiation

        public string s_RouteNo = "";
        public List<cls_Meter> Meter_List = new List<cls_Meter>();

        /// <summary>
        /// Both counts stay as last computed until UpdateStats runs again; adding meters doesn't
        /// change them.
        /// </summary>
        public int i_Meter_Count = 0;
        public int i_Read_Count = 0;

        /// <summary>
        /// XmlSerializer needs this constructor to rebuild routes from the work file.
        /// </summary>
        public cls_Route()
        {
        }

        public cls_Route(string s_Route_No)
        {
            s_RouteNo = s_Route_No;
        }

        #endregion
        #region Methods

        public void AddMeter(cls_Meter m)
        {
            // Does not check for duplicates, so the same account can be added twice.
            Meter_List.Add(m);
        }

        public void UpdateStats()
        {
            i_Meter_Count = Meter_List.Count;
            // A current reading of 0 counts as unread. For example, test route R1 has three
            // meters, and only A1 has a reading (12345), so the counts are (3, 1).
            i_Read_Count = Meter_List.FindAll(m => m.i_Curr_Reading != 0).Count;
        }

        #endregion
    }
}
