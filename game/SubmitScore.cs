/// <summary>
/// Sends the player's name and last score to the online leaderboard.
/// </summary>
[System.Serializable]
public class SubmitScore : UnityEngine.MonoBehaviour
{
    public virtual void Submit()
    {
        if (UnityEngine.GameObject.FindGameObjectWithTag("Controller"))
        {
            Controller controller = (Controller)UnityEngine.GameObject.FindGameObjectWithTag("Controller").GetComponent(typeof(Controller));
            LeaderboardServer.Submit(controller.nome, controller.lastScoreUltimo);
        }
    }
}
