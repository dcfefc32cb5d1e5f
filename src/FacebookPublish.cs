/// <summary>
/// Empty type that adds no members beyond its Singleton base.
/// </summary>
public class FacebookPublish : Singleton<FacebookPublish>
{
}
