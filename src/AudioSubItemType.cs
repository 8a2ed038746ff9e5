/// <summary>
/// Two values marking a sub-item as either a clip or an item.
/// </summary>
public enum AudioSubItemType
{
	Clip, Item
}
