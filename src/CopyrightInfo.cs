// Where a card's picture comes from: its name, author, license and address.
[System.Serializable]
public class CopyrightInfo
{
	public string imageName = string.Empty;
	public string author = string.Empty;
	public string license = string.Empty;
	public string url = string.Empty;

	public CopyrightInfo(string author, string license)
	{
		this.author = author;
		this.license = license;
	}
}
