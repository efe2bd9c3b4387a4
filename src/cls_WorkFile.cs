using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

//  The work file: the routes read from input files, kept as XML between the jobs.
namespace BosonCE_Desktop
{
    public class cls_WorkFile
    {

        #region Object_Variables_And_Instantiation

        public List<cls_Route> Route_List = new List<cls_Route>();

        #endregion
        #region Methods

        /// <summary>
        /// The route number is the key. A route already present is replaced whole in its old
        /// position, dropping its old meters; a new route goes at the end.
        /// </summary>
        public void AddOrReplaceRoute(cls_Route route)
        {
            int i_Index = Route_List.FindIndex(r => r.s_RouteNo == route.s_RouteNo);
            if (i_Index >= 0)
            {
                Route_List[i_Index] = route;
            }
            else
            {
                Route_List.Add(route);
            }
        }

        //  Returns the work file read from s_FN; when it can't be read, sets the error and returns this one.
        public cls_WorkFile DeSerializeObjectFromFile(ref BosonCommonInterface.e_FileInfoError e_FileError, string s_FN)
        {
            // On success e_FileError is never written, so the caller must set it to eNone first.
            // On failure this same object comes back.
            if (!File.Exists(s_FN))
            {
                e_FileError = BosonCommonInterface.e_FileInfoError.eFileNotFound;
                return this;
            }
            try
            {
                using (StreamReader sr = new StreamReader(s_FN))
                {
                    // Malformed XML raises InvalidOperationException, which is not among the
                    // caught types and reaches the caller.
                    return (cls_WorkFile)new XmlSerializer(typeof(cls_WorkFile)).Deserialize(sr);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                e_FileError = BosonCommonInterface.e_FileInfoError.eReadError;
                return this;
            }
        }

        #endregion
    }
}
