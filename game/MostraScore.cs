/// <summary>
/// Shows a period's best online scores, best first, each as a Badge that GestoreLeaderboard clears.
/// </summary>
[System.Serializable]
public class MostraScore : UnityEngine.MonoBehaviour
{
    public virtual void CambiaModalita(string modalita)
    {
        int posizione = 1;
        foreach (LeaderboardServer.Entry voce in LeaderboardServer.Top(modalita))
        {
            UnityEngine.GameObject badge = new UnityEngine.GameObject("Badge");
            badge.tag = "Badge";
            badge.transform.parent = this.transform;
            badge.AddComponent<UnityEngine.UI.Text>().text = posizione + ". " + voce.name + " " + voce.score;
            posizione++;
        }
    }
}
