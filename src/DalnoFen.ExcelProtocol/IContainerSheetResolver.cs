namespace DalnoFen.Protocol
{
/// <summary>Resolves a field's container sheet; implemented by the caller.</summary>
public interface IContainerSheetResolver
{
}

}
