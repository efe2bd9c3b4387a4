/*
 * Keeps the input, work and output file names for the jobs and wraps each file access so that I/O
 * and access failures come back as an e_FileInfoError value instead of an exception. The setters
 * only store a name, and nothing is checked until a file method uses it. Exceptions other than
 * IOException and UnauthorizedAccessException still propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

//  Reads the input file and writes the work file and the output file for the Boson jobs.
namespace BosonCE_Desktop
{
    public class BosonCommonInterface
    {

        #region Object_Variables_And_Instantiation

        /// <summary>
        /// eNone is the only success value; callers test for it by comparing against eNone.
        /// </summary>
        public enum e_FileInfoError
        {
            eNone,
            eFileNotFound,
            eReadError,
            eWriteError
        }

        private string s_InputFN = "";
        private string s_OutputFN = "";
        private string s_WorkFileFN = "";

        #endregion
        #region Methods

        /// <summary>
        /// Always returns true, even for an empty or invalid name.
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

        public e_FileInfoError GetFileInfo(ref FileInfo fi)
        {
            // Replaces the caller's FileInfo and checks only that the file exists, not that it can
            // be read.
            fi = new FileInfo(s_InputFN);
            if (!fi.Exists)
            {
                return e_FileInfoError.eFileNotFound;
            }
            return e_FileInfoError.eNone;
        }

        public e_FileInfoError GetFileContents(ref List<string> list)
        {
            try
            {
                // Appends to the caller's list without clearing it, so any lines already in the
                // list stay ahead of the file's lines.
                list.AddRange(File.ReadAllLines(s_InputFN));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return e_FileInfoError.eReadError;
            }
            return e_FileInfoError.eNone;
        }

        public e_FileInfoError SerializeInputFileObjectToFile(cls_WorkFile wf)
        {
            try
            {
                // StreamWriter creates or truncates the file, so the whole work file is rewritten
                // with wf each time.
                using (StreamWriter sw = new StreamWriter(s_WorkFileFN))
                {
                    new XmlSerializer(typeof(cls_WorkFile)).Serialize(sw, wf);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return e_FileInfoError.eWriteError;
            }
            return e_FileInfoError.eNone;
        }

        public e_FileInfoError PutFileContents(List<string> list)
        {
            try
            {
                // WriteAllLines creates or overwrites the output file with one line per list
                // entry.
                File.WriteAllLines(s_OutputFN, list);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return e_FileInfoError.eWriteError;
            }
            return e_FileInfoError.eNone;
        }

        #endregion
    }
}
