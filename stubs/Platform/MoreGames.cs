// Replacement for the maker's cross-promotion SDK's list of games (which cannot be had): a small local list with blank placeholder textures.
using UnityEngine;

public class MoreGames
{
    static readonly string[,] _games =
    {
        { "Sample Puzzle", "Slide the tiles into place.", "https://example.com/games/sample-puzzle" },
        { "Sample Runner", "Run and jump over the gaps.", "https://example.com/games/sample-runner" },
        { "Sample Racing", "Race around the track against the clock.", "https://example.com/games/sample-racing" },
    };

    public static int count = _games.GetLength(0);

    public static readonly MoreGames Instance = new MoreGames();

    public Texture[] big_sprite = new Texture[_games.GetLength(0)];
    Texture[] _icons = new Texture[_games.GetLength(0)];

    MoreGames()
    {
        for (int i = 0; i < _games.GetLength(0); i++)
        {
            big_sprite[i] = Resources.Load<Texture>("Sdk/big" + i);
            _icons[i] = Resources.Load<Texture>("Sdk/icon" + i);
        }
    }

    public Texture GetBannerIconTexture(int i) { return _icons[i]; }

    public string GetBannerTitle(int i) { return _games[i, 0]; }

    public Texture GetNormalIconTexture(int i) { return _icons[i]; }

    public string GetMoreGameTitle(int i) { return _games[i, 0]; }

    public string GetMoreGameDes(int i) { return _games[i, 1]; }

    public void ClickUrl(int i) { Application.OpenURL(_games[i, 2]); }

    public void ClickSpecialUrl(int i) { Application.OpenURL(_games[i, 2]); }

    public void CloseMoreGames()
    {
        MonoSingleton<SceneLoader>.Instance.SceneLoad(MainScene.GetScenePath());
    }
}
