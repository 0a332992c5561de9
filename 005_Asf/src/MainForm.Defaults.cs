public partial class MainForm : global::System.Windows.Forms.Form
{
    /// <summary>
    /// Forwards refresh and mode unchanged to ApplyOptions; the four empty strings and eight flags
    /// passed with them are fixed, so every call sends the same values except for these two.
    /// </summary>
    private void ApplyDefaults(bool refresh, int mode)
    {
        ApplyOptions(refresh, mode, "", "", "", "", true, false, false, false, true, false);
    }

    /// <summary>
    /// Returns false as soon as any check of rule ruleIndex in RuleStore.Rules rejects the item,
    /// otherwise true. Each field holds patterns separated by ";". The Name, Category, Publisher
    /// and Year filters require the item to match every pattern in the list, not just one. For
    /// example, NameFilter "a*; b*" passes only names matching both. NameExclude rejects the item
    /// if any one of its patterns matches.
    /// </summary>
    private bool IsAllowed(int ruleIndex, global::ItemCatalog.ListingItem item)
    {
        // A field that compares equal to "" means the rule has no name filter, so the whole check
        // is skipped.
        if (global::OptionStore.CompareText(RuleStore.Rules[ruleIndex].NameFilter, "", false) != 0)
        {
            string[] patterns = TextHelper.Split(RuleStore.Rules[ruleIndex].NameFilter, ";");
            for (int index = 0; index < patterns.Length; index = checked(index + 1))
            {
                string pattern = patterns[index];
                // Trimming lets "a; b" work like "a;b". A piece that is blank after trimming, as
                // from "a;;b" or a trailing ";", is skipped.
                pattern = TextHelper.Trim(pattern);
                if (global::OptionStore.CompareText(pattern, "", false) != 0)
                {
                    try
                    {
                        // Both the item's value and the pattern pass through the same Normalize
                        // call, so they are matched in the same form.
                        if (!TextHelper.Matches(TextHelper.Normalize(item.Name), TextHelper.Normalize(pattern)))
                        {
                            return false;
                        }
                    }
                    catch (global::System.Exception)
                    {
                        // If matching throws, the rule's NameFilter is cleared in the shared
                        // RuleStore and the loop stops. Patterns after the failing one are never
                        // tested, and later calls skip this check entirely.
                        RuleStore.Rules[ruleIndex].NameFilter = "";
                        break;
                    }
                }
            }
        }
        // This check is the reverse of the filters: a match rejects the item and a miss passes it.
        if (global::OptionStore.CompareText(RuleStore.Rules[ruleIndex].NameExclude, "", false) != 0)
        {
            string[] patterns = TextHelper.Split(RuleStore.Rules[ruleIndex].NameExclude, ";");
            for (int index = 0; index < patterns.Length; index = checked(index + 1))
            {
                string pattern = patterns[index];
                pattern = TextHelper.Trim(pattern);
                if (global::OptionStore.CompareText(pattern, "", false) != 0)
                {
                    try
                    {
                        if (TextHelper.Matches(TextHelper.Normalize(item.Name), TextHelper.Normalize(pattern)))
                        {
                            return false;
                        }
                    }
                    catch (global::System.Exception)
                    {
                        // A matching error clears NameExclude in RuleStore, so from then on this
                        // rule excludes nothing by name.
                        RuleStore.Rules[ruleIndex].NameExclude = "";
                        break;
                    }
                }
            }
        }
        // Same all-patterns-must-match check as the name filter, applied to item.Category.
        if (global::OptionStore.CompareText(RuleStore.Rules[ruleIndex].CategoryFilter, "", false) != 0)
        {
            string[] patterns = TextHelper.Split(RuleStore.Rules[ruleIndex].CategoryFilter, ";");
            for (int index = 0; index < patterns.Length; index = checked(index + 1))
            {
                string pattern = patterns[index];
                pattern = TextHelper.Trim(pattern);
                if (global::OptionStore.CompareText(pattern, "", false) != 0)
                {
                    try
                    {
                        if (!TextHelper.Matches(TextHelper.Normalize(item.Category), TextHelper.Normalize(pattern)))
                        {
                            return false;
                        }
                    }
                    catch (global::System.Exception)
                    {
                        RuleStore.Rules[ruleIndex].CategoryFilter = "";
                        break;
                    }
                }
            }
        }
        // Same all-patterns-must-match check, applied to item.Publisher.
        if (global::OptionStore.CompareText(RuleStore.Rules[ruleIndex].PublisherFilter, "", false) != 0)
        {
            string[] patterns = TextHelper.Split(RuleStore.Rules[ruleIndex].PublisherFilter, ";");
            for (int index = 0; index < patterns.Length; index = checked(index + 1))
            {
                string pattern = patterns[index];
                pattern = TextHelper.Trim(pattern);
                if (global::OptionStore.CompareText(pattern, "", false) != 0)
                {
                    try
                    {
                        if (!TextHelper.Matches(TextHelper.Normalize(item.Publisher), TextHelper.Normalize(pattern)))
                        {
                            return false;
                        }
                    }
                    catch (global::System.Exception)
                    {
                        RuleStore.Rules[ruleIndex].PublisherFilter = "";
                        break;
                    }
                }
            }
        }
        // Same all-patterns-must-match check, applied to item.Year.
        if (global::OptionStore.CompareText(RuleStore.Rules[ruleIndex].YearFilter, "", false) != 0)
        {
            string[] patterns = TextHelper.Split(RuleStore.Rules[ruleIndex].YearFilter, ";");
            for (int index = 0; index < patterns.Length; index = checked(index + 1))
            {
                string pattern = patterns[index];
                pattern = TextHelper.Trim(pattern);
                if (global::OptionStore.CompareText(pattern, "", false) != 0)
                {
                    try
                    {
                        if (!TextHelper.Matches(TextHelper.Normalize(item.Year), TextHelper.Normalize(pattern)))
                        {
                            return false;
                        }
                    }
                    catch (global::System.Exception)
                    {
                        // Clearing YearFilter after an error means later calls no longer filter by
                        // year for this rule.
                        RuleStore.Rules[ruleIndex].YearFilter = "";
                        break;
                    }
                }
            }
        }
        // Reached when every non-empty list passed, or when a list was cleared because matching
        // threw.
        return true;
    }
}
