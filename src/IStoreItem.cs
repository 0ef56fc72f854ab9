/// <summary>
/// An item shown by a store (IStoreControlBehaviour).
/// </summary>
public interface IStoreItem
{
}
