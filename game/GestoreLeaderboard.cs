/// <summary>
/// Switches the leaderboard view between modes. It clears the shown badges, forwards the mode to
/// mostraScore, and greys out the button of the chosen mode.
/// </summary>
[System.Serializable]
public class GestoreLeaderboard : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Button[] pulsanti;
    public UnityEngine.GameObject mostraScore;

    public virtual void CambiaModalita(System.String mode)
    {
        int i = 0;
        // Destroys every object tagged Badge so that entries from the previous mode do not mix
        // with the new ones.
        for (; i < UnityEngine.GameObject.FindGameObjectsWithTag("Badge").Length; i++)
        {
            UnityEngine.Object.Destroy(UnityEngine.GameObject.FindGameObjectsWithTag("Badge")[i]);
        }
        mostraScore.SendMessage("CambiaModalita", mode);
        // Each mode disables its own button in pulsanti. Test disables the third button, the same
        // as Week, and any other string leaves the buttons unchanged.
        switch (mode)
        {
            case "All":
                pulsanti[0].interactable = false;
                pulsanti[1].interactable = true;
                pulsanti[2].interactable = true;
                break;
            case "Month":
                pulsanti[0].interactable = true;
                pulsanti[1].interactable = false;
                pulsanti[2].interactable = true;
                break;
            case "Week":
                pulsanti[0].interactable = true;
                pulsanti[1].interactable = true;
                pulsanti[2].interactable = false;
                break;
            case "Test":
                pulsanti[0].interactable = true;
                pulsanti[1].interactable = true;
                pulsanti[2].interactable = false;
                break;
        }
    }
}
