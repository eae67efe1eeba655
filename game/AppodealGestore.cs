/// <summary>
/// Holds no fields or methods, so attaching it to a GameObject adds no behaviour.
/// </summary>
[System.Serializable]
public class AppodealGestore : UnityEngine.MonoBehaviour
{
}
