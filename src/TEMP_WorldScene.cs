// TEMP: stands in for issue 5's WorldScene and MSceneBehaviour until main has them; delete then.
using UnityEngine;

public class MSceneBehaviour : MonoBehaviour
{
    public static MSceneBehaviour Current;
}

public class WorldScene : MonoBehaviour
{
    public void ResetCamera(EWndID id, bool flag)
    {
    }
}
