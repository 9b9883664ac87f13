using System.Collections.Generic;
using DalnoFen.Excel;


namespace DalnoFen.Protocol
{
/// <summary>
/// Header entry for building DataSheet header tree.
/// </summary>
public class ExcelHeaderEntry
{
    /// <summary>
    /// Strings default to "" here. FlatHeaderField strings stay null until set.
    /// </summary>
    public string HierarchyId { get; set; } = "";
    public string DataType { get; set; } = "";
    public string ColumnName { get; set; } = "";
    /// <summary>
    /// Starts as an empty list, so children can be added without a null check.
    /// </summary>
    public List<ExcelHeaderEntry> Children { get; set; } = new List<ExcelHeaderEntry>();

    /// <summary>Column index of this header node.</summary>
    public int Col { get; set; }
}

/// <summary>
/// Lightweight Excel header field descriptor carrying only the information
/// needed by DpExcelProtocol.
/// </summary>
public class FlatHeaderField
{
    public string HierarchyId { get; set; }
    public string DataType { get; set; }
    public string ColumnName { get; set; }
    public string DocComment { get; set; }
    /// <summary>DataSheet column index (0-based)</summary>
    public int Col { get; set; }
    /// <summary>Struct start marker</summary>
    public bool IsStructMarker { get; set; }
    /// <summary>Parent struct name set when IsStructMarker=true</summary>
    public string ParentStructName { get; set; }
}

}
