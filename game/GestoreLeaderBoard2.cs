/// <summary>
/// Opens and closes the leaderboard menu, each only when it is in the opposite state.
/// </summary>
[System.Serializable]
public class GestoreLeaderBoard2 : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject menuLeaderBoard;
    public UnityEngine.UI.Button[] bottoni;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void ChiudiLocal()
    {
        if (menuLeaderBoard.activeSelf)
        {
            menuLeaderBoard.SetActive(false);
        }
    }

    /// <summary>
    /// Opening also makes the first three buttons interactable again, whatever state they were left
    /// in.
    /// </summary>
    public virtual void ApriLocal()
    {
        if (!menuLeaderBoard.activeSelf)
        {
            menuLeaderBoard.SetActive(true);
        }
        bottoni[0].interactable = true;
        bottoni[1].interactable = true;
        bottoni[2].interactable = true;
    }
}
