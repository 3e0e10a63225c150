[System.Serializable]
public class BXPItem
{
	public enum ItemType
	{
		Head,
		Body,
		Legs,
		Character
	}

	public int id;

	public ItemType type;
	public ItemType Type
	{
		get { return type; }
	}

	// Names the part object that shows the item on a rider.
	public string gameObjectName;
}
