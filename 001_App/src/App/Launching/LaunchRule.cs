namespace App.Launching
{
    /// <summary>
    /// What the update description asks of the program at start: a notice to show, and whether
    /// the program must close after it.
    /// </summary>
    public class LaunchRule
    {
        public string Notice { get; set; }

        public bool Exit { get; set; }
    }
}
