using System;
using ItemArguments;
using ItemDescriptions;
using Newtonsoft.Json;

namespace ShellEntries
{
    /// <summary>
    /// What was applied to one path: a colour or an icon file, the icon written for it and the
    /// style that made it. Color, IconPath and Time are the fields the main program's record pages and the
    /// shell extension read.
    /// </summary>
    public class ShellEntry : IHasDescription, IHasArguments
    {
        [JsonProperty("Path")]
        public string Path { get; set; }

        [JsonProperty("Style")]
        public string Style { get; set; }

        [JsonProperty("IsIcon")]
        public bool IsIcon { get; set; }

        [JsonProperty("Color")]
        private string Color => IsIcon ? null : Style;

        /// <summary>
        /// For a coloured file the icon written for it (the description), which the shell extension
        /// shows; coloured folders and drives are shown by their colour.
        /// </summary>
        [JsonProperty("IconPath")]
        private string IconPath => IsIcon ? Style : description;

        [JsonProperty("Time")]
        private long time = DateTime.Now.Ticks;

        [JsonProperty("Description")]
        private string description;

        [JsonProperty("Arguments")]
        private string arguments;

        public string GetDescription() => description;

        public void SetDescription(string description) => this.description = description;

        public string GetArguments() => arguments;

        public void SetArguments(string arguments) => this.arguments = arguments;

        public void SetStyleValue(string style) => SetArguments(style);
    }
}
