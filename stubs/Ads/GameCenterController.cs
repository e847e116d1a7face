// Stand-in for the Game Center plugin's controller: prints the leaderboards it would show.
using UnityEngine;

public class GameCenterController
{
    public static readonly GameCenterController instance = new GameCenterController();

    public void ShowAllLeaderBoard()
    {
        Debug.Log("[GameCenter] all leaderboards shown");
    }
}
