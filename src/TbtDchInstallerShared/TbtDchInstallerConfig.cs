/*
 * Holds the names, paths and identifiers shared by the installer build and its helper programs.
 * Relative paths such as ResultsFolder and the signing script resolve against the current working
 * directory of whichever process uses them.
 */
using System.Collections.Generic;
using System.Linq;

namespace TbtDchInstallerShared
{
    public static class TbtDchInstallerConfig
    {
        public const string TbtDchInstallerUpgradeCode = "EB9A731F-0E3B-4E7C-8F50-ECFB51B15499";
        public const string TbtDchInstallerProductId = "82d6282a-f5b0-4f32-b6f3-8d27184b8a92";
        public const string TbtDchInstallerBootstrapperUpgradeCode = "269B9F35-CC32-4598-AAC4-A4887FC86CFE";

        public const string ResultsFolder = @"..\results";

        public const string DchMsiName = "dch_setup";
        /// <summary>
        /// The %WindowsFolder% token is kept literal here; this class never expands it.
        /// </summary>
        public const string InstallDir = @"%WindowsFolder%\Intel\Thunderbolt";
        public const string DchDriverFolderName = "drivers_folder";
        public const string TccFolderName = "tcc_folder";
        public const string DchBaseInfName = "TbtHostController.inf";
        public const string DchExtInfName = "TbtHostControllerExtension.inf";
        public const string LegacyUninstallerName = "LegacyUninstaller.exe";
        public const string PreconditionsCheckerName = "InstallPreconditionsChecker.exe";
        public const string PostInstallationCleanerName = "PostInstallationCleaner.exe";
        public const string SignFileScriptPath = @"..\Scripts\SignFile.bat";
        public const string SignCredentialsFilePath = @"..\Scripts\Credentials.txt";
        public const string SwName = "Thunderbolt™ Software";
        public const string FinalInstallerName = "Thunderbolt(TM) Software Installer";

        /// <summary>
        /// Maps each supported culture name to a paired numeric code kept as a string.
        /// </summary>
        public static readonly Dictionary<string, string> Languages = new Dictionary<string, string>
        {
            { "en-US", "1033" },
            { "de-DE", "1031" },
            { "es-ES", "1034" },
            { "fr-FR", "1036" },
            { "it-IT", "1040" },
            { "ja-JP", "1041" },
            { "ko-KR", "1042" },
            { "pt-BR", "1046" },
            { "zh-CN", "2052" },
            { "zh-TW", "1028" },
            { "zh-HK", "3076" },
            { "uk-UA", "1058" },
        };

        public static string LanguagesToCodesString()
        {
            // Joins only the culture-name keys, not the codes, with commas in the dictionary's
            // enumeration order, for example "en-US,de-DE,...". Aggregate without a seed needs at
            // least one entry, which the fixed table provides.
            return Languages.Keys.Aggregate((res, code) => res + "," + code);
        }


        /// <summary>
        /// Points inside ResultsFolder, so it resolves against the working directory in the same
        /// way.
        /// </summary>
        public const string DchInstallerSignedTokenPath = @"..\results\DchInstallerSigned.token";

        public const string LogPrefix = "TBT-DCH-";

        public const string LegacyPlugMsiName = "TbtLegacyPlug";
    }
}
