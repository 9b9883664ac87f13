/*
 * Builds, recognizes and classifies Excel sheet names for a workbook: container sheets named
 * "name：fieldId" with several legacy forms, timestamped backup sheets, and all other names as main
 * content sheets. Formatting and lookup keep names within Excel's 31-character limit. Lookup
 * returns the current form before the legacy forms, so callers can try them in order.
 * IsMainContentSheet excludes any name that IsBackupSheet or the container parser claims. Kind
 * strings and their accepted spellings come from ContainerSheetPolicy.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;


namespace DalnoFen.Protocol
{
public static class ContainerSheetNaming
{
    /// <summary>
    /// Excel's sheet-name length limit: names built here are cut to it, and legacy lookup names
    /// longer than it are dropped.
    /// </summary>
    const int EXCEL_SHEET_NAME_MAX = 31;
    public const string NAV_BACK_COLUMN = "_nav";
    public const string META_ID_COLUMN = "meta_id";
    public const string META_NAME_COLUMN = "name";
    // Full-width colon: Excel forbids ':' in sheet names.
    const char ID_SEPARATOR = '\uFF1A';

    // Sheet name format: "name：fieldId".
    public static string FormatContainerSheetName(string fieldId, string kind, string fieldName)
    {
        string namePart = (fieldName ?? "").Trim();
        string idPart = (fieldId ?? "").Trim();
        // The suffix is kept whole and the name is cut to make room, e.g. a 40-char name with
        // fieldId "12" gives a 3-char suffix and a 28-char name; an empty fieldId gives no
        // separator at all.
        string idSuffix = idPart.Length > 0 ? ID_SEPARATOR + idPart : "";
        int maxNameLen = EXCEL_SHEET_NAME_MAX - idSuffix.Length;
        // Reached only when fieldId has 30 or more characters; the result is the separator plus
        // the id, cut to 31 characters, with no name.
        if (maxNameLen <= 0)
        {
            if (idSuffix.Length <= EXCEL_SHEET_NAME_MAX)
                return idSuffix;
            return idSuffix.Substring(0, EXCEL_SHEET_NAME_MAX);
        }
        if (namePart.Length > maxNameLen)
            namePart = namePart.Substring(0, maxNameLen);
        return namePart + idSuffix;
    }

    // Lookup order: "name：fieldId" primary; then "fieldId kind name" (legacy) for backward compat.
    public static string[] GetSheetNamesForLookup(string fieldId, DpWireType wireType, string fieldName)
    {
        // Result order is the primary name, then the legacy kind variants in policy order, e.g.
        // fieldId "2", LIST, name "Items" gives "Items：2", "2 list Items", "2 lst Items"; a
        // non-container wire type yields only the primary.
        string primary = FormatContainerSheetName(fieldId, null, fieldName ?? "");
        string[] kindVariants = ContainerSheetPolicy.GetKindVariantsForLookup(wireType);
        var list = new List<string> { primary };
        foreach (string kind in kindVariants)
        {
            string legacy = (fieldId + " " + kind + " " + fieldName).Trim();
            // Legacy names over the limit are dropped rather than cut, and duplicates are compared
            // case-insensitively.
            if (legacy.Length <= EXCEL_SHEET_NAME_MAX && !list.Contains(legacy, StringComparer.OrdinalIgnoreCase))
                list.Add(legacy);
        }
        return list.ToArray();
    }

    /// <summary>
    /// True only for a non-empty string of dots and char.IsDigit characters, such as "3" or "1.2";
    /// "." alone also passes, and any letter or space fails.
    /// </summary>
    static bool LooksLikeFieldId(string value)
    {
        if (string.IsNullOrEmpty(value)) return false;
        foreach (char ch in value)
        {
            if (ch != '.' && !char.IsDigit(ch)) return false;
        }
        return true;
    }

    // Parse priority: '<name>：<fieldId>' → '<fieldId> (name)' → '(fieldId)' → '<fieldId> <kind> <name>'.
    public static bool TryParseContainerSheetName(string sheetName, out string fieldId, out string kind, out string fieldName)
    {
        // Steps 2 and 3 assign fieldId and fieldName before validating them, so after a false
        // return they may still hold values; only the return value tells whether parsing
        // succeeded.
        fieldId = kind = fieldName = null;
        if (string.IsNullOrWhiteSpace(sheetName)) return false;

        string s = sheetName.Trim();

        // 1) <name>：<fieldId>
        int colonIdx = s.LastIndexOf(ID_SEPARATOR);
        // LastIndexOf lets the name itself contain the separator; the id after it must be
        // non-empty, while the name may be empty, e.g. "：3" gives name "" and id "3".
        if (colonIdx >= 0 && colonIdx < s.Length - 1)
        {
            string fid = s.Substring(colonIdx + 1).Trim();
            if (LooksLikeFieldId(fid))
            {
                fieldName = s.Substring(0, colonIdx).Trim();
                fieldId = fid;
                // Forms 1 to 3 carry no kind, so they report "list" whatever the field's wire
                // type.
                kind = "list";
                return true;
            }
        }

        // 2) name (fieldId) — legacy
        int lastOpenParen = s.LastIndexOf(" (", StringComparison.Ordinal);
        if (lastOpenParen >= 0 && s.Length > lastOpenParen + 2 && s[s.Length - 1] == ')')
        {
            fieldName = s.Substring(0, lastOpenParen).Trim();
            // For "Items (3.2)" the " (" is at index 5, so the id is Substring(7, 3) = "3.2".
            fieldId = s.Substring(lastOpenParen + 2, s.Length - lastOpenParen - 3).Trim();
            if (LooksLikeFieldId(fieldId))
            {
                kind = "list";
                return true;
            }
        }

        // 3) (fieldId)
        if (s.Length > 2 && s[0] == '(' && s[s.Length - 1] == ')')
        {
            fieldId = s.Substring(1, s.Length - 2).Trim();
            if (LooksLikeFieldId(fieldId))
            {
                fieldName = "";
                kind = "list";
                return true;
            }
        }

        // 4) <fieldId> <kind> <name>
        var parts = s.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // Splitting into at most three pieces keeps spaces inside the name, e.g. "4 Map Item list"
        // gives id "4", kind "map", name "Item list".
        if (parts.Length < 3) return false;
        string k = parts[1].ToLowerInvariant();
        if (!ContainerSheetPolicy.IsValidKind(k)) return false;
        // Unlike forms 1 to 3, the id here is not checked with LooksLikeFieldId, so any name whose
        // second word is a valid kind parses as a container sheet; "lst" is returned as "lst", not
        // "list".
        fieldId = parts[0];
        kind = k;
        fieldName = parts[2];
        return true;
    }

    /// <summary>
    /// Joins the parts with dots and appends ext as given, adding no dot before it, e.g. "Book",
    /// "3", "list", "Items", ".csv" gives "Book.3.list.Items.csv".
    /// </summary>
    public static string FormatContainerFileName(string exportBase, string fieldId, string kind, string fieldName, string ext)
        => $"{exportBase}.{fieldId}.{kind}.{fieldName}{ext}";

    public static string GetExportBase(string workbookPath)
    {
        if (string.IsNullOrEmpty(workbookPath)) return "";
        // Drops the directory and extension, then at most one of the two "@" suffixes below,
        // matched case-insensitively.
        string exportBase = Path.GetFileNameWithoutExtension(workbookPath);
        if (exportBase.EndsWith("@garbenix", StringComparison.OrdinalIgnoreCase))
            exportBase = exportBase.Substring(0, exportBase.Length - "@garbenix".Length);
        else if (exportBase.EndsWith("@dalnofen", StringComparison.OrdinalIgnoreCase))
            exportBase = exportBase.Substring(0, exportBase.Length - "@dalnofen".Length);
        return exportBase;
    }

    const string BACKUP_MARKER            = "_bak_";
    public const string BACKUP_PREFIX     = "b_";
    public const string BACKUP_DATE_FORMAT = "yyMMdd_HHmm";

    public static bool IsBackupSheet(string sheetName)
    {
        if (string.IsNullOrEmpty(sheetName)) return false;
        // Any name containing "_bak_" counts, in any letter case and at any position.
        if (sheetName.IndexOf(BACKUP_MARKER, StringComparison.OrdinalIgnoreCase) >= 0) return true;
        // Also match new-style prefix "b_name_yymmdd_hhmm"
        if (sheetName.StartsWith(BACKUP_PREFIX, StringComparison.OrdinalIgnoreCase) && sheetName.Length >= BACKUP_PREFIX.Length + 13)
        {
            // The prefix rule needs at least one character between "b_" and a 12-character tail
            // shaped "_dddddd_dddd", which is the separator plus BACKUP_DATE_FORMAT output; a main
            // sheet named in that shape is also treated as a backup.
            string tail = sheetName.Substring(sheetName.Length - 12);
            if (tail.Length == 12 && tail[0] == '_' && tail[7] == '_')
            {
                bool ok = true;
                for (int i = 1; i <= 6 && ok; i++) ok = char.IsDigit(tail[i]);
                for (int i = 8; i <= 11 && ok; i++) ok = char.IsDigit(tail[i]);
                if (ok) return true;
            }
        }
        return false;
    }

    // Backup sheet name: "b_{orig}_{yymmdd_hhmm}" — 31-char limit; collision-safe via existingSheetNames.
    public static string MakeBackupSheetName(string originalSheetName, IEnumerable<string> existingSheetNames)
    {
        // DateTime.Now gives local time to the minute, so two backups of one sheet within the same
        // minute get the same name and rely on the collision loop below.
        string timestamp = DateTime.Now.ToString(BACKUP_DATE_FORMAT);
        // "b_" (2) + orig + "_" (1) + ts (11) <= 31 → orig <= 17
        int fixedLen = BACKUP_PREFIX.Length + 1 + timestamp.Length;
        int maxOrigLen = Math.Max(1, EXCEL_SHEET_NAME_MAX - fixedLen);
        string orig = (originalSheetName ?? "").Trim();
        if (orig.Length > maxOrigLen) orig = orig.Substring(0, maxOrigLen);
        string backupName = BACKUP_PREFIX + orig + "_" + timestamp;
        if (backupName.Length > EXCEL_SHEET_NAME_MAX)
            backupName = backupName.Substring(0, EXCEL_SHEET_NAME_MAX);
        // Null and empty names are ignored, and matching is case-insensitive, as Excel treats
        // sheet names.
        var existing = new HashSet<string>((existingSheetNames ?? Array.Empty<string>()).Where(n => !string.IsNullOrEmpty(n)), StringComparer.OrdinalIgnoreCase);
        if (existing.Count > 0 && existing.Contains(backupName))
        {
            // The number goes before the timestamp, so IsBackupSheet still knows the name.
            string stem = BACKUP_PREFIX + orig;
            // Tries "_2_" through "_99_", cutting the stem from its end so the timestamp stays
            // whole, e.g. a 17-char orig gives a 19-char stem, "_2_" plus 11 timestamp chars needs
            // 14, so the stem keeps 17; if every candidate is taken, the colliding name is
            // returned.
            for (int n = 2; n < 100; n++)
            {
                string suffix = $"_{n}_{timestamp}";
                string cand = (stem.Length + suffix.Length <= EXCEL_SHEET_NAME_MAX)
                    ? stem + suffix
                    : stem.Substring(0, EXCEL_SHEET_NAME_MAX - suffix.Length) + suffix;
                if (cand.Length > EXCEL_SHEET_NAME_MAX) cand = cand.Substring(0, EXCEL_SHEET_NAME_MAX);
                if (!existing.Contains(cand)) { backupName = cand; break; }
            }
        }
        return backupName;
    }

    public static bool IsContainerSheet(string sheetName)
    {
        string fieldId, kind, fieldName;
        // True for any of the four forms TryParseContainerSheetName accepts; the parsed parts are
        // discarded.
        return TryParseContainerSheetName(sheetName, out fieldId, out kind, out fieldName);
    }

    public static bool IsMainContentSheet(string sheetName)
    {
        if (string.IsNullOrEmpty(sheetName)) return false;
        // Backups are excluded first, so a backup name that also parses as a container form is
        // still not main content; whitespace-only names reach the end and count as main.
        if (IsBackupSheet(sheetName)) return false;
        if (IsContainerSheet(sheetName)) return false;
        return true;
    }
}
}
