/*
 * Checks how ContainerSheetPolicy maps wire types to container kind strings and which kind strings
 * it accepts.
 */
using Xunit;


namespace DalnoFen.Protocol.Tests
{
public class ContainerSheetPolicyTests
{
    [Fact]
    public void WireTypes_MapToContainerKinds()
    {
        // LIST, SET and MAP count as containers. STRUCT does not, so it has a null kind and no
        // lookup variants.
        Assert.True(ContainerSheetPolicy.IsContainerType(DpWireType.LIST));
        Assert.True(ContainerSheetPolicy.IsContainerType(DpWireType.SET));
        Assert.True(ContainerSheetPolicy.IsContainerType(DpWireType.MAP));
        Assert.False(ContainerSheetPolicy.IsContainerType(DpWireType.STRUCT));

        Assert.Equal("list", ContainerSheetPolicy.GetKindForWireType(DpWireType.LIST));
        Assert.Equal("set", ContainerSheetPolicy.GetKindForWireType(DpWireType.SET));
        Assert.Equal("map", ContainerSheetPolicy.GetKindForWireType(DpWireType.MAP));
        Assert.Null(ContainerSheetPolicy.GetKindForWireType(DpWireType.STRUCT));

        // LIST alone has two variants, list and lst, matching its two legacy names in the naming
        // lookup tests.
        Assert.Equal(new[] { "list", "lst" }, ContainerSheetPolicy.GetKindVariantsForLookup(DpWireType.LIST));
        Assert.Equal(new[] { "set" }, ContainerSheetPolicy.GetKindVariantsForLookup(DpWireType.SET));
        Assert.Empty(ContainerSheetPolicy.GetKindVariantsForLookup(DpWireType.STRUCT));
    }

    [Fact]
    public void IsValidKind_AcceptsKnownKindsIgnoringCaseAndSpaces()
    {
        // Input is trimmed and compared ignoring case, lst passes as well, and null gives false.
        Assert.True(ContainerSheetPolicy.IsValidKind(" LST "));
        Assert.True(ContainerSheetPolicy.IsValidKind("Map"));
        Assert.False(ContainerSheetPolicy.IsValidKind("vector"));
        Assert.False(ContainerSheetPolicy.IsValidKind(null));
    }
}

}
