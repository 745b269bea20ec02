/// <summary>
/// Plain data holder pairing a type string and number with a received flag.
/// </summary>
public class Reward1
{
    public string type;
    public int number;
    public bool received;
    public Reward1() { }
}
