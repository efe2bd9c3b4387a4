//  Runs both jobs as a calling program would: import the input file, then write the output file.
using System;
using System.Linq;
using BosonCE_Desktop;

// The input, work and output files and the route list are required; readings are optional.
if (args.Length < 4)
{
    Console.WriteLine("usage: <input file> <work file> <output file> <route[,route...]> [ACCOUNT/SERVICE/READING ...]");
    return 2;
}

BosonStandard_AcceptInputFile import = new BosonStandard_AcceptInputFile();
Console.WriteLine("BosonStandard_AcceptInputFile " + import.GetVersionString());
import.SetInputFN(args[0]);
import.SetWorkFileFN(args[1]);
BosonCommonInterface.e_FileInfoError e_FileError = import.CreateOrAppendWorkFile();
Console.WriteLine("import: " + e_FileError);
// Returning here skips the export, so a failed import writes no output file.
if (e_FileError != BosonCommonInterface.e_FileInfoError.eNone)
{
    return 1;
}

BosonCommonProcessedData pd = new BosonCommonProcessedData();
// Each extra argument is split on '/' as ACCOUNT/SERVICE/READING. A part missing makes reading[2]
// throw IndexOutOfRangeException, and a non-numeric reading makes int.Parse throw FormatException.
foreach (string[] reading in args.Skip(4).Select(a => a.Split('/')))
{
    // Every reading is stamped with the current local time.
    pd.Processed_Meter_List.Add(new cls_Processed_Meter { s_AccountID = reading[0], s_Service_No = reading[1], i_Reading = int.Parse(reading[2]), d_ReadingDateTime = DateTime.Now });
}

BosonStandard_CreateOutputFile export = new BosonStandard_CreateOutputFile();
export.SetWorkFileFN(args[1]);
export.SetOutputFN(args[2]);
export.SetRouteFilter(args[3].Split(','));
e_FileError = export.CreateOutputFile(pd);
Console.WriteLine("export: " + e_FileError);
// The exit code is 0 on success, 1 on an import or export error, and 2 on a usage error.
return e_FileError == BosonCommonInterface.e_FileInfoError.eNone ? 0 : 1;
