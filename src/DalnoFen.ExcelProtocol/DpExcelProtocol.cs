/*
 * Holds what one sheet's protocol needs: the sheet, its first data row, a container sheet
 * resolver, workbook and sheet names and header fields. The constructor sets all of these through
 * get-only properties.
 */
using System.Collections.Generic;
using DalnoFen.Excel;


namespace DalnoFen.Protocol
{
/// <summary>Excel protocol bound to one sheet of a workbook.</summary>
public class DpExcelProtocol
{
    public IExcelSheet Sheet { get; }
    /// <summary>First data row of the sheet.</summary>
    public int DataRow { get; }
    public IContainerSheetResolver Resolver { get; }
    public string WorkbookName { get; }
    public string SheetName { get; }
    public List<FlatHeaderField> HeaderFields { get; }

    public DpExcelProtocol(
        IExcelSheet sheet,
        int dataRow,
        IContainerSheetResolver resolver,
        string workbookName,
        string sheetName,
        List<FlatHeaderField> headerFields)
    {
        // Arguments are stored as given with no null or range checks. The header list reference
        // itself is kept, so the caller's later changes to that list show through HeaderFields.
        Sheet = sheet;
        DataRow = dataRow;
        Resolver = resolver;
        WorkbookName = workbookName;
        SheetName = sheetName;
        HeaderFields = headerFields;
    }
}

}
