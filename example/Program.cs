/*
 * Demo that formats a container sheet name for field id 1.2, parses it back, builds a backup sheet
 * name and opens a DpExcelProtocol on an empty sheet, printing each result.
 */
using System;
using DalnoFen.Excel;
using DalnoFen.Protocol;


class Sheet : IExcelSheet { }

static class Program
{
    static void Main()
    {
        string sheetName = ContainerSheetNaming.FormatContainerSheetName("1.2", "list", "drops");
        Console.WriteLine("container sheet: " + sheetName);

        ContainerSheetNaming.TryParseContainerSheetName(sheetName, out string fieldId, out string kind, out string fieldName);
        Console.WriteLine($"read back: id={fieldId} kind={kind} name={fieldName}");

        Console.WriteLine("backup sheet: " + ContainerSheetNaming.MakeBackupSheetName("items", null));

#pragma warning disable CS0618
        // CS0618 is the warning for members marked obsolete, and it is switched off only around
        // this construction.
        DpExcelProtocol protocol = new TExcelProtocol(new Sheet());
#pragma warning restore CS0618
        Console.WriteLine("protocol: " + protocol.GetType().Name + ", data row " + protocol.DataRow);
    }
}
