/// <summary>
/// Contract for a store screen: load an item or a section by index, refresh data, and warn when
/// coins are missing.
/// </summary>
public interface IStoreControlBehaviour {
	void LoadItem(IStoreItem item);
	void UpdateData();
	void ReloadSection();
	void LoadSection(int index);
	void ShowNotEnoughCoinsPopup(IStoreItem storeItem);
}
