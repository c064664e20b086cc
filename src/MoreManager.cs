/// <summary>
/// The More scene can be shown when the SDK's list of games has any.
/// </summary>
public class MoreManager : MonoSingleton<MoreManager>
{
    public bool isMoreViewOk()
    {
        return MoreGames.count > 0;
    }
}
