// Stand-in for the Game Center match plug-in (GameCenterMultiplayerBinding): a match service is not
// rebuilt; there are no peers, and it logs what it is asked.
using UnityEngine;

public static class GameCenterMultiplayerBinding
{
    public static void sendMessageToAllPeers(string gameObject, string method, string param, bool reliably) =>
        Debug.Log($"GameCenter: to all peers {gameObject}.{method}({param})");
    public static void disconnectFromMatch() => Debug.Log("GameCenter: disconnected from match");
}
