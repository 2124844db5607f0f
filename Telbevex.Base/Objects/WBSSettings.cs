/*
 * Holds level settings: how many of six possible levels are active and, for each level, a JSON
 * text with a name and a colour. The count and the six level texts are seven cached system
 * attributes whose list order matches SysAttIdx, and the getters use that enum as the index. Label
 * and colour lookups parse the stored JSON. They fall back to built-in defaults when the text is
 * absent, cannot be parsed or lacks a usable value.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Telbevex.Base.DataResults;

namespace Telbevex.Base.Objects
{
    public class WBSSettings : Obj
    {
        public override ObjTypes A => ObjTypes.WBSSettings;

        public const int ATT_NumberOfActiveLevels = 1741;
        public const int ATT_L1_ColourAndName = 1742;
        public const int ATT_L2_ColourAndName = 1743;
        public const int ATT_L3_ColourAndName = 1744;
        public const int ATT_L4_ColourAndName = 1745;
        public const int ATT_L5_ColourAndName = 1746;
        public const int ATT_L6_ColourAndName = 1747;

        public const int DefaultActiveLevels = 3;

        public int GetActiveLevelCount()
        {
            double? countValue = SystemAtts[(int)SysAttIdx.NumberOfActiveLevels].DataRec?.vDouble();
            // Only counts from 2 to 6 are accepted, and a fractional value truncates, so 4.7 gives
            // 4. An absent value, or anything below 2 or above 6, falls back to 3.
            if (countValue.HasValue && countValue.Value >= 2 && countValue.Value <= 6)
                return (int)countValue.Value;
            return DefaultActiveLevels;
        }

        public string GetLevelJson(int level)
        {
            if (level < 1 || level > 6) return null;
            // Level 1 maps to index 1 because index 0 holds the count, so level 4 reads
            // SystemAtts[4]. Levels outside 1 to 6 return null.
            int attrIndex = (int)SysAttIdx.L1_ColourAndName + (level - 1);
            return SystemAtts[attrIndex].DataRec?.vString();
        }

        public string GetLevelLabel(int level)
        {
            string json = GetLevelJson(level);
            if (!string.IsNullOrWhiteSpace(json))
            {
                try
                {
                    // A parse failure, a root that is not an object, or a "name" that is not a
                    // string makes a call throw. The empty catch swallows it and the code falls
                    // through to the default.
                    JsonDocument doc = JsonDocument.Parse(json);
                    if (doc.RootElement.TryGetProperty("name", out JsonElement nameElement))
                    {
                        string name = nameElement.GetString();
                        if (!string.IsNullOrWhiteSpace(name)) return name;
                    }
                }
                catch { }
            }
            // The default depends on the active count, so the same level can get a different label
            // when the count changes.
            return GetDefaultLevelLabel(level, GetActiveLevelCount());
        }

        public string GetLevelColour(int level)
        {
            string json = GetLevelJson(level);
            if (!string.IsNullOrWhiteSpace(json))
            {
                try
                {
                    JsonDocument doc = JsonDocument.Parse(json);
                    if (doc.RootElement.TryGetProperty("colour", out JsonElement colourElement))
                    {
                        string colour = colourElement.GetString();
                        if (!string.IsNullOrWhiteSpace(colour)) return colour;
                    }
                }
                catch { }
            }
            return GetDefaultLevelColour(level);
        }

        public static string GetDefaultLevelColour(int level)
        {
            switch (level)
            {
                case 1: return "#2E86AB";
                case 2: return "#A23B72";
                case 3: return "#F18F01";
                case 4: return "#2CA58D";
                case 5: return "#7B68EE";
                case 6: return "#E85D04";
                // Levels outside 1 to 6 share this fallback colour.
                default: return "#607D8B";
            }
        }

        public static string WorkPackageColour => "#3B7DD8";
        public static string GetDefaultLevelLabel(int level, int levelCount)
        {
            // The deepest active level is checked before the switch, so it is always "Work
            // Package". With 2 levels this gives Phase, Work Package. With 3 it gives Phase,
            // Discipline, Work Package. With 4 it gives Phase, System, Discipline, Work Package.
            if (level == levelCount)
                return "Work Package";

            switch (level)
            {
                case 1: return "Phase";
                case 2: return levelCount >= 4 ? "System" : "Discipline";
                case 3: return "Discipline";
                default: return $"Level {level}";
            }
        }

        #region SystemAtts

        public enum SysAttIdx
        {
            NumberOfActiveLevels,
            L1_ColourAndName,
            L2_ColourAndName,
            L3_ColourAndName,
            L4_ColourAndName,
            L5_ColourAndName,
            L6_ColourAndName
        }

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();

                    _SystemAtts.Add(new DataAtt()
                    {
                        id = ATT_NumberOfActiveLevels,
                        B = (int)A,
                        C = DataAtt.DataTypes.Numeric,
                        D = "Number of Active Levels",
                        E = DataAtt.Category.System
                    });

                    // Adds the six level attributes with ids 1742 to 1747 in level order, which
                    // keeps index = level as GetLevelJson expects.
                    for (int i = 1; i <= 6; i++)
                    {
                        int attrId = ATT_L1_ColourAndName + (i - 1);
                        _SystemAtts.Add(new DataAtt()
                        {
                            id = attrId,
                            B = (int)A,
                            C = DataAtt.DataTypes.String,
                            D = $"Level {i} Colour and Name",
                            E = DataAtt.Category.System
                        });
                    }
                }
                return _SystemAtts;
            }
        }

        #endregion SystemAtts

        public static string GetIconName()
        {
            return "ic_project_blue.png";
        }
    }
}
