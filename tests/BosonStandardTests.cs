/*
 * Runs the import and export jobs end to end against files in a temporary directory. Each test
 * builds fixed-width input lines, imports them into a work file, and then either reads the work
 * file back or exports with a route filter and checks columns of the output text. The Export
 * helper always imports a_TwoRoutes first, so export tests start from the same two routes.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using E = BosonCE_Desktop.BosonCommonInterface.e_FileInfoError;

namespace BosonCE_Desktop.Tests
{
    public class BosonStandardTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own directory, and
        /// Dispose removes it with all its files.
        /// </summary>
        private readonly string s_Dir = Directory.CreateTempSubdirectory("boson").FullName;
        private string WorkFN => Path.Combine(s_Dir, "work.xml");
        private string OutputFN => Path.Combine(s_Dir, "output.txt");

        public void Dispose() => Directory.Delete(s_Dir, true);

        //  A 204-column input line with each text at its column.
        private static string Line(params (int i_Column, string s_Text)[] fields)
        {
            // Starts from 204 spaces, so columns not set stay blank.
            char[] line = new string(' ', 204).ToCharArray();
            foreach (var f in fields)
            {
                // Overwrites the text in place at its column; a column plus text length past 204
                // throws ArgumentOutOfRangeException.
                f.s_Text.CopyTo(0, line, f.i_Column, f.s_Text.Length);
            }
            return new string(line);
        }

        /// <summary>
        /// The extra fields come first and the fixed ones after, so where columns overlap the fixed
        /// fields overwrite the extras.
        /// </summary>
        private static string Meter(string account, string route, params (int, string)[] more) =>
            Line(more.Concat(new[] { (0, account), (14, "1"), (17, "NAME " + account), (47, "ADDR " + account), (169, route), (194, "0000" + account) }).ToArray());

        /// <summary>
        /// Three meters on R1 and one on R2. Only A1 has a meter type and current and previous
        /// readings.
        /// </summary>
        private static readonly string[] a_TwoRoutes =
        {
            Meter("A1", "R1", (107, "D"), (143, "000012345"), (182, "000011111")),
            Meter("A2", "R1"),
            Meter("A3", "R1"),
            Meter("B1", "R2"),
        };

        private E Import(params string[] lines)
        {
            string s_InputFN = Path.Combine(s_Dir, "input.txt");
            // Overwrites the same input.txt on each call, while the work file from earlier calls
            // stays in place.
            File.WriteAllLines(s_InputFN, lines);
            BosonStandard_AcceptInputFile job = new BosonStandard_AcceptInputFile();
            job.SetInputFN(s_InputFN);
            job.SetWorkFileFN(WorkFN);
            return job.CreateOrAppendWorkFile();
        }

        private cls_WorkFile ReadWorkFile()
        {
            E e = E.eNone;
            // Deserializing through a throwaway instance; on failure it would return that empty
            // instance, which is why e is asserted to be eNone.
            cls_WorkFile wf = new cls_WorkFile().DeSerializeObjectFromFile(ref e, WorkFN);
            Assert.Equal(E.eNone, e);
            return wf;
        }

        private static cls_Processed_Meter Reading(string account, string service, string type, int reading) =>
            new cls_Processed_Meter { s_AccountID = account, s_Service_No = service, s_Meter_Type = type, i_Reading = reading, s_ReaderID = "RDR " + account, d_ReadingDateTime = new DateTime(2026, 12, 9, 8, 7, 6) };

        private string[] Export(BosonCommonProcessedData pd, string justification)
        {
            // Passing "" as justification, as one test does, leaves the default layout, which is
            // left-justified.
            Assert.Equal(E.eNone, Import(a_TwoRoutes));
            BosonStandard_CreateOutputFile job = new BosonStandard_CreateOutputFile();
            job.SetWorkFileFN(WorkFN);
            job.SetOutputFN(OutputFN);
            // Only R1 is exported, so B1 on R2 never appears in the output.
            job.SetRouteFilter(new[] { "R1" });
            job.s_AccountID_Justification = justification;
            job.s_Service_No_Justification = justification;
            Assert.Equal(E.eNone, job.CreateOutputFile(pd));
            return File.ReadAllLines(OutputFN);
        }

        [Fact]
        public void Import_GroupsLinesIntoRoutesAndReadsMeterColumns()
        {
            Assert.Equal(E.eNone, Import(a_TwoRoutes));

            cls_WorkFile wf = ReadWorkFile();
            Assert.Equal(new[] { "R1", "R2" }, wf.Route_List.Select(r => r.s_RouteNo));
            Assert.Equal(new[] { "A1", "A2", "A3" }, wf.Route_List[0].Meter_List.Select(m => m.s_AccountID));
            // Three meters on R1, and only A1 has a nonzero current reading.
            Assert.Equal((3, 1), (wf.Route_List[0].i_Meter_Count, wf.Route_List[0].i_Read_Count));
            cls_Meter a1 = wf.Route_List[0].Meter_List[0];
            Assert.Equal(("1", "NAME A1", "ADDR A1", "A1", "D", 12345, 11111),
                (a1.s_Service_No, a1.s_Name, a1.s_Address1, a1.s_MeterID, a1.s_Meter_Type, a1.i_Curr_Reading, a1.i_Prev_Reading));
        }

        [Fact]
        public void Import_AgainReplacesItsRouteAndKeepsTheOther()
        {
            Import(a_TwoRoutes);
            // Importing only C1 on R1 replaces the whole R1 route and drops A1 to A3, while R2
            // remains from the first import.
            Assert.Equal(E.eNone, Import(Meter("C1", "R1")));

            cls_WorkFile wf = ReadWorkFile();
            Assert.Equal(new[] { "R1:C1", "R2:B1" }, wf.Route_List.Select(r => r.s_RouteNo + ":" + string.Join(",", r.Meter_List.Select(m => m.s_AccountID))));
        }

        [Fact]
        public void Import_OfMissingOrUnreadableInputFileFailsAndWritesNoWorkFile()
        {
            BosonStandard_AcceptInputFile job = new BosonStandard_AcceptInputFile();
            job.SetInputFN(Path.Combine(s_Dir, "missing.txt"));
            job.SetWorkFileFN(WorkFN);

            Assert.NotEqual(E.eNone, job.CreateOrAppendWorkFile());
            Assert.False(File.Exists(WorkFN));

            string s_LockedFN = Path.Combine(s_Dir, "locked.txt");
            // FileShare.None blocks the job from opening the file, so reading it fails with
            // eReadError.
            using (new FileStream(s_LockedFN, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                job.SetInputFN(s_LockedFN);
                Assert.Equal(E.eReadError, job.CreateOrAppendWorkFile());
            }
            Assert.False(File.Exists(WorkFN));
        }

        [Fact]
        public void Export_WritesFilteredRouteWithReadingsAndZerosElsewhere()
        {
            BosonCommonProcessedData pd = new BosonCommonProcessedData();
            cls_Processed_Meter a1 = Reading("A1", "1", "", 4321);
            a1.s_Trouble_Code01 = "TC";
            pd.Processed_Meter_List.Add(a1);
            // A2's meter has service "1", so this reading for service "9" matches nothing, and A2
            // is written with zeros and a blank reader.
            pd.Processed_Meter_List.Add(Reading("A2", "9", "", 5555));
            pd.Processed_Meter_List.Add(Reading("A3", "1", "", 77));

            string[] lines = Export(pd, "");

            Assert.Equal(new[] { "A1", "A2", "A3" }, lines.Select(l => l.Substring(0, 14).Trim()));
            Assert.Equal("A1            1  NAME A1", lines[0].Substring(0, 24));
            // Columns 82 to 115 hold the reading's date digits, the reading as nine digits, the
            // reader padded to ten, the time digits, and the meter ID.
            Assert.Equal("120926000004321RDR A1    080706A1 ", lines[0].Substring(82, 34));
            Assert.Equal("000000000000000          000000A2 ", lines[1].Substring(82, 34));
            Assert.Equal("120926000000077RDR A3    080706A3 ", lines[2].Substring(82, 34));
            // Column 133 holds trouble code 01 and is blank for readings that have none.
            Assert.Equal(new[] { "TC", "  ", "  " }, lines.Select(l => l.Substring(133, 2)));
        }

        [Fact]
        public void Export_OfMissingWorkFileFailsAndWritesNoOutputFile()
        {
            BosonStandard_CreateOutputFile job = new BosonStandard_CreateOutputFile();
            job.SetWorkFileFN(WorkFN);
            job.SetOutputFN(OutputFN);
            job.SetRouteFilter(new[] { "R1" });

            // With no work file the export stops before writing, so no output file is created.
            Assert.Equal(E.eFileNotFound, job.CreateOutputFile(new BosonCommonProcessedData()));
            Assert.False(File.Exists(OutputFN));
        }

        [Fact]
        public void Export_RightJustifiesAndWritesTypeDReadingsOfFiveDigitsWithPoint()
        {
            BosonCommonProcessedData pd = new BosonCommonProcessedData();
            pd.Processed_Meter_List.Add(Reading("A1", "1", "D", 12345));
            pd.Processed_Meter_List.Add(Reading("A2", "1", "D", 1234));

            string[] lines = Export(pd, "RIGHT");

            // Right justification pads the account to 14 columns and the service to 3 columns.
            Assert.Equal("            A1  1", lines[0].Substring(0, 17));
            // A type D reading of 12345 has five digits and gets a point: 00012.345.
            Assert.Equal("00012.345", lines[0].Substring(88, 9));
            // 1234 has only four digits, so it is zero-padded to nine digits with no point.
            Assert.Equal("000001234", lines[1].Substring(88, 9));
        }
    }
}
