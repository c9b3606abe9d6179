/// <summary>
/// Fixed sample values are set in the constructor, and the private setters make them read-only from
/// outside the class.
/// </summary>
public class Obdenix
{
	public Obdenix()
	{
		Name = "Sam Example";
		Age = 34;
		Url = "http://www.sample-author.example";
	}

	public string Name { get; private set; }
	public int Age { get; private set; }
	public string Url { get; private set; }
}
