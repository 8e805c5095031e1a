/*
 * Keeps the recorder's options in memory as strings, one for each OptionEnum value. Each option is
 * first given its default, and then any matching line in SylaTra.ini in the program folder
 * overrides it. GetInstanse builds one shared object on its first call. GetOption and SetOption
 * read and change only that object in memory, and only Save writes the options back, replacing the
 * whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SylaTra
{
    /// <summary>
    /// The recorder's settings: one "Name=value" line per OptionEnum value in a plain text file
    /// beside the program. A missing file or line gives that option's default.
    /// </summary>
    public class AppConfig
    {
        static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "SylaTra.ini");
        static AppConfig instance;
        readonly Dictionary<OptionEnum, string> options = new Dictionary<OptionEnum, string>();

        public static AppConfig GetInstanse()
        {
            if (instance == null)
                instance = new AppConfig();
            return instance;
        }

        internal AppConfig()
        {
            // Defaults go in first, so every OptionEnum key exists and GetOption never misses,
            // even for options the file lacks.
            foreach (OptionEnum option in Enum.GetValues(typeof(OptionEnum)))
                options[option] = Default(option);
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                // Splits at the first '=' only, so a value may itself hold '=': "DocPath=a=b"
                // gives DocPath the value "a=b". Lines without '=' or with a name that is not an
                // OptionEnum value are skipped.
                string[] pair = line.Split('=', 2);
                OptionEnum option;
                if (pair.Length == 2 && Enum.TryParse(pair[0], out option))
                    options[option] = pair[1];
            }
        }

        static string Default(OptionEnum option)
        {
            switch (option)
            {
                case OptionEnum.DocPath: return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                case OptionEnum.VideoPath: return Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                case OptionEnum.VideoExt: return "mp4";
                case OptionEnum.HasAudio: return "true";
                case OptionEnum.HasCursor: return "true";
                case OptionEnum.Quality: return "middle";
                case OptionEnum.DefaultRulerBgCol: return "#FFFFFFFF";
                default: return "#FF000000"; // DefaultRulerBorderCol
            }
        }

        public string GetOption(OptionEnum option)
        {
            return options[option];
        }

        public void SetOption(OptionEnum option, string value)
        {
            options[option] = value;
        }

        public void Save()
        {
            List<string> lines = new List<string>();
            // Writes every option, defaults included, one "Name=value" line each; the constructor
            // reads them back in any order.
            foreach (KeyValuePair<OptionEnum, string> pair in options)
                lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
