/*
 * Checks that TExcelProtocol, built from a sheet alone or with a data row, resolver and names, is
 * a DpExcelProtocol carrying those values.
 */
using DalnoFen.Excel;
using Xunit;


namespace DalnoFen.Protocol.Tests
{
public class ExcelProtocolTests
{
    class Sheet : IExcelSheet { }
    class Resolver : IContainerSheetResolver { }

    [Fact]
    public void TExcelProtocol_OpensDpExcelProtocolOnSheet()
    {
        var sheet = new Sheet();
        var resolver = new Resolver();
#pragma warning disable CS0618
        DpExcelProtocol plain = new TExcelProtocol(sheet);
        DpExcelProtocol full = new TExcelProtocol(sheet, 6, resolver, "items.xlsx", "items");
#pragma warning restore CS0618

        Assert.Same(sheet, plain.Sheet);
        // Given only a sheet, the data row defaults to 4, and the resolver and header fields stay
        // null.
        Assert.Equal(4, plain.DataRow);
        Assert.Null(plain.Resolver);
        Assert.Null(plain.HeaderFields);

        Assert.Same(sheet, full.Sheet);
        Assert.Equal(6, full.DataRow);
        Assert.Same(resolver, full.Resolver);
        Assert.Equal("items.xlsx", full.WorkbookName);
        Assert.Equal("items", full.SheetName);
    }
}

}
