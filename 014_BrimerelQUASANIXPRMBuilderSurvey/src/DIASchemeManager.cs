/*
 * Resolves the user's DIA isolation-scheme choice to a .raw file path. Each built-in width from 1
 * to 12 Th maps to a bundled file in the Resources folder, and the extra "Add..." entry lets the
 * user pick any .raw file instead. The choice is held in a UI enum parameter backed by application
 * settings. The constructor replaces a restored "Add..." choice with the 1 Th scheme.
 * GetPathForDIAScheme turns the current choice into a path, and IsSchemeConfigured tells whether
 * that choice can be used without asking the user for a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimerel.QUASANIX.Common.SignalProcessing;

namespace Brimerel.QUASANIX.PRMBuilder.SurveyResultsImporter
{
    public class DIASchemeManager
    {
        /// <summary>
        /// Holds one entry per built-in scheme; AddFromFile has no entry because its path comes
        /// from CustomScheme. For example, Isolation3Th resolves to Resources\dia_gpf_3th.raw
        /// beside the program.
        /// </summary>
        private readonly Dictionary<DIAScheme, string> SchemeToPath = new Dictionary<DIAScheme, string>()
        {
            [DIAScheme.Isolation1Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_1th.raw"),
            [DIAScheme.Isolation2Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_2th.raw"),
            [DIAScheme.Isolation3Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_3th.raw"),
            [DIAScheme.Isolation4Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_4th.raw"),
            [DIAScheme.Isolation5Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_5th.raw"),
            [DIAScheme.Isolation6Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_6th.raw"),
            [DIAScheme.Isolation7Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_7th.raw"),
            [DIAScheme.Isolation8Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_8th.raw"),
            [DIAScheme.Isolation9Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_9th.raw"),
            [DIAScheme.Isolation10Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_10th.raw"),
            [DIAScheme.Isolation11Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_11th.raw"),
            [DIAScheme.Isolation12Th] = Path.Combine(Constants.ResourcePath, "dia_gpf_12th.raw")
        };

        /// <summary>
        /// Value is an int that is cast to and from DIAScheme. Reads and writes go through the
        /// DIAScheme setting, and SaveSettings is passed as the save callback.
        /// </summary>
        public UIEnumWithUserSave<DIAScheme> DIAUISchemes;
        /// <summary>
        /// Holds a file only while the selection is AddFromFile; GetPathForDIAScheme clears it
        /// whenever another scheme is resolved.
        /// </summary>
        public UIFileName CustomScheme;

        public DIASchemeManager()
        {
            DIAUISchemes = new UIEnumWithUserSave<DIAScheme>
                (
                    SaveSettings,
                    () => Properties.Settings.Default.DIAScheme,
                    x => Properties.Settings.Default.DIAScheme = x,
                    new Dictionary<DIAScheme, string>()
                    {
                        [DIAScheme.Isolation1Th] = "1 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation2Th] = "2 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation3Th] = "3 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation4Th] = "4 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation5Th] = "5 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation6Th] = "6 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation7Th] = "7 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation8Th] = "8 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation9Th] = "9 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation10Th] = "10 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation11Th] = "11 Th (Optimized m/z Locations)",
                        [DIAScheme.Isolation12Th] = "12 Th (Optimized m/z Locations)",
                        [DIAScheme.AddFromFile] = "Add..."
                    }
                );
            CustomScheme = new UIFileName("Brimerel Raw File (.raw)|*.raw*");
            // CustomScheme is built here without any settings accessors, so a restored "Add..."
            // selection would have no file behind it; the choice falls back to 1 Th.
            if (DIAUISchemes.Value == (int)DIAScheme.AddFromFile)
            {
                DIAUISchemes.Value = (int)DIAScheme.Isolation1Th;
            }
        }

        private static void SaveSettings()
        {
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// For AddFromFile, a file dialog opens on every call, and the method returns the chosen
        /// path or an empty string if the dialog returns false, so callers must handle the empty
        /// string. Any other choice clears the custom file and returns the mapped bundled path.
        /// </summary>
        public string GetPathForDIAScheme()
        {
            var selection = (DIAScheme)DIAUISchemes.Value;
            if (selection == DIAScheme.AddFromFile)
            {
                if (CustomScheme.OpenFileDialog())
                {
                    return CustomScheme.FullPath;
                }
                return string.Empty;
            }
            else
            {
                CustomScheme.Clear();
                if (!SchemeToPath.ContainsKey(selection))
                {
                    // Reached for any scheme value that has no entry in SchemeToPath.
                    throw new ArgumentException("No path is specified for scheme {0}", selection.ToString());
                }
                return SchemeToPath[selection];
            }
        }
        /// <summary>
        /// Built-in schemes count as configured without checking the disk. AddFromFile counts only
        /// when CustomScheme.FullPath names an existing file.
        /// </summary>
        public bool IsSchemeConfigured()
        {
            var selection = (DIAScheme)DIAUISchemes.Value;
            return selection != DIAScheme.AddFromFile
                || File.Exists(CustomScheme.FullPath);
        }
    }
}
