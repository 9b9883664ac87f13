/*
 * Pins down ContainerSheetNaming: the name-plus-id sheet form and its 31-character limit, lookup
 * order with legacy names, parsing of each accepted form, telling backup, container and main
 * sheets apart, backup name generation and export file names.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;


namespace DalnoFen.Protocol.Tests
{
public class ContainerSheetNamingTests
{
    [Fact]
    public void FormatContainerSheetName_JoinsNameAndIdWithin31Chars()
    {
        Assert.Equal("drops\uFF1A1.2", ContainerSheetNaming.FormatContainerSheetName(" 1.2 ", "list", " drops "));
        // A 40-character name is cut to 27, so 27 + 1 separator + 3 id characters comes to exactly
        // 31.
        Assert.Equal(new string('n', 27) + "\uFF1A1.2", ContainerSheetNaming.FormatContainerSheetName("1.2", "list", new string('n', 40)));
        Assert.Equal("drops", ContainerSheetNaming.FormatContainerSheetName(null, "list", "drops"));
        string longId = string.Concat(Enumerable.Repeat("1.", 20));
        // The 40-character id fills the limit by itself, so the name is dropped and the id is cut
        // to 30, giving 1 + 30 = 31.
        Assert.Equal("\uFF1A" + longId.Substring(0, 30), ContainerSheetNaming.FormatContainerSheetName(longId, "list", "drops"));
    }

    [Fact]
    public void GetSheetNamesForLookup_GivesPrimaryThenLegacyNames()
    {
        // Lookup tries the primary form first, then one legacy "id kind name" form per kind
        // variant: two for LIST, one for MAP and none for STRUCT.
        Assert.Equal(new[] { "drops\uFF1A1.2", "1.2 list drops", "1.2 lst drops" },
            ContainerSheetNaming.GetSheetNamesForLookup("1.2", DpWireType.LIST, "drops"));
        Assert.Equal(new[] { "drops\uFF1A1.2", "1.2 map drops" },
            ContainerSheetNaming.GetSheetNamesForLookup("1.2", DpWireType.MAP, "drops"));
        Assert.Equal(new[] { "drops\uFF1A1.2" }, ContainerSheetNaming.GetSheetNamesForLookup("1.2", DpWireType.STRUCT, "drops"));
        // Legacy names over 31 characters are left out.
        string name = new string('n', 24);
        // The primary form is 24 + 4 = 28 characters, but "1.2 set " plus 24 is 32, so only the
        // primary name comes back.
        Assert.Equal(new[] { name + "\uFF1A1.2" }, ContainerSheetNaming.GetSheetNamesForLookup("1.2", DpWireType.SET, name));
    }

    [Theory]
    [InlineData("drops\uFF1A1.2", "1.2", "list", "drops")]
    [InlineData("drops (1.2)", "1.2", "list", "drops")]
    [InlineData("(1.2)", "1.2", "list", "")]
    [InlineData("1.2 MAP drops", "1.2", "map", "drops")]
    [InlineData("1.2 lst big drops", "1.2", "lst", "big drops")]
    public void TryParseContainerSheetName_ReadsEachForm(string sheetName, string fieldId, string kind, string fieldName)
    {
        // The kind comes back lowercased (MAP gives map), the name may hold spaces, and "(1.2)"
        // yields an empty name.
        Assert.True(ContainerSheetNaming.TryParseContainerSheetName(sheetName, out string id, out string k, out string name));
        Assert.Equal((fieldId, kind, fieldName), (id, k, name));
    }

    [Theory]
    [InlineData("  ")]
    [InlineData("drops\uFF1Aabc")]
    [InlineData("drops (x1)")]
    [InlineData("1.2 vector drops")]
    [InlineData("1.2 map")]
    public void TryParseContainerSheetName_RefusesOtherNames(string sheetName)
    {
        // Refused: blank input, a non-numeric id after the separator or in parentheses, an unknown
        // kind, and a legacy form with nothing after the kind.
        Assert.False(ContainerSheetNaming.TryParseContainerSheetName(sheetName, out _, out _, out _));
    }

    [Fact]
    public void SheetKinds_SortBackupContainerAndMainSheets()
    {
        Assert.True(ContainerSheetNaming.IsBackupSheet("items_BAK_1"));
        Assert.True(ContainerSheetNaming.IsBackupSheet("b_items_261211_0130"));
        // A letter in the six-digit group, or no name between b_ and the digits, means the sheet
        // is not a backup.
        Assert.False(ContainerSheetNaming.IsBackupSheet("b_items_2612x1_0130"));
        Assert.False(ContainerSheetNaming.IsBackupSheet("b_261211_0130"));
        Assert.False(ContainerSheetNaming.IsBackupSheet(null));

        Assert.True(ContainerSheetNaming.IsContainerSheet("drops\uFF1A1.2"));
        Assert.False(ContainerSheetNaming.IsContainerSheet("items"));

        Assert.True(ContainerSheetNaming.IsMainContentSheet("items"));
        Assert.False(ContainerSheetNaming.IsMainContentSheet("drops\uFF1A1.2"));
        Assert.False(ContainerSheetNaming.IsMainContentSheet("b_items_261211_0130"));
        Assert.False(ContainerSheetNaming.IsMainContentSheet(""));
    }

    [Fact]
    public void MakeBackupSheetName_GivesStampedNameThatIsNotTaken()
    {
        string name = ContainerSheetNaming.MakeBackupSheetName(" items ", null);
        // The padding is trimmed, and b_ plus six-digit and four-digit groups is added, a shape
        // that IsBackupSheet accepts.
        Assert.Matches(new Regex(@"^b_items_\d{6}_\d{4}$"), name);
        Assert.True(ContainerSheetNaming.IsBackupSheet(name));

        foreach (string original in new[] { "items", new string('n', 40) })
        {
            string first = ContainerSheetNaming.MakeBackupSheetName(original, null);
            Assert.True(first.Length <= 31);
            // The taken list holds the first name upper-cased plus a null. The new name must still
            // differ ignoring case and fit in 31 characters.
            string second = ContainerSheetNaming.MakeBackupSheetName(original, new[] { first.ToUpperInvariant(), null });
            Assert.NotEqual(first.ToUpperInvariant(), second.ToUpperInvariant());
            Assert.True(second.Length <= 31);
            Assert.StartsWith("b_", second);
            Assert.True(ContainerSheetNaming.IsBackupSheet(second));
        }
    }

    [Fact]
    public void ExportFileNames_UseWorkbookBaseWithoutSuffix()
    {
        // Directory and extension are removed, and the @GarBenix and @DALNOFEN suffixes are cut
        // while @other is kept. Null gives "".
        Assert.Equal("items", ContainerSheetNaming.GetExportBase("/data/items@GarBenix.xlsx"));
        Assert.Equal("items", ContainerSheetNaming.GetExportBase("items@DALNOFEN.xlsm"));
        Assert.Equal("items@other", ContainerSheetNaming.GetExportBase("items@other.xlsx"));
        Assert.Equal("", ContainerSheetNaming.GetExportBase(null));
        Assert.Equal("items.1.2.list.drops.json",
            ContainerSheetNaming.FormatContainerFileName("items", "1.2", "list", "drops", ".json"));
    }
}

}
