/*
 * Keeps the older class name usable: its constructor passes its arguments to DpExcelProtocol with
 * null as the last base argument, and dataRow defaults to 4.
 */
using System;
using DalnoFen.Excel;




namespace DalnoFen.Protocol
{
/// <summary>Deprecated alias. Use <see cref="DpExcelProtocol"/>.</summary>
[Obsolete("Use DpExcelProtocol")]
public class TExcelProtocol : DpExcelProtocol
{
    public TExcelProtocol(
        IExcelSheet sheet,
        int dataRow = 4,
        IContainerSheetResolver resolver = null,
        string workbookName = null,
        string sheetName = null)
        : base(sheet, dataRow, resolver, workbookName, sheetName, null)
    {
    }
}

}
