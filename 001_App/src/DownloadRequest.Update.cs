using UpdateService;

/// <summary>
/// The update package fields of a download: its version, notes, how it is offered, and the
/// file and folder names it installs under.
/// </summary>
public partial class DownloadRequest
{
    public string Url { get; set; }

    public string SavePath { get; set; }

    public string Version { get; set; }

    public string Notes { get; set; }

    public string FileName { get; set; }

    public string AppName { get; set; }

    public UpdateOutcome Outcome { get; set; }

    public UpdateAction Action { get; set; }

    private bool prompt = true;

    public string GetUrl() => Url;

    public void SetUrl(string url) => Url = url;

    public string GetSavePath() => SavePath;

    public void SetSavePath(string path) => SavePath = path;

    public void SetDownPath(string path) => SetSavePath(path);

    public string GetPackage() => GetSavePath();

    public string GetFileName() => FileName;

    public string GetAppName() => AppName;

    public string GetDownloadUrl() => GetUrl();

    public string GetVersion() => Version;

    public string GetNotes() => Notes;

    public UpdateOutcome GetOutcome() => Outcome;

    public UpdateAction GetAction() => Action;

    /// <summary>
    /// Whether the user is to be asked about the update: the startup check takes it from the
    /// program's settings, a check the user starts asks.
    /// </summary>
    public void SetPrompt(bool value) => prompt = value;

    public bool ShouldPrompt() => prompt;
}
