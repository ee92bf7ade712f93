using System.ComponentModel;

/// <summary>
/// Base of the settings objects that views bind to: raises PropertyChanged for a named setting.
/// </summary>
public class SettingsBase : INotifyPropertyChanged
{
	public event PropertyChangedEventHandler PropertyChanged;

	protected void OnPropertyChanged(string propertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
