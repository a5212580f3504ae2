// Replacement for the Easy Save 2 plug-in: ES2Settings, where and how ES2 keeps a value.
public class ES2Settings
{
	public enum SaveLocation
	{
		File
	}

	public SaveLocation saveLocation = SaveLocation.File;
	public bool encrypt;
	public string encryptionPassword = "";
}
