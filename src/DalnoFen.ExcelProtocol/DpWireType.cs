namespace DalnoFen.Protocol
{
/// <summary>Wire type of a struct field; LIST, SET and MAP are containers.</summary>
public enum DpWireType
{
    /// <summary>
    /// The only non-container kind; the policy gives it no kind name.
    /// </summary>
    STRUCT,
    LIST,
    SET,
    MAP,
}

}
