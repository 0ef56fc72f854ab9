using DaldeVel.Manager;

/// <summary>
/// "key".Localize() - the text of the key in the current language.
/// </summary>
public static class LocalizeExtensions
{
	public static string Localize(this string key)
	{
		return DaldeVelLocalizationManager.Singleton.GetElement(key);
	}
}
