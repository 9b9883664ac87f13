namespace DalnoFen.Excel
{
/// <summary>Excel sheet handed to DpExcelProtocol; implemented by the caller.</summary>
public interface IExcelSheet
{
}

}
